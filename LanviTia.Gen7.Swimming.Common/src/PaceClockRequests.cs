/*
 * Request records for the pace clock calls. Each holds only plain values or one workout group, so
 * that it can be passed whole as a single argument.
 */
using System;
using System.Collections.Generic;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;

namespace LanviTia.Gen7.Swimming.Common;

// Arguments of the ITimerPaceClockFunctions calls; each carries the parameters of the matching
// IServerPaceClockController method.

public record PaceClockAdvanceSetRequest(int GroupId);

public record PaceClockCreateNewWorkoutRequest(string Description, DateTime WorkoutDate);

public record PaceClockDeleteGroupRequest(int GroupId);

public record PaceClockDeleteWorkoutRequest(int WorkoutId);

public record PaceClockEnableDisableRequest(bool Enabled);

/// <summary>
/// Workouts are named by WorkoutId and groups by GroupId, and looking up or updating a group needs
/// both ids.
/// </summary>
public record PaceClockGetGroupRequest(int WorkoutId, int GroupId);

public record PaceClockGetWorkoutRequest(int WorkoutId);

public record PaceClockGetWorkoutsRequest(DateTime StartDate, DateTime EndDate);

public record PaceClockLoadWorkoutRequest(int WorkoutId, bool ClearFirmware);

public record PaceClockReverseSetRequest(int GroupId);

/// <summary>
/// Start and stop each take a list of group ids, so several groups change in one call.
/// </summary>
public record PaceClockStartGroupsRequest(IList<int> GroupIds);

public record PaceClockStopGroupsRequest(IList<int> GroupIds);

public record PaceClockUpdateGroupRequest(int WorkoutId, PaceClockWorkoutGroup GroupData);

public record PaceClockUpdateWorkoutRequest(int WorkoutId, string Description, DateTime WorkoutDate);
