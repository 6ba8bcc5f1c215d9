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

    // Options the client screens read (a default event entered as exhibition, and minus touches
    // allowed for the race).
    [DisplayString(ResourceKey = "Exhibition")]
    Exhibition = 1 << 1,

    [DisplayString(ResourceKey = "AllowMinusTouch")]
    AllowMinusTouch = 1 << 2,
}
