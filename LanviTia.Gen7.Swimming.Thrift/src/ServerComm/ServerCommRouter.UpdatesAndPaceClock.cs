using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.Gen7.Swimming.Common.Converters;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Interfaces;
using LanviTia.Gen7.Swimming.Common.Setup;
using LanviTia.Gen7.Swimming.Common.Settings;
using LanviTia.Gen7.Swimming.Thrift.Extensions;
using LanviTia.Gen7.Swimming.Thrift.Types;
using LanviTia.ReportingData;
using Microsoft.Extensions.Logging;
using Polly;
using Polly.CircuitBreaker;
using Polly.Retry;

namespace LanviTia.Gen7.Swimming.Thrift.ServerComm
{
	public abstract partial class ServerCommRouter
	{
		/// <summary>
		/// Test the GPIO leds on the server
		/// </summary>
		/// <param name="wifiLed"></param>
		/// <param name="bluetoothLed"></param>
		/// <returns></returns>
		public Task TestGpioLed(bool wifiLed, bool bluetoothLed)
		{
			return ExecuteInPolicyWithContextName(() => { return Client.TestGpioLedAsync(wifiLed, bluetoothLed, CancellationToken.None); }, nameof(TestGpioLed));
		}

		/// <summary>
		/// Test the power supply gpio bit on the server
		/// </summary>
		/// <returns></returns>
		public Task<int> TestGpioPower()
		{
			return ExecuteInPolicyWithContextName(() => { return Client.TestGpioPowerAsync(CancellationToken.None); }, nameof(TestGpioPower));
		}

		/// <summary>
		/// Test the real-time hardware misc stuff in the server
		/// </summary>
		/// <returns></returns>
		public Task<int> TestMiscHardware()
		{
			return ExecuteInPolicyWithContextName(() => { return Client.TestMiscHardwareAsync(CancellationToken.None); }, nameof(TestMiscHardware));
		}

		/// <summary>
		/// Get the results of a wireless scan
		/// </summary>
		/// <returns></returns>
		public Task<int> TestRetrieveWirelessScanResults()
		{
			return ExecuteInPolicyWithContextName(() => { return Client.TestRetrieveWirelessScanResultsAsync(CancellationToken.None); }, nameof(TestRetrieveWirelessScanResults));
		}

		/// <summary>
		/// Scan for available wireless networks
		/// </summary>
		/// <param name="ssid"></param>
		/// <returns></returns>
		public Task<bool> TestScanWirelessDevices(string ssid)
		{
			return ExecuteInPolicyWithContextName(() => { return Client.TestScanWirelessDevicesAsync(ssid, CancellationToken.None); }, nameof(TestScanWirelessDevices));
		}

		/// <summary>
		/// Set the com loopback in the server
		/// </summary>
		/// <param name="isOn"></param>
		/// <returns></returns>
		public Task TestSetComLoopback(bool isOn)
		{
			return ExecuteInPolicyWithContextName(() => { return Client.TestSetComLoopbackAsync(isOn, CancellationToken.None); }, nameof(TestSetComLoopback));
		}

		/// <summary>
		/// Start the spinning disk speed test on the server
		/// </summary>
		/// <returns></returns>
		public Task TestStartSataSpeedTest()
		{
			return ExecuteInPolicyWithContextName(() => { return Client.TestStartSataSpeedTestAsync(CancellationToken.None); }, nameof(TestStartSataSpeedTest));
		}

		/// <summary>
		/// Start the wireless test on the server
		/// </summary>
		/// <param name="timeInSeconds"></param>
		/// <returns></returns>
		public Task<bool> TestStartWirelessTest(int timeInSeconds)
		{
			return ExecuteInPolicyWithContextName(() => { return Client.StartXbeeTestSequenceAsync(timeInSeconds, CancellationToken.None); }, nameof(TestStartWirelessTest));
		}

