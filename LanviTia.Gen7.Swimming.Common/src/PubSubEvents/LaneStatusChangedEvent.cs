/*
 * Prism pub/sub event type whose payload is LaneStatusChangedEventInfo; it adds no members.
 */
using Prism.Events;

namespace LanviTia.Gen7.Swimming.Common.PubSubEvents
{
    public class LaneStatusChangedEvent : PubSubEvent<LaneStatusChangedEventInfo>
    {
    }
}
