using System;
using LanviTia.CommonData.Attributes;

namespace LanviTia.Gen7.Swimming.Common.Enums;

/// <summary>
/// Flags enum: FarEndSplits is bit 0; add options only as new single bits.
/// </summary>
[Flags]
public enum RaceOptions
{
    [DisplayString(ResourceKey = "None")]
    None = 0,

    [DisplayString(ResourceKey = "FarEndSplits")]
    FarEndSplits = 1 << 0,
}
