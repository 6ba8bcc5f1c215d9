/*
 * Declares immutable positional records, compared by value, that carry course-scoped parameters;
 * each holds a CourseId except the final packet record, and several implement ICourseControl or
 * derive from LaneInfo so they can be handled through that shared type.
 */
using System;
using System.Collections.Generic;

namespace LanviTia.Gen7.Swimming.Common;

public record CurrentCourseRestoreLaneOriginalPadTimeInfo(Int32 CourseId, Int32 LaneNumber) : LaneInfo(CourseId, LaneNumber);

/// <summary>
/// AlreadyUsed defaults to null when omitted, so callers can construct this record without stating
/// it.
/// </summary>
public record CurrentEventHeatChangeEventInfo(Int32 EventNumber, Int32 HeatNumber, Int32 CourseId, Boolean? AlreadyUsed = null) : Interfaces.ICourseControl;

public record CurrentEventHeatPostByLaneInfo(Int32 CourseId) : Interfaces.ICourseControl;

public record CurrentEventHeatPostByPlaceInfo(Int32 CourseId) : Interfaces.ICourseControl;

public record CurrentPromoteLaneCalculatedBackupTimeInfo(Int32 CourseId, Int32 LaneNumber) : LaneInfo(CourseId, LaneNumber);

public record CurrentRaceDistanceChangedEventInfo(Int32 CourseId, Int32 Distance, Int32 PoolLength);

public record CurrentRaceOptionsChangedEventInfo(Int32 CourseId, Enums.RaceOptions RaceOptions);

public record CurrentSessionChangeEventInfo(Int32 CourseId, Int32 SessionId) : Interfaces.ICourseControl;

public record DataPacket(Int64 PacketNumber, Int64 TotalPackets, IEnumerable<Byte> Data);
