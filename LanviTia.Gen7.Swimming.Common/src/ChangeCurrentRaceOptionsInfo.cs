using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Interfaces;

namespace LanviTia.Gen7.Swimming.Common
{
    /// <summary>
    /// Indicated that the current race options have been changed.
    /// </summary>
    public record ChangeCurrentRaceOptionsInfo(int CourseId, RaceOptions RaceOptions) : ICourseControl;
}
