/*
 * Immutable pairing of a configuration id with a course description.
 */
namespace LanviTia.Gen7.Swimming.Common;

public record CourseConfigInfo( int ConfigId, string CourseDescription );
