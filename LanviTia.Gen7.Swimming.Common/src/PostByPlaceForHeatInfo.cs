/*
 * Same fields as PostByLaneForHeatInfo, but a separate record type, so instances of the two never
 * compare equal.
 */
using System;
using LanviTia.Gen7.Swimming.Common.Interfaces;

namespace LanviTia.Gen7.Swimming.Common;

public record PostByPlaceForHeatInfo(
    Int32 CourseId,
    Int32 HeatId) : ICourseControl
{
} // end of record PostByPlaceForHeatInfo
