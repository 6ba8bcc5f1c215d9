using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Logging.Helpers;
using NLog;
using NLog.Config;
using NLog.Targets;
using NLog.Targets.Wrappers;
using LogLevel = Microsoft.Extensions.Logging.LogLevel;

namespace LanviTia.Gen7.Swimming.Logging.Server;

/// <summary>
/// The timer server's NLog set-up and its special logs. Rules (by name) and where they write, under
/// <see cref="LoggingHelpers.LogDirectory"/>:
/// "file" every logger, log_yyyyMMdd.txt, Info and up; "raw" the raw race log of each course,
/// Meet_m/Session_s/yyyyMMdd_HHmmss_Course_c_Race_r.log; "debugDecCom" decoded bus traffic,
/// DebugDec/debug_yyyyMMdd.txt, off until switched on; "battery" Battery/battery_yyyyMMdd.csv;
/// "nodes" node heartbeats and temperatures, Nodes/nodes_yyyyMMdd.txt. Levels changed with
/// persist kept in loglevels.json and restored on the next start.
/// </summary>
public static class SwimmingServerLogger
{
    private const string RawFileProperty = "RawFile";
    private const string LevelsFileName = "loglevels.json";
    private static readonly object InitLock = new();
    private static readonly ConcurrentDictionary<int, string> RawLogFiles = new();
    private static LogFactory? _factory;

    private static readonly (string Rule, string LoggerPattern, NLog.LogLevel DefaultMin)[] Rules =
    {
        ("file", "*", NLog.LogLevel.Info),
        ("raw", "raw", NLog.LogLevel.Trace),
        ("debugDecCom", "debugDecCom", NLog.LogLevel.Off),
        ("battery", "battery", NLog.LogLevel.Trace),
        ("nodes", "nodes", NLog.LogLevel.Trace)
    };

    /// <summary>
    /// Set once the timing console's time of day has been applied to this computer's clock.
    /// </summary>
    public static bool HasTimeOfDayBeenSet { get; set; }

    /// <summary>
    /// NLog factory of the server logs; NLog.Extensions.Logging can be given this factory so that
    /// ILogger output lands in the "file" rule.
    /// </summary>
    public static LogFactory Factory
    {
        get
        {
            Initialize();
            return _factory!;
        }
    }

    /// <summary>
    /// Builds the targets and rules once. A log directory given here replaces the default one.
    /// </summary>
    public static void Initialize(string? logDirectory = null)
    {
        lock (InitLock)
        {
            if (_factory != null)
            {
                return;
            }

            if (logDirectory != null)
            {
                LoggingHelpers.LogDirectory = logDirectory;
            }

            var dir = LoggingHelpers.LogDirectory;
            var config = new LoggingConfiguration();

            var file = new FileTarget("fileTarget")
            {
                FileName = Path.Combine(dir, "log_${date:format=yyyyMMdd}.txt"),
                Layout = "${date:format=yyyyMMdd_HHmmss.fff} ${level:uppercase=true:padding=-5} ${logger:shortName=true}: ${message}${onexception:${newline}${exception:format=tostring}}"
            };
            var raw = new FileTarget("rawTarget")
            {
                FileName = $"${{event-properties:item={RawFileProperty}}}",
                Layout = "${date:format=yyyyMMdd_HHmmss.fff}\t${message}"
            };
            var debugDec = new FileTarget("debugDecTarget")
            {
                FileName = Path.Combine(dir, "DebugDec", "debug_${date:format=yyyyMMdd}.txt"),
                Layout = "${date:format=HHmmss.fff} ${message}"
            };
            var battery = new FileTarget("batteryTarget")
            {
                FileName = Path.Combine(dir, "Battery", "battery_${date:format=yyyyMMdd}.csv"),
                Layout = "${date:format=yyyyMMdd_HHmmss},${message}"
            };
            var nodes = new FileTarget("nodesTarget")
            {
                FileName = Path.Combine(dir, "Nodes", "nodes_${date:format=yyyyMMdd}.txt"),
                Layout = "${date:format=yyyyMMdd_HHmmss.fff} ${message}"
            };

            var targets = new Target[]
            {
                new AsyncTargetWrapper("file", file),
                // Raw race lines are written as they come, without batching delay.
                new AsyncTargetWrapper("rawFile", raw) { TimeToSleepBetweenBatches = 0 },
                new AsyncTargetWrapper("debugDec", debugDec),
                new AsyncTargetWrapper("battery", battery),
                new AsyncTargetWrapper("nodes", nodes)
            };

            var saved = ReadSavedLevels();
            for (var i = 0; i < Rules.Length; i++)
            {
                config.AddTarget(targets[i]);
                var rule = new LoggingRule(Rules[i].LoggerPattern, targets[i]) { RuleName = Rules[i].Rule };
                // The special logs are kept out of the main file.
                rule.Final = i > 0;
                SetMinLevel(rule, saved.TryGetValue(Rules[i].Rule, out var level) ? level.ToNLogLevel() : Rules[i].DefaultMin);
                // Specific loggers go first so their rules can be final.
                if (i == 0)
                {
                    config.LoggingRules.Add(rule);
                }
                else
                {
                    config.LoggingRules.Insert(0, rule);
                }
            }

            _factory = new LogFactory { Configuration = config };
        }
    }

