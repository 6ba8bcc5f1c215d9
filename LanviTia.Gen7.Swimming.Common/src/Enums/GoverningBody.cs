/*
 * Six governing bodies valued 0 to 5; None is zero, the default, and carries DisplayExclusion, and
 * each other value has a DisplayString resource key.
 */
using LanviTia.CommonData.Attributes;

namespace LanviTia.Gen7.Swimming.Common.Enums;

public enum GoverningBody
{
    [DisplayExclusion]
    None,

    [DisplayString(ResourceKey = "FINA")]
    FINA,

    [DisplayString(ResourceKey = "USASwimming")]
    USASwimming,

    [DisplayString(ResourceKey = "NCAA")]
    NCAA,

    [DisplayString(ResourceKey = "NFHS")]
    NFHS,

    [DisplayString(ResourceKey = "Other")]
    Other
}
