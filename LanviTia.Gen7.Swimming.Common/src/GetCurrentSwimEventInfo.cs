/*
 * Value-equal record carrying only a course id, typed as an ICourseControl.
 */
using LanviTia.Gen7.Swimming.Common.Interfaces;

namespace LanviTia.Gen7.Swimming.Common;

public record GetCurrentSwimEventInfo(int CourseId) : ICourseControl;
