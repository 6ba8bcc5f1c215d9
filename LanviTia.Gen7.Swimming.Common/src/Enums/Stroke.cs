/*
 * Strokes and diving events valued 0 to 9 by position, so inserting a member renumbers every later
 * one; None is zero and carries DisplayExclusion, and the rest have DisplayString resource keys.
 */
using LanviTia.CommonData.Attributes;

namespace LanviTia.Gen7.Swimming.Common.Enums;

public enum Stroke
{
    [DisplayExclusion]
    None,

    [DisplayString(ResourceKey = "Freestyle")]
    Freestyle,

    [DisplayString(ResourceKey = "Backstroke")]
    Backstroke,

    [DisplayString(ResourceKey = "Breaststroke")]
    Breaststroke,

    [DisplayString(ResourceKey = "Butterfly")]
    Butterfly,

    [DisplayString(ResourceKey = "Medley")]
    Medley,

    [DisplayString(ResourceKey = "Diving1m")]
    Diving1m,

    [DisplayString(ResourceKey = "Diving3m")]
    Diving3m,

    [DisplayString(ResourceKey = "DivingPlatform")]
    DivingPlatform,

    [DisplayString(ResourceKey = "Custom")]
    Custom
}
