/*
 * Logging helpers that put the calling member's name, supplied by the compiler through
 * CallerMemberName, into a composite format string, then pass the finished text to the matching
 * ILogger level.
 */
using System.Runtime.CompilerServices;

using JetBrains.Annotations;

using Microsoft.Extensions.Logging;

using System;

namespace LanviTia.Gen7.Swimming.Common.Extensions
{
    public static class ILoggerExtensions
    {
        [StringFormatMethod("format")]
        public static void LogDebugWithCallerName(this ILogger logger,string format = "{0}", [CallerMemberName] string member = "" )
        {
            logger.LogDebug(string.Format(format, member));
        }

        [StringFormatMethod("format")]
        public static void LogErrorWithCallerName(this ILogger logger, Exception exception, string format = "{0}|", [CallerMemberName] string member = "")
        {
            logger.LogError(exception, string.Format(format, member));
        }

        [StringFormatMethod("format")]
        public static void LogInformationWithCallerName(this ILogger logger, string format = "{0}", [CallerMemberName] string member = "")
        {
            logger.LogInformation(string.Format(format, member));
        }

        [StringFormatMethod("format")]
        public static void LogTraceWithCallerName(this ILogger logger, string format = "{0}", [CallerMemberName] string member = "")
        {
            logger.LogTrace(string.Format(format, member));
        }

        [StringFormatMethod("format")]
        public static void LogWarningWithCallerName(this ILogger logger, string message = "", string format = "{0}|{1}", [CallerMemberName] string member = "")
        {
            logger.LogWarning(string.Format(format, member, message));
        }
    }
}
