/*
 * Four arch-light modes with implicit values 0 to 3; Off is zero, the default.
 */
using LanviTia.CommonData.Attributes;

namespace LanviTia.Gen7.Swimming.Common.Enums;

public enum ArchLights
{
    Off,
    SingleColorOn,
    SingleColorPulse,
    RotateAll
}
