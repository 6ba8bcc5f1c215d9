/*
 * Four start kinds valued 0 to 3; None is zero, the default.
 */
using LanviTia.CommonData.Attributes;

namespace LanviTia.Gen7.Swimming.Common.Enums;

public enum StartType
{
    None,

    NearEnd,

    FarEnd,

    Manual
}
