using Prism.Events;

using LanviTia.Gen7.Swimming.Common.PubSubEvents.EventArgs;

namespace LanviTia.Gen7.Swimming.Common.PubSubEvents
{
    /// <summary>
    /// Payload is PaceClockWorkoutStatus itself, as with the group status event.
    /// </summary>
    public class PaceClockWorkoutStatusChangedEvent : PubSubEvent<PaceClockWorkoutStatus>
    {
    }
}
