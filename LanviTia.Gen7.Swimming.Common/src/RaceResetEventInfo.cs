namespace LanviTia.Gen7.Swimming.Common;

/// <summary>
/// Record equality compares all three values, so resets with different RaceId never compare equal.
/// </summary>
public record RaceResetEventInfo(int CourseId, bool PotentialFalseStart, int RaceId);
// This is the data that will go on the RaceResetEvent event
