/*
 * Immutable record carrying only a course id. Two instances with equal ids compare equal.
 */
namespace LanviTia.Gen7.Swimming.Common;

public record StopAdcStreamsInfo(int CourseId);
