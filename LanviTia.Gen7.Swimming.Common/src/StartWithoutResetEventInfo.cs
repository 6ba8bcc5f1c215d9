/*
 * Immutable record bundling a course id, timing event end, start DateTime and unsigned absolute
 * timestamp.
 */
using System;
using LanviTia.Gen7.Swimming.Common.Enums;

namespace LanviTia.Gen7.Swimming.Common;

public record StartWithoutResetEventInfo(int CourseId, TimingEventEnd EventEnd, DateTime StartTime, uint AbsoluteTimeStamp);
