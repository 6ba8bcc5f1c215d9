/*
 * Immutable record that pairs a course id with a config id as an ICourseControl.
 */
using LanviTia.Gen7.Swimming.Common.Interfaces;

namespace LanviTia.Gen7.Swimming.Common;

public record ActivateLaneMappingInfo(int CourseId, int ConfigId) : ICourseControl;
