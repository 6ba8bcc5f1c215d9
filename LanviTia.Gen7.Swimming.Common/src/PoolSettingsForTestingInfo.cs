/*
 * Immutable record holding one course's lane count, lane order, course length choice and two end
 * delays.
 */
using System;

namespace LanviTia.Gen7.Swimming.Common;

public record PoolSettingsForTestingInfo(
    Int32 CourseId, 
    Int32 LanesInPool,
    Boolean LanesReversed, 
    Boolean UseLongCourse,
    Int32 NearEndDelay,
    Int32 FarEndDelay)
{
} // end of record PoolSettingsForTestingInfo
