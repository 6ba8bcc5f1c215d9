using LanviTia.Gen7.Swimming.Common.Interfaces;

namespace LanviTia.Gen7.Swimming.Common
{
    /// <summary>
    /// Indicates that the current race distance has been changed.
    /// </summary>
    public record ChangeCurrentRaceDistanceInfo(int CourseId, int Distance) : ICourseControl;
}
