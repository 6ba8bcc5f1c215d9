/*
 * Immutable record holding a new race distance for one lane of a course.
 */
using LanviTia.Gen7.Swimming.Common.Interfaces;

namespace LanviTia.Gen7.Swimming.Common
{
    public record LaneRaceDistanceChangedEventInfo(int CourseId, int LaneNumber, int Distance)
        : ICourseControl
    { }
}
