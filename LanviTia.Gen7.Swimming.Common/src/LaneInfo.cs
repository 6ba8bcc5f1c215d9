using LanviTia.Gen7.Swimming.Common.Interfaces;

namespace LanviTia.Gen7.Swimming.Common;

/// <summary>
/// Immutable data related to a lane. For actions that only need a Course ID and Lane Number 
/// </summary>
/// <param name="CourseId">The 3-chan ID of the course this timing event is related to</param>
/// <param name="LaneNumber">The number of the lane</param>
public record class LaneInfo(int CourseId, int LaneNumber) : ICourseControl;
