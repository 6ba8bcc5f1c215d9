/*
 * Declares the asynchronous operation contract for a timer service, nested in the partial
 * Gen7Timer class so callers refer to it as Gen7Timer.IAsync. Every member returns Task or Task<T>
 * and ends with a CancellationToken that defaults to default, so callers may omit it and get a
 * token that never cancels. Arguments and results are primitives, byte arrays, generic lists and
 * the Thrift types from the Types namespace. The interface holds no state and enforces no call
 * order. Any sequencing between request, readiness and fetch members, or between add, update and
 * remove members, is left to the implementation.
 */
using System.Threading;
using System.Threading.Tasks;





#pragma warning disable IDE0079  // remove unnecessary pragmas
#pragma warning disable IDE1006  // parts of the code use IDL spelling

namespace LanviTia.Gen7.Swimming.Thrift {
  public partial class Gen7Timer {
    /// <summary>
    /// Implementers must supply every member below with exactly these signatures. Changing, adding
    /// or reordering parameters breaks every implementer and every caller that passes arguments by
    /// position. Because the CancellationToken is optional and always last, a new required
    /// parameter placed before it changes each call site that passes a token positionally.
    /// </summary>
    public interface IAsync {
      /// <summary>
      /// Most members take the course selector as sbyte, which holds only -128 to 127. Converting a
      /// wider id needs an explicit cast, and in an unchecked context (sbyte)200 wraps to -56, so
      /// check the range before the cast.
      /// </summary>
      Task ActivateCourseAsync(sbyte courseId, CancellationToken cancellationToken = default);
      /// <summary>
      /// Takes two course identifiers of different widths: courseId as sbyte and courseToUseId as
      /// int. The same number may need a cast for one argument and not the other.
      /// SetSerialCourseConfigAsync uses the same pair and also returns Task&lt;bool&gt;.
      /// </summary>
      Task<bool> ActivateLaneMappingAsync(sbyte courseId, int courseToUseId, CancellationToken cancellationToken = default);
      /// <summary>
      /// Each add member takes an instance of a Thrift type and returns Task&lt;T&gt; of that same
      /// type. Callers should read the awaited result. Whether the argument object itself changes
      /// depends on the implementation.
      /// </summary>
      Task<LanviTia.Gen7.Swimming.Thrift.Types.ThriftAthlete> AddAthleteAsync(LanviTia.Gen7.Swimming.Thrift.Types.ThriftAthlete athlete, CancellationToken cancellationToken = default);
      Task<LanviTia.Gen7.Swimming.Thrift.Types.ThriftRecordTime> AddRecordTimeAsync(LanviTia.Gen7.Swimming.Thrift.Types.ThriftRecordTime recordTime, CancellationToken cancellationToken = default);
      Task<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSession> AddSessionAsync(LanviTia.Gen7.Swimming.Thrift.Types.ThriftSession session, CancellationToken cancellationToken = default);
      Task<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSwimEvent> AddSwimEventAsync(LanviTia.Gen7.Swimming.Thrift.Types.ThriftSwimEvent swimEvent, CancellationToken cancellationToken = default);
      Task<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSwimMeet> AddSwimMeetAsync(LanviTia.Gen7.Swimming.Thrift.Types.ThriftSwimMeet meet, CancellationToken cancellationToken = default);
      Task<LanviTia.Gen7.Swimming.Thrift.Types.ThriftTeam> AddTeamAsync(LanviTia.Gen7.Swimming.Thrift.Types.ThriftTeam team, CancellationToken cancellationToken = default);
      /// <summary>
      /// Returns Task&lt;bool&gt;, so a negative outcome can come back as false rather than as a
      /// fault. Callers need to check the value as well as await for exceptions. The three strings
      /// are positional in the order clientId, token, clientVersion, and swapping two of them still
      /// compiles.
      /// </summary>
      Task<bool> AuthenticateAsync(string clientId, string token, string clientVersion, CancellationToken cancellationToken = default);
      /// <summary>
      /// Distance is an int while the course stays sbyte, so only the course argument is subject to
      /// the narrow range.
      /// </summary>
      Task ChangeCurrentRaceDistanceAsync(sbyte courseId, int distance, CancellationToken cancellationToken = default);
      Task ChangeCurrentRaceOptiosnAsync(sbyte courseId, LanviTia.Gen7.Swimming.Thrift.Types.ThriftRaceOptions raceOptions, CancellationToken cancellationToken = default);
      /// <summary>
      /// The argument order is course, eventEnd, laneNumber, then type. The sbyte lane sits between
      /// two Thrift-typed arguments, so named arguments make mismatched calls easier to spot.
      /// </summary>
      Task ClearAdcLaneDeviceAsync(sbyte courseId, LanviTia.Gen7.Swimming.Thrift.Types.ThriftTimingEventEnd eventEnd, sbyte laneNumber, LanviTia.Gen7.Swimming.Thrift.Types.ThriftTimingEventType type, CancellationToken cancellationToken = default);
      Task ClearLanesAsync(sbyte courseId, CancellationToken cancellationToken = default);
      /// <summary>
      /// Like AuthenticateAsync, this returns a bool result, so callers must inspect the returned
      /// value and not treat a completed task alone as success.
      /// </summary>
      Task<bool> ConnectAsync(string clientToken, CancellationToken cancellationToken = default);
      Task DeactivateCourseAsync(sbyte courseId, CancellationToken cancellationToken = default);
      /// <summary>
      /// The parameter is the concrete List&lt;string&gt; type rather than an interface. Callers
      /// holding an array or another collection must build a List first.
      /// </summary>
      Task EnableTimerLicensedFeaturesAsync(global::System.Collections.Generic.List<string> features, CancellationToken cancellationToken = default);
      /// <summary>
      /// The parameterless members that fetch ADC values, race, lane and node-info updates each
      /// return a generic List. Callers should handle an empty list as well as a populated one.
      /// </summary>
      Task<global::System.Collections.Generic.List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftAdcStreamInfo>> GetAdcValueUpdatesAsync(CancellationToken cancellationToken = default);
      Task<global::System.Collections.Generic.List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSerialCourseInfo>> GetAllSerialCourseConfigsAsync(CancellationToken cancellationToken = default);
      Task<global::System.Collections.Generic.List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSerialSegment>> GetAllSerialSegmentsAsync(CancellationToken cancellationToken = default);
      Task<global::System.Collections.Generic.List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSession>> GetAllSessionsAsync(CancellationToken cancellationToken = default);
      Task<LanviTia.Gen7.Swimming.Thrift.Types.ThriftAthlete> GetAthleteAsync(int athleteId, CancellationToken cancellationToken = default);
      /// <summary>
      /// Team, athlete, session, meet, event and heat identifiers are int throughout. Only course,
      /// lane number and a few tuning values are sbyte.
      /// </summary>
      Task<global::System.Collections.Generic.List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftAthlete>> GetAthletesAsync(int teamId, CancellationToken cancellationToken = default);
      Task<LanviTia.Gen7.Swimming.Thrift.Types.ThriftBackplaneType> GetBackplaneTypeAsync(CancellationToken cancellationToken = default);
      Task<global::System.Collections.Generic.List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftGen7DeviceNode>> GetConnectedDevicesAsync(CancellationToken cancellationToken = default);
      /// <summary>
      /// Returns a bare int, so its meaning comes only from the implementation. No Thrift type
      /// wraps it.
      /// </summary>
      Task<int> GetCourseNumberAssingmentAsync(CancellationToken cancellationToken = default);
      Task<LanviTia.Gen7.Swimming.Thrift.Types.ThriftEventHeatInfo> GetCurrentEventHeatAsync(sbyte courseId, CancellationToken cancellationToken = default);
      Task<LanviTia.Gen7.Swimming.Thrift.Types.ThriftLane> GetCurrentLaneDataAsync(sbyte courseId, sbyte laneNumber, CancellationToken cancellationToken = default);
      Task<global::System.Collections.Generic.List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftRaceUpdateNotification>> GetCurrentRaceUpdatesAsync(CancellationToken cancellationToken = default);
      /// <summary>
      /// Several members return raw byte[] payloads with no declared format or length.
      /// Interpretation is left entirely to the caller.
      /// </summary>
      Task<byte[]> GetCurrentSerialConfigFileAsync(CancellationToken cancellationToken = default);
      Task<byte[]> GetCurrentSessionRawLogsAsync(CancellationToken cancellationToken = default);
      Task<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSwimEvent> GetCurrentSwimEventAsync(sbyte courseId, CancellationToken cancellationToken = default);
      /// <summary>
      /// Two adjacent bool flags, includeLanes then includeSplits, are easy to swap when passed
      /// positionally. Passing both as named arguments guards against that.
      /// </summary>
      Task<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSwimHeat> GetCurrentSwimHeatAsync(sbyte courseId, bool includeLanes, bool includeSplits, CancellationToken cancellationToken = default);
      Task<global::System.Collections.Generic.List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftLaneStatus>> GetCurrentSwimHeatStatusAsync(sbyte courseId, CancellationToken cancellationToken = default);
      Task<global::System.Collections.Generic.List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSwimEvent>> GetEventsSequenceForSessionAsync(int sessionId, CancellationToken cancellationToken = default);
      Task<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSwimmingSettings> GetFactoryDefaultsAsync(CancellationToken cancellationToken = default);
      Task<global::System.Collections.Generic.List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftFirmwareUpdateInfo>> GetFirmwareUpdateStatusAsync(CancellationToken cancellationToken = default);
      Task<global::System.Collections.Generic.List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftHardwareVersionInfo>> GetHardwareVersionsAsync(CancellationToken cancellationToken = default);
      /// <summary>
      /// Looks up a heat id from three ints: sessionId, eventNumber and heatNumber. The next member
      /// reaches the same int result from sessionId and a single raceNumber instead.
      /// </summary>
      Task<int> GetHeatIdAsync(int sessionId, int eventNumber, int heatNumber, CancellationToken cancellationToken = default);
      Task<int> GetHeatIdByRaceNumberAsync(int sessionId, int raceNumber, CancellationToken cancellationToken = default);
      Task<global::System.Collections.Generic.List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSwimHeat>> GetHeatsForEventAsync(int eventId, CancellationToken cancellationToken = default);
      Task<global::System.Collections.Generic.List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftLaneInputDetectionStatus>> GetLaneDetectionStatusAsync(sbyte courseId, CancellationToken cancellationToken = default);
      Task<global::System.Collections.Generic.List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftLaneNotification>> GetLaneUpdatesAsync(CancellationToken cancellationToken = default);
      Task<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSwimHeat> GetLastCompletedSwimHeatAsync(sbyte courseId, CancellationToken cancellationToken = default);
      Task<byte[]> GetLatestDebugLogAsync(CancellationToken cancellationToken = default);
      /// <summary>
      /// The chunk argument and the count from GetLatestLogChunkCountAsync are both int, and each
      /// call returns one byte[]. The numbering base for chunks is set by the implementation.
      /// </summary>
      Task<byte[]> GetLatestLogAsync(int chunk, CancellationToken cancellationToken = default);
      Task<int> GetLatestLogChunkCountAsync(CancellationToken cancellationToken = default);
      Task<global::System.Collections.Generic.List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSwimMeet>> GetMeetsWithSessionsAsync(CancellationToken cancellationToken = default);
      Task<global::System.Collections.Generic.List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftNodeDiagnosticNotification>> GetNodeInfoUpdatesAsync(CancellationToken cancellationToken = default);
      Task<LanviTia.Gen7.Swimming.Thrift.Types.ThriftPlatformType> GetPlatformTypeAsync(CancellationToken cancellationToken = default);
      Task<LanviTia.Gen7.Swimming.Thrift.Types.ThriftPowerState> GetPowerStateAsync(CancellationToken cancellationToken = default);
      Task<LanviTia.Gen7.Swimming.Thrift.Types.ThriftProductionLogData> GetProductionLogDataAsync(CancellationToken cancellationToken = default);
      /// <summary>
      /// Mixes an sbyte course with an int raceNumber and returns raw bytes. This matches the
      /// byte[] pattern of the other log members.
      /// </summary>
      Task<byte[]> GetRawLogForEventHeatAsync(sbyte courseId, int raceNumber, CancellationToken cancellationToken = default);
      Task<global::System.Collections.Generic.List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftRecordTime>> GetRecordsForEventAsync(int eventId, CancellationToken cancellationToken = default);
      Task<string> GetSataSpeedTestResultAsync(CancellationToken cancellationToken = default);
      Task<global::System.Collections.Generic.List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSavedRaceUpdateInfo>> GetSavedRaceUpdatesAsync(CancellationToken cancellationToken = default);
      /// <summary>
      /// Returns an int, while SetSerialCourseConfigAsync takes the matching courseToUseId as int.
      /// A value read here can therefore be passed there without conversion.
      /// </summary>
      Task<int> GetSerialCourseConfigAsync(sbyte courseId, CancellationToken cancellationToken = default);
      Task<global::System.Collections.Generic.List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftLoadedAssemblyInfo>> GetServerAssembliesAsync(CancellationToken cancellationToken = default);
      Task<string> GetServerSemanticVersionAsync(CancellationToken cancellationToken = default);
      Task<string> GetServerVersionAsync(CancellationToken cancellationToken = default);
      Task<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSession> GetSessionAsync(int sessionId, CancellationToken cancellationToken = default);
      Task<global::System.Collections.Generic.List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSession>> GetSessionsAsync(int meetId, CancellationToken cancellationToken = default);
      Task<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSwimmingSettings> GetSettingsAsync(CancellationToken cancellationToken = default);
      Task<LanviTia.Gen7.Swimming.Thrift.Types.ThriftStartList> GetStartListAsync(sbyte courseId, int eventNumber, int heatNumber, CancellationToken cancellationToken = default);
      Task<global::System.Collections.Generic.List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftStartReaction>> GetStartReactionsAsync(sbyte courseId, CancellationToken cancellationToken = default);
      Task<byte[]> GetStartupDiagnosticsZipAsync(CancellationToken cancellationToken = default);
      Task<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSwimEvent> GetSwimEventAsync(int eventId, CancellationToken cancellationToken = default);
      Task<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSwimHeat> GetSwimHeatAsync(int heatId, CancellationToken cancellationToken = default);
      Task<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSwimMeet> GetSwimMeetAsync(int meetId, CancellationToken cancellationToken = default);
      Task<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSystemCourseStatus> GetSystemCourseStatusAsync(CancellationToken cancellationToken = default);
      Task<LanviTia.Gen7.Swimming.Thrift.Types.ThriftTeam> GetTeamAsync(int teamId, CancellationToken cancellationToken = default);
      Task<global::System.Collections.Generic.List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftTeam>> GetTeamsAsync(int meetId, CancellationToken cancellationToken = default);
      /// <summary>
      /// Returns time of day as long, the same width SyncTimeOfDayToServerAsync accepts. A value
      /// can go round trip without narrowing.
      /// </summary>
      Task<long> GetTimeOfDayAsync(CancellationToken cancellationToken = default);
      Task<string> GetTimerSerialNumberAsync(CancellationToken cancellationToken = default);
      /// <summary>
      /// Voltages come back as List&lt;double&gt;. The interface does not tie an index to any
      /// particular source.
      /// </summary>
      Task<global::System.Collections.Generic.List<double>> GetTimerVoltagesAsync(CancellationToken cancellationToken = default);
      Task<global::System.Collections.Generic.List<int>> GetTimingBusIntegrityResultsAsync(CancellationToken cancellationToken = default);
      Task<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSwimmingSettings> GetUserDefaultsAsync(CancellationToken cancellationToken = default);
      Task<global::System.Collections.Generic.List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftVersionMismatch>> GetVersionMismatchesAsync(CancellationToken cancellationToken = default);
      /// <summary>
      /// Takes one bool and returns a bool. The returned value is the only result channel besides a
      /// faulted task.
      /// </summary>
      Task<bool> HeartBeatAsync(bool inDebugMode, CancellationToken cancellationToken = default);
      Task<bool> IsLatestLogReadyAsync(CancellationToken cancellationToken = default);
      Task<bool> IsStartupDiagnosticsZipReadyAsync(CancellationToken cancellationToken = default);
      Task ManualStartAsync(sbyte courseId, CancellationToken cancellationToken = default);
      /// <summary>
      /// The members from here to PCUpdateWorkoutAsync share int workout and group identifiers.
      /// Several of them report outcome through Task&lt;bool&gt; rather than through faults alone.
      /// </summary>
      Task<int> PCAddGroupAsync(int workoutId, LanviTia.Gen7.Swimming.Thrift.Types.ThriftPaceClockWorkoutGroup groupData, CancellationToken cancellationToken = default);
      Task<bool> PCAdvanceSetAsync(int groupId, CancellationToken cancellationToken = default);
      /// <summary>
      /// The int result has the same type as every workoutId parameter in this group. The workout
      /// date is passed as a long.
      /// </summary>
      Task<int> PCCreateNewWorkoutAsync(string description, long workoutDate, CancellationToken cancellationToken = default);
      Task<bool> PCDeleteGroupAsync(int workoutId, int groupId, CancellationToken cancellationToken = default);
      Task<bool> PCDeleteWorkoutAsync(int workoutId, CancellationToken cancellationToken = default);
      Task<int> PCGetCurrentWorkoutIdAsync(CancellationToken cancellationToken = default);
      Task<LanviTia.Gen7.Swimming.Thrift.Types.ThriftPaceClockWorkoutGroup> PCGetGroupAsync(int workoutId, int groupId, CancellationToken cancellationToken = default);
      Task<LanviTia.Gen7.Swimming.Thrift.Types.ThriftPaceClockWorkout> PCGetworkoutAsync(int workoutId, CancellationToken cancellationToken = default);
      /// <summary>
      /// The range is given as two long values in start, end order. Both are positional, so
      /// swapping them still compiles.
      /// </summary>
      Task<global::System.Collections.Generic.List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftPaceClockWorkout>> PCGetWorkoutsAsync(long startDate, long endDate, CancellationToken cancellationToken = default);
      /// <summary>
      /// Two positional arguments, an int workout id and a bool, follow the same Task&lt;bool&gt;
      /// pattern as the other workout members.
      /// </summary>
      Task<bool> PCLoadWorkoutAsync(int workoutId, bool pushToServer, CancellationToken cancellationToken = default);
      Task<LanviTia.Gen7.Swimming.Thrift.Types.ThriftPaceClockWorkoutStatus> PCPollGroupStatusAsync(CancellationToken cancellationToken = default);
      Task<bool> PCReversesetAsync(int groupId, CancellationToken cancellationToken = default);
      Task<bool> PCSetModeAsync(bool enabled, CancellationToken cancellationToken = default);
      /// <summary>
      /// The start and stop members take a List&lt;int&gt; of group ids and return plain Task.
      /// Completion is the only signal, and failures surface as exceptions when awaited.
      /// </summary>
      Task PCStartGroupsAsync(global::System.Collections.Generic.List<int> groupsIds, CancellationToken cancellationToken = default);
      Task PCStopGroupsAsync(global::System.Collections.Generic.List<int> groupsIds, CancellationToken cancellationToken = default);
      Task<bool> PCUpdateGroupAsync(int workoutId, LanviTia.Gen7.Swimming.Thrift.Types.ThriftPaceClockWorkoutGroup groupData, CancellationToken cancellationToken = default);
      Task<bool> PCUpdateWorkoutAsync(int workoutId, string description, long workoutDate, CancellationToken cancellationToken = default);
      /// <summary>
      /// The post members take an int raceId alongside the sbyte course, so race ids are not
      /// limited to the sbyte range.
      /// </summary>
      Task PostByLaneAsync(sbyte courseId, int raceId, CancellationToken cancellationToken = default);
      Task PostByPlaceAsync(sbyte courseId, int raceId, CancellationToken cancellationToken = default);
      Task PromoteCalculatedBackupTimeAsync(sbyte courseId, sbyte laneNumber, CancellationToken cancellationToken = default);
      Task RefreshStartNodePlugStatesAsync(sbyte courseId, CancellationToken cancellationToken = default);
      Task<bool> RegisterControlForCourseAsync(sbyte courseId, CancellationToken cancellationToken = default);
      Task RemoveAthleteAsync(LanviTia.Gen7.Swimming.Thrift.Types.ThriftAthlete athlete, CancellationToken cancellationToken = default);
      Task RemoveRecordTimeAsync(LanviTia.Gen7.Swimming.Thrift.Types.ThriftRecordTime recordTime, CancellationToken cancellationToken = default);
      Task RemoveSessionAsync(LanviTia.Gen7.Swimming.Thrift.Types.ThriftSession session, CancellationToken cancellationToken = default);
      Task RemoveSwimEventAsync(LanviTia.Gen7.Swimming.Thrift.Types.ThriftSwimEvent swimEvent, CancellationToken cancellationToken = default);
      Task RemoveSwimMeetAsync(LanviTia.Gen7.Swimming.Thrift.Types.ThriftSwimMeet meet, CancellationToken cancellationToken = default);
      Task RemoveTeamAsync(LanviTia.Gen7.Swimming.Thrift.Types.ThriftTeam team, CancellationToken cancellationToken = default);
      Task ReplayLogAsync(sbyte courseId, string logFileName, CancellationToken cancellationToken = default);
      Task RequestLatestLogAsync(CancellationToken cancellationToken = default);
      Task RequestNodeTempVoltageMoistureAsync(CancellationToken cancellationToken = default);
      Task RequestResetAsync(sbyte courseId, CancellationToken cancellationToken = default);
      Task RequestStartupDiagnosticsZipAsync(CancellationToken cancellationToken = default);
      Task RequestTimerVoltagesAsync(CancellationToken cancellationToken = default);
      Task RestoreOriginalPadTimeAsync(sbyte courseId, sbyte laneNumber, CancellationToken cancellationToken = default);
      /// <summary>
      /// The saved-race members address a lane by int heatId and int laneId. The live-race
      /// counterparts, such as SetLaneDqAsync, use sbyte courseId and sbyte laneNumber, so values
      /// cannot be swapped between the two families without care.
      /// </summary>
      Task SavedRaceDqAsync(int heatId, int laneId, bool isDq, CancellationToken cancellationToken = default);
      Task SavedRaceExhibitionAsync(int heatId, int laneId, bool isExhibition, CancellationToken cancellationToken = default);
      Task SavedRaceNoShowAsync(int heatId, int laneId, bool isNoShow, CancellationToken cancellationToken = default);
      Task SavedRacePromoteBackupAsync(int heatId, int laneId, CancellationToken cancellationToken = default);
      Task SavedRaceRestoreOriginalPadAsync(int heatId, int laneId, CancellationToken cancellationToken = default);
      /// <summary>
      /// The three discard flags are positional bools in A, B, C order. SetDiscardBackupAsync
      /// repeats that order for the live race.
      /// </summary>
      Task SavedRaceSetBackupDiscardsAsync(int heatId, int laneId, bool shouldDiscardA, bool shouldDiscardB, bool shouldDiscardC, CancellationToken cancellationToken = default);
      /// <summary>
      /// Split edits need an int splitId and a timing type, and the time value is a long.
      /// SavedRaceSetTimeAsync below takes the same pattern without a split id.
      /// </summary>
      Task SavedRaceSetSplitTimeAsync(int heatId, int laneId, int splitId, LanviTia.Gen7.Swimming.Thrift.Types.ThriftTimingEventType type, long time, CancellationToken cancellationToken = default);
      Task SavedRaceSetTimeAsync(int heatId, int laneId, LanviTia.Gen7.Swimming.Thrift.Types.ThriftTimingEventType type, long time, CancellationToken cancellationToken = default);
      /// <summary>
      /// Both session-save members return the session type. Callers should use the awaited result
      /// as the current state.
      /// </summary>
      Task<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSession> SaveSessionSettingsAsync(sbyte courseId, LanviTia.Gen7.Swimming.Thrift.Types.ThriftSession session, CancellationToken cancellationToken = default);
      Task<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSwimmingSettings> SaveSettingsAsync(LanviTia.Gen7.Swimming.Thrift.Types.ThriftSwimmingSettings settings, CancellationToken cancellationToken = default);
      Task ScanTimerHardwareAsync(CancellationToken cancellationToken = default);
      Task SendStartListAsync(sbyte courseId, int eventNumber, int heatNumber, LanviTia.Gen7.Swimming.Thrift.Types.ThriftStartList startList, CancellationToken cancellationToken = default);
      Task SetAdminPasswordAsync(string newPassword, CancellationToken cancellationToken = default);
      Task SetBackstrokeStartReactionAsync(sbyte courseId, bool enabled, CancellationToken cancellationToken = default);
      /// <summary>
      /// The A, B and C backup setters have identical signatures. A call to the wrong letter
      /// compiles without any warning.
      /// </summary>
      Task SetBackupATimeAsync(sbyte courseId, sbyte laneNumber, long time, CancellationToken cancellationToken = default);
      Task SetBackupBTimeAsync(sbyte courseId, sbyte laneNumber, long time, CancellationToken cancellationToken = default);
      Task SetBackupCTimeAsync(sbyte courseId, sbyte laneNumber, long time, CancellationToken cancellationToken = default);
      /// <summary>
      /// Two ways to select the current heat. One takes an int eventId, the other an int
      /// eventNumber. Both take an int heatNumber, and both ints are positional.
      /// </summary>
      Task SetCurrentEventHeatByIdAsync(sbyte courseId, int eventId, int heatNumber, CancellationToken cancellationToken = default);
      Task SetCurrentNewEventHeatAsync(sbyte courseId, int eventNumber, int heatNumber, CancellationToken cancellationToken = default);
      Task SetCurrentSessionAsync(sbyte courseId, int sessionId, CancellationToken cancellationToken = default);
      Task SetCurrentSettingsAsDefaultsAsync(LanviTia.Gen7.Swimming.Thrift.Types.ThriftSwimmingSettings settings, CancellationToken cancellationToken = default);
      /// <summary>
      /// The live-race form of the three-flag discard call. It takes an sbyte lane where
      /// SavedRaceSetBackupDiscardsAsync takes an int laneId.
      /// </summary>
      Task SetDiscardBackupAsync(sbyte courseId, sbyte laneNumber, bool shouldDiscardA, bool shouldDiscardB, bool shouldDiscardC, CancellationToken cancellationToken = default);
      Task SetEventHeatHomeGuestSwapStateAsync(sbyte courseId, LanviTia.Gen7.Swimming.Thrift.Types.ThriftEventHeatHomeGuestSwapState swapState, CancellationToken cancellationToken = default);
      Task SetFalseStartAsync(sbyte courseId, int raceId, bool falseStart, CancellationToken cancellationToken = default);
      /// <summary>
      /// Finish time is a long like the backup times. It is set per sbyte course and lane.
      /// </summary>
      Task SetFinishTimeAsync(sbyte courseId, sbyte laneNumber, long time, CancellationToken cancellationToken = default);
      Task SetLaneDqAsync(sbyte courseId, sbyte laneNumber, bool isDq, CancellationToken cancellationToken = default);
      Task SetLaneExhibAsync(sbyte courseId, sbyte laneNumber, bool isExhib, CancellationToken cancellationToken = default);
      Task SetLaneFinishArmAsync(sbyte courseId, sbyte laneNumber, CancellationToken cancellationToken = default);
      Task SetLaneMinusTouchAsync(sbyte courseId, sbyte laneNumber, CancellationToken cancellationToken = default);
      Task SetLaneNoShowAsync(sbyte courseId, sbyte laneNumber, bool isNoShow, CancellationToken cancellationToken = default);
      /// <summary>
      /// The lane toggles take a bool state, while the arm and touch members take no flag at all.
      /// </summary>
      Task SetLaneOnOffAsync(sbyte courseId, sbyte laneNumber, bool isOn, CancellationToken cancellationToken = default);
      Task SetLanePlusTouchAsync(sbyte courseId, sbyte laneNumber, CancellationToken cancellationToken = default);
      Task SetLaneSplitArmAsync(sbyte courseId, sbyte laneNumber, CancellationToken cancellationToken = default);
      /// <summary>
      /// The course id is the second argument here, after measureModeOn, not the first as in most
      /// members. Three bools surround it, so positional calls are easy to misorder.
      /// </summary>
      Task SetMeasureModeAsync(bool measureModeOn, sbyte courseId, bool inputPowerOn, bool enableSyncMessages, CancellationToken cancellationToken = default);
      /// <summary>
      /// Takes seven arguments with no course id. Two are of the same lane-mapping type, near end
      /// first, so swapping them still compiles. Always-off lanes are passed as a single string.
      /// </summary>
      Task SetPoolDefaultsAsync(LanviTia.Gen7.Swimming.Thrift.Types.ThriftFirstLane firstLane, int lanesInPool, int poolLength, LanviTia.Gen7.Swimming.Thrift.Types.ThriftPoolUnit poolUnit, LanviTia.Gen7.Swimming.Thrift.Types.ThriftLaneMapping laneMapping, LanviTia.Gen7.Swimming.Thrift.Types.ThriftLaneMapping farEndLaneMapping, string alwaysOffLanesString, CancellationToken cancellationToken = default);
      /// <summary>
      /// Lane count and both end delays are sbyte, so each value must fit in -128 to 127 before the
      /// call.
      /// </summary>
      Task SetPoolSettingsForTestingAsync(sbyte courseId, sbyte lanesInPool, bool lanesReversed, bool useLongCourse, sbyte nearEndDelay, sbyte farEndDelay, CancellationToken cancellationToken = default);
      Task SetRaceSettingsForTestingAsync(sbyte courseId, bool nearEndStart, bool farEndSplitsOn, CancellationToken cancellationToken = default);
      Task SetScoreboardDisplayModeAsync(sbyte courseId, LanviTia.Gen7.Swimming.Thrift.Types.ThriftScoreboardState state, CancellationToken cancellationToken = default);
      Task SetScoreboardSelfTestModeAsync(sbyte courseId, bool selfTestOn, CancellationToken cancellationToken = default);
      Task<bool> SetSerialCourseConfigAsync(sbyte courseId, int courseToUseId, CancellationToken cancellationToken = default);
      /// <summary>
      /// Four doubles come first and the sbyte course comes last. This is the reverse of the common
      /// course-first order.
      /// </summary>
      Task SetTeamScoresAsync(double score1, double score2, double score3, double score4, sbyte courseId, CancellationToken cancellationToken = default);
      Task SetTimerSerialNumberAsync(string serialNumber, CancellationToken cancellationToken = default);
      Task SetWirelessScoreboardRssiModeAsync(bool turnOn, CancellationToken cancellationToken = default);
      Task ShowDefsOnScoreboardAsync(sbyte courseId, global::System.Collections.Generic.List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftScoreboardMapping> mappings, CancellationToken cancellationToken = default);
      /// <summary>
      /// Takes a string and returns an int. The result is the only outcome channel apart from a
      /// faulted task.
      /// </summary>
      Task<int> ShutdownTimerAsync(string passKey, CancellationToken cancellationToken = default);
      /// <summary>
      /// The simulator members take the course as int and, for events, the lane as int. Unlike the
      /// sbyte members, they accept values outside -128 to 127 at compile time.
      /// </summary>
      Task SimulatorInjectEventAsync(int lane, LanviTia.Gen7.Swimming.Thrift.Types.ThriftTimingEventEnd eventEnd, LanviTia.Gen7.Swimming.Thrift.Types.ThriftTimingEventType eventType, bool isClosed, long time, int courseId, CancellationToken cancellationToken = default);
      Task SimulatorInjectStartAsync(LanviTia.Gen7.Swimming.Thrift.Types.ThriftTimingEventEnd eventEnd, bool isClosed, long time, int courseId, CancellationToken cancellationToken = default);
      /// <summary>
      /// The course comes last, after an int speed and a mode. StopAdcStreamsAsync takes only the
      /// course, in sbyte form.
      /// </summary>
      Task StartAdcStreamsAsync(int speed, LanviTia.Gen7.Swimming.Thrift.Types.ThriftInputStatusTestMode mode, sbyte courseId, CancellationToken cancellationToken = default);
      Task StartFirmwareUpdateAsync(LanviTia.Gen7.Swimming.Thrift.Types.ThriftFirmwareUpdateInfo firmwareUpdateInfo, string firmwareUpdatePackageFileName, CancellationToken cancellationToken = default);
      Task<bool> StartServerUpdateAsync(string fileName, CancellationToken cancellationToken = default);
      Task<int> StartSlowStepAsync(sbyte courseId, bool useSlowTiming, CancellationToken cancellationToken = default);
      Task<bool> StartXbeeTestSequenceAsync(int timeInSeconds, CancellationToken cancellationToken = default);
      Task StopAdcStreamsAsync(sbyte courseId, CancellationToken cancellationToken = default);
      Task SyncTimeOfDayToServerAsync(long timeOfDay, CancellationToken cancellationToken = default);
      /// <summary>
      /// The new volume is an sbyte, limited to -128 to 127.
      /// </summary>
      Task TestBeeperAsync(sbyte newVolume, CancellationToken cancellationToken = default);
      Task TestExceptionAsync(CancellationToken cancellationToken = default);
      /// <summary>
      /// Several test members return int results whose meaning is defined by the implementation.
      /// Others return bool or nothing.
      /// </summary>
      Task<int> TestExternalStorageAsync(CancellationToken cancellationToken = default);
      Task TestGpioLedAsync(bool wifiLed, bool bluetoothLed, CancellationToken cancellationToken = default);
      Task<int> TestGpioPowerAsync(CancellationToken cancellationToken = default);
      Task<int> TestMiscHardwareAsync(CancellationToken cancellationToken = default);
      Task<int> TestRetrieveWirelessScanResultsAsync(CancellationToken cancellationToken = default);
      Task<bool> TestScanWirelessDevicesAsync(string ssid, CancellationToken cancellationToken = default);
      Task TestSetComLoopbackAsync(bool isOn, CancellationToken cancellationToken = default);
      Task TestStartSataSpeedTestAsync(CancellationToken cancellationToken = default);
      Task TestTimingBusIntegrityAsync(bool whileOn, CancellationToken cancellationToken = default);
      Task UnlockIh232Async(sbyte output, CancellationToken cancellationToken = default);
      Task<LanviTia.Gen7.Swimming.Thrift.Types.ThriftAthlete> UpdateAthleteAsync(LanviTia.Gen7.Swimming.Thrift.Types.ThriftAthlete athlete, CancellationToken cancellationToken = default);
      /// <summary>
      /// Takes the same List of swim events that GetEventsSequenceForSessionAsync returns, so a
      /// fetched sequence can be edited and passed back. The trailing bool notifyClients is
      /// positional.
      /// </summary>
      Task UpdateEventsSequenceForSessionAsync(sbyte courseId, int sessionId, global::System.Collections.Generic.List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSwimEvent> events, bool notifyClients, CancellationToken cancellationToken = default);
      /// <summary>
      /// This member and the next have identical signatures: a long real start time, then int
      /// relativeOffset and int absoluteTimeStamp. Passing a long into either int slot needs an
      /// explicit, possibly truncating cast.
      /// </summary>
      Task UpdateRaceStartTimeAsync(sbyte courseId, LanviTia.Gen7.Swimming.Thrift.Types.ThriftTimingEventEnd eventEnd, long realStartTime, int relativeOffset, int absoluteTimeStamp, CancellationToken cancellationToken = default);
      Task UpdateRaceStartTimeWrongEndAsync(sbyte courseId, LanviTia.Gen7.Swimming.Thrift.Types.ThriftTimingEventEnd eventEnd, long realStartTime, int relativeOffset, int absoluteTimeStamp, CancellationToken cancellationToken = default);
      Task UpdateRecordTagsAsync(int meetId, global::System.Collections.Generic.List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftRecordTag> recordTags, CancellationToken cancellationToken = default);
      Task<LanviTia.Gen7.Swimming.Thrift.Types.ThriftRecordTime> UpdateRecordTimeAsync(LanviTia.Gen7.Swimming.Thrift.Types.ThriftRecordTime recordTime, CancellationToken cancellationToken = default);
      Task<LanviTia.Gen7.Swimming.Thrift.Types.ThriftScoreboardMapping> UpdateScoreboardMappingAsync(LanviTia.Gen7.Swimming.Thrift.Types.ThriftScoreboardMapping mapping, CancellationToken cancellationToken = default);
      /// <summary>
      /// Accepts a byte[] of the same type that GetCurrentSerialConfigFileAsync returns, and
      /// reports the outcome as a bool.
      /// </summary>
      Task<bool> UpdateSerialConfigFileAsync(byte[] newConfig, CancellationToken cancellationToken = default);
      Task<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSession> UpdateSessionAsync(sbyte courseId, LanviTia.Gen7.Swimming.Thrift.Types.ThriftSession session, CancellationToken cancellationToken = default);
      /// <summary>
      /// Unusually, this takes the course as int and places it last, after an int heatNumber.
      /// </summary>
      Task<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSwimEvent> UpdateSwimEventAsync(LanviTia.Gen7.Swimming.Thrift.Types.ThriftSwimEvent swimEvent, int heatNumber, int courseId, CancellationToken cancellationToken = default);
      /// <summary>
      /// Takes the course as the usual sbyte in first position, in contrast to UpdateSwimEventAsync
      /// just above.
      /// </summary>
      Task<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSwimMeet> UpdateSwimMeetAsync(sbyte courseId, LanviTia.Gen7.Swimming.Thrift.Types.ThriftSwimMeet meet, CancellationToken cancellationToken = default);
      Task<LanviTia.Gen7.Swimming.Thrift.Types.ThriftTeam> UpdateTeamAsync(LanviTia.Gen7.Swimming.Thrift.Types.ThriftTeam team, CancellationToken cancellationToken = default);
      /// <summary>
      /// The upload members take a file name and a byte[] payload. StartFirmwareUpdateAsync and
      /// StartServerUpdateAsync also take string file names, but this interface does not link the
      /// names across calls.
      /// </summary>
      Task UploadFirmwarePackageAsync(string fileName, byte[] packageData, CancellationToken cancellationToken = default);
      Task UploadServerUpdatePackageAsync(string fileName, byte[] packageData, CancellationToken cancellationToken = default);
    }
  }
}
