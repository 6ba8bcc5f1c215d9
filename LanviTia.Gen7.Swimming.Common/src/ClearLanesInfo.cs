/*
 * Immutable course-control record carrying only a course id, compared by value.
 */
using LanviTia.Gen7.Swimming.Common.Interfaces;

namespace LanviTia.Gen7.Swimming.Common;

public record ClearLanesInfo( int CourseId ) : ICourseControl;
