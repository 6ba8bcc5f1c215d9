/*
 * Turns each server-to-client callback into a local Prism event. Every method takes one payload,
 * usually writes a trace entry naming itself, looks up the matching event type on the shared
 * aggregator and publishes the payload unchanged. No state is kept between calls beyond the two
 * injected services, so callbacks can arrive in any order and each is handled on its own. Every
 * method finishes synchronously and returns an already completed task, so an awaiting caller
 * resumes as soon as Publish returns.
 */
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.Extensions;
using LanviTia.Gen7.Swimming.Common.Interfaces;
using LanviTia.Gen7.Swimming.Common.PubSubEvents;
using LanviTia.Gen7.Swimming.WpfCommon.Interfaces;
using Microsoft.Extensions.Logging;
using Prism.Events;

namespace LanviTia.Gen7.Swimming.WpfCommon.TimerClients;

/// <summary>
/// SignalR-agnostic receiver: invokes on the client are published onto the local
/// Prism <see cref="IEventAggregator"/> so view models can subscribe without referencing SignalR.
/// </summary>
public class EventAggregatorClientFunctionsHandler : IClientFunctionsHandler
{
    /// <summary>
    /// Single aggregator through which all payloads are published. Subscribers must resolve events
    /// from this same instance; view models subscribed on a different aggregator never see these
    /// events.
    /// </summary>
    private readonly IEventAggregator _eventAggregator;
    /// <summary>
    /// Used only for trace entries. Four handlers never touch it: FirmwareUpdateStatus,
    /// PowerStateChanged, RunningTimeUpdated and ConnectionStateChanged.
    /// </summary>
    private readonly ILogger<EventAggregatorClientFunctionsHandler> _logger;

    /// <summary>
    /// Neither dependency is checked for null. A null aggregator shows up only as a
    /// NullReferenceException on the first callback, and a null logger only on the first callback
    /// that logs.
    /// </summary>
    public EventAggregatorClientFunctionsHandler(
        IEventAggregator eventAggregator,
        ILogger<EventAggregatorClientFunctionsHandler> logger)
    {
        _eventAggregator = eventAggregator;
        _logger = logger;
    }

