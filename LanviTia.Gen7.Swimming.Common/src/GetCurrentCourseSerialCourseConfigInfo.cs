/*
 * Immutable record that carries a single course id and can be passed wherever an ICourseControl is
 * expected.
 */
using LanviTia.Gen7.Swimming.Common.Interfaces;

namespace LanviTia.Gen7.Swimming.Common;

public record GetCurrentCourseSerialCourseConfigInfo(int CourseId) : ICourseControl;
