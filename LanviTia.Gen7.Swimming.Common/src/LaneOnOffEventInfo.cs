/*
 * Extends LaneInfo with separate on, finished and reset flags for a lane.
 */
using LanviTia.Gen7.Swimming.Common.Enums;

namespace LanviTia.Gen7.Swimming.Common;

public record class LaneOnOffEventInfo(int CourseId, int LaneNumber, bool IsOn, bool IsFinished, bool IsReset) :
   LaneInfo(CourseId, LaneNumber);
