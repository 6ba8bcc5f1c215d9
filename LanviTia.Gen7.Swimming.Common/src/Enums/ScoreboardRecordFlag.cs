/*
 * Three record markings valued 0 to 2; None has no display string.
 */
using LanviTia.CommonData.Attributes;

namespace LanviTia.Gen7.Swimming.Common.Enums;

public enum ScoreboardRecordFlag
{
    None,

    [DisplayString(ResourceKey = "Blink")]
    Blink,

    [DisplayString(ResourceKey = "DotOnPlace")]
    DotOnPlace
}
