namespace LanviTia.Gen7.Swimming.Common.Enums;

/// <summary>
/// InDeckService is fixed at 7, so the values between 3 and 7 have no name.
/// </summary>
public enum TimerType
{
    None,
    Gen7Timer,
    Gen7TimerLite,
    InDeckCustomer,
    InDeckService = 7,

    /// <summary>
    /// Hardware-side values: the half-meter serial timer, the in-deck interface, and a timer that did not identify itself.
    /// </summary>
    HalfMeter,
    Gen7InDeck,
    Unknown
}
