/*
 * Forwards commands from the client side to the remote timer server through the Thrift Client.
 * Nearly every method converts its arguments to wire form and hands the client call, as a
 * delegate, to ExecuteInPolicyWithContextName together with its own method name as context. Course
 * and lane numbers and enums are narrowed to sbyte. Nullable times become tick counts, with
 * long.MaxValue for none. Domain models are mapped by ToThrift extension methods. The methods keep
 * no state of their own; they share the Client and that helper with the rest of the partial class.
 */
namespace LanviTia.Gen7.Swimming.Thrift.ServerComm;

using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Settings;
using LanviTia.Gen7.Swimming.Thrift.Extensions;
using LanviTia.Gen7.Swimming.Thrift.Types;
using LanviTia.ReportingData.Enums;

public abstract partial class ServerCommRouter
{
    /// <summary>
    /// team.ToThriftTeam() runs inside the delegate, so the conversion happens only when
    /// ExecuteInPolicyWithContextName invokes it, and any exception it throws surfaces through that
    /// helper rather than at the call site.
    /// </summary>
    public Task RemoveTeam(Team team) =>
        ExecuteInPolicyWithContextName(() => Client.RemoveTeamAsync(team.ToThriftTeam()), nameof(RemoveTeam));

    /// <summary>
    /// Goes to the client directly instead of through ExecuteInPolicyWithContextName, so the caller
    /// gets the client's own task as is.
    /// </summary>
    public Task ReplayLog(int courseId, string logFileName) =>
        Client.ReplayLogAsync((sbyte)courseId, logFileName);

    public Task RequestLatestLog() =>
        ExecuteInPolicyWithContextName(() => Client.RequestLatestLogAsync(), nameof(RequestLatestLog));

    public Task RequestNodeTempVoltageMoisture() =>
        ExecuteInPolicyWithContextName(() => Client.RequestNodeTempVoltageMoistureAsync(), nameof(RequestNodeTempVoltageMoisture));

    /// <summary>
    /// Course ids in this class are narrowed to sbyte; in the default unchecked context only -128
    /// to 127 pass unchanged, and a value such as 200 wraps to -56.
    /// </summary>
    public Task RequestReset(int courseId) =>
        ExecuteInPolicyWithContextName(() => Client.RequestResetAsync((sbyte)courseId), nameof(RequestReset));

    public Task RequestStartupDiagnosticsZip() =>
        ExecuteInPolicyWithContextName(() => Client.RequestStartupDiagnosticsZipAsync(), nameof(RequestStartupDiagnosticsZip));

    public Task RequestTimerVoltages() =>
        ExecuteInPolicyWithContextName(() => Client.RequestTimerVoltagesAsync(), nameof(RequestTimerVoltages));

    public Task RestoreOriginalPadTime(int courseId, int laneNumber) =>
        ExecuteInPolicyWithContextName(() => Client.RestoreOriginalPadTimeAsync((sbyte)courseId, (sbyte)laneNumber), nameof(RestoreOriginalPadTime));

    /// <summary>
    /// Addresses a saved race by heat and lane ids sent as full ints, unlike the live-course
    /// methods, which narrow course and lane numbers to sbyte.
    /// </summary>
    public Task SavedRaceDq(int heatId, int laneId, bool isDq) =>
        ExecuteInPolicyWithContextName(() => Client.SavedRaceDqAsync(heatId, laneId, isDq), nameof(SavedRaceDq));

    public Task SavedRaceExhibition(int heatId, int laneId, bool isExhibition) =>
        ExecuteInPolicyWithContextName(() => Client.SavedRaceExhibitionAsync(heatId, laneId, isExhibition), nameof(SavedRaceExhibition));

    /// <summary>
    /// The bool is forwarded unchanged as the flag argument of the no-show call.
    /// </summary>
    public Task SavedRaceNoShow(int heatId, int laneId, bool isExhibition) =>
        ExecuteInPolicyWithContextName(() => Client.SavedRaceNoShowAsync(heatId, laneId, isExhibition), nameof(SavedRaceNoShow));

