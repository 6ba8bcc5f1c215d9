using Prism.Events;
using LanviTia.Gen7.Swimming.Common.PubSubEvents.EventArgs;

namespace LanviTia.Gen7.Swimming.Common.PubSubEvents
{
    /// <summary>
    /// Payload is PaceClockGroupStatus itself, not an EventInfo wrapper.
    /// </summary>
    public class PaceClockGroupStatusChangedEvent : PubSubEvent<PaceClockGroupStatus>
    {
    }
}
