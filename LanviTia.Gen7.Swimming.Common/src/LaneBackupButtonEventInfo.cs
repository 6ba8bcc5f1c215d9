/*
 * Immutable lane timing record for one course, with a nullable Time and a calculated-time flag;
 * TimingEventType defaults to None.
 */
using System;

namespace LanviTia.Gen7.Swimming.Common;

public record LaneBackupButtonEventInfo(
    int CourseId,
    int LaneNumber,
    bool IsCalculatedTime,
    TimeSpan? Time,
    Enums.TimingEventEnd TimingEventEnd,
    Enums.TimingEventType TimingEventType = Enums.TimingEventType.None);
