/*
 * Wraps each workout and group operation of IServerPaceClockController in its own request object;
 * PaceClockGetCurrentWorkoutIdAsync is the one method that takes none. Every return type matches
 * its server counterpart: int for new or current ids, bool for set moves, enable/disable and group
 * updates, and the workout and group models for reads. It has no methods for the Sys6 byte
 * exchange, Initialize or Shutdown.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;

namespace LanviTia.Gen7.Swimming.Common.Interfaces;

public interface ITimerPaceClockFunctions
{
	Task<int> PaceClockAddGroupAsync(PaceClockAddGroupRequest request);
	Task<bool> PaceClockAdvanceSetAsync(PaceClockAdvanceSetRequest request);
	Task<int> PaceClockCreateNewWorkoutAsync(PaceClockCreateNewWorkoutRequest request);
	Task PaceClockDeleteGroupAsync(PaceClockDeleteGroupRequest request);
	Task PaceClockDeleteWorkoutAsync(PaceClockDeleteWorkoutRequest request);
	Task<bool> PaceClockEnableDisableAsync(PaceClockEnableDisableRequest request);
	Task<int> PaceClockGetCurrentWorkoutIdAsync();
	Task<PaceClockWorkoutGroup> PaceClockGetGroupAsync(PaceClockGetGroupRequest request);
	Task<PaceClockWorkout> PaceClockGetWorkoutAsync(PaceClockGetWorkoutRequest request);
	Task<IEnumerable<PaceClockWorkout>> PaceClockGetWorkoutsAsync(PaceClockGetWorkoutsRequest request);
	Task PaceClockLoadWorkoutAsync(PaceClockLoadWorkoutRequest request);
	Task<bool> PaceClockReverseSetAsync(PaceClockReverseSetRequest request);
	Task PaceClockStartGroupsAsync(PaceClockStartGroupsRequest request);
	Task PaceClockStopGroupsAsync(PaceClockStopGroupsRequest request);
	Task<bool> PaceClockUpdateGroupAsync(PaceClockUpdateGroupRequest request);
	Task PaceClockUpdateWorkoutAsync(PaceClockUpdateWorkoutRequest request);
}
