/*
 * Holds event end, closed flag, time and course ID, with no lane.
 */
using System;
using LanviTia.Gen7.Swimming.Common.Enums;

namespace LanviTia.Gen7.Swimming.Common;

public record SimulatorInjectStartInfo(TimingEventEnd EventEnd,
    bool IsClosed,
    TimeSpan Time,
    int CourseId);
