/*
 * Immutable record pairing a course id with a session id, compared by value.
 */
namespace LanviTia.Gen7.Swimming.ServerCommon.Models;

public record ActiveSessionInfo(int CourseId, int SessionId);
