/*
 * Course-configuration check results with consecutive values: Ok is zero and each failure kind
 * takes the next integer, from DuplicateCourseIds at 1 through MissingStartNode at 15. There is no
 * Flags attribute and the values are not separate bits, so one value holds one result.
 */
namespace LanviTia.Gen7.Swimming.Common.Enums;

/// <remarks><see cref="LanviTia.Gen7.Swimming.Common.SerialCourseConfig.CourseConfiguration"/>: <see cref="LanviTia.Gen7.Swimming.Common.SerialCourseFileHandling.FileHandlingHelper.VerifyCourseConfig"/></remarks>
/// <seealso cref="LanviTia.Gen7.Swimming.Common.SerialCourseFileHandling.FileHandlingHelper"/>
public enum SerialCourseConfigValidationFlags
{
    Ok = 0,
    DuplicateCourseIds,
    DuplicateSegmentIds,
    MissingSpeakerConfig,
    DuplicateLaneNumbers,
    DuplicateAddress,
    MissingLane1,
    GapsInLanes,
    NearEndMissing,
    NearEndAndFarEndAreSame,
    NearEndLaneNumbersExceedLaneCount,
    FarEndLaneNumbersExceedLaneCount,
    NodeAssignedToNearAndFar,
    NearEndIncorrectDeckplateCount,
    FarEndIncorrectDeckplateCount,
    MissingStartNode
}
