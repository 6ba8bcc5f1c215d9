/*
 * Carries a course ID and lane number, passing both to LaneInfo.
 */
namespace LanviTia.Gen7.Swimming.Common;

public record SetLaneSplitArmInfo(int CourseId, int LaneNumber) : LaneInfo(CourseId, LaneNumber);