    public Task SavedRacePromoteBackup(int heatId, int laneId) =>
        ExecuteInPolicyWithContextName(() => Client.SavedRacePromoteBackupAsync(heatId, laneId), nameof(SavedRacePromoteBackup));

    public Task SavedRaceRestoreOriginalPad(int heatId, int laneId) =>
        ExecuteInPolicyWithContextName(() => Client.SavedRaceRestoreOriginalPadAsync(heatId, laneId), nameof(SavedRaceRestoreOriginalPad));

    /// <summary>
    /// The three flags are passed by position as A, B and C, so reordering them here would change
    /// which backup is discarded.
    /// </summary>
    public Task SaveRaceSetBackupDiscards(int heatId, int laneId, bool shouldDiscardA, bool shouldDiscardB, bool shouldDiscardC) =>
        ExecuteInPolicyWithContextName(() => Client.SavedRaceSetBackupDiscardsAsync(heatId, laneId, shouldDiscardA, shouldDiscardB, shouldDiscardC), nameof(SaveRaceSetBackupDiscards));

    /// <summary>
    /// The helper is called with ThriftSession as its result type, but the method returns a plain
    /// Task, so the session the server sends back is not exposed to callers.
    /// </summary>
    public Task SaveSessionSettings(int courseId, Session shadowSession) =>
        ExecuteInPolicyWithContextName<ThriftSession>(() => Client.SaveSessionSettingsAsync((sbyte)courseId, shadowSession.ToThriftSession()), nameof(SaveSessionSettings));

    /// <summary>
    /// Round trip: the settings are converted to Thrift form and saved, and the server's reply is
    /// converted back with FromThriftSwimmingSettings, so callers get the server's version of the
    /// settings rather than the object they passed.
    /// </summary>
    public Task<SwimmingSettings> SaveSettings(SwimmingSettings settings) =>
        ExecuteInPolicyWithContextName<SwimmingSettings>(async () => (await Client.SaveSettingsAsync(settings.ToThriftSwimmingSettings())).FromThriftSwimmingSettings(), nameof(SaveSettings));

    public Task SetBackstrokeStartReaction(int courseId, bool enabled) =>
        ExecuteInPolicyWithContextName(() => Client.SetBackstrokeStartReactionAsync((sbyte)courseId, enabled), nameof(SetBackstrokeStartReaction));

    /// <summary>
    /// A null time is sent as long.MaxValue. Otherwise the time goes as TimeSpan ticks of 100 ns,
    /// so 1:02.35 becomes 623,500,000. The B, C, finish, split and time setters below use the same
    /// encoding.
    /// </summary>
    public Task SetBackupATime(int courseId, int laneNumber, TimeSpan? time) =>
        ExecuteInPolicyWithContextName(() => Client.SetBackupATimeAsync((sbyte)courseId, (sbyte)laneNumber, time?.Ticks ?? long.MaxValue), nameof(SetBackupATime));

    public Task SetBackupBTime(int courseId, int laneNumber, TimeSpan? time) =>
        ExecuteInPolicyWithContextName(() => Client.SetBackupBTimeAsync((sbyte)courseId, (sbyte)laneNumber, time?.Ticks ?? long.MaxValue), nameof(SetBackupBTime));

    public Task SetBackupCTime(int courseId, int laneNumber, TimeSpan? time) =>
         ExecuteInPolicyWithContextName(() => Client.SetBackupCTimeAsync((sbyte)courseId, (sbyte)laneNumber, time?.Ticks ?? long.MaxValue), nameof(SetBackupCTime));

    /// <summary>
    /// Calls the server's SetSerialCourseConfig operation; its bool reply is typed for the helper
    /// but dropped by the returned Task.
    /// </summary>
    public Task SetCurrentCourseConfig(int courseId, int configId) =>
        ExecuteInPolicyWithContextName<bool>(() => Client.SetSerialCourseConfigAsync((sbyte)courseId, (sbyte)configId), nameof(SetCurrentCourseConfig));

    public Task SetCurrentEventHeatById(int courseId, int eventId, int heatNumber) =>
        ExecuteInPolicyWithContextName(() => Client.SetCurrentEventHeatByIdAsync((sbyte)courseId, eventId, heatNumber), nameof(SetCurrentEventHeatById));

