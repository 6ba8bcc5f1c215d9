using LanviTia.CommonData.Attributes;

namespace LanviTia.Gen7.Swimming.Common.Enums;

/// <summary>
/// Lane number of the first lane.
/// <br/>LaneOne: Lane 1 is the first lane, example: lanes 1-9
/// <br/>LaneZero: Lane 0 is the first lane, example: lanes 0-8
/// </summary>
public enum FirstLane
{
    /// <summary>
    /// LaneOne is value 0, so an unset setting numbers lanes from one.
    /// </summary>
    [DisplayString(ResourceKey = "LaneOne")]
    LaneOne,

    [DisplayString(ResourceKey = "LaneZero")]
    LaneZero
}