    /// <summary>
    /// Flushes and closes every log file.
    /// </summary>
    public static void Shutdown()
    {
        lock (InitLock)
        {
            _factory?.Flush();
            _factory?.Shutdown();
            _factory = null;
            RawLogFiles.Clear();
        }
    }

    #region Levels

    /// <summary>
    /// Changes the minimum level of a rule ("file", "debugDecCom", …); None switches it off. With
    /// persist the level is kept for the next start.
    /// </summary>
    public static async Task ChangeMinLogLevel(string ruleName, LogLevel level, bool persist)
    {
        var rule = FindRule(ruleName) ?? throw new ArgumentException($"No log rule named {ruleName}", nameof(ruleName));
        SetMinLevel(rule, level.ToNLogLevel());
        Factory.ReconfigExistingLoggers();

        if (!persist)
        {
            return;
        }

        var saved = ReadSavedLevels();
        saved[ruleName] = level;
        Directory.CreateDirectory(LoggingHelpers.LogDirectory);
        await File.WriteAllTextAsync(Path.Combine(LoggingHelpers.LogDirectory, LevelsFileName), JsonSerializer.Serialize(saved));
    }

    /// <summary>
    /// Lowest level the rule writes, None when it is off, null when there is no such rule.
    /// </summary>
    public static LogLevel? GetLogLevel(string ruleName)
    {
        var rule = FindRule(ruleName);
        if (rule == null)
        {
            return null;
        }

        var lowest = rule.Levels.OrderBy(l => l.Ordinal).FirstOrDefault();
        return lowest == null ? LogLevel.None : lowest.ToMsLogLevel();
    }

    /// <summary>
    /// True when the rule of that name writes anything at all.
    /// </summary>
    public static bool IsEnabled(string ruleName) => FindRule(ruleName)?.Levels.Count > 0;

    /// <summary>
    /// True when a logger of that name writes Trace.
    /// </summary>
    public static bool IsAtTraceLevel(string loggerName) => Factory.GetLogger(loggerName).IsTraceEnabled;

    private static LoggingRule? FindRule(string ruleName) =>
        Factory.Configuration!.LoggingRules.FirstOrDefault(r => r.RuleName == ruleName);

    private static void SetMinLevel(LoggingRule rule, NLog.LogLevel min)
    {
        rule.DisableLoggingForLevels(NLog.LogLevel.Trace, NLog.LogLevel.Fatal);
        if (min != NLog.LogLevel.Off)
        {
            rule.EnableLoggingForLevels(min, NLog.LogLevel.Fatal);
        }
    }

    private static Dictionary<string, LogLevel> ReadSavedLevels()
    {
        var path = Path.Combine(LoggingHelpers.LogDirectory, LevelsFileName);
        try
        {
            return File.Exists(path)
                ? JsonSerializer.Deserialize<Dictionary<string, LogLevel>>(File.ReadAllText(path)) ?? new()
                : new();
        }
        catch (Exception e) when (e is JsonException or IOException)
        {
            // An unreadable file leaves the default levels.
            return new();
        }
    }

    #endregion

    #region Raw race log

    /// <summary>
    /// Folder of the raw race logs of one session.
    /// </summary>
    public static string GetRawLogPath(int sessionNumber, int meetNumber) =>
        Path.Combine(LoggingHelpers.LogDirectory, $"Meet_{meetNumber}", $"Session_{sessionNumber}");

