using Prism.Events;
using LanviTia.CommonData;

namespace LanviTia.Gen7.Swimming.Common.PubSubEvents
{
    /// <summary>
    /// Passes the values of the updated finish lane
    /// </summary>
    /// <remarks>
    /// We pass the lane data, as this event is called on a Rejoin, but no updates have occured in the structures
    /// yet
    /// </remarks>
    public class FinishArmEvent : PubSubEvent<LaneData>
    {
    }
}
