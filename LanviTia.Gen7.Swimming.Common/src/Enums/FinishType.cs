/*
 * Four finish modes valued 0 to 3; None and ButtonsWithSplits carry DisplayExclusion(true), while
 * Pads and ButtonsWithoutSplits carry only display strings.
 */
using LanviTia.CommonData.Attributes;

namespace LanviTia.Gen7.Swimming.Common.Enums;

public enum FinishType
{
    [DisplayExclusion(true)]
    None,
    [DisplayString(ResourceKey = "Pads")]
    Pads,

    [DisplayString(ResourceKey = "ButtonsWithoutSplits")]
    ButtonsWithoutSplits,

    [DisplayString(ResourceKey = "ButtonsWithSplits")]
    [DisplayExclusion(true)]
    ButtonsWithSplits
}