		/// <summary>
		/// Test the timing bus integrity
		/// </summary>
		/// <param name="whileOn"></param>
		/// <returns></returns>
		public Task TestTimingBusIntegrity(bool whileOn)
		{
			// Unlike the other calls, this wraps the policy call in Task.Run, so the policy and
			// the client call start on a thread-pool thread and the caller's thread returns before
			// any work begins.
			return Task.Run(() => { return ExecuteInPolicyWithContextName(() => { return Client.TestTimingBusIntegrityAsync(whileOn, CancellationToken.None); }, nameof(TestTimingBusIntegrity)); });
		}

		/// <summary>
		/// Set the hearing ih-232's into a flag mode
		/// </summary>
		/// <param name="outputFlag"></param>
		/// <returns></returns>
		public Task UnlockIh232(ScoreboardOutputFlag outputFlag)
		{
			// The flag enum is cast to byte, so its underlying values must fit in 0..255.
			return ExecuteInPolicyWithContextName(() => { return Client.UnlockViewingPortsAsync((byte)outputFlag, CancellationToken.None); }, nameof(UnlockIh232));
		}

		/// <summary>
		/// Update an athlete on the server
		/// </summary>
		/// <param name="athlete"></param>
		/// <returns></returns>
		public Task<Athlete> UpdateAthlete(Athlete athlete)
		{
			// when running a relay, often there isn't an athlete id, so update it here BEFORE we send it to the server (lazy)
			if (athlete.Team != null && athlete.TeamId == 0)
				athlete.TeamId = athlete.Team.Id;

			// Fills TeamId from the attached Team only when it is still 0, so an id that is
			// already set always wins. The Team object is passed back into the conversion so the
			// returned athlete keeps the same team reference instead of a bare id.
			return ExecuteInPolicyWithContextName(async () => { return (await Client.UpdateAthleteAsync(athlete.ToThriftAthlete(), CancellationToken.None)).FromThriftAthlete(athlete.Team); }, nameof(UpdateAthlete));
		}

		/// <summary>
		/// Update the event sequence for a given session
		/// </summary>
		/// <param name="courseId"></param>
		/// <param name="session"></param>
		/// <param name="events"></param>
		/// <param name="notifyClients"></param>
		/// <returns></returns>
		public Task UpdateEventsForSession(int courseId, Session session, IList<SwimEvent> events, bool notifyClients)
		{
			return ExecuteInPolicyWithContextName(() =>
			{
				// courseId is narrowed to sbyte, so it must stay within -128..127. The events are
				// converted in list order, and that order is the sequence the server receives.
				return Client.UpdateEventsSequenceForSessionAsync((sbyte)courseId, session.Id, events.Select(e => e.ToThriftSwimEvent()).ToList(), notifyClients, CancellationToken.None);
			}, nameof(UpdateEventsForSession));
		}

		/// <summary>
		/// Update the race start time
		/// </summary>
		/// <param name="courseId"></param>
		/// <param name="end"></param>
		/// <param name="realStartTime"></param>
		/// <param name="absoluteTimeStamp"></param>
		/// <returns></returns>
		public Task UpdateRaceStartTime(int courseId, TimingEventEnd end, DateTime realStartTime, uint absoluteTimeStamp)
		{
			return ExecuteInPolicyWithContextName(() =>
			{
				// The start time is sent as DateTime.Ticks, in 100-nanosecond units from year 1,
				// so the receiver must use the same epoch. courseId and end are narrowed to sbyte,
				// so a value outside -128..127 wraps silently; for example, 200 becomes -56.
				return Client.UpdateRaceStartAsync((sbyte)courseId, (sbyte)end, realStartTime.Ticks, absoluteTimeStamp, CancellationToken.None);
			}, nameof(UpdateRaceStartTime));
		}

		/// <summary>
		/// Update the race start time
		/// </summary>
		/// <param name="courseId"></param>
		/// <param name="end"></param>
		/// <param name="realStartTime"></param>
		/// <param name="absoluteTimeStamp"></param>
		/// <returns></returns>
		public Task UpdateRaceStartTimeWrongEnd(int courseId, TimingEventEnd end, DateTime realStartTime, uint absoluteTimeStamp)
		{
			return ExecuteInPolicyWithContextName(() =>
			{
				// Encoded the same way as UpdateRaceStartTime (ticks, sbyte course and end), but
				// sent through the separate wrong-end call.
				return Client.UpdateRaceStartWrongEndAsync((sbyte)courseId, (sbyte)end, realStartTime.Ticks, absoluteTimeStamp, CancellationToken.None);
			}, nameof(UpdateRaceStartTimeWrongEnd));
		}

