/*
 * Immutable course-control record naming the course, event end and lane.
 */
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Interfaces;

namespace LanviTia.Gen7.Swimming.Common;

public record ClearAdcLaneInfo(
  int CourseId,
  TimingEventEnd EventEnd,
  int LaneNumber
) : ICourseControl;
