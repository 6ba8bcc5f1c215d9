/*
 * Prism pub/sub event type carrying a CurrentSessionChangeEventInfo payload; it adds no members.
 */
using Prism.Events;

namespace LanviTia.Gen7.Swimming.Common.PubSubEvents
{
    public class CurrentSessionChangedEvent : PubSubEvent<CurrentSessionChangeEventInfo>
    {
    }
}
