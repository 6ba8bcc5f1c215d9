/*
 * Five lane-data change kinds with consecutive values 0 to 4, not bit values.
 */
using LanviTia.CommonData.Attributes;

namespace LanviTia.Gen7.Swimming.Common.Enums;

public enum LaneDataChangeFlag
{
    None,
    StartReaction,
    Split,
    RelayExchange,
    Finish
}
