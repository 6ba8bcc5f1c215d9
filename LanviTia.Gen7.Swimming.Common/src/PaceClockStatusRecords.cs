using System;
using System.Collections.Generic;
using LanviTia.Gen7.Swimming.Common.Enums;

namespace LanviTia.Gen7.Swimming.Common;

/// <summary>
/// Running state of one pace clock group. The nullable values are null while the group has no
/// current set.
/// </summary>
public record PaceClockGroupStatus(int GroupId, int? CurrentSetId, short? CurrentRepCount,
    PaceClockWorkoutGroupState WorkoutGroupState, TimeSpan? CurrentSetTime);

/// <summary>
/// Running state of every group of the loaded workout.
/// </summary>
public record PaceClockWorkoutStatus(int CurrentWorkoutId, List<PaceClockGroupStatus> GroupStatus);

/// <summary>
/// Tells clients that the workout data changed and should be read again.
/// </summary>
public record PaceClockNewDataInfo(int WorkoutId);
