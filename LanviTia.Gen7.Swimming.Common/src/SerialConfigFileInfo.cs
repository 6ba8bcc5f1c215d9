namespace LanviTia.Gen7.Swimming.Common
{
    #region Class instantiators

    /// <summary>
    /// The serial config file info.
    /// </summary>
    public record SerialConfigFileInfo
    {
    }

    /// <summary>
    /// Class to hold info that is returned with SerialCourseConfig.
    /// <seealso cref="Interfaces.ICourseControl" />
    /// </summary>
    public record SerialCourseConfigInfo(int CourseId, int CourseToUseId)
        : Interfaces.ICourseControl;

    #endregion Class instantiators
}
