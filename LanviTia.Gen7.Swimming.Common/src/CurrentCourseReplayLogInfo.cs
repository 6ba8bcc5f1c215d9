/*
 * Course-control record pairing a course id with a log file name.
 */
using LanviTia.Gen7.Swimming.Common.Interfaces;

namespace LanviTia.Gen7.Swimming.Common;

public record CurrentCourseReplayLogInfo(
  int CourseId,
  string LogFileName
) : ICourseControl;
