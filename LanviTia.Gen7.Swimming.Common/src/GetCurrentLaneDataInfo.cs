/*
 * Record pairing a course id with a lane number, passing both unchanged to the LaneInfo base
 * constructor.
 */
namespace LanviTia.Gen7.Swimming.Common;

public record GetCurrentLaneDataInfo(int CourseId, int LaneNumber) : LaneInfo(
	CourseId, LaneNumber);