    /// <summary>
    /// Starts a new raw log for the course; later raw lines of that course go to it.
    /// </summary>
    public static void RawNewLog(int courseId, int raceNumber, int sessionNumber, int meetNumber)
    {
        var folder = GetRawLogPath(sessionNumber, meetNumber);
        var path = Path.Combine(folder, $"{DateTime.Now:yyyyMMdd_HHmmss}_Course_{courseId}_Race_{raceNumber}.log");
        RawLogFiles[courseId] = path;
        Raw(courseId, $"NEW Course {courseId} Race {raceNumber} Session {sessionNumber} Meet {meetNumber}");
    }

    /// <summary>
    /// A start: end, closed (C) or open (O), the console time stamp (low 32 bits count 250 µs) and the
    /// bus message as received.
    /// </summary>
    public static void RawLogStart(int courseId, long timestamp, TimingEventEnd end, bool isClosed, byte[] rawMessage) =>
        Raw(courseId, $"START {end} {(isClosed ? 'C' : 'O')} {timestamp:X16} {rawMessage.ToHexString(' ')}");

    /// <summary>
    /// A touch, button or take-off of a lane, same stamp as RawLogStart.
    /// </summary>
    public static void RawLogEvent(int courseId, long timestamp, int laneNumber, TimingEventEnd end, TimingEventType type, bool isClosed) =>
        Raw(courseId, $"EVENT L{laneNumber:00} {end} {type} {(isClosed ? 'C' : 'O')} {timestamp:X16}");

    /// <summary>
    /// Marks that race control ignored the line before, in every open raw log.
    /// </summary>
    public static void RawIgnored()
    {
        foreach (var course in RawLogFiles.Keys)
        {
            Raw(course, "IGNORED");
        }
    }

    private static void Raw(int courseId, string line)
    {
        if (!RawLogFiles.TryGetValue(courseId, out var path))
        {
            // No race log open for the course yet: the line goes to the course's placeholder log.
            path = RawLogFiles.GetOrAdd(courseId, c => Path.Combine(LoggingHelpers.LogDirectory, "Meet_0", $"Course_{c}_Race_0.log"));
        }

        var logEvent = new LogEventInfo(NLog.LogLevel.Info, "raw", line);
        logEvent.Properties[RawFileProperty] = path;
        Factory.GetLogger("raw").Log(logEvent);
    }

    /// <summary>
    /// Writes file.zip beside the log (replacing an older one) holding the log.
    /// </summary>
    public static void ZipSingleLog(string file)
    {
        Factory.Flush();
        var zipPath = Path.ChangeExtension(file, ".zip");
        File.Delete(zipPath);
        using var zip = ZipFile.Open(zipPath, ZipArchiveMode.Create);
        zip.CreateEntryFromFile(file, Path.GetFileName(file));
    }

    #endregion

    #region Bus traffic, battery and nodes

    public static void LogComDebugIncoming(string sourceDev, byte[] encryptedData, byte[] unencryptedData, string tag) =>
        ComDebug("IN ", sourceDev, encryptedData, unencryptedData, tag);

    public static void LogComDebugOutgoing(string sourceDev, byte[] encryptedData, byte[] unencryptedData, string tag) =>
        ComDebug("OUT", sourceDev, encryptedData, unencryptedData, tag);

    private static void ComDebug(string direction, string sourceDev, byte[] encryptedData, byte[] unencryptedData, string tag) =>
        Factory.GetLogger("debugDecCom").Trace($"{direction} {sourceDev} {tag}: {unencryptedData.ToHexString(' ')} [{encryptedData.ToHexString(' ')}]");

    public static void LogBatteryInfo(double voltage, double current, int charge, double temperature, double batteryTemperature,
        byte ggStatus, byte chargeStatus, byte batteryStatus, double percent) =>
        Factory.GetLogger("battery").Info($"{voltage},{current},{charge},{temperature},{batteryTemperature},{ggStatus:X2},{chargeStatus:X2},{batteryStatus:X2},{percent}");

    public static void LogBatteryMessage(string message) => Factory.GetLogger("battery").Info($"# {message}");

    public static void LogNodeHeartbeat(string str) => Factory.GetLogger("nodes").Info($"HB {str}");

    public static void LogNodeTemperature(string str) => Factory.GetLogger("nodes").Info($"TEMP {str}");

    #endregion
}
