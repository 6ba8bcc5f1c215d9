using System;
using System.IO;
using LanviTia.Gen7.Swimming.Common.Helpers;
using Microsoft.Extensions.Logging;

namespace LanviTia.Gen7.Swimming.Logging.Helpers;

/// <summary>
/// Where the timer server keeps its logs, and level conversions for the NLog rules behind
/// SwimmingServerLogger.
/// </summary>
public static class LoggingHelpers
{
    private static string? _logDirectory;

    /// <summary>
    /// The server's log folder, ServerLogs under the program data directory, unless set first (a test
    /// or a host may point it elsewhere before the first log is written). Raw race logs go to
    /// Meet_m/Session_s below it, decoded bus traffic to DebugDec. A program that never set the base
    /// directory (the Set Time of Day tool) logs under the temp folder.
    /// </summary>
    public static string LogDirectory
    {
        get => _logDirectory ??= string.IsNullOrWhiteSpace(SwimmingConstants.BaseDirectory)
            ? Path.Combine(Path.GetTempPath(), "Gen7.Swimming", "ServerLogs")
            : Path.Combine(SwimmingConstants.ProgramDataDirectory, "ServerLogs");
        set => _logDirectory = value;
    }

    /// <summary>
    /// Diagnostics data collected from the timer, beside the logs.
    /// </summary>
    public static string DiagDataDirectory => Path.Combine(LogDirectory, "DiagData");

    /// <summary>
    /// Maps one to one: Critical becomes Fatal and None becomes Off.
    /// </summary>
    public static NLog.LogLevel ToNLogLevel(this LogLevel level) => level switch
    {
        LogLevel.Trace => NLog.LogLevel.Trace,
        LogLevel.Debug => NLog.LogLevel.Debug,
        LogLevel.Information => NLog.LogLevel.Info,
        LogLevel.Warning => NLog.LogLevel.Warn,
        LogLevel.Error => NLog.LogLevel.Error,
        LogLevel.Critical => NLog.LogLevel.Fatal,
        LogLevel.None => NLog.LogLevel.Off,
        _ => throw new ArgumentOutOfRangeException(nameof(level), level, null)
    };

    public static LogLevel ToMsLogLevel(this NLog.LogLevel level) =>
        level == NLog.LogLevel.Trace ? LogLevel.Trace
        : level == NLog.LogLevel.Debug ? LogLevel.Debug
        : level == NLog.LogLevel.Info ? LogLevel.Information
        : level == NLog.LogLevel.Warn ? LogLevel.Warning
        : level == NLog.LogLevel.Error ? LogLevel.Error
        : level == NLog.LogLevel.Fatal ? LogLevel.Critical
        : LogLevel.None;
}
