/*
 * Split-update event data for one lane, carrying only LaneInfo's course and lane numbers.
 */
namespace LanviTia.Gen7.Swimming.Common
{
    public record LaneUpdateSplitsEventInfo(int CourseId, int LaneNumber) : LaneInfo(CourseId, LaneNumber)
    { }
}
