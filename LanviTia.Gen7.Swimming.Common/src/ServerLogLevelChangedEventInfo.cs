using Microsoft.Extensions.Logging;

namespace LanviTia.Gen7.Swimming.Common;

/// <summary>
///     Reports a change in the server's most verbose logging level.
/// </summary>
/// <param name="Level">
///     The new logging level in force. After receipt of this type of message clients should expect all
///     severities above and including this logging level will be published to logging outputs such as the console or to a
///     logging file.
/// </param>
public record ServerLogLevelChangedEventInfo(LogLevel Level);
