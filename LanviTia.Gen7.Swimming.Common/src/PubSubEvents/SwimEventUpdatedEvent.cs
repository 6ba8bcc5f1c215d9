/*
 * Prism pub/sub event type whose payload is SwimEventUpdatedEventInfo; it adds no members.
 */
using Prism.Events;

namespace LanviTia.Gen7.Swimming.Common.PubSubEvents
{
    public class SwimEventUpdatedEvent : PubSubEvent<SwimEventUpdatedEventInfo>
    {
    }
}
