/*
 * Lane touch event data holding the course, lane, touch type and number of lengths completed.
 */
using LanviTia.Gen7.Swimming.Common.Enums;

namespace LanviTia.Gen7.Swimming.Common
{

    public record LaneTouchEventInfo(int CourseId, int LaneNumber, LaneTouchType TouchType, int LengthsCompleted)
        : LaneInfo(CourseId, LaneNumber)
    { }
}