    public Task SetCurrentNewEventHeat(int courseId, int eventNumber, int heatNumber) =>
        ExecuteInPolicyWithContextName(() => Client.SetCurrentNewEventHeatAsync((sbyte)courseId, eventNumber, heatNumber), nameof(SetCurrentNewEventHeat));

    public Task SetCurrentSession(int courseId, int sessionId) =>
        ExecuteInPolicyWithContextName(() => Client.SetCurrentSessionAsync((sbyte)courseId, sessionId), nameof(SetCurrentSession));

    public Task SetCurrentSettingsAsDefaults(SwimmingSettings settings) =>
        ExecuteInPolicyWithContextName(() => Client.SetCurrentSettingsAsDefaultsAsync(settings.ToThriftSwimmingSettings()), nameof(SetCurrentSettingsAsDefaults));

    /// <summary>
    /// The swap state enum is sent as its underlying number narrowed to sbyte, as are the other
    /// enum arguments in this class.
    /// </summary>
    public Task SetEventHeatHomeGuestSwapState(int courseId, EventHeatHomeGuestSwapState swapState) =>
        ExecuteInPolicyWithContextName(() => Client.SetEventHeatHomeGuestSwapStateAsync((sbyte)courseId, (sbyte)swapState), nameof(SetEventHeatHomeGuestSwapState));

    public Task SetFalseStart(int courseId, int raceId, bool falseStart) =>
        ExecuteInPolicyWithContextName(() => Client.SetFalseStartAsync((sbyte)courseId, raceId, falseStart), nameof(SetFalseStart));

    public Task SetFinishTime(int courseId, int laneNumber, TimeSpan? time) =>
        ExecuteInPolicyWithContextName(() => Client.SetFinishTimeAsync((sbyte)courseId, (sbyte)laneNumber, time?.Ticks ?? long.MaxValue), nameof(SetFinishTime));

    /// <summary>
    /// Maps to the server's SetDiscardBackup call for a live lane, while SaveRaceSetBackupDiscards
    /// sends the same three flags for a saved heat and lane.
    /// </summary>
    public Task SetLaneDiscardButton(int courseId, int laneNumber, bool shouldDiscardA, bool shouldDiscardB, bool shouldDiscardC) =>
        ExecuteInPolicyWithContextName(() => Client.SetDiscardBackupAsync((sbyte)courseId, (sbyte)laneNumber, shouldDiscardA, shouldDiscardB, shouldDiscardC), nameof(SetLaneDiscardButton));

    public Task SetLaneDq(int courseId, int laneNumber, bool isDq) =>
        ExecuteInPolicyWithContextName(() => Client.SetLaneDqAsync((sbyte)courseId, (sbyte)laneNumber, isDq), nameof(SetLaneDq));

    public Task SetLaneExhib(int courseId, int laneNumber, bool isExhib) =>
        ExecuteInPolicyWithContextName(() => Client.SetLaneExhibAsync((sbyte)courseId, (sbyte)laneNumber, isExhib), nameof(SetLaneExhib));

    public Task SetLaneFinishArm(int courseId, int laneNumber) =>
        ExecuteInPolicyWithContextName(() => Client.SetLaneFinishArmAsync((sbyte)courseId, (sbyte)laneNumber), nameof(SetLaneFinishArm));

    public Task SetLaneMinusTouch(int courseId, int laneNumber) =>
        ExecuteInPolicyWithContextName(() => Client.SetLaneMinusTouchAsync((sbyte)courseId, (sbyte)laneNumber), nameof(SetLaneMinusTouch));

    public Task SetLaneNoShow(int courseId, int laneNumber, bool isNoShow) =>
        ExecuteInPolicyWithContextName(() => Client.SetLaneNoShowAsync((sbyte)courseId, (sbyte)laneNumber, isNoShow), nameof(SetLaneNoShow));

    public Task SetLaneOnOff(int courseId, int laneNumber, bool isOn) =>
        ExecuteInPolicyWithContextName(() => Client.SetLaneOnOffAsync((sbyte)courseId, (sbyte)laneNumber, isOn), nameof(SetLaneOnOff));

