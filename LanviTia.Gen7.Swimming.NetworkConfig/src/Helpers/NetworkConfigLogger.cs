using System.IO;
using Microsoft.Extensions.Logging;

namespace LanviTia.Gen7.Swimming.NetworkConfig.Helpers;

/// <summary>
/// Logger of the network settings tool: writes each entry to the console from ConsoleLogLevel up and
/// to a daily file (log_yyyyMMdd.txt in <see cref="LogDirectory"/>) from FileLogLevel up. As a
/// provider it hands out loggers with the same settings for each category. Entity Framework's SQL
/// is written only with SqlLoggerEnabled, and the serial link's frame dumps (Debug and Trace of the
/// serial interface) only with CommDebugEnabled.
/// </summary>
public class NetworkConfigLogger : ILogger, ILoggerProvider
{
    private static readonly object FileLock = new();

    public static string LogDirectory { get; set; } =
        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "LanviTia", "Gen7.NetworkConfig", "Logs");

    public string CategoryName { get; init; } = "NetworkConfig";

    public bool CommDebugEnabled { get; set; }

    public LogLevel ConsoleLogLevel { get; set; } = LogLevel.Information;

    public LogLevel FileLogLevel { get; set; } = LogLevel.Information;

    public bool SqlLoggerEnabled { get; set; }

    public IDisposable BeginScope<TState>(TState state) where TState : notnull => null;

    public ILogger CreateLogger(string categoryName) => new NetworkConfigLogger
    {
        CategoryName = categoryName,
        CommDebugEnabled = CommDebugEnabled,
        ConsoleLogLevel = ConsoleLogLevel,
        FileLogLevel = FileLogLevel,
        SqlLoggerEnabled = SqlLoggerEnabled
    };

    public void Dispose()
    {
    }

    public bool IsEnabled(LogLevel logLevel)
    {
        if (logLevel == LogLevel.None || (logLevel < ConsoleLogLevel && logLevel < FileLogLevel))
        {
            return false;
        }

        if (CategoryName.StartsWith("Microsoft.EntityFrameworkCore", StringComparison.Ordinal))
        {
            return SqlLoggerEnabled;
        }

        return logLevel > LogLevel.Debug || CommDebugEnabled || !CategoryName.Contains("SerialInterface", StringComparison.Ordinal);
    }

    public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception? exception, Func<TState, Exception?, string> formatter)
    {
        if (!IsEnabled(logLevel))
        {
            return;
        }

        var line = $"{DateTime.Now:yyyyMMdd_HHmmss.fff} {logLevel,-11} {CategoryName}: {formatter(state, exception)}" +
                   (exception == null ? string.Empty : Environment.NewLine + exception);

        if (logLevel >= ConsoleLogLevel)
        {
            Console.WriteLine(line);
        }

        if (logLevel >= FileLogLevel)
        {
            lock (FileLock)
            {
                Directory.CreateDirectory(LogDirectory);
                File.AppendAllText(Path.Combine(LogDirectory, $"log_{DateTime.Now:yyyyMMdd}.txt"), line + Environment.NewLine);
            }
        }
    }
}
