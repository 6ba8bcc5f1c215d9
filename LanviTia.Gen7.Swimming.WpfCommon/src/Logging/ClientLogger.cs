using System;
using System.IO;
using LanviTia.Gen7.Swimming.Common.Helpers;
using Microsoft.Extensions.Configuration;
using NLog;
using NLog.Config;
using NLog.Targets;
using NLog.Targets.Wrappers;

namespace LanviTia.Gen7.Swimming.Logging.Client;

/// <summary>
/// The client's log files: one file a day, log_yyyyMMdd.txt, in ClientLogs under the program data
/// directory (the folder the About dialog gathers). The lowest level written is
/// Logging:LogLevel:Default of the client settings (Information when it is not given).
/// </summary>
public static class ClientLogger
{
    private static readonly object InitLock = new();

    /// <summary>
    /// The folder the log files are written to; null until Initialize has run.
    /// </summary>
    public static string? LogDirectory { get; private set; }

    /// <summary>
    /// Sets up NLog's file logging; the ILogger loggers of the client (AddLogging) write through
    /// it. Only the first call configures.
    /// </summary>
    public static void Initialize(IConfiguration configuration)
    {
        lock (InitLock)
        {
            if (LogDirectory != null)
            {
                return;
            }

            var baseDirectory = string.IsNullOrWhiteSpace(SwimmingConstants.BaseDirectory)
                ? Path.Combine(Path.GetTempPath(), "Gen7.Swimming")
                : SwimmingConstants.ProgramDataDirectory;
            LogDirectory = Path.Combine(baseDirectory, "ClientLogs");

            var minLevel = ReadMinLevel(configuration?["Logging:LogLevel:Default"]);

            var file = new FileTarget("clientFile")
            {
                FileName = Path.Combine(LogDirectory, "log_${date:format=yyyyMMdd}.txt"),
                Layout = "${date:format=yyyyMMdd_HHmmss.fff} ${level:uppercase=true:padding=-5} ${logger:shortName=true}: ${message}${onexception:${newline}${exception:format=tostring}}"
            };

            var config = new LoggingConfiguration();
            var target = new AsyncTargetWrapper("file", file);
            config.AddTarget(target);
            config.AddRule(minLevel, NLog.LogLevel.Fatal, target);

            LogManager.Configuration = config;
        }
    }

    /// <summary>
    /// Reads a Microsoft.Extensions.Logging level name (Trace, Debug, Information, Warning, Error,
    /// Critical); anything else gives Info.
    /// </summary>
    private static NLog.LogLevel ReadMinLevel(string? levelName)
    {
        if (!Enum.TryParse(levelName, true, out Microsoft.Extensions.Logging.LogLevel level))
        {
            return NLog.LogLevel.Info;
        }

        return level switch
        {
            Microsoft.Extensions.Logging.LogLevel.Trace => NLog.LogLevel.Trace,
            Microsoft.Extensions.Logging.LogLevel.Debug => NLog.LogLevel.Debug,
            Microsoft.Extensions.Logging.LogLevel.Warning => NLog.LogLevel.Warn,
            Microsoft.Extensions.Logging.LogLevel.Error => NLog.LogLevel.Error,
            Microsoft.Extensions.Logging.LogLevel.Critical => NLog.LogLevel.Fatal,
            Microsoft.Extensions.Logging.LogLevel.None => NLog.LogLevel.Off,
            _ => NLog.LogLevel.Info
        };
    }
}
