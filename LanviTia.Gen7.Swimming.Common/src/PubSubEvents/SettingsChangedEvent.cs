/*
 * Prism pub/sub event type whose payload is a plain string; it adds no members.
 */
using Prism.Events;

namespace LanviTia.Gen7.Swimming.Common.PubSubEvents
{
    public class SettingsChangedEvent : PubSubEvent<string>
    {

    }
}
