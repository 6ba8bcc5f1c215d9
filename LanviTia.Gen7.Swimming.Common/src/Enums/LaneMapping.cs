/*
 * Three lane mappings valued 0 to 2; Normal is zero, the default, and each is labelled by a
 * resource key.
 */
using LanviTia.CommonData.Attributes;

namespace LanviTia.Gen7.Swimming.Common.Enums;

public enum LaneMapping
{
    [DisplayString(ResourceKey = "Normal")]
    Normal,

    [DisplayString(ResourceKey = "Reversed")]
    Reversed,

    [DisplayString(ResourceKey = "Advanced")]
    Advanced
}
