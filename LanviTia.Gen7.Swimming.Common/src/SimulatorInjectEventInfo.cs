/*
 * Bundles a lane, event end, event type, closed flag, time and course ID.
 */
using System;
using LanviTia.Gen7.Swimming.Common.Enums;

namespace LanviTia.Gen7.Swimming.Common;

public record SimulatorInjectEventInfo(int Lane,
    TimingEventEnd EventEnd,
    TimingEventType EventType,
    bool IsClosed,
    TimeSpan Time,
    int CourseId);
