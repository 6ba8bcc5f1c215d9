/*
 * Turns each client invocation on this authorized SignalR hub into a call on one of six injected
 * collaborators: five services and the server's pace clock controller. SignalR deserializes the
 * client's arguments, calls the hub method with the matching name and serializes the returned
 * task's result back. Requests travel through unchanged, except pace clock requests, which are
 * unpacked into separate arguments. Only course registration does work of its own, joining the
 * connection to a per-course group before forwarding. Methods returning IAsyncEnumerable stream
 * data to the client, and methods taking one as a parameter receive a stream from it.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Interfaces;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using LanviTia.Gen7.Swimming.Common.SemVer;
using LanviTia.Gen7.Swimming.Common.Settings;
using LanviTia.Gen7.Swimming.NetworkModule.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.SignalR;

namespace LanviTia.Gen7.Swimming.NetworkModule.Hubs
{
    /// <summary>
    /// The timer's SignalR hub ("/Hub/Timer"): one method per call of the timer clients, each handed on to
    /// the service that does the work. The services are scoped, so every call gets its own; the
    /// TimerHubCourseControlFilter gives the swimming and log services the course controller of the course
    /// this connection registered for. The client functions (IClientFunctions) are pushed by
    /// NotificationService to the group named after the course id, which a connection joins when it
    /// registers.
    /// </summary>
    [Authorize]
    public class TimerHub : Hub<IClientFunctions>, ITimerPaceClockFunctions
    {
        /// <summary>
        /// Used only by the pace clock region. There each request object is taken apart into the
        /// controller's separate arguments instead of being passed through whole.
        /// </summary>
        private readonly IServerPaceClockController _paceClockController;
        /// <summary>
        /// Backs the production test region only; every call there hands its request over
        /// unchanged.
        /// </summary>
        private readonly TimerProductionFunctionsService _productionFunctions;
        /// <summary>
        /// Backs the server administration region, including the streamed uploads and downloads of
        /// update packages, the license file and the serial configuration file.
        /// </summary>
        private readonly TimerServerFunctionsService _serverFunctions;
        /// <summary>
        /// Backs the meet database region. It is also the one service that receives this
        /// connection's Context.Items rather than an argument sent by the client.
        /// </summary>
        private readonly TimerSwimmingContextFunctionsService _swimmingContextFunctions;

        /// <summary>
        /// The dependency injection container supplies every argument. SignalR creates a hub
        /// instance for each hub method call, so these references live for one invocation only.
        /// Anything that must survive between calls belongs in the services or in Context.Items,
        /// not in new fields here. Because of [Authorize], ASP.NET Core refuses connections without
        /// an authenticated user before any method below can run.
        /// </summary>
        public TimerHub(TimerSwimmingFunctionsService timerSwimmingFunctionService,
            TimerSwimmingContextFunctionsService swimmingContextFunctions,
            TimerServerFunctionsService serverFunctions,
            TimerProductionFunctionsService productionFunctions,
            TimerLogFunctionsService timerLogFunctionsService,
            IServerPaceClockController paceClockController)
        {
            // Kept in a public property rather than a private field, so code holding the hub
            // instance can reach this service. Making it private would cut that access off.
            TimerSwimmingFunctionService = timerSwimmingFunctionService;
            _swimmingContextFunctions = swimmingContextFunctions;
            _serverFunctions = serverFunctions;
            _productionFunctions = productionFunctions;
            // Exposed the same way as the swimming functions service. The log region reads it
            // through the property, not through a field.
            TimerLogFunctionsService = timerLogFunctionsService;
            // The pace clock methods call this controller directly, using values taken out of
            // their request objects.
            _paceClockController = paceClockController;
        }

        /// <summary>
        /// Get-only, so it can be assigned only in the constructor. Every method in the race
        /// control region forwards through it.
        /// </summary>
        public TimerSwimmingFunctionsService TimerSwimmingFunctionService { get; }

        /// <summary>
        /// Get-only like the property above. It is used by the four log methods.
        /// </summary>
        public TimerLogFunctionsService TimerLogFunctionsService { get; }

        /// <summary>
        /// The filter has already stored the course's controller for this connection (and refused an
        /// unknown course); the connection now joins the course's group to receive its notifications.
        /// </summary>
        public async Task<bool> RegisterControlForCourseAsync(RegisterControlForCourseInfo request)
        {
            // CourseId is converted to its string form to name the group, so course 3 joins group
            // "3". Anything that sends to a course must build the name the same way. The join is
            // awaited before the service call, so the connection is already a member when the
            // service runs. If the join throws, the service is never called.
            await Groups.AddToGroupAsync(Context.ConnectionId, request.CourseId.ToString());
            // The service's boolean goes back to the client unchanged. Group membership from the
            // line above stays as it is, whatever this returns.
            return await TimerSwimmingFunctionService.RegisterControlForCourseAsync(request);
        }

        #region Race control (TimerSwimmingFunctionsService)

        /// <summary>
        /// Each method in this region returns the service's task directly instead of awaiting it.
        /// No extra state machine is built, and an exception from the service reaches SignalR when
        /// it awaits the returned task. SignalR finds hub methods by name, so renaming any method
        /// here breaks clients that call it.
        /// </summary>
        public Task ActivateCourseAsync(ActivateCourseInfo request) => TimerSwimmingFunctionService.ActivateCourseAsync(request);
        public Task<bool> ActivateLaneMappingAsync(ActivateLaneMappingInfo request) => TimerSwimmingFunctionService.ActivateLaneMappingAsync(request);
        public Task ChangeCurrentRaceDistanceAsync(ChangeCurrentRaceDistanceInfo request) => TimerSwimmingFunctionService.ChangeCurrentRaceDistanceAsync(request);
        public Task ChangeCurrentRaceOptionsAsync(ChangeCurrentRaceOptionsInfo request) => TimerSwimmingFunctionService.ChangeCurrentRaceOptionsAsync(request);
        public Task ClearAdcLaneAsync(ClearAdcLaneInfo request) => TimerSwimmingFunctionService.ClearAdcLaneAsync(request);
        public Task ClearAdcLaneDeviceAsync(ClearAdcLaneDeviceInfo request) => TimerSwimmingFunctionService.ClearAdcLaneDeviceAsync(request);
        public Task ClearAdcLaneTypeAsync(ClearAdcLaneTypeInfo request) => TimerSwimmingFunctionService.ClearAdcLaneTypeAsync(request);
        public Task ClearLanesAsync(ClearLanesInfo request) => TimerSwimmingFunctionService.ClearLanesAsync(request);
        /// <summary>
        /// The created SwimEvent comes back from the service and is serialized to the caller as the
        /// invocation result.
        /// </summary>
        public Task<SwimEvent> CreateEventAsync(CreateEventInfo request) => TimerSwimmingFunctionService.CreateEventAsync(request);
        public Task CurrentCoursePromoteLaneCalculatedBackupTimeAsync(CurrentPromoteLaneCalculatedBackupTimeInfo request) => TimerSwimmingFunctionService.CurrentCoursePromoteLaneCalculatedBackupTimeAsync(request);
        public Task CurrentCourseReplayLogAsync(CurrentCourseReplayLogInfo request) => TimerSwimmingFunctionService.CurrentCourseReplayLogAsync(request);
        public Task CurrentCourseRequestResetAsync(CurrentCourseRequestResetInfo request) => TimerSwimmingFunctionService.CurrentCourseRequestResetAsync(request);
        public Task CurrentCourseRestoreLaneOriginalPadTimeAsync(CurrentCourseRestoreLaneOriginalPadTimeInfo request) => TimerSwimmingFunctionService.CurrentCourseRestoreLaneOriginalPadTimeAsync(request);
        public Task CurrentEventHeatPostByLaneAsync(CurrentEventHeatPostByLaneInfo request) => TimerSwimmingFunctionService.CurrentEventHeatPostByLaneAsync(request);
        public Task CurrentEventHeatPostByPlaceAsync(CurrentEventHeatPostByPlaceInfo request) => TimerSwimmingFunctionService.CurrentEventHeatPostByPlaceAsync(request);
        public Task CurrentManualStartAsync(CurrentCourseManualStartInfo request) => TimerSwimmingFunctionService.CurrentManualStartAsync(request);
        public Task DeactivateCourseAsync(DeactivateCourseInfo request) => TimerSwimmingFunctionService.DeactivateCourseAsync(request);
        /// <summary>
        /// The segment id is a byte, so only values from 0 to 255 can be passed.
        /// </summary>
        public Task<SpeedlghtTestResultsInfo> FlashSpeedlightSegmentAsync(byte segmentId) => TimerSwimmingFunctionService.FlashSpeedlightSegmentAsync(segmentId);
        public Task<int> GetCourseNumberAssignmentAsync() => TimerSwimmingFunctionService.GetCourseNumberAssignmentAsync();
        public Task<EventHeatInfo> GetCurrentEventHeatAsync(GetCurrentEventHeatInfo request) => TimerSwimmingFunctionService.GetCurrentEventHeatAsync(request);
        public Task<Lane> GetCurrentLaneDataAsync(GetCurrentLaneDataInfo request) => TimerSwimmingFunctionService.GetCurrentLaneDataAsync(request);
        public Task<int> GetCurrentSerialCourseConfigAsync(GetCurrentCourseSerialCourseConfigInfo request) => TimerSwimmingFunctionService.GetCurrentSerialCourseConfigAsync(request);
        public Task<IEnumerable<StartReaction>> GetCurrentStartReactionsAsync(GetCurrentStartReactionsInfo request) => TimerSwimmingFunctionService.GetCurrentStartReactionsAsync(request);
        public Task<SwimEvent> GetCurrentSwimEventAsync(GetCurrentSwimEventInfo request) => TimerSwimmingFunctionService.GetCurrentSwimEventAsync(request);
        public Task<SwimHeat> GetCurrentSwimHeatAsync(GetCurrentSwimHeatInfo request) => TimerSwimmingFunctionService.GetCurrentSwimHeatAsync(request);
        public Task<IEnumerable<ServerLaneStatus>> GetCurrentSwimHeatStatusAsync(GetCurrentSwimHeatStatusInfo request) => TimerSwimmingFunctionService.GetCurrentSwimHeatStatusAsync(request);
        public Task<SwimmingSettings> GetFactoryDefaultsAsync() => TimerSwimmingFunctionService.GetFactoryDefaultsAsync();
        public Task<List<HardwareVersionInfo>> GetHardwareVersionsAsync() => TimerSwimmingFunctionService.GetHardwareVersionsAsync();
        /// <summary>
        /// Unlike most methods in this region, the course is given as a bare int rather than as a
        /// request object.
        /// </summary>
        public Task<IEnumerable<LaneInputDetectionStatus>> GetLaneDetectionStatusAsync(int courseId) => TimerSwimmingFunctionService.GetLaneDetectionStatusAsync(courseId);
        /// <summary>
        /// Returning IAsyncEnumerable makes this a SignalR server-to-client stream. SignalR
        /// supplies the CancellationToken and cancels it when the client stops the stream. The
        /// token is handed on so the service can stop producing packets.
        /// </summary>
        public IAsyncEnumerable<DataPacket> GetRawLogForEventHeatAsync(GetRawLogForEventHeatInfo request, CancellationToken ct) => TimerSwimmingFunctionService.GetRawLogForEventHeatAsync(request, ct);
        public Task<GetTimerVoltagesAsyncResponseInfo> GetTimerVoltagesAsync() => TimerSwimmingFunctionService.GetTimerVoltagesAsync();
        public Task<SwimmingSettings> GetUserDefaultsAsync() => TimerSwimmingFunctionService.GetUserDefaultsAsync();
        public Task PostByLaneForHeatAsync(PostByLaneForHeatInfo request) => TimerSwimmingFunctionService.PostByLaneForHeatAsync(request);
        public Task PostByPlaceForHeatAsync(PostByPlaceForHeatInfo request) => TimerSwimmingFunctionService.PostByPlaceForHeatAsync(request);
        /// <summary>
        /// Takes a bare course id and returns no value, so the caller learns only that the call
        /// completed.
        /// </summary>
        public Task RefreshStartNodePlugStatesAsync(int courseId) => TimerSwimmingFunctionService.RefreshStartNodePlugStatesAsync(courseId);
        public Task RemoveRjpTimeAsync(RemoveRjpTimeInfo request) => TimerSwimmingFunctionService.RemoveRjpTimeAsync(request);
        /// <summary>
        /// ReplayFullLogAsync and ReplayLogAsync take the same ReplayLogInfo type and differ only
        /// in which service method they reach.
        /// </summary>
        public Task ReplayFullLogAsync(ReplayLogInfo request) => TimerSwimmingFunctionService.ReplayFullLogAsync(request);
        public Task ReplayLogAsync(ReplayLogInfo request) => TimerSwimmingFunctionService.ReplayLogAsync(request);
        /// <summary>
        /// RequestCompleteResultsAsync and UpdateCompleteResultsAsync both take
        /// CompleteResultsUpdatedEventInfo. The two team score methods likewise share
        /// TeamScoresUpdatedEventInfo. Within each pair, only the service method called differs.
        /// </summary>
        public Task RequestCompleteResultsAsync(CompleteResultsUpdatedEventInfo request) => TimerSwimmingFunctionService.RequestCompleteResultsAsync(request);
        public Task RequestNodeTempVoltageMoistureAsync() => TimerSwimmingFunctionService.RequestNodeTempVoltageMoistureAsync();
        public Task RequestTeamScoresAsync(TeamScoresUpdatedEventInfo request) => TimerSwimmingFunctionService.RequestTeamScoresAsync(request);
        public Task RequestTimerVoltagesAsync() => TimerSwimmingFunctionService.RequestTimerVoltagesAsync();
        public Task SetCurrentEventHeatAsync(SetCurrentEventHeatInfo request) => TimerSwimmingFunctionService.SetCurrentEventHeatAsync(request);
        public Task SetCurrentSessionAsync(SetCurrentSessionInfo request) => TimerSwimmingFunctionService.SetCurrentSessionAsync(request);
        public Task SetLaneBackupButtonTimeAsync(SetLaneBackupButtonTimeInfo request) => TimerSwimmingFunctionService.SetLaneBackupButtonTimeAsync(request);
        public Task SetLaneDiscardBackupAsync(SetLaneDiscardBackupEventInfo request) => TimerSwimmingFunctionService.SetLaneDiscardBackupAsync(request);
        public Task SetLaneFinishArmAsync(SetLaneFinishArmInfo request) => TimerSwimmingFunctionService.SetLaneFinishArmAsync(request);
        public Task SetLaneFinishTimeAsync(SetLaneFinishTimeInfo request) => TimerSwimmingFunctionService.SetLaneFinishTimeAsync(request);
        /// <summary>
        /// Returns the int produced by the service, while its plus-touch counterpart below returns
        /// no value.
        /// </summary>
        public Task<int> SetLaneMinusTouchAsync(SetLaneMinusTouchInfo request) => TimerSwimmingFunctionService.SetLaneMinusTouchAsync(request);
        public Task SetLaneOnOffAsync(SetLaneOnOffInfo request) => TimerSwimmingFunctionService.SetLaneOnOffAsync(request);
        public Task SetLanePlaceAdjustmentFlagAsync(LanePlaceAdjustmentEventInfo request) => TimerSwimmingFunctionService.SetLanePlaceAdjustmentFlagAsync(request);
        public Task SetLanePlusTouchAsync(SetLanePlusTouchInfo request) => TimerSwimmingFunctionService.SetLanePlusTouchAsync(request);
        /// <summary>
        /// Has no Async suffix, so clients must invoke it as SetLaneRaceDistance.
        /// </summary>
        public Task SetLaneRaceDistance(LaneRaceDistanceChangedEventInfo request) => TimerSwimmingFunctionService.SetLaneRaceDistance(request);
        public Task SetLaneSplitArmAsync(SetLaneSplitArmInfo request) => TimerSwimmingFunctionService.SetLaneSplitArmAsync(request);
        public Task SetScoreboardDisplayModeAsync(ScoreboardDisplayModeInfo request) => TimerSwimmingFunctionService.SetScoreboardDisplayModeAsync(request);
        public Task SetScoreboardSelfTestModeAsync(ScoreboardSelfTestModeInfo request) => TimerSwimmingFunctionService.SetScoreboardSelfTestModeAsync(request);
        public Task<bool> SetSerialCourseConfigAsync(SerialCourseConfigInfo request) => TimerSwimmingFunctionService.SetSerialCourseConfigAsync(request);
        public Task SetTeamScoresAsync(TeamScoresInfo request) => TimerSwimmingFunctionService.SetTeamScoresAsync(request);
        public Task SetWirelessScoreboardRssiModeAsync(WirelessScoreboardRssiModeInfo request) => TimerSwimmingFunctionService.SetWirelessScoreboardRssiModeAsync(request);
        public Task ShowDefsOnScoreboardAsync(ShowDefsOnScoreboardInfo request) => TimerSwimmingFunctionService.ShowDefsOnScoreboardAsync(request);
        public Task SimulatorInjectEventAsync(SimulatorInjectEventInfo request) => TimerSwimmingFunctionService.SimulatorInjectEventAsync(request);
        public Task SimulatorInjectStartAsync(SimulatorInjectStartInfo request) => TimerSwimmingFunctionService.SimulatorInjectStartAsync(request);
        public Task<int> StartStepResponseAsync(StartStepResponseInfo request) => TimerSwimmingFunctionService.StartStepResponseAsync(request);
        public Task UpdateCompleteResultsAsync(CompleteResultsUpdatedEventInfo request) => TimerSwimmingFunctionService.UpdateCompleteResultsAsync(request);
        /// <summary>
        /// Both start-time updates take UpdateRaceStartTimeInfo and differ only in which service
        /// method handles it.
        /// </summary>
        public Task UpdateCurrentRaceStartTimeAsync(UpdateRaceStartTimeInfo request) => TimerSwimmingFunctionService.UpdateCurrentRaceStartTimeAsync(request);
        public Task UpdateCurrentRaceStartTimeWrongEndAsync(UpdateRaceStartTimeInfo request) => TimerSwimmingFunctionService.UpdateCurrentRaceStartTimeWrongEndAsync(request);
        public Task UpdateTeamScoresAsync(TeamScoresUpdatedEventInfo request) => TimerSwimmingFunctionService.UpdateTeamScoresAsync(request);

        #endregion

        #region Meet database (TimerSwimmingContextFunctionsService)

        /// <summary>
        /// Every method in this region passes its arguments on unchanged, including the includes
        /// arrays. A null or empty array reaches the service exactly as the client sent it.
        /// </summary>
        public Task<Athlete> AddAthleteAsync(Athlete athlete, int teamId) => _swimmingContextFunctions.AddAthleteAsync(athlete, teamId);
        public Task<RecordTime> AddOrUpdateRecordTimeAsync(RecordTime recordTime, int swimEventId) => _swimmingContextFunctions.AddOrUpdateRecordTimeAsync(recordTime, swimEventId);
        public Task<RecordTime> AddRecordTimeAsync(RecordTime recordTime, int swimEventId) => _swimmingContextFunctions.AddRecordTimeAsync(recordTime, swimEventId);
        public Task<Session> AddSessionAsync(Session session, int swimMeetId) => _swimmingContextFunctions.AddSessionAsync(session, swimMeetId);
        public Task<SwimEvent> AddSwimEventAsync(SwimEvent swimEvent, int sessionId) => _swimmingContextFunctions.AddSwimEventAsync(swimEvent, sessionId);
        public Task<SwimMeet> AddSwimMeetAsync(SwimMeet meet) => _swimmingContextFunctions.AddSwimMeetAsync(meet);
        public Task<Team> AddTeamAsync(Team team, int swimMeetId) => _swimmingContextFunctions.AddTeamAsync(team, swimMeetId);
        public Task<IEnumerable<Athlete>> GetAllAthletesAsync(string[] includes) => _swimmingContextFunctions.GetAllAthletesAsync(includes);
        public Task<IEnumerable<RecordTime>> GetAllRecordTimesAsync(string[] includes) => _swimmingContextFunctions.GetAllRecordTimesAsync(includes);
        public Task<IEnumerable<Session>> GetAllSessionsAsync(string[] includes) => _swimmingContextFunctions.GetAllSessionsAsync(includes);
        public Task<IEnumerable<SwimEvent>> GetAllSwimEventsAsync(string[] includes) => _swimmingContextFunctions.GetAllSwimEventsAsync(includes);
        public Task<IEnumerable<SwimHeat>> GetAllSwimHeatsAsync(string[] includes) => _swimmingContextFunctions.GetAllSwimHeatsAsync(includes);
        public Task<IEnumerable<SwimMeet>> GetAllSwimMeetsAsync(string[] includes) => _swimmingContextFunctions.GetAllSwimMeetsAsync(includes);
        public Task<Athlete> GetAthleteAsync(int athleteId, string[] includes) => _swimmingContextFunctions.GetAthleteAsync(athleteId, includes);
        public Task<IEnumerable<Athlete>> GetAthletesForTeamAsync(int teamId, string[] includes) => _swimmingContextFunctions.GetAthletesForTeamAsync(teamId, includes);
        /// <summary>
        /// Takes a request object, while most lookups in this region take a bare id and an includes
        /// array.
        /// </summary>
        public Task<int> GetHeatIdAsync(GetHeatIdInfo request) => _swimmingContextFunctions.GetHeatIdAsync(request);
        public Task<RecordTime> GetRecordTimeAsync(int recordTimeId, string[] includes) => _swimmingContextFunctions.GetRecordTimeAsync(recordTimeId, includes);
        public Task<IEnumerable<RecordTime>> GetRecordTimesForEventAsync(int swimEventId, string[] includes) => _swimmingContextFunctions.GetRecordTimesForEventAsync(swimEventId, includes);
        public Task<Session> GetSessionAsync(int sessionId, string[] includes) => _swimmingContextFunctions.GetSessionAsync(sessionId, includes);
        public Task<IEnumerable<Session>> GetSessionsForMeetAsync(int swimMeetId, string[] includes) => _swimmingContextFunctions.GetSessionsForMeetAsync(swimMeetId, includes);
        /// <summary>
        /// The only method here that takes both a request object and an includes array.
        /// </summary>
        public Task<StartList> GetStartListAsync(GetStartListInfo request, string[] includes) => _swimmingContextFunctions.GetStartListAsync(request, includes);
        public Task<SwimEvent> GetSwimEventAsync(int swimEventId, string[] includes) => _swimmingContextFunctions.GetSwimEventAsync(swimEventId, includes);
        public Task<IEnumerable<SwimEvent>> GetSwimEventsForSessionAsync(int sessionId, string[] includes) => _swimmingContextFunctions.GetSwimEventsForSessionAsync(sessionId, includes);
        public Task<SwimHeat> GetSwimHeatAsync(int swimHeatId, string[] includes) => _swimmingContextFunctions.GetSwimHeatAsync(swimHeatId, includes);
        public Task<SwimHeat> GetSwimHeatByEventHeatNumberAsync(GetSwimHeatByEventHeatNumberInfo request) => _swimmingContextFunctions.GetSwimHeatByEventHeatNumberAsync(request);
        public Task<SwimHeat> GetSwimHeatForSessionLastCompletedAsync(GetLastCompletedSwimHeatInfo request) => _swimmingContextFunctions.GetSwimHeatForSessionLastCompletedAsync(request);
        /// <summary>
        /// Takes two bare ints, session id first and then race number. SignalR binds arguments by
        /// position, and swapping them at a call site would still compile.
        /// </summary>
        public Task<int> GetSwimHeatIdByRaceNumberAsync(int sessionId, int raceNumber) => _swimmingContextFunctions.GetSwimHeatIdByRaceNumberAsync(sessionId, raceNumber);
        public Task<IEnumerable<SwimHeat>> GetSwimHeatsForEventAsync(int eventId, string[] includes) => _swimmingContextFunctions.GetSwimHeatsForEventAsync(eventId, includes);
        public Task<SwimMeet> GetSwimMeetAsync(int swimMeetId, string[] includes) => _swimmingContextFunctions.GetSwimMeetAsync(swimMeetId, includes);
        public Task<Team> GetTeamAsync(int teamId, string[] includes) => _swimmingContextFunctions.GetTeamAsync(teamId, includes);
        public Task<List<Team>> GetTeamsForMeetAsync(int meetId, string[] includes) => _swimmingContextFunctions.GetTeamsForMeetAsync(meetId, includes);
        /// <summary>
        /// The remove methods return no value, so a caller sees only completion or an exception.
        /// </summary>
        public Task RemoveAthleteAsync(int athleteId) => _swimmingContextFunctions.RemoveAthleteAsync(athleteId);
        public Task RemoveRecordTimeAsync(int recordTimeId) => _swimmingContextFunctions.RemoveRecordTimeAsync(recordTimeId);
        public Task RemoveSessionAsync(int sessionId) => _swimmingContextFunctions.RemoveSessionAsync(sessionId);
        public Task RemoveSwimEventAsync(int swimEventId) => _swimmingContextFunctions.RemoveSwimEventAsync(swimEventId);
        public Task RemoveSwimMeetAsync(int swimMeetId) => _swimmingContextFunctions.RemoveSwimMeetAsync(swimMeetId);
        public Task RemoveTeamAsync(int teamId) => _swimmingContextFunctions.RemoveTeamAsync(teamId);
        public Task SetBackstrokeStartReactionAsync(SetBackstrokeStartReactionInfo request) => _swimmingContextFunctions.SetBackstrokeStartReactionAsync(request);
        public Task SetEventHeatHomeGuestSwapStateAsync(SetEventHeatHomeGuestSwapStateInfo request) => _swimmingContextFunctions.SetEventHeatHomeGuestSwapStateAsync(request);
        public Task SetFalseStartAsync(SetFalseStartInfo request) => _swimmingContextFunctions.SetFalseStartAsync(request);
        /// <summary>
        /// Sends the whole settings object. UpdateSwimmingSettingsAsync below takes the same type
        /// but returns a SwimmingSettings from the service.
        /// </summary>
        public Task SetSettingsAsDefaultsAsync(SwimmingSettings settings) => _swimmingContextFunctions.SetSettingsAsDefaultsAsync(settings);
        /// <summary>
        /// The same call both archives and unarchives a meet, depending on isArchived.
        /// </summary>
        public Task SetSwimMeetArchiveAsync(int meetId, bool isArchived) => _swimmingContextFunctions.SetSwimMeetArchiveAsync(meetId, isArchived);
        public Task<Athlete> UpdateAthleteAsync(Athlete athlete) => _swimmingContextFunctions.UpdateAthleteAsync(athlete);
        /// <summary>
        /// The race-lane update methods name their parameter info rather than request. That makes
        /// no difference to SignalR, which binds arguments by position, not by name.
        /// </summary>
        public Task UpdateRaceLaneBackupDiscardsAsync(UpdateRaceLaneBackupDiscardsInfo info) => _swimmingContextFunctions.UpdateRaceLaneBackupDiscardsAsync(info);
        public Task UpdateRaceLaneSplitTimeAsync(UpdateRaceLaneSplitTimeInfo info) => _swimmingContextFunctions.UpdateRaceLaneSplitTimeAsync(info);
        public Task UpdateRaceLaneTimeAsync(UpdateRaceLaneTimeInfo info) => _swimmingContextFunctions.UpdateRaceLaneTimeAsync(info);
        public Task UpdateRacePlaceAdjustmentFlagAsync(UpdateRaceLanePlaceAdjustmentInfo info) => _swimmingContextFunctions.UpdateRacePlaceAdjustmentFlagAsync(info);
        public Task UpdateRacePromoteBackupAsync(UpdateRacePromoteBackupInfo info) => _swimmingContextFunctions.UpdateRacePromoteBackupAsync(info);
        public Task UpdateRaceRestoreOriginalPadAsync(UpdateRaceRestoreOriginalPadInfo info) => _swimmingContextFunctions.UpdateRaceRestoreOriginalPadAsync(info);
        public Task UpdateRecordTagsAsync(UpdateRecordTagsInfo request) => _swimmingContextFunctions.UpdateRecordTagsAsync(request);
        public Task<RecordTime> UpdateRecordTimeAsync(RecordTime recordTime) => _swimmingContextFunctions.UpdateRecordTimeAsync(recordTime);
        public Task<ScoreboardMapping> UpdateScoreboardMappingAsync(ScoreboardMapping mapping) => _swimmingContextFunctions.UpdateScoreboardMappingAsync(mapping);
        public Task<Session> UpdateSessionAsync(UpdateSessionInfo request) => _swimmingContextFunctions.UpdateSessionAsync(request);
        public Task<SessionSpecificSettings> UpdateSessionSettingsAsync(UpdateSessionSettingsInfo request) => _swimmingContextFunctions.UpdateSessionSettingsAsync(request);
        /// <summary>
        /// UpdateStartListAsync and UpdateStartListsAsync differ by one letter and take different
        /// request types, so clients must use the name that matches the request they send.
        /// </summary>
        public Task UpdateStartListAsync(UpdateStartListInfo request) => _swimmingContextFunctions.UpdateStartListAsync(request);
        public Task UpdateStartListsAsync(UpdateStartListsInfo request) => _swimmingContextFunctions.UpdateStartListsAsync(request);
        public Task<SwimEvent> UpdateSwimEventAsync(UpdateSwimEventInfo request) => _swimmingContextFunctions.UpdateSwimEventAsync(request);
        public Task<SwimMeet> UpdateSwimMeetAsync(UpdateSwimMeetInfo request) => _swimmingContextFunctions.UpdateSwimMeetAsync(request);
        public Task<SwimmingSettings> UpdateSwimmingSettingsAsync(SwimmingSettings settings) => _swimmingContextFunctions.UpdateSwimmingSettingsAsync(settings);
        public Task<Team> UpdateTeamAsync(Team team) => _swimmingContextFunctions.UpdateTeamAsync(team);

        /// <summary>
        /// The staged sequence update keeps its state between calls in this connection's items; the
        /// client's own items argument is not used.
        /// </summary>
        public Task UpdateEventsSequenceForSessionAsync(UpdateEventsSequenceForSessionInfo request, IDictionary<object, object> contextItems) => _swimmingContextFunctions.UpdateEventsSequenceForSessionAsync(request, Context.Items);

        #endregion

        #region Server administration (TimerServerFunctionsService)

        /// <summary>
        /// Server administration calls pass their arguments on as given. None of them checks an
        /// argument in the hub.
        /// </summary>
        public Task CycleMmPortAsync() => _serverFunctions.CycleMmPortAsync();
        public Task<IEnumerable<CourseMappingDto>> GetAllSerialCourseConfigsAsync() => _serverFunctions.GetAllSerialCourseConfigsAsync();
        public Task<IEnumerable<Gen7SerialSegment>> GetAllSerialSegmentsAsync() => _serverFunctions.GetAllSerialSegmentsAsync();
        public Task<BackplaneType> GetBackplaneTypeAsync() => _serverFunctions.GetBackplaneTypeAsync();
        public Task<IEnumerable<Gen7DeviceNode>> GetConnectedDevicesAsync() => _serverFunctions.GetConnectedDevicesAsync();
        /// <summary>
        /// A server-to-client stream with no CancellationToken parameter, unlike the log downloads,
        /// so no cancellation signal from the client is passed to the service.
        /// </summary>
        public IAsyncEnumerable<DataPacket> GetCurrentSerialConfigFileAsync() => _serverFunctions.GetCurrentSerialConfigFileAsync();
        public IAsyncEnumerable<DataPacket> GetLicenseFileAsync() => _serverFunctions.GetLicenseFileAsync();
        public Task<PowerStateChangedEventInfo> GetPowerStateAsync() => _serverFunctions.GetPowerStateAsync();
        public Task<bool> GetRaceRunningStatusAsync() => _serverFunctions.GetRaceRunningStatusAsync();
        public Task<SemanticVersion> GetServerSemanticVersionAsync() => _serverFunctions.GetServerSemanticVersionAsync();
        public Task<SwimmingSettings> GetSwimmingSettingsAsync(string[] includes) => _serverFunctions.GetSwimmingSettingsAsync(includes);
        public Task<SystemCourseStatus> GetSystemCourseStatusAsync() => _serverFunctions.GetSystemCourseStatusAsync();
        /// <summary>
        /// Returns the DateTime the service produces from info.
        /// </summary>
        public Task<DateTime> GetTimeOfDayAsync(GetTimeOfDayInfo info) => _serverFunctions.GetTimeOfDayAsync(info);
        public Task<string> GetTimerSerialNumberAsync() => _serverFunctions.GetTimerSerialNumberAsync();
        public Task<TimingBusIntegrityResultsResponse> GetTimingBusIntegrityResultsAsync() => _serverFunctions.GetTimingBusIntegrityResultsAsync();
        public Task ScanTimerHardwareAsync() => _serverFunctions.ScanTimerHardwareAsync();
        public Task SetDeckPowerAsync(DeckPowerInfo request) => _serverFunctions.SetDeckPowerAsync(request);
        public Task SetMeasureModeAsync(MeasureModeInfo request) => _serverFunctions.SetMeasureModeAsync(request);
        public Task SetPoolSettingsForTestingAsync(PoolSettingsForTestingInfo request) => _serverFunctions.SetPoolSettingsForTestingAsync(request);
        public Task SetRaceSettingsForTestingAsync(RaceSettingsForTestingInfo request) => _serverFunctions.SetRaceSettingsForTestingAsync(request);
        /// <summary>
        /// The intensity is a plain int and passes through without any range check in the hub.
        /// </summary>
        public Task SetScoreboardIntensityAsync(int intensity) => _serverFunctions.SetScoreboardIntensityAsync(intensity);
        /// <summary>
        /// Has no Async suffix. It takes the course id and both display flags as separate
        /// arguments, which SignalR binds by position, so clients must send them in this order.
        /// </summary>
        public Task SetTimeOfDayOptions(int courseId, bool use24HourClock, bool showSecondsOnTimeOfDay) => _serverFunctions.SetTimeOfDayOptions(courseId, use24HourClock, showSecondsOnTimeOfDay);
        public Task SetTimerLogLevelAsync(SetTimerLogFileLevelInfo request) => _serverFunctions.SetTimerLogLevelAsync(request);
        public Task<int> ShutdownTimerAsync(ShutdownTimerRequest request) => _serverFunctions.ShutdownTimerAsync(request);
        public Task StartAdcStreamsAsync(StartAdcStreamsInfo request) => _serverFunctions.StartAdcStreamsAsync(request);
        public Task StartFirmwareUpdateAsync(StartFirmwareUpdateInfo request) => _serverFunctions.StartFirmwareUpdateAsync(request);
        /// <summary>
        /// Reports its outcome as a bool, while StartFirmwareUpdateAsync above returns no value.
        /// </summary>
        public Task<bool> StartServerUpdateAsync(StartServerUpdateInfo request) => _serverFunctions.StartServerUpdateAsync(request);
        public Task StopAdcStreamsAsync(StopAdcStreamsInfo info) => _serverFunctions.StopAdcStreamsAsync(info);
        public Task SyncTimeOfDayToServerAsync(SyncTimeOfDayToServerInfo info) => _serverFunctions.SyncTimeOfDayToServerAsync(info);
        public Task TestBeeperAsync(int newVolume) => _serverFunctions.TestBeeperAsync(newVolume);
        /// <summary>
        /// An exception escaping a hub method reaches the client as a generic error unless detailed
        /// errors are enabled in SignalR's hub options.
        /// </summary>
        public Task TestExceptionAsync() => _serverFunctions.TestExceptionAsync();
        public Task UnlockIh232Async(UnlockIh232Info info) => _serverFunctions.UnlockIh232Async(info);
        /// <summary>
        /// A parameter of type IAsyncEnumerable makes this a client-to-server stream. The client
        /// sends DataPacket items and the service reads them as they arrive. The invocation
        /// completes when the returned task does.
        /// </summary>
        public Task UpdateLicenseFileAsync(IAsyncEnumerable<DataPacket> dataStream) => _serverFunctions.UpdateLicenseFileAsync(dataStream);
        /// <summary>
        /// Receives the streamed file together with a SerialConfigFileInfo. The bool result comes
        /// straight from the service.
        /// </summary>
        public Task<bool> UpdateSerialConfigFileAsync(IAsyncEnumerable<DataPacket> dataStream, SerialConfigFileInfo request) => _serverFunctions.UpdateSerialConfigFileAsync(dataStream, request);
        /// <summary>
        /// Has no Async suffix, so clients invoke it as UpdateWirelessSettings.
        /// </summary>
        public Task UpdateWirelessSettings(WirelessSettingsInfo request) => _serverFunctions.UpdateWirelessSettings(request);
        /// <summary>
        /// Firmware and server update packages arrive the same way: each is a streamed DataPacket
        /// sequence plus an UploadPackageInfo.
        /// </summary>
        public Task UploadFirmwarePackageAsync(IAsyncEnumerable<DataPacket> dataStream, UploadPackageInfo request) => _serverFunctions.UploadFirmwarePackageAsync(dataStream, request);
        public Task UploadServerUpdatePackageAsync(IAsyncEnumerable<DataPacket> dataStream, UploadPackageInfo request) => _serverFunctions.UploadServerUpdatePackageAsync(dataStream, request);

        #endregion

        #region Logs (TimerLogFunctionsService)

        /// <summary>
        /// The three streaming log downloads each take a CancellationToken, which SignalR cancels
        /// when the client ends the stream, and hand it to the service.
        /// </summary>
        public IAsyncEnumerable<DataPacket> GetCurrentSessionRawLogsAsync(CancellationToken ct) => TimerLogFunctionsService.GetCurrentSessionRawLogsAsync(ct);
        public IAsyncEnumerable<DataPacket> GetLatestDebugLogAsync(CancellationToken ct) => TimerLogFunctionsService.GetLatestDebugLogAsync(ct);
        /// <summary>
        /// Not a stream: it returns only a Task, so the caller gets no data from this call itself.
        /// Both dates are nullable and are passed on as given, null included.
        /// </summary>
        public Task GetLatestLogAsync(DateTime? startDate, DateTime? endDate) => TimerLogFunctionsService.GetLatestLogAsync(startDate, endDate);
        public IAsyncEnumerable<DataPacket> GetStartupDiagnosticsZipAsync(CancellationToken ct) => TimerLogFunctionsService.GetStartupDiagnosticsZipAsync(ct);

        #endregion

        #region Production tests (TimerProductionFunctionsService)

        /// <summary>
        /// Production methods forward unchanged. Several return an int or a string straight from
        /// the service as the invocation result.
        /// </summary>
        public Task<ProductionLogData> GetProductionLogDataAsync() => _productionFunctions.GetProductionLogDataAsync();
        /// <summary>
        /// The request is handed over whole; the hub neither inspects nor logs any part of it.
        /// </summary>
        public Task SetAdminPasswordAsync(SetAdminPasswordRequest request) => _productionFunctions.SetAdminPasswordAsync(request);
        public Task SetTimerSerialNumberAsync(SetTimerSerialNumberRequest request) => _productionFunctions.SetTimerSerialNumberAsync(request);
        public Task<bool> StartXbeeTestSequenceAsync(StartXbeeTestSequenceRequest request) => _productionFunctions.StartXbeeTestSequenceAsync(request);
        public Task<int> TestExternalStorageAsync() => _productionFunctions.TestExternalStorageAsync();
        public Task TestGpioLedAsync(TestGpioLedRequest request) => _productionFunctions.TestGpioLedAsync(request);
        public Task<int> TestGpioPowerAsync() => _productionFunctions.TestGpioPowerAsync();
        public Task<int> TestMiscHardwareAsync() => _productionFunctions.TestMiscHardwareAsync();
        public Task<int> TestRetrieveWirelessScanResultsAsync() => _productionFunctions.TestRetrieveWirelessScanResultsAsync();
        public Task<string> TestSataSpeedTestAsync() => _productionFunctions.TestSataSpeedTestAsync();
        public Task<bool> TestScanWirelessDevicesAsync(TestScanWirelessDevicesRequest request) => _productionFunctions.TestScanWirelessDevicesAsync(request);
        public Task TestSetComLoopbackAsync(TestSetComLoopbackRequest request) => _productionFunctions.TestSetComLoopbackAsync(request);

        #endregion

        #region Pace clock (ITimerPaceClockFunctions over the server's pace clock controller)

        /// <summary>
        /// Each pace clock method reads properties of its request to build the controller's
        /// arguments. A null request therefore throws NullReferenceException inside the hub method
        /// before the controller is called. That exception is thrown directly, not carried in a
        /// task.
        /// </summary>
        public Task<int> PaceClockAddGroupAsync(PaceClockAddGroupRequest request) => _paceClockController.AddGroup(request.WorkoutId, request.GroupData);
        public Task<bool> PaceClockAdvanceSetAsync(PaceClockAdvanceSetRequest request) => _paceClockController.AdvanceSet(request.GroupId);
        /// <summary>
        /// Forwards the description and date in that order and returns whatever int the controller
        /// gives back.
        /// </summary>
        public Task<int> PaceClockCreateNewWorkoutAsync(PaceClockCreateNewWorkoutRequest request) => _paceClockController.CreateNewWorkout(request.Description, request.WorkoutDate);
        public Task PaceClockDeleteGroupAsync(PaceClockDeleteGroupRequest request) => _paceClockController.DeleteGroup(request.GroupId);
        public Task PaceClockDeleteWorkoutAsync(PaceClockDeleteWorkoutRequest request) => _paceClockController.DeleteWorkout(request.WorkoutId);
        /// <summary>
        /// One bool both enables and disables the pace clock. The controller's bool result is
        /// returned unchanged.
        /// </summary>
        public Task<bool> PaceClockEnableDisableAsync(PaceClockEnableDisableRequest request) => _paceClockController.PaceClockEnableDisable(request.Enabled);
        /// <summary>
        /// Takes no request, so it is the only pace clock method here that cannot fail on a null
        /// argument.
        /// </summary>
        public Task<int> PaceClockGetCurrentWorkoutIdAsync() => _paceClockController.GetCurrentWorkoutId();
        /// <summary>
        /// Needs both ids: WorkoutId goes first in the controller call and GroupId second.
        /// </summary>
        public Task<PaceClockWorkoutGroup> PaceClockGetGroupAsync(PaceClockGetGroupRequest request) => _paceClockController.GetGroup(request.WorkoutId, request.GroupId);
        public Task<PaceClockWorkout> PaceClockGetWorkoutAsync(PaceClockGetWorkoutRequest request) => _paceClockController.GetWorkout(request.WorkoutId);
        /// <summary>
        /// Passes the request's StartDate and EndDate in that order. How the range is bounded is
        /// left entirely to the controller.
        /// </summary>
        public Task<IEnumerable<PaceClockWorkout>> PaceClockGetWorkoutsAsync(PaceClockGetWorkoutsRequest request) => _paceClockController.GetWorkouts(request.StartDate, request.EndDate);
        /// <summary>
        /// ClearFirmware is forwarded as the controller's second argument, after the workout id.
        /// </summary>
        public Task PaceClockLoadWorkoutAsync(PaceClockLoadWorkoutRequest request) => _paceClockController.LoadWorkout(request.WorkoutId, request.ClearFirmware);
        public Task<bool> PaceClockReverseSetAsync(PaceClockReverseSetRequest request) => _paceClockController.ReverseSet(request.GroupId);
        /// <summary>
        /// The whole GroupIds collection goes to the controller in one call, as it does for
        /// StopGroups below.
        /// </summary>
        public Task PaceClockStartGroupsAsync(PaceClockStartGroupsRequest request) => _paceClockController.StartGroups(request.GroupIds);
        public Task PaceClockStopGroupsAsync(PaceClockStopGroupsRequest request) => _paceClockController.StopGroups(request.GroupIds);
        /// <summary>
        /// Passes WorkoutId and GroupData like PaceClockAddGroupAsync, but returns the controller's
        /// bool instead of an int.
        /// </summary>
        public Task<bool> PaceClockUpdateGroupAsync(PaceClockUpdateGroupRequest request) => _paceClockController.UpdateGroup(request.WorkoutId, request.GroupData);
        /// <summary>
        /// Sends the workout id, description and date together in one controller call.
        /// </summary>
        public Task PaceClockUpdateWorkoutAsync(PaceClockUpdateWorkoutRequest request) => _paceClockController.UpdateWorkout(request.WorkoutId, request.Description, request.WorkoutDate);

        #endregion
    }
}
