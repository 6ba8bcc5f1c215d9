/*
 * Start record holding closed and manual flags, a DateTime alongside a separate long timestamp,
 * and the end.
 */
using System;

namespace LanviTia.Gen7.Swimming.Common;

public record RaceStartedEventInfo(
    int CourseId,
    bool IsClosed,
    bool ManualStart,
    DateTime RealStartTime,
    long TimeStamp,
    Enums.TimingEventEnd TimingEventEnd);
