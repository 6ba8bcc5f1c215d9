/*
 * Declares the server side of the pace clock: workouts, groups within a workout, advancing and
 * reversing sets, starting and stopping groups, and an enable switch. Most of these are async
 * calls that return new ids or bool results. Initialize, Shutdown and GetOutgoingDataSys6 are
 * synchronous, while ParseIncomingDataSys6 returns a Task.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;

namespace LanviTia.Gen7.Swimming.Common.Interfaces;

public interface IServerPaceClockController
{
	bool Enabled { get; }
	Task<int> AddGroup(int workoutId, PaceClockWorkoutGroup workoutGroupData);
	Task<bool> AdvanceSet(int groupId);
	Task<int> CreateNewWorkout(string description, System.DateTime workoutDate);
	Task DeleteGroup(int groupId);
	Task DeleteWorkout(int workoutId);
	Task<int> GetCurrentWorkoutId();
	Task<PaceClockWorkoutGroup> GetGroup(int workoutId, int groupId);
	/// <summary>
	/// Returns a writable IList&lt;byte&gt;, whereas ParseIncomingDataSys6 accepts an
	/// IReadOnlyList&lt;byte&gt;.
	/// </summary>
	IList<byte> GetOutgoingDataSys6();

	Task<PaceClockWorkout> GetWorkout(int workoutId);
	Task<IEnumerable<PaceClockWorkout>> GetWorkouts(System.DateTime startDate, System.DateTime endDate);
	void Initialize();
	Task LoadWorkout(int workoutId, bool clearFirmware);
	Task<bool> PaceClockEnableDisable(bool enabled);
	Task ParseIncomingDataSys6(IReadOnlyList<byte> bytes);
	Task<bool> ReverseSet(int groupId);
	void Shutdown();
	Task StartGroups(IList<int> groupIds);
	Task StopGroups(IList<int> groupIds);
	Task<bool> UpdateGroup(int workoutId, PaceClockWorkoutGroup workoutGroupData);
	Task UpdateWorkout(int workoutId, string description, System.DateTime workoutDate);
}
