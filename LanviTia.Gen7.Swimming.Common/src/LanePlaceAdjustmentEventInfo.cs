/*
 * Extends LaneInfo with a PlaceAdjustmentFlags value and whether that adjustment is set.
 */
using LanviTia.Gen7.Swimming.Common.Enums;

namespace LanviTia.Gen7.Swimming.Common;
public record class LanePlaceAdjustmentEventInfo(int CourseId, int LaneNumber, PlaceAdjustmentFlags PlaceAdjustment, bool IsSet) :
   LaneInfo(CourseId, LaneNumber);