		/// <summary>
		/// Update the record tags
		/// </summary>
		/// <param name="meet"></param>
		/// <param name="recordTags"></param>
		/// <returns></returns>
		public Task UpdateRecordTags(SwimMeet meet, IList<RecordTag> recordTags)
		{
			return ExecuteInPolicyWithContextName(() => { return Client.UpdateRecordTagsAsync(meet.Id, recordTags.Select(r => r.ToThriftRecordTag()).ToList(), CancellationToken.None); }, nameof(UpdateRecordTags));
		}

		/// <summary>
		/// Update a record time
		/// </summary>
		/// <param name="recordTime"></param>
		/// <returns></returns>
		public Task<RecordTime> UpdateRecordTime(RecordTime recordTime)
		{
			if (recordTime.SwimEvent != null && recordTime.SwimEventId == 0)
				recordTime.SwimEventId = recordTime.SwimEvent.Id;

			// The attached SwimEvent is handed to the conversion so the returned record time is
			// linked to the caller's event object. When SwimEventId was 0 it was copied from that
			// event above, so the server receives a usable foreign key.
			return ExecuteInPolicyWithContextName(async () => { return (await Client.UpdateRecordTimeAsync(recordTime.ToThriftRecordTime(), CancellationToken.None)).FromThriftRecordTime(recordTime.SwimEvent); }, nameof(UpdateRecordTime));
		}

		/// <summary>
		/// Update the scoreboard mapping
		/// </summary>
		/// <param name="mapping"></param>
		/// <returns></returns>
		public Task<ScoreboardMapping> UpdateScoreboardMapping(ScoreboardMapping mapping)
		{
			return ExecuteInPolicyWithContextName(
				async () => { return (await Client.UpdateScoreboardMappingAsync(mapping.ToThriftScoreboardMapping(), CancellationToken.None)).FromThriftScoreboardMapping(); },
				nameof(UpdateScoreboardMapping));
		}

		/// <summary>
		/// Update the serial config based on the data passed in
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		public Task<bool> UpdateSerialConfig(byte[] data)
		{
			return ExecuteInPolicyWithContextName(() => { return Client.UpdateSerialConfigFileAsync(data, CancellationToken.None); }, nameof(UpdateSerialConfig));
		}

		/// <summary>
		/// Update a session on the server
		/// </summary>
		/// <param name="courseId"></param>
		/// <param name="session"></param>
		/// <returns></returns>
		public async Task<Session> UpdateSession(int courseId, Session session)
		{
			// when running a relay, often there isn't an athlete id, so update it here BEFORE we send it to the server (lazy)
			if (session.SwimMeet != null && session.SwimMeetId == 0)
				session.SwimMeetId = session.SwimMeet.Id;

			// The policy wraps only the raw client call. The conversion on the next line runs
			// outside it, so a conversion failure is not retried.
			var s = await ExecuteInPolicyWithContextName(() => { return Client.UpdateSessionAsync((sbyte)courseId, session.ToThriftSession(), CancellationToken.None); }, nameof(UpdateSession));
			// The null-conditional means a null reply from the server gives a null Session rather
			// than an exception. The caller's SwimMeet is reattached to the result, and SwimMeetId
			// was filled from it above when it was 0.
			return s?.FromThriftSession(session.SwimMeet);
		}

		/// <summary>
		/// Update a swim event on the server
		/// </summary>
		/// <param name="swimEvent"></param>
		/// <param name="heatNumber"></param>
		/// <param name="courseId"></param>
		/// <returns></returns>
		public Task<SwimEvent> UpdateSwimEvent(SwimEvent swimEvent, int heatNumber, int courseId)
		{
			if (swimEvent.Session != null && swimEvent.SessionId == 0)
				swimEvent.SessionId = swimEvent.Session.Id;

			// SessionId is copied from the attached Session when it is still 0, and that Session
			// is passed to the conversion so the returned event points at the caller's session
			// object. heatNumber and courseId travel as separate arguments and are not taken from
			// the event.
			return ExecuteInPolicyWithContextName(async () => { return (await Client.UpdateSwimEventAsync(swimEvent.ToThriftSwimEvent(), heatNumber, courseId, CancellationToken.None)).FromThriftSwimEvent(swimEvent.Session); }, nameof(UpdateSwimEvent));
		}

