/*
 * Prism pub/sub event type carrying an EventSequenceUpdatedEventInfo payload; it adds no members.
 */
using Prism.Events;

namespace LanviTia.Gen7.Swimming.Common.PubSubEvents
{
    public class EventSequenceUpdatedEvent : PubSubEvent<EventSequenceUpdatedEventInfo>
    {
    }
}
