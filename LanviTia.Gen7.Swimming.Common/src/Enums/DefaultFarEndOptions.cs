/*
 * Three far-end default choices valued 0 to 2, each labelled by a DisplayString resource key.
 */
using LanviTia.CommonData.Attributes;

namespace LanviTia.Gen7.Swimming.Common.Enums;

public enum DefaultFarEndOptions
{
    [DisplayString(ResourceKey = "AlwaysOff")]
    AlwaysOff,
    [DisplayString(ResourceKey = "AlwaysOn")]
    AlwaysOn,
    [DisplayString(ResourceKey = "Custom")]
    Custom
}