		/// <summary>
		/// Update a swim meet on the server
		/// </summary>
		/// <param name="courseId"></param>
		/// <param name="meet"></param>
		/// <returns></returns>
		public Task<SwimMeet> UpdateSwimMeet(int courseId, SwimMeet meet)
		{
			return ExecuteInPolicyWithContextName(async () => { return (await Client.UpdateSwimMeetAsync((sbyte)courseId, meet.ToThriftSwimMeet(), CancellationToken.None)).FromThriftSwimMeet(); }, nameof(UpdateSwimMeet));
		}

		/// <summary>
		/// Update a team on the server
		/// </summary>
		/// <param name="team"></param>
		/// <returns></returns>
		public Task<Team> UpdateTeam(Team team)
		{
			// when running a relay, often there isn't an athlete id, so update it here BEFORE we send it to the server (lazy)
			if (team.SwimMeet != null && team.SwimMeetId == 0)
				team.SwimMeetId = team.SwimMeet.Id;

			// SwimMeetId is set from the attached SwimMeet only when it is 0, and the same meet
			// object is reattached to the returned team.
			return ExecuteInPolicyWithContextName(async () => { return (await Client.UpdateTeamAsync(team.ToThriftTeam(), CancellationToken.None)).FromThriftTeam(team.SwimMeet); }, nameof(UpdateTeam));
		}

		/// <summary>
		/// Upload a firmware package to the server
		/// </summary>
		/// <param name="fileName"></param>
		/// <param name="packageData"></param>
		/// <returns></returns>
		public Task UploadFirmwarePackage(string fileName, byte[] packageData)
		{
			return ExecuteInPolicyWithContextName(() => { return Client.UploadFirmwarePackageAsync(fileName, packageData, CancellationToken.None); }, nameof(UploadFirmwarePackage));
		}

		/// <summary>
		/// Upload a server update package to the server
		/// </summary>
		/// <param name="fileName"></param>
		/// <param name="packageData"></param>
		/// <returns></returns>
		public Task UploadServerUpdatePackage(string fileName, byte[] packageData)
		{
			return ExecuteInPolicyWithContextName(() => { return Client.UploadServerUpdatePackageAsync(fileName, packageData, CancellationToken.None); }, nameof(UploadServerUpdatePackage));
		}

		#region Pace Clock

		/// <summary>
		/// Add a group to a pace clock workout
		/// </summary>
		/// <param name="workoutId"></param>
		/// <param name="workoutGroupData"></param>
		/// <returns></returns>
		public Task<int> PaceClockAddGroup(int workoutId, PaceClockWorkoutGroup workoutGroupData)
		{
			return ExecuteInPolicyWithContextName(() => { return Client.PCAddGroupAsync(workoutId, workoutGroupData.ToThriftPaceClockWorkoutGroup(), CancellationToken.None); }, nameof(PaceClockAddGroup));
		}

		/// <summary>
		/// Advance the set in the pace clock
		/// </summary>
		/// <param name="groupId"></param>
		/// <returns></returns>
		public Task<bool> PaceClockAdvanceSet(int groupId)
		{
			return ExecuteInPolicyWithContextName(() => { return Client.PCAdvanceSetAsync(groupId, CancellationToken.None); }, nameof(PaceClockAdvanceSet));
		}

		/// <summary>
		/// Create a new pace clock workout
		/// </summary>
		/// <param name="description"></param>
		/// <param name="workoutDate"></param>
		/// <returns></returns>
		public Task<int> PaceClockCreateNewWorkout(string description, DateTime workoutDate)
		{
			// With the null-conditional, a null Client makes the lambda return a null Task rather
			// than throw here. What happens next depends on how ExecuteInPolicyWithContextName
			// handles a null task.
			return ExecuteInPolicyWithContextName(() => { return Client?.PCCreateNewWorkoutAsync(description, workoutDate.Ticks, CancellationToken.None); }, nameof(PaceClockCreateNewWorkout));
		}