    /// <summary>
    /// Pattern shared by every handler: trace, resolve the event by type, publish. The method is
    /// not async and Publish is not awaited. An exception thrown by a subscriber that runs on the
    /// publishing thread therefore escapes as a thrown exception, not as a faulted task.
    /// </summary>
    public Task AdcClearValues(AdcClearValuesEventInfo info)
    {
        // The template is positional, so the method name fills slot {0}. Using nameof rather than
        // a literal keeps the trace text in step if the method is renamed.
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(AdcClearValues));
        // GetEvent resolves the event by its type, so subscribers must use the type named here,
        // not the method name. The payload is passed on unchecked, so a null info reaches
        // subscribers as null.
        _eventAggregator.GetEvent<AdcClearValuesEvent>().Publish(info);
        // The returned task is already complete and does not wait for any subscriber work.
        // Subscribers registered for the UI thread or a background thread may still be queued or
        // running when this returns.
        return Task.CompletedTask;
    }

    public Task AdcStreamValues(AdcStreamValuesEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(AdcStreamValues));
        _eventAggregator.GetEvent<AdcStreamValuesEvent>().Publish(info);
        return Task.CompletedTask;
    }

    /// <summary>
    /// The method and event names differ here: the callback is BackupButton, but subscribers listen
    /// for LaneBackupButtonEvent.
    /// </summary>
    public Task BackupButton(LaneBackupButtonEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(BackupButton));
        _eventAggregator.GetEvent<LaneBackupButtonEvent>().Publish(info);
        return Task.CompletedTask;
    }

    public Task BulkheadStatusChanged(BulkheadStatusChangeEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(BulkheadStatusChanged));
        _eventAggregator.GetEvent<BulkheadStatusChangedEvent>().Publish(info);
        return Task.CompletedTask;
    }

    public Task CurrentEventHeatChanged(CurrentEventHeatChangeEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(CurrentEventHeatChanged));
        _eventAggregator.GetEvent<CurrentEventHeatChangedEvent>().Publish(info);
        return Task.CompletedTask;
    }

    public Task CurrentRaceDistanceChanged(CurrentRaceDistanceChangedEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(CurrentRaceDistanceChanged));
        _eventAggregator.GetEvent<CurrentRaceDistanceChangedEvent>().Publish(info);
        return Task.CompletedTask;
    }

    public Task CurrentRaceOptionsChanged(CurrentRaceOptionsChangedEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(CurrentRaceOptionsChanged));
        _eventAggregator.GetEvent<CurrentRaceOptionsChangedEvent>().Publish(info);
        return Task.CompletedTask;
    }

    public Task CurrentSessionChanged(CurrentSessionChangeEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(CurrentSessionChanged));
        _eventAggregator.GetEvent<CurrentSessionChangedEvent>().Publish(info);
        return Task.CompletedTask;
    }

    /// <summary>
    /// The payload is a DeckPowerInfo rather than an EventInfo type, and subscribers to
    /// DeckPowerChangedEvent receive that object as is.
    /// </summary>
    public Task DeckPowerChanged(DeckPowerInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(DeckPowerChanged));
        _eventAggregator.GetEvent<DeckPowerChangedEvent>().Publish(info);
        return Task.CompletedTask;
    }

    /// <summary>
    /// Only the parameter name differs from its neighbours; logging and publishing follow the same
    /// pattern.
    /// </summary>
    public Task EventSequenceUpdated(EventSequenceUpdatedEventInfo eventInfo)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(EventSequenceUpdated));
        _eventAggregator.GetEvent<EventSequenceUpdatedEvent>().Publish(eventInfo);
        return Task.CompletedTask;
    }

    /// <summary>
    /// No trace entry is written for this callback, so its arrival leaves no line in the trace log.
    /// The other three handlers that skip logging behave the same way.
    /// </summary>
    public Task FirmwareUpdateStatus(FirmwareUpdateStatusEventInfo info)
    {
        _eventAggregator.GetEvent<FirmwareUpdateStatusEvent>().Publish(info);
        return Task.CompletedTask;
    }

    public Task LaneDataChanged(LaneDataChangedEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(LaneDataChanged));
        _eventAggregator.GetEvent<LaneDataChangedEvent>().Publish(info);
        return Task.CompletedTask;
    }

    /// <summary>
    /// The parameter type carries a Set prefix that the event type lacks. Subscribers to
    /// LaneDiscardBackupEvent therefore receive SetLaneDiscardBackupEventInfo payloads.
    /// </summary>
    public Task LaneDiscardBackup(SetLaneDiscardBackupEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(LaneDiscardBackup));
        _eventAggregator.GetEvent<LaneDiscardBackupEvent>().Publish(info);
        return Task.CompletedTask;
    }

    public Task LaneFinishArm(LaneFinishArmEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(LaneFinishArm));
        _eventAggregator.GetEvent<LaneFinishArmEvent>().Publish(info);
        return Task.CompletedTask;
    }

    public Task LaneOnOff(LaneOnOffEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(LaneOnOff));
        _eventAggregator.GetEvent<LaneOnOffEvent>().Publish(info);
        return Task.CompletedTask;
    }

    public Task LanePlaceAdjustment(LanePlaceAdjustmentEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(LanePlaceAdjustment));
        _eventAggregator.GetEvent<LanePlaceAdjustmentEvent>().Publish(info);
        return Task.CompletedTask;
    }

    public Task LaneRaceDistanceChanged(LaneRaceDistanceChangedEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(LaneRaceDistanceChanged));
        _eventAggregator.GetEvent<LaneRaceDistanceChangedEvent>().Publish(info);
        return Task.CompletedTask;
    }

    public Task LaneSplitArm(LaneSplitArmEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(LaneSplitArm));
        _eventAggregator.GetEvent<LaneSplitArmEvent>().Publish(info);
        return Task.CompletedTask;
    }

    /// <summary>
    /// Each arriving lane status change causes one publish, with no filtering or de-duplication
    /// here. Repeated identical payloads reach subscribers every time.
    /// </summary>
    public Task LaneStatusChanged(LaneStatusChangedEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(LaneStatusChanged));
        _eventAggregator.GetEvent<LaneStatusChangedEvent>().Publish(info);
        return Task.CompletedTask;
    }

    public Task LaneTimeWarning(LaneTimeWarningEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(LaneTimeWarning));
        _eventAggregator.GetEvent<LaneTimeWarningEvent>().Publish(info);
        return Task.CompletedTask;
    }

    public Task LaneTouch(LaneTouchEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(LaneTouch));
        _eventAggregator.GetEvent<LaneTouchEvent>().Publish(info);
        return Task.CompletedTask;
    }

    public Task LaneUpdateSplits(LaneUpdateSplitsEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(LaneUpdateSplits));
        _eventAggregator.GetEvent<LaneUpdateSplitsEvent>().Publish(info);
        return Task.CompletedTask;
    }

    public Task MeetPropertiesChanged(MeetPropertiesChangedEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(MeetPropertiesChanged));
        _eventAggregator.GetEvent<MeetPropertiesChangedEvent>().Publish(info);
        return Task.CompletedTask;
    }

    public Task NodeAdcReceived(NodeAdcReceivedEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(NodeAdcReceived));
        _eventAggregator.GetEvent<NodeAdcReceivedEvent>().Publish(info);
        return Task.CompletedTask;
    }

    /// <summary>
    /// Even this callback publishes its payload, so any subscriber to NoopEvent still runs each
    /// time it arrives.
    /// </summary>
    public Task Noop(NoopEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(Noop));
        _eventAggregator.GetEvent<NoopEvent>().Publish(info);
        return Task.CompletedTask;
    }

    /// <summary>
    /// This handler and the two that follow pass status or data objects straight through as the
    /// payload, not an EventInfo type.
    /// </summary>
    public Task PaceClockGroupStatusChanged(PaceClockGroupStatus info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(PaceClockGroupStatusChanged));
        _eventAggregator.GetEvent<PaceClockGroupStatusChangedEvent>().Publish(info);
        return Task.CompletedTask;
    }

    public Task PaceClockNewDataLoaded(PaceClockNewDataInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(PaceClockNewDataLoaded));
        _eventAggregator.GetEvent<PaceClockNewDataLoadedEvent>().Publish(info);
        return Task.CompletedTask;
    }

    public Task PaceClockWorkoutStatusChanged(PaceClockWorkoutStatus info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(PaceClockWorkoutStatusChanged));
        _eventAggregator.GetEvent<PaceClockWorkoutStatusChangedEvent>().Publish(info);
        return Task.CompletedTask;
    }

    /// <summary>
    /// The parameter name differs from the rest. The handler only publishes and writes no trace
    /// entry.
    /// </summary>
    public Task PowerStateChanged(PowerStateChangedEventInfo changedEventInfo)
    {
        _eventAggregator.GetEvent<PowerStateChangedEvent>().Publish(changedEventInfo);
        return Task.CompletedTask;
    }

    public Task RaceFinished(RaceFinishedEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(RaceFinished));
        _eventAggregator.GetEvent<RaceFinishedEvent>().Publish(info);
        return Task.CompletedTask;
    }

    public Task RaceReset(RaceResetEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(RaceReset));
        _eventAggregator.GetEvent<RaceResetEvent>().Publish(info);
        return Task.CompletedTask;
    }

    public Task RaceStarted(RaceStartedEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(RaceStarted));
        _eventAggregator.GetEvent<RaceStartedEvent>().Publish(info);
        return Task.CompletedTask;
    }

    /// <summary>
    /// Publishes without a trace entry. Each server update triggers exactly one publish, so every
    /// subscriber runs once per update received.
    /// </summary>
    public Task RunningTimeUpdated(RunningTimeUpdatedEventInfo info)
    {
        _eventAggregator.GetEvent<RunningTimeUpdatedEvent>().Publish(info);
        return Task.CompletedTask;
    }

    public Task SavedRaceUpdated(SavedRaceUpdatedEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(SavedRaceUpdated));
        _eventAggregator.GetEvent<SavedRaceUpdatedEvent>().Publish(info);
        return Task.CompletedTask;
    }

    /// <summary>
    /// Server errors are forwarded as an ordinary event and logged only at trace level. Nothing
    /// here throws or rethrows, so an error reaches the user only if some subscriber reacts to
    /// ServerErrorEvent.
    /// </summary>
    public Task ServerError(ServerErrorEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(ServerError));
        _eventAggregator.GetEvent<ServerErrorEvent>().Publish(info);
        return Task.CompletedTask;
    }

    /// <summary>
    /// Only the event is published. The handler does not change its own logger's level in response.
    /// </summary>
    public Task ServerLogLevelChanged(ServerLogLevelChangedEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(ServerLogLevelChanged));
        _eventAggregator.GetEvent<ServerLogLevelChangedEvent>().Publish(info);
        return Task.CompletedTask;
    }

    public Task SessionPropertiesChanged(SessionPropertiesChangedEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(SessionPropertiesChanged));
        _eventAggregator.GetEvent<SessionPropertiesChangedEvent>().Publish(info);
        return Task.CompletedTask;
    }

    /// <summary>
    /// Published separately from SessionPropertiesChangedEvent, so a view model that needs both
    /// kinds of session change must subscribe to each event.
    /// </summary>
    public Task SessionSettingsChanged(SessionSettingsChangedEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(SessionSettingsChanged));
        _eventAggregator.GetEvent<SessionSettingsChangedEvent>().Publish(info);
        return Task.CompletedTask;
    }

    public Task StartFromWrongEnd(StartFromWrongEndEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(StartFromWrongEnd));
        _eventAggregator.GetEvent<StartFromWrongEndEvent>().Publish(info);
        return Task.CompletedTask;
    }

    public Task StartListUpdated(StartListUpdatedEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(StartListUpdated));
        _eventAggregator.GetEvent<StartListUpdatedEvent>().Publish(info);
        return Task.CompletedTask;
    }

    public Task StartWithoutReset(StartWithoutResetEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(StartWithoutReset));
        _eventAggregator.GetEvent<StartWithoutResetEvent>().Publish(info);
        return Task.CompletedTask;
    }

    public Task SwimmingSettingsChanged(SwimmingSettingsChangedEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(SwimmingSettingsChanged));
        _eventAggregator.GetEvent<SwimmingSettingsChangedEvent>().Publish(info);
        return Task.CompletedTask;
    }

    /// <summary>
    /// The method name is plural while the payload type is singular. Subscribers listen for
    /// UpdateLanePlacesEvent.
    /// </summary>
    public Task UpdateLanePlaces(UpdateLanePlaceEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(UpdateLanePlaces));
        _eventAggregator.GetEvent<UpdateLanePlacesEvent>().Publish(info);
        return Task.CompletedTask;
    }

    /// <summary>
    /// Publishes without a trace entry, like FirmwareUpdateStatus, PowerStateChanged and
    /// RunningTimeUpdated. Subscribers resolve ConnectionStateChangedEvent from the same aggregator
    /// as the other events here.
    /// </summary>
    public Task ConnectionStateChanged(ConnectionStateInfo info)
    {
        _eventAggregator.GetEvent<ConnectionStateChangedEvent>().Publish(info);
        return Task.CompletedTask;
    }
}
