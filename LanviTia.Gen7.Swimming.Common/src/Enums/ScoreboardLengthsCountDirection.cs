/*
 * Two count directions, Up zero and Down one, each labelled by a DisplayString resource key.
 */
using LanviTia.CommonData.Attributes;

namespace LanviTia.Gen7.Swimming.Common.Enums;

//@Note: Values match Gen7.Protocol.Enums.ScoreboardLengthsCountDirection
public enum ScoreboardLengthsCountDirection
{
    [DisplayString(ResourceKey = "Up")]
    Up,

    [DisplayString(ResourceKey = "Down")]
    Down
}
