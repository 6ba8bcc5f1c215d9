using Prism.Events;

namespace LanviTia.Gen7.Swimming.Common.PubSubEvents
{
    /// <summary>
    /// Event triggered when we toggle the lane being used
    /// </summary>
    /// <remarks>
    /// Was SetLaneOnOffMsg
    /// </remarks>
    public class LaneDataChangedEvent : PubSubEvent<LaneDataChangedEventInfo>
    {
    }
}
