/*
 * Prism pub/sub event type whose payload is MeetPropertiesChangedEventInfo; it adds no members.
 */
using Prism.Events;

namespace LanviTia.Gen7.Swimming.Common.PubSubEvents
{
    public class MeetPropertiesChangedEvent : PubSubEvent<MeetPropertiesChangedEventInfo>
    {
    }
}
