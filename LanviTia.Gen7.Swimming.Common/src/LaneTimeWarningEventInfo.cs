/*
 * Lane time-warning event data, where IsSet tells whether the warning is set or cleared.
 */
namespace LanviTia.Gen7.Swimming.Common
{

    public record LaneTimeWarningEventInfo(int CourseId, int LaneNumber, bool IsSet)
        : LaneInfo(CourseId, LaneNumber)
    { }
}