		/// <summary>
		/// Delete an individual group from a pace clock workout
		/// </summary>
		/// <param name="workoutId"></param>
		/// <param name="groupId"></param>
		/// <returns></returns>
		public Task<bool> PaceClockDeleteGroup(int workoutId, int groupId)
		{
			return ExecuteInPolicyWithContextName(() => { return Client.PCDeleteGroupAsync(workoutId, groupId, CancellationToken.None); }, nameof(PaceClockDeleteGroup));
		}

		/// <summary>
		/// Delete a pace clock workout
		/// </summary>
		/// <param name="workoutId"></param>
		/// <returns></returns>
		public Task<bool> PaceClockDeleteWorkout(int workoutId)
		{
			return ExecuteInPolicyWithContextName(() => { return Client.PCDeleteWorkoutAsync(workoutId, CancellationToken.None); }, nameof(PaceClockDeleteWorkout));
		}

		/// <summary>
		/// Enable the pace clock
		/// </summary>
		/// <param name="enable"></param>
		/// <returns></returns>
		public Task<bool> PaceClockEnable(bool enable)
		{
			return ExecuteInPolicyWithContextName(() => { return Client.PCSetModeAsync(enable, CancellationToken.None); }, nameof(PaceClockEnable));
		}

		/// <summary>
		/// Get the current workout id from the pace clock
		/// </summary>
		/// <returns></returns>
		public Task<int> PaceClockGetCurrentWorkoutId()
		{
			return ExecuteInPolicyWithContextName(() => { return Client.PCGetCurrentWorkoutIdAsync(CancellationToken.None); }, nameof(PaceClockGetCurrentWorkoutId));
		}

		/// <summary>
		/// Retrieve a specific pace clock group from the server
		/// </summary>
		/// <param name="workoutId"></param>
		/// <param name="groupId"></param>
		/// <returns></returns>
		public async Task<PaceClockWorkoutGroup> PaceClockGetGroup(int workoutId, int groupId)
		{
			// null is passed as the parent, so the returned group is not linked to any workout
			// object. A null reply from the server would throw here, because there is no
			// null-conditional.
			return (await ExecuteInPolicyWithContextName(() => { return Client.PCGetGroupAsync(workoutId, groupId, CancellationToken.None); }, nameof(PaceClockGetGroup))).FromThriftPaceClockWorkoutGroup(null);
		}

		/// <summary>
		/// Retrieve a specific workout from the server
		/// </summary>
		/// <param name="workoutId"></param>
		/// <returns></returns>
		public async Task<PaceClockWorkout> PaceClockGetWorkout(int workoutId)
		{
			return (await ExecuteInPolicyWithContextName(() => { return Client.PCGetworkoutAsync(workoutId, CancellationToken.None); }, nameof(PaceClockGetWorkout)))
				.FromThirftPaceClockWorkout();
		}

		/// <summary>
		/// Retrieve a list of workouts from the server
		/// </summary>
		/// <returns></returns>
		public async Task<List<PaceClockWorkout>> PaceClockGetWorkouts(DateTime startDate, DateTime endDate)
		{
			// The date range is sent as ticks. Each returned workout is converted after the policy
			// call completes, so a conversion error is not retried.
			return (await ExecuteInPolicyWithContextName(async () => { return await Client.PCGetWorkoutsAsync(startDate.Ticks, endDate.Ticks, CancellationToken.None); }, nameof(PaceClockGetWorkouts))).Select(w => w.FromThirftPaceClockWorkout())
				.ToList();
		}

		/// <summary>
		/// Load a specific workout on the server
		/// </summary>
		/// <param name="workoutId"></param>
		/// <param name="pushToServer"></param>
		/// <returns></returns>
		public Task<bool> PaceClockLoadWorkout(int workoutId, bool pushToServer)
		{
			return ExecuteInPolicyWithContextName(() => { return Client.PCLoadWorkoutAsync(workoutId, pushToServer, CancellationToken.None); }, nameof(PaceClockLoadWorkout));
		}

