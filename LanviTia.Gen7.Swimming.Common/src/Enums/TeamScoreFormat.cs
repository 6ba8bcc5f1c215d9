/*
 * Four team-score formats valued 0 to 3; None is zero, the default.
 */
using LanviTia.CommonData.Attributes;

namespace LanviTia.Gen7.Swimming.Common.Enums;

public enum TeamScoreFormat
{
    None,
    Combined,
    WomenOnly,
    MenOnly
}
