/*
 * Immutable request record holding a single string pass key and nothing else.
 */
namespace LanviTia.Gen7.Swimming.Common;

public record ShutdownTimerRequest(string PassKey);
