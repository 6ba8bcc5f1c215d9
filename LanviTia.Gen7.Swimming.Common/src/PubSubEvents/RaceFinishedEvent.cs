using Prism.Events;

namespace LanviTia.Gen7.Swimming.Common.PubSubEvents
{
    /// <summary>
    /// Even that is subscribed to by the Pacing Clock subsystem.
    /// </summary>
    /// <remarks>
    /// Was "RaceFinishedMsgAvailable"
    /// </remarks>
    public class RaceFinishedEvent : PubSubEvent<RaceFinishedEventInfo>
    {
    }
}
