/*
 * Prism pub/sub event type whose payload is PaceClockGroupStatus; it adds no members.
 */
using Prism.Events;

namespace LanviTia.Gen7.Swimming.Common.PubSubEvents
{
    public class PaceClockGroupStatusChangedEvent : PubSubEvent<PaceClockGroupStatus>
    {
    }
}
