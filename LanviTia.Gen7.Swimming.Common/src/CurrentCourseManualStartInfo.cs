/*
 * Course-control record carrying just a course id, compared by value.
 */
using LanviTia.Gen7.Swimming.Common.Interfaces;

namespace LanviTia.Gen7.Swimming.Common;

public record CurrentCourseManualStartInfo( int CourseId ) : ICourseControl;
