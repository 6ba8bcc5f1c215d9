/*
 * Prism event-aggregator message carrying a small parameter object that pairs an IsChanged flag
 * with a PageName string.
 */
using Prism.Events;

namespace LanviTia.Gen7.Swimming.ClientShared.PubSubEvents
{
    public class SettingsPropertyChangedEvent : PubSubEvent<SettingsPropertyChangedEventParameters>
    {
    }

    public class SettingsPropertyChangedEventParameters
    {
        public bool IsChanged { get; set; }
        public string PageName { get; set; }
    }
}
