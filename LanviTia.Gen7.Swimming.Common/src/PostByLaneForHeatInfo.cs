/*
 * Immutable record naming a course and heat, usable wherever an ICourseControl is expected.
 */
using System;
using LanviTia.Gen7.Swimming.Common.Interfaces;

namespace LanviTia.Gen7.Swimming.Common;

public record PostByLaneForHeatInfo(
    Int32 CourseId,
    Int32 HeatId) : ICourseControl
{
} // end of record PostByLaneForHeatInfo
