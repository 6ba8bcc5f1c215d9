/*
 * Immutable positional record pairing a course id with a slow-timing flag, compared by value.
 */
namespace LanviTia.Gen7.Swimming.Common;

public record StartStepResponseInfo(int CourseId, bool UseSlowTiming);
