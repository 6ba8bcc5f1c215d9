using LanviTia.Gen7.Swimming.Common.Interfaces;

namespace LanviTia.Gen7.Swimming.Common;

/// <summary>
/// Record of a course id and race number that implements ICourseControl; equality compares both
/// values.
/// </summary>
public record GetRawLogForEventHeatInfo(int CourseId, int RaceNumber) : ICourseControl;
