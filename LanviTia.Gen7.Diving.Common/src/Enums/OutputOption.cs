namespace LanviTia.Gen7.Diving.Common.Enums
{
    /// <summary>
    /// The options an output device takes. Some devices list a plain and a device-specific key
    /// for the same setting (SerialBaudRate and BaudRate, SerialPort and PortName or ComPort);
    /// the settings write the plain key.
    /// </summary>
    public enum OutputOption
    {
        BaudRate,
        BaudRateAdaptiveLed,
        SerialBaudRate,
        Parity,
        ParityAdaptiveLed,
        SerialParity,
        PortName,
        SerialPort,
        ComPort,
        ComPortAdaptiveLed,
        ComPortFsu,
        SerialNumber,
        Channel,
        PAN_Id
    }

    /// <summary>The kind of editor an output option needs.</summary>
    public enum ScoreboardOptionType
    {
        String,
        BaudRate,
        Parity,
        SerialPort,
        SerialNumber
    }

    /// <summary>Which referee terminals are in use.</summary>
    public enum WhichRefTerminal
    {
        None,
        RefOnly,
        Both
    }
}