    public Task SetLanePlusTouch(int courseId, int laneNumber) =>
        ExecuteInPolicyWithContextName(() => Client.SetLanePlusTouchAsync((sbyte)courseId, (sbyte)laneNumber), nameof(SetLanePlusTouch));

    public Task SetLaneSplitArm(int courseId, int laneNumber) =>
        ExecuteInPolicyWithContextName(() => Client.SetLaneSplitArmAsync((sbyte)courseId, (sbyte)laneNumber), nameof(SetLaneSplitArm));

    /// <summary>
    /// The server call takes measureModeOn first and the course id second, which differs from this
    /// method's parameter order.
    /// </summary>
    public Task SetMeasureMode(int courseId, bool measureModeOn, bool inputPowerOn, bool enableSyncMessages) =>
        ExecuteInPolicyWithContextName(() => Client.SetMeasureModeAsync(measureModeOn, (sbyte)courseId, inputPowerOn, enableSyncMessages), nameof(SetMeasureMode));

    /// <summary>
    /// Every numeric and enum argument is narrowed to sbyte, so a pool length of 25 or 50 passes
    /// unchanged but one above 127 would wrap. The always-off lanes travel as one string in
    /// whatever format the caller built.
    /// </summary>
    public Task SetPoolDefaults(FirstLane firstLane, int lanesInPool, int poolLength, PoolUnit poolUnit, LaneMapping laneMapping, LaneMapping farEndLaneMapping, string alwaysOffLanesString) =>
        ExecuteInPolicyWithContextName(() => Client.SetPoolDefaultsAsync((sbyte)firstLane, (sbyte)lanesInPool, (sbyte)poolLength, (sbyte)poolUnit, (sbyte)laneMapping, (sbyte)farEndLaneMapping, alwaysOffLanesString), nameof(SetPoolDefaults));

    /// <summary>
    /// The byte arguments become sbyte, so lane counts or delays from 128 to 255 arrive negative,
    /// for example 255 as -1.
    /// </summary>
    public Task SetPoolSettingsForTesting(int courseId, byte lanesInPool, bool lanesReversed, bool useLongCourse, byte nearEndDelay, byte farEndDelay) =>
        ExecuteInPolicyWithContextName(() => Client.SetPoolSettingsForTestingAsync((sbyte)courseId, (sbyte)lanesInPool, lanesReversed, useLongCourse, (sbyte)nearEndDelay, (sbyte)farEndDelay), nameof(SetPoolSettingsForTesting));

    public Task SetRaceSettingsForTesting(int courseId, bool nearEndStart, bool farEndSplitsOn) =>
        ExecuteInPolicyWithContextName(() => Client.SetRaceSettingsForTestingAsync((sbyte)courseId, nearEndStart, farEndSplitsOn), nameof(SetRaceSettingsForTesting));

    /// <summary>
    /// Sends the new password to the server's SetAdminPassword operation.
    /// </summary>
    public Task SetRootPassword(string newPassword) =>
        ExecuteInPolicyWithContextName(() => Client.SetAdminPasswordAsync(newPassword), nameof(SetRootPassword));

    public Task SetScoreboardDisplayMode(int courseId, ScoreboardState state) =>
        ExecuteInPolicyWithContextName(() => Client.SetScoreboardDisplayModeAsync((sbyte)courseId, (sbyte)state), nameof(SetScoreboardDisplayMode));

    public Task SetScoreboardSelfTestMode(int courseId, bool selfTestOn) =>
        ExecuteInPolicyWithContextName(() => Client.SetScoreboardSelfTestModeAsync((sbyte)courseId, selfTestOn), nameof(SetScoreboardSelfTestMode));

    /// <summary>
    /// Addresses a stored split by heat, lane and split ids plus the timing event type; a null time
    /// becomes long.MaxValue as with the backup setters.
    /// </summary>
    public Task SetSplitTime(int heatId, int laneId, int splitId, TimingEventType type, TimeSpan? time) =>
        ExecuteInPolicyWithContextName(() => Client.SetSplitTimeAsync(heatId, laneId, splitId, (sbyte)type, time?.Ticks ?? long.MaxValue), nameof(SetSplitTime));

