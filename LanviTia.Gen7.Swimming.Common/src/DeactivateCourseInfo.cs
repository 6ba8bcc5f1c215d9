/*
 * Immutable course-id record that can be passed as an ICourseControl value.
 */
using LanviTia.Gen7.Swimming.Common.Interfaces;

namespace LanviTia.Gen7.Swimming.Common
{
    public record DeactivateCourseInfo(int CourseId) : ICourseControl;
}
