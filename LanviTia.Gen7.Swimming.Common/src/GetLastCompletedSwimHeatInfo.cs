namespace LanviTia.Gen7.Swimming.Common;

/// <summary>
/// Record of a session id and Includes strings; params gives an empty array when no strings are
/// passed.
/// </summary>
public record GetLastCompletedSwimHeatInfo(int SessionId, params string[] Includes);
