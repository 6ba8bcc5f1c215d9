/*
 * Course-control record carrying an event number and index for one course.
 */
using LanviTia.Gen7.Swimming.Common.Interfaces;

namespace LanviTia.Gen7.Swimming.Common;

public record CreateEventInfo(
  int CourseId,
  int EventNumber,
  int Index
) : ICourseControl;
