using System;

namespace LanviTia.Gen7.Swimming.HardwareModule.Helpers;

/// <summary>
/// Where the links to the timer boards are, and the system tool that sets the clock. Each value is
/// read from its environment variable unless set in code first. On Linux a port value is a serial
/// device path (unset: the board is not opened); on Windows it is the serial number of the FTDI port
/// (unset: the FTDI port whose description ends with the board's letter, A timing, B scoreboard,
/// C power).
/// </summary>
public static class HardwarePortSettings
{
    public const string TimingControllerPortVariable = "GEN7_TIMING_PORT";
    public const string ScoreboardControllerPortVariable = "GEN7_SCOREBOARD_PORT";
    public const string PowerControllerPortVariable = "GEN7_POWER_PORT";
    public const string BaudRateVariable = "GEN7_BUS_BAUD";
    public const string SetClockCommandVariable = "GEN7_DATE_COMMAND";

    private static string? _timingControllerPort;
    private static string? _scoreboardControllerPort;
    private static string? _powerControllerPort;
    private static int? _baudRate;
    private static string? _setClockCommand;

    public static string? TimingControllerPort
    {
        get => _timingControllerPort ?? Environment.GetEnvironmentVariable(TimingControllerPortVariable);
        set => _timingControllerPort = value;
    }

    public static string? ScoreboardControllerPort
    {
        get => _scoreboardControllerPort ?? Environment.GetEnvironmentVariable(ScoreboardControllerPortVariable);
        set => _scoreboardControllerPort = value;
    }

    public static string? PowerControllerPort
    {
        get => _powerControllerPort ?? Environment.GetEnvironmentVariable(PowerControllerPortVariable);
        set => _powerControllerPort = value;
    }

    /// <summary>
    /// Line speed of all three links; 115200 unless set.
    /// </summary>
    public static int BaudRate
    {
        get => _baudRate ?? (int.TryParse(Environment.GetEnvironmentVariable(BaudRateVariable), out var baud) ? baud : 115200);
        set => _baudRate = value;
    }

    /// <summary>
    /// The tool that sets this computer's clock from an MMDDhhmmYYYY.ss argument (as date takes it);
    /// /bin/date unless set.
    /// </summary>
    public static string SetClockCommand
    {
        get => _setClockCommand ?? Environment.GetEnvironmentVariable(SetClockCommandVariable) ?? "/bin/date";
        set => _setClockCommand = value;
    }
}