    /// <summary>
    /// Each nullable decimal is converted to double, with null sent as -1, so a score of 12.5 goes
    /// as 12.5 and a missing score as -1. Here the course id is the last server argument, not the
    /// first.
    /// </summary>
    public Task SetTeamScores(int courseId, decimal? score1, decimal? score2, decimal? score3, decimal? score4) =>
        ExecuteInPolicyWithContextName(() => Client.SetTeamScoresAsync((double?)score1 ?? -1, (double?)score2 ?? -1, (double?)score3 ?? -1, (double?)score4 ?? -1, (sbyte)courseId), nameof(SetTeamScores));

    public Task SetTime(int heatId, int laneId, TimingEventType type, TimeSpan? time) =>
        ExecuteInPolicyWithContextName(() => Client.SetTimeAsync(heatId, laneId, (sbyte)type, time?.Ticks ?? long.MaxValue), nameof(SetTime));

    public Task SetTimerSerialNumber(string serialNumber) =>
        ExecuteInPolicyWithContextName(() => Client.SetTimerSerialNumberAsync(serialNumber), nameof(SetTimerSerialNumber));

    public Task SetWirelessScoreboardRssi(bool turnOn) =>
    ExecuteInPolicyWithContextName(() => Client.SetWirelessScoreboardRssiModeAsync(turnOn), nameof(SetWirelessScoreboardRssi));

    /// <summary>
    /// The mapping list is converted inside the delegate, so a null list throws when the helper
    /// runs the delegate, not when this method is called.
    /// </summary>
    public Task ShowDefsOnScoreboard(int courseId, List<SessionSpecificScoreboardMapping> mappings) =>
        ExecuteInPolicyWithContextName(() => Client.ShowDefsOnScoreboardAsync((sbyte)courseId, mappings.Select(m => m.ToThriftSessionSpecificScoreboardMapping()).ToList()), nameof(ShowDefsOnScoreboard));

    /// <summary>
    /// Returns the integer the server replies with to the shutdown request made with the given pass
    /// key.
    /// </summary>
    public Task<int> ShutdownTimer(string passKey) =>
        ExecuteInPolicyWithContextName<int>(() => Client.ShutdownTimerAsync(passKey), nameof(ShutdownTimer));

    /// <summary>
    /// The time is passed through as a raw long, while lane, end, type and course are narrowed to
    /// sbyte.
    /// </summary>
    public Task SimulatorInjectEvent(int lane, TimingEventEnd eventEnd, TimingEventType eventType, bool isClosed, long time, int courseId) =>
        ExecuteInPolicyWithContextName(() => Client.SimulatorInjectEventAsync((sbyte)lane, (sbyte)eventEnd, (sbyte)eventType, isClosed, time, (sbyte)courseId), nameof(SimulatorInjectEvent));

    /// <summary>
    /// Injects a start event, which carries no lane, unlike SimulatorInjectEvent.
    /// </summary>
    public Task SimulatorInjectStart(TimingEventEnd eventEnd, bool isClosed, long time, int courseId) =>
        ExecuteInPolicyWithContextName(() => Client.SimulatorInjectStartAsync((sbyte)eventEnd, isClosed, time, (sbyte)courseId), nameof(SimulatorInjectStart));

    public Task StartAdcStreams(int courseId, int speed, InputStatusTestMode mode) =>
    ExecuteInPolicyWithContextName(() => Client.StartAdcStreamsAsync((sbyte)courseId, (sbyte)speed, (sbyte)mode), nameof(StartAdcStreams));

