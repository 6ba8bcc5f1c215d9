/*
 * Course-control record holding only a course id, with value-based equality.
 */
using LanviTia.Gen7.Swimming.Common.Interfaces;

namespace LanviTia.Gen7.Swimming.Common;

public record CurrentCourseRequestResetInfo( int CourseId ) : ICourseControl;
