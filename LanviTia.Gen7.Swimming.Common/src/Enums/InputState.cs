using LanviTia.CommonData.Attributes;

namespace LanviTia.Gen7.Swimming.Common.Enums;

/// <summary>
/// Only Closed and Open are shown; Corroded and Shorted stay out of the display lists.
/// </summary>
public enum InputState
{
    [DisplayExclusion]
    None,

    [DisplayString(ResourceKey = "Closed")]
    Closed,

    [DisplayExclusion]
    Corroded,

    [DisplayExclusion]
    Shorted,

    [DisplayString(ResourceKey = "Open")]
    Open,

    /// <summary>
    /// Transition states of an input; like Corroded and Shorted they stay out of the display lists.
    /// </summary>
    [DisplayExclusion]
    ClosedFromT,

    [DisplayExclusion]
    ClosedToT,

    // Reading levels of a streamed lane input (hardware side only).
    [DisplayExclusion]
    Ambient,

    [DisplayExclusion]
    Covered,

    [DisplayExclusion]
    Detected,

    [DisplayExclusion]
    Partial
}
