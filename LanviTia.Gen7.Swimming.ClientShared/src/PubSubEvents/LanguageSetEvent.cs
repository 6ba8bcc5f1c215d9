/*
 * Prism event-aggregator message whose subscribers receive a single string payload.
 */
using Prism.Events;

namespace LanviTia.Gen7.Swimming.ClientShared.PubSubEvents
{
    public class LanguageSetEvent : PubSubEvent<string>
    {
    }
}
