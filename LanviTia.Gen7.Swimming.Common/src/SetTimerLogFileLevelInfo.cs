/*
 * Immutable record whose only property is a Microsoft.Extensions.Logging LogLevel value.
 */
using Microsoft.Extensions.Logging;

namespace LanviTia.Gen7.Swimming.Common;

public record SetTimerLogFileLevelInfo(LogLevel Level);
