/*
 * Lists the callbacks a client implements to receive notifications about lanes, races, sessions,
 * power, the pace clock, firmware updates and server errors. Every method takes one info object
 * and returns a Task, so an implementation can finish asynchronous work before completing, and no
 * method returns data to its caller. Several info types are shared with ITimerServerFunctions.
 * This lets a client compare what it is notified of with what it requested or queried.
 */
using System.Threading.Tasks;

namespace LanviTia.Gen7.Swimming.Common.Interfaces;

public interface IClientFunctions
{
	Task AdcClearValues(AdcClearValuesEventInfo info);
	Task AdcStreamValues(AdcStreamValuesEventInfo info);
	Task BackupButton(LaneBackupButtonEventInfo info);
	Task BulkheadStatusChanged(BulkheadStatusChangeEventInfo info);
	Task CurrentEventHeatChanged(CurrentEventHeatChangeEventInfo info);
	Task CurrentRaceDistanceChanged(CurrentRaceDistanceChangedEventInfo info);
	Task CurrentRaceOptionsChanged(CurrentRaceOptionsChangedEventInfo info);
	Task CurrentSessionChanged(CurrentSessionChangeEventInfo info);
	/// <summary>
	/// Takes the same DeckPowerInfo type that ITimerServerFunctions.SetDeckPowerAsync sends as its
	/// request.
	/// </summary>
	Task DeckPowerChanged(DeckPowerInfo info);
	Task FirmwareUpdateStatus(FirmwareUpdateStatusEventInfo info);
	Task EventSequenceUpdated(EventSequenceUpdatedEventInfo eventInfo);
	Task LaneDataChanged(LaneDataChangedEventInfo info);
	Task LaneDiscardBackup(SetLaneDiscardBackupEventInfo info);
	Task LaneFinishArm(LaneFinishArmEventInfo info);
	Task LaneOnOff(LaneOnOffEventInfo info);
	Task LanePlaceAdjustment(LanePlaceAdjustmentEventInfo info);
	Task LaneRaceDistanceChanged(LaneRaceDistanceChangedEventInfo info);
	Task LaneSplitArm(LaneSplitArmEventInfo info);
	Task LaneStatusChanged(LaneStatusChangedEventInfo info);
	Task LaneTimeWarning(LaneTimeWarningEventInfo info);
	Task LaneTouch(LaneTouchEventInfo info);
	Task LaneUpdateSplits(LaneUpdateSplitsEventInfo info);
	Task MeetPropertiesChanged(MeetPropertiesChangedEventInfo info);
	Task NodeAdcReceived(NodeAdcReceivedEventInfo info);
	Task Noop(NoopEventInfo info);
	/// <summary>
	/// The three pace clock callbacks take PaceClockGroupStatus, PaceClockNewDataInfo and
	/// PaceClockWorkoutStatus instead of EventInfo types.
	/// </summary>
	Task PaceClockGroupStatusChanged(PaceClockGroupStatus info);
	Task PaceClockNewDataLoaded(PaceClockNewDataInfo info);
	Task PaceClockWorkoutStatusChanged(PaceClockWorkoutStatus info);
	/// <summary>
	/// PowerStateChangedEventInfo is also what ITimerServerFunctions.GetPowerStateAsync returns, so
	/// a polled power state and a notified one have the same shape.
	/// </summary>
	Task PowerStateChanged(PowerStateChangedEventInfo changedEventInfo);
	Task RaceFinished(RaceFinishedEventInfo info);
	Task RaceReset(RaceResetEventInfo info);
	Task RaceStarted(RaceStartedEventInfo info);
	Task ServerError(ServerErrorEventInfo info);
	Task RunningTimeUpdated(RunningTimeUpdatedEventInfo info);
	Task SavedRaceUpdated(SavedRaceUpdatedEventInfo info);
	Task ServerLogLevelChanged(ServerLogLevelChangedEventInfo info);
	Task SessionPropertiesChanged(SessionPropertiesChangedEventInfo info);
	Task SessionSettingsChanged(SessionSettingsChangedEventInfo info);
	Task StartFromWrongEnd(StartFromWrongEndEventInfo info);
	Task StartListUpdated(StartListUpdatedEventInfo info);
	Task StartWithoutReset(StartWithoutResetEventInfo info);
	Task SwimmingSettingsChanged(SwimmingSettingsChangedEventInfo info);
	Task UpdateLanePlaces(UpdateLanePlaceEventInfo info);
}
