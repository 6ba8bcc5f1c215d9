namespace LanviTia.Gen7.Swimming.Common
{
    using JetBrains.Annotations;

    /// <summary>
    ///     Class to hold info that is returned on
    /// <see cref="RegisterControlForCourseEvent" />
    ///  <seealso cref="Interfaces.ICourseControl" />
    /// </summary>
    public record RegisterControlForCourseInfo(int CourseId)
        : Interfaces.ICourseControl;
}