		/// <summary>
		/// Reverse the set on the server
		/// </summary>
		/// <param name="groupId"></param>
		/// <returns></returns>
		public Task<bool> PaceClockReverseSet(int groupId)
		{
			return ExecuteInPolicyWithContextName(() => { return Client.PCReversesetAsync(groupId, CancellationToken.None); }, nameof(PaceClockReverseSet));
		}

		/// <summary>
		/// Start individual pace clock groups
		/// </summary>
		/// <param name="groupIds"></param>
		/// <returns></returns>
		public Task PaceClockStartGroups(IList<int> groupIds)
		{
			// Uses the same null-conditional pattern as PaceClockCreateNewWorkout. ToList copies
			// the ids, so changes the caller makes to groupIds after this call do not reach the
			// request.
			return ExecuteInPolicyWithContextName(() => { return Client?.PCStartGroupsAsync(groupIds.ToList(), CancellationToken.None); }, nameof(PaceClockStartGroups));
		}

		/// <summary>
		/// Stop individual pace clock groups
		/// </summary>
		/// <param name="groupIds"></param>
		/// <returns></returns>
		public Task PaceClockStopGroups(IList<int> groupIds)
		{
			// Uses the same null-conditional and copy behaviour as PaceClockStartGroups.
			return ExecuteInPolicyWithContextName(() => { return Client?.PCStopGroupsAsync(groupIds.ToList(), CancellationToken.None); }, nameof(PaceClockStopGroups));
		}

		/// <summary>
		/// Update a pace clock group
		/// </summary>
		/// <param name="workoutId"></param>
		/// <param name="workoutGroupData"></param>
		/// <returns></returns>
		public Task<bool> PaceClockUpdateGroup(int workoutId, PaceClockWorkoutGroup workoutGroupData)
		{
			return ExecuteInPolicyWithContextName(() => { return Client.PCUpdateGroupAsync(workoutId, workoutGroupData.ToThriftPaceClockWorkoutGroup(), CancellationToken.None); }, nameof(PaceClockUpdateGroup));
		}

		/// <summary>
		/// Update a pace clock workout
		/// </summary>
		/// <param name="workoutId"></param>
		/// <param name="description"></param>
		/// <param name="startDate"></param>
		/// <returns></returns>
		public Task<bool> PaceClockUpdateWorkout(int workoutId, string description, DateTime startDate)
		{
			return ExecuteInPolicyWithContextName(() => { return Client.PCUpdateWorkoutAsync(workoutId, description, startDate.Ticks, CancellationToken.None); }, nameof(PaceClockUpdateWorkout));
		}

		/// <summary>
		/// Poll the status of the pace clock group
		/// </summary>
		/// <returns></returns>
		public Task<PaceClockWorkoutStatus> PollPaceClockStatus()
		{
			return ExecuteInPolicyWithContextName(async () =>
			{
				// The null-conditional lets a null status reply come back as null instead of
				// throwing during conversion.
				return (await Client.PCPollGroupStatusAsync(CancellationToken.None))
					?.FromThriftPaceClockWorkoutStatus();
			}, nameof(PollPaceClockStatus));
		}
		#endregion

		/// <summary>
		/// These private helpers call Client directly, without ExecuteInPolicyWithContextName, so
		/// they get no retry, circuit breaker or named context. Callers must handle failures
		/// themselves.
		/// </summary>
		private async Task<ThriftBackplaneType> GetBackplaneTypeAsync()
		{
			return await Client.GetBackplaneTypeAsync(CancellationToken.None);
		}

		private Task<ThriftPlatformType> GetPlatformTypeAsync()
		{
			return Client.GetPlatformTypeAsync(CancellationToken.None);
		}

		private async Task<List<ThriftRaceUpdateNotification>> GetRaceUpdates()
		{
			return await Client.GetCurrentRaceUpdatesAsync(CancellationToken.None);
		}

		private Task<List<ThriftNodeDiagnosticNotification>> GetTimingBusStatus()
		{
			return Client.GetNodeInfoUpdatesAsync(CancellationToken.None);
		}
	}
}
