/*
 * Four discovery modes valued 0 to 3; None and Local carry DisplayExclusion, while Auto and Manual
 * do not.
 */
using LanviTia.CommonData.Attributes;

namespace LanviTia.Gen7.Swimming.Common.Enums;

public enum ServerDiscoveryMode
{
    [DisplayExclusion]
    None,

    [DisplayExclusion]
    [DisplayString(ResourceKey = "Local")]
    Local,

    [DisplayString(ResourceKey = "Auto")]
    Auto,

    [DisplayString(ResourceKey = "Manual")]
    Manual
}
