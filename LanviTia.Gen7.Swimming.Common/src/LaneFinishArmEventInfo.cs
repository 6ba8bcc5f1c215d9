/*
 * Extends LaneInfo's course and lane with the number of lengths completed.
 */
namespace LanviTia.Gen7.Swimming.Common;

public record class LaneFinishArmEventInfo(int CourseId, int LaneNumber, int LengthsCompleted) :
   LaneInfo(CourseId, LaneNumber);
