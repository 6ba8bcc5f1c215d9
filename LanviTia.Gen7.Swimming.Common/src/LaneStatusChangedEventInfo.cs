/*
 * Immutable record that ties one course lane and end to a TimingStatus.
 */
namespace LanviTia.Gen7.Swimming.Common;

public record LaneStatusChangedEventInfo(
    int CourseId,
    int LaneNumber,
    Enums.TimingEventEnd End,
    Enums.TimingStatus Status);
