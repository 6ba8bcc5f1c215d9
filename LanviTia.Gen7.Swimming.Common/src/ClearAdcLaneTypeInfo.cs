/*
 * Course-control record naming the course, event end and lane, plus a timing event type.
 */
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Interfaces;

namespace LanviTia.Gen7.Swimming.Common;

public record ClearAdcLaneTypeInfo(
  int CourseId,
  TimingEventEnd EventEnd,
  int LaneNumber,
  TimingEventType Type
) : ICourseControl;
