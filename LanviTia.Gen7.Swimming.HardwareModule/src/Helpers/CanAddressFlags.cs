namespace LanviTia.Gen7.Swimming.HardwareModule.Helpers;

/// <summary>
/// Flags of the end-station byte of the serial bus. A start-end station (the far end, harness
/// addresses 244–248) carries bit 7; a finish-end station (the near end, 249–253) does not. In an
/// ADC stream key the flag is ORed onto the channel, as the legacy input codes mark the far end.
/// </summary>
[System.Flags]
public enum CanAddressFlags
{
    FinishEndStation = 0x00,
    StartEndStation = 0x80,

    /// <summary>
    /// In a node announcement, the flag byte of an end station that times at the start end.
    /// </summary>
    TimingEvent = 0x80
}

/// <summary>
/// Whether the on-deck cable harness of an end answered the search.
/// </summary>
public enum OnDeckConnectionStatus
{
    Unknown,
    Connected,
    NotConnected
}
