namespace LanviTia.Gen7.Swimming.ServerCommon.PubSubEvents;

/// <summary>
/// ADC stream event.
/// </summary>
public record AdcStreamEvent(
    ushort Key,
    byte Value);
