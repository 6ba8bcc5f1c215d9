/*
 * Extension methods that let any ILogger reach the static SwimmingServerLogger, which holds the
 * swimming server's logging settings and logs. Every method except ScoreboardMessageWithCallerName
 * ignores the logger it is called on and forwards its arguments unchanged. The settings they read
 * or change, such as the "debugDecCom" category and the time-of-day flag, are therefore shared by
 * all loggers.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.Extensions.Logging;

namespace LanviTia.Gen7.Swimming.Logging.Server;

public static class LoggerExtensions
{
  /// <summary>
  /// Reads the same "debugDecCom" category that SetComDebugEnabled changes, so the answer is the
  /// same whichever logger it is called on.
  /// </summary>
  public static bool GetComDebugEnabled(this ILogger logger)
  {
    return SwimmingServerLogger.IsEnabled("debugDecCom");
  }

  public static string GetRawLogPath(this ILogger logger, int sessionNumber, int meetNumber)
  {
    return SwimmingServerLogger.GetRawLogPath(sessionNumber, meetNumber);
  }

  /// <summary>
  /// The key is the simple type name of T, so ILogger&lt;Foo&gt; checks "Foo" and two types with
  /// the same name in different namespaces share one setting.
  /// </summary>
  public static bool IsAtTraceLevel<T>(this ILogger<T> logger)
  {
    return SwimmingServerLogger.IsAtTraceLevel(typeof(T).Name);
  }

  public static void LogBatteryInfo(this ILogger logger,
    double voltage, double current, int charge,
    double temperature, double batteryTemperature,
    byte ggStatus, byte chargeStatus, byte batteryStatus,
    double percent)
  {
    SwimmingServerLogger.LogBatteryInfo(voltage, current, charge,
      temperature, batteryTemperature, ggStatus,
      chargeStatus, batteryStatus, percent);
  }

  public static void LogBatteryMessage(this ILogger logger, string message)
  {
    SwimmingServerLogger.LogBatteryMessage(message);
  }

  public static void LogComDebugIncoming(this ILogger logger, string sourceDev,
    byte[] encryptedData, byte[] unencryptedData, string tag)
  {
    SwimmingServerLogger.LogComDebugIncoming(sourceDev,
      encryptedData, unencryptedData, tag);
  }

  public static void LogComDebugOutgoing(this ILogger logger, string sourceDev,
    byte[] encryptedData, byte[] unencryptedData, string tag)
  {
    SwimmingServerLogger.LogComDebugOutgoing(sourceDev, encryptedData,
      unencryptedData, tag);
  }

  public static void LogNodeHeartbeat(this ILogger logger,
    string str)
  {
    SwimmingServerLogger.LogNodeHeartbeat(str);
  }

  public static void LogNodeTemperature(this ILogger logger,
    string str)
  {
    SwimmingServerLogger.LogNodeTemperature(str);
  }

  public static void RawIgnored(this ILogger logger)
  {
    SwimmingServerLogger.RawIgnored();
  }

  public static void RawLogEvent(this ILogger logger, int courseId, long timestamp,
    int laneNumber, Common.Enums.TimingEventEnd end,
    Common.Enums.TimingEventType type, bool isClosed)
  {
    SwimmingServerLogger.RawLogEvent(courseId, timestamp, laneNumber,
      end, type, isClosed);
  }

  public static void RawLogStart(this ILogger logger, int courseId,
    long timestamp, Common.Enums.TimingEventEnd end,
    bool isClosed, byte[] rawMessage)
  {
    SwimmingServerLogger.RawLogStart(courseId, timestamp, end,
      isClosed, rawMessage);
  }

  public static void RawNewLog(this ILogger logger, int courseId,
    int raceNumber, int sessionNumber, int meetNumber)
  {
    SwimmingServerLogger.RawNewLog(courseId, raceNumber,
      sessionNumber, meetNumber);
  }

  /// <summary>
  /// The compiler fills member with the caller's name, so a call from Send with interface "A" and
  /// data "x" writes "SCB) A: Send: x" at Trace level through the given logger.
  /// </summary>
  public static void ScoreboardMessageWithCallerName(this ILogger logger, string interfaceName,
    string data = "",
  [CallerMemberName] string member = "")
  {
    logger.LogTrace("SCB) " + interfaceName + ": " + member + ": " + data);
  }

  public static async void SetComDebugEnabled(this ILogger logger, bool value)
  {
    // Trace lets every level through for the category, while None silences it.
    var level = value ? LogLevel.Trace : LogLevel.None;
    // Because the method is async void, callers cannot await it, and the new level may not be in
    // force yet when the call returns.
    await SwimmingServerLogger.ChangeMinLogLevel("debugDecCom", level, false);
  }

  public static void SetTimeOfDaySetFlag(this ILogger logger, bool value)
  {
    // The flag is static, so setting it through one logger changes it for every caller.
    SwimmingServerLogger.HasTimeOfDayBeenSet = value;
  }
}
