/*
 * Immutable value-equal record that carries one course id as an ICourseControl.
 */
using LanviTia.Gen7.Swimming.Common.Interfaces;

namespace LanviTia.Gen7.Swimming.Common;

public record ActivateCourseInfo(int CourseId) : ICourseControl;