    public Task StartFirmwareUpdate(ushort deviceId, string firmwareUpdatePackageFileName, byte? canBus, byte? canAddress)
    {
        // The device id is reinterpreted as short, so 40000 becomes -25536 in the default
        // unchecked context.
        var info = new ThriftFirmwareUpdateInfo { DeviceId = (short)deviceId };
        // Bus and Address are set only when supplied, leaving the info object's defaults
        // otherwise. A bus or address above 127 arrives negative, for example 200 as -56.
        if (canBus != null)
        {
            info.Bus = (sbyte)canBus.Value;
        }
        if (canAddress != null)
        {
            info.Address = (sbyte)canAddress.Value;
        }

        // The info object is built before the delegate, so it is created once per call even if the
        // helper invokes the delegate more than once.
        return ExecuteInPolicyWithContextName(() => Client.StartFirmwareUpdateAsync(info, firmwareUpdatePackageFileName), nameof(StartFirmwareUpdate));
    }

    /// <summary>
    /// When Client is null, the &amp;&amp; short-circuits and false is returned without calling the
    /// helper; otherwise the result is the server's bool reply.
    /// </summary>
    public async Task<bool> StartServerUpdate(string packageFileName) =>
        Client is not null && await ExecuteInPolicyWithContextName(() => Client.StartServerUpdateAsync(packageFileName), nameof(StartServerUpdate));

    /// <summary>
    /// Task.Run starts the helper on a thread-pool thread, so the caller's synchronization context
    /// is not used for the client call. The result is the int returned by StartSlowStep.
    /// </summary>
    public Task<int> StartStepResponse(int courseId, bool useSlowTiming) =>
        Task.Run(() => ExecuteInPolicyWithContextName(async () => await Client.StartSlowStepAsync((sbyte)courseId, useSlowTiming), nameof(StartStepResponse)));

    public Task StopAdcStreams(int courseId) =>
        ExecuteInPolicyWithContextName(() => Client.StopAdcStreamsAsync((sbyte)courseId), nameof(StopAdcStreams));

    /// <summary>
    /// DateTime.Ticks counts 100 ns units since 0001-01-01 and carries no Kind, so the server
    /// receives local or UTC time exactly as the caller passed it.
    /// </summary>
    public Task SyncTimeOfDayToServer(DateTime dateTime) =>
        ExecuteInPolicyWithContextName(() => Client.SyncTimeOfDayToServerAsync(dateTime.Ticks), nameof(SyncTimeOfDayToServer));

    /// <summary>
    /// The volume byte is narrowed to sbyte, so volumes above 127 arrive negative.
    /// </summary>
    public Task TestBeeperVolume(byte volume) =>
        ExecuteInPolicyWithContextName(() => Client.TestBeeperAsync((sbyte)volume), nameof(TestBeeperVolume));

    public Task TestException() =>
        ExecuteInPolicyWithContextName(() => Client.TestExceptionAsync(), nameof(TestException));

    /// <summary>
    /// Returns the server's int reply to the external storage test.
    /// </summary>
    public Task<int> TestExternalStorage() =>
        ExecuteInPolicyWithContextName<int>(() => Client.TestExternalStorageAsync(), nameof(TestExternalStorage));

    public Task ScoreboardClearLanes(int courseId) =>
        ExecuteInPolicyWithContextName(() => Client.ClearLanesAsync((sbyte)courseId), nameof(ScoreboardClearLanes));

    /// <summary>
    /// Post by lane and post by place send the same course and race arguments and differ only in
    /// the server operation called.
    /// </summary>
    public Task ScoreboardPostByLane(int courseId, int raceId) =>
        ExecuteInPolicyWithContextName(() => Client.PostByLaneAsync((sbyte)courseId, raceId), nameof(ScoreboardPostByLane));

    public Task ScoreboardPostByPlace(int courseId, int raceId) =>
        ExecuteInPolicyWithContextName(() => Client.PostByPlaceAsync((sbyte)courseId, raceId), nameof(ScoreboardPostByPlace));

    public Task ScanTimerHardware() =>
        ExecuteInPolicyWithContextName(() => Client.ScanTimerHardwareAsync(), nameof(ScanTimerHardware));

    /// <summary>
    /// Like ReplayLog, this calls the client directly without ExecuteInPolicyWithContextName,
    /// converting the start list with ToThriftStartList at call time.
    /// </summary>
    public Task SendStartList(int courseId, int eventNumber, int heatNumber, StartList startList) =>
        Client.SendStartListAsync((sbyte)courseId, eventNumber, heatNumber, startList.ToThriftStartList());
}
