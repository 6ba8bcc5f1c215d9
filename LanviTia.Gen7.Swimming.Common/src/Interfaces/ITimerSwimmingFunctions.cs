/*
 * Declares the calls a control station makes to run races on one course. These cover activating
 * the course, choosing the session, event and heat, starting and resetting, adjusting lanes and
 * times, and posting to the scoreboard. Other calls read back status, logs, settings and hardware
 * data. A station must call RegisterControlForCourseAsync before its CourseId-carrying requests
 * can go through. Most members take one request record and return a Task. A few take no argument
 * or a plain id, and GetRawLogForEventHeatAsync returns a stream of packets instead.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using LanviTia.Gen7.Swimming.Common.Settings;

namespace LanviTia.Gen7.Swimming.Common.Interfaces;

/// <summary>
/// Race control of one course, as the control stations call it: course activation and lane mapping,
/// event/heat/session selection, starts and resets, lane flags and times, scoreboard posting, ADC
/// lane clears, the simulator, voltages, race logs and the meet management result requests.
/// Requests carrying a CourseId are refused unless it is the course the caller registered for.
/// </summary>
public interface ITimerSwimmingFunctions
{
	Task ActivateCourseAsync(ActivateCourseInfo request);
	/// <summary>
	/// Unlike ActivateCourseAsync, this returns a bool, which the caller has to check.
	/// </summary>
	Task<bool> ActivateLaneMappingAsync(ActivateLaneMappingInfo request);
	Task ChangeCurrentRaceDistanceAsync(ChangeCurrentRaceDistanceInfo request);
	Task ChangeCurrentRaceOptionsAsync(ChangeCurrentRaceOptionsInfo request);
	/// <summary>
	/// Three ways to clear ADC lane data: by lane, by lane device and by lane type, each with its
	/// own record.
	/// </summary>
	Task ClearAdcLaneAsync(ClearAdcLaneInfo request);
	Task ClearAdcLaneDeviceAsync(ClearAdcLaneDeviceInfo request);
	Task ClearAdcLaneTypeAsync(ClearAdcLaneTypeInfo request);
	Task ClearLanesAsync(ClearLanesInfo request);
	Task<SwimEvent> CreateEventAsync(CreateEventInfo request);
	Task CurrentCoursePromoteLaneCalculatedBackupTimeAsync(CurrentPromoteLaneCalculatedBackupTimeInfo request);
	Task CurrentCourseReplayLogAsync(CurrentCourseReplayLogInfo request);
	Task CurrentCourseRequestResetAsync(CurrentCourseRequestResetInfo request);
	Task CurrentCourseRestoreLaneOriginalPadTimeAsync(CurrentCourseRestoreLaneOriginalPadTimeInfo request);
	Task CurrentEventHeatPostByLaneAsync(CurrentEventHeatPostByLaneInfo request);
	Task CurrentEventHeatPostByPlaceAsync(CurrentEventHeatPostByPlaceInfo request);
	Task CurrentManualStartAsync(CurrentCourseManualStartInfo request);
	Task DeactivateCourseAsync(DeactivateCourseInfo request);
	/// <summary>
	/// The segment is named by a single byte id, and the test outcome comes back as a
	/// SpeedlghtTestResultsInfo.
	/// </summary>
	Task<SpeedlghtTestResultsInfo> FlashSpeedlightSegmentAsync(byte segmentId);
	/// <summary>
	/// Takes no request and so carries no CourseId; the course number comes back as an int.
	/// </summary>
	Task<int> GetCourseNumberAssignmentAsync();
	Task<EventHeatInfo> GetCurrentEventHeatAsync(GetCurrentEventHeatInfo request);
	Task<Lane> GetCurrentLaneDataAsync(GetCurrentLaneDataInfo request);
	Task<int> GetCurrentSerialCourseConfigAsync(GetCurrentCourseSerialCourseConfigInfo request);
	Task<IEnumerable<StartReaction>> GetCurrentStartReactionsAsync(GetCurrentStartReactionsInfo request);
	Task<SwimEvent> GetCurrentSwimEventAsync(GetCurrentSwimEventInfo request);
	Task<SwimHeat> GetCurrentSwimHeatAsync(GetCurrentSwimHeatInfo request);
	Task<IEnumerable<ServerLaneStatus>> GetCurrentSwimHeatStatusAsync(GetCurrentSwimHeatStatusInfo request);
	/// <summary>
	/// Factory defaults here and user defaults below are read by separate calls, and neither takes
	/// an argument.
	/// </summary>
	Task<SwimmingSettings> GetFactoryDefaultsAsync();
	Task<List<HardwareVersionInfo>> GetHardwareVersionsAsync();
	/// <summary>
	/// Takes the course as a plain int rather than in a request record.
	/// </summary>
	Task<IEnumerable<LaneInputDetectionStatus>> GetLaneDetectionStatusAsync(int courseId);
	/// <summary>
	/// The result is nullable, so callers must check for null before enumerating it; the token is
	/// there to cancel the stream while it is read.
	/// </summary>
	IAsyncEnumerable<DataPacket>? GetRawLogForEventHeatAsync(GetRawLogForEventHeatInfo request, CancellationToken ct);
	Task<GetTimerVoltagesAsyncResponseInfo> GetTimerVoltagesAsync();
	Task<SwimmingSettings> GetUserDefaultsAsync();
	Task PostByLaneForHeatAsync(PostByLaneForHeatInfo request);
	Task PostByPlaceForHeatAsync(PostByPlaceForHeatInfo request);
	Task RefreshStartNodePlugStatesAsync(int courseId);
	/// <summary>
	/// Must precede requests that carry a CourseId; its bool result is the only report of how
	/// registration went.
	/// </summary>
	Task<bool> RegisterControlForCourseAsync(RegisterControlForCourseInfo request);
	Task RemoveRjpTimeAsync(RemoveRjpTimeInfo request);
	/// <summary>
	/// ReplayFullLogAsync and ReplayLogAsync take the same ReplayLogInfo, so only the choice of
	/// call tells them apart.
	/// </summary>
	Task ReplayFullLogAsync(ReplayLogInfo request);
	Task ReplayLogAsync(ReplayLogInfo request);
	/// <summary>
	/// Shares CompleteResultsUpdatedEventInfo with UpdateCompleteResultsAsync, just as
	/// RequestTeamScoresAsync and UpdateTeamScoresAsync share TeamScoresUpdatedEventInfo.
	/// </summary>
	Task RequestCompleteResultsAsync(CompleteResultsUpdatedEventInfo request);
	Task RequestNodeTempVoltageMoistureAsync();
	Task RequestTeamScoresAsync(TeamScoresUpdatedEventInfo request);
	/// <summary>
	/// Returns no readings itself; GetTimerVoltagesAsync is the call that returns a voltage
	/// response.
	/// </summary>
	Task RequestTimerVoltagesAsync();
	Task SetCurrentEventHeatAsync(SetCurrentEventHeatInfo request);
	Task SetCurrentSessionAsync(SetCurrentSessionInfo request);
	Task SetLaneBackupButtonTimeAsync(SetLaneBackupButtonTimeInfo request);
	Task SetLaneDiscardBackupAsync(SetLaneDiscardBackupEventInfo request);
	Task SetLaneFinishArmAsync(SetLaneFinishArmInfo request);
	Task SetLaneFinishTimeAsync(SetLaneFinishTimeInfo request);
	/// <summary>
	/// Unlike SetLanePlusTouchAsync, this returns an int.
	/// </summary>
	Task<int> SetLaneMinusTouchAsync(SetLaneMinusTouchInfo request);
	Task SetLaneOnOffAsync(SetLaneOnOffInfo request);
	Task SetLanePlaceAdjustmentFlagAsync(LanePlaceAdjustmentEventInfo request);
	Task SetLanePlusTouchAsync(SetLanePlusTouchInfo request);
	Task SetLaneRaceDistance(LaneRaceDistanceChangedEventInfo request);
	Task SetLaneSplitArmAsync(SetLaneSplitArmInfo request);
	Task SetScoreboardDisplayModeAsync(ScoreboardDisplayModeInfo request);
	Task SetScoreboardSelfTestModeAsync(ScoreboardSelfTestModeInfo request);
	/// <summary>
	/// Returns a bool, unlike the other scoreboard and lane setters, which return no value.
	/// </summary>
	Task<bool> SetSerialCourseConfigAsync(SerialCourseConfigInfo request);
	Task SetTeamScoresAsync(TeamScoresInfo request);
	Task SetWirelessScoreboardRssiModeAsync(WirelessScoreboardRssiModeInfo request);
	Task ShowDefsOnScoreboardAsync(ShowDefsOnScoreboardInfo request);
	Task SimulatorInjectEventAsync(SimulatorInjectEventInfo request);
	Task SimulatorInjectStartAsync(SimulatorInjectStartInfo request);
	Task<int> StartStepResponseAsync(StartStepResponseInfo request);
	Task UpdateCompleteResultsAsync(CompleteResultsUpdatedEventInfo request);
	/// <summary>
	/// Shares UpdateRaceStartTimeInfo with UpdateCurrentRaceStartTimeWrongEndAsync below, so the
	/// argument alone does not say which end the start time is for; the choice of call does.
	/// </summary>
	Task UpdateCurrentRaceStartTimeAsync(UpdateRaceStartTimeInfo request);
	Task UpdateCurrentRaceStartTimeWrongEndAsync(UpdateRaceStartTimeInfo request);
	Task UpdateTeamScoresAsync(TeamScoresUpdatedEventInfo request);
}
