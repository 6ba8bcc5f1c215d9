namespace LanviTia.Gen7.Swimming.Common;

/// <summary>
/// Names the kinds of message carried on the serial ADC stream; None is the default value of an
/// unset field.
/// </summary>
public enum SerialAdcStreamMessageType
{
    None,
    Inputs,
    Aux,
    Start,
    Threshold,

    // Message kinds of the serial nodes' streams.
    BonusTimer,
    Expanded,
    NoStall,
    ShortValue,
    ShortStall,
    FaultSetup
}
