using LanviTia.CommonData.Attributes;

namespace LanviTia.Gen7.Swimming.Common.Enums;

/// <summary>
/// LaneOrder is value 0 and so the default module order.
/// </summary>
public enum ScoreboardModuleOrder
{
    [DisplayString(ResourceKey = "LaneOrder")]
    LaneOrder,

    [DisplayString(ResourceKey = "LaneOrderSeparateRunningTime")]
    LaneOrderSeparateRunningTime,

    [DisplayString(ResourceKey = "PlaceOrder")]
    PlaceOrder,

    // Pace-clock mode: modules in the order of the channels mapped to them.
    [DisplayExclusion]
    ChannelOrder
}
