/*
 * Forwards notifications raised inside the server through the Prism event aggregator to SignalR
 * clients connected to TimerHub. The constructor subscribes one handler per event type, each run
 * on a background thread. Each handler calls the method of the same name here, which writes a log
 * entry and sends the payload through the hub context. Depending on the method, the payload goes
 * to the group named by the payload's course id, to every connected client, or to the group of
 * each course whose active session matches the payload's session id. The returned task goes to
 * InvokeMethodAsync, which awaits it and logs any failure instead of passing it to the publisher.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.Extensions;
using LanviTia.Gen7.Swimming.Common.Interfaces;
using LanviTia.Gen7.Swimming.Common.PubSubEvents;
using LanviTia.Gen7.Swimming.NetworkModule.Hubs;
using LanviTia.Gen7.Swimming.ServerCommon.Interfaces;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;
using Prism.Events;

namespace LanviTia.Gen7.Swimming.NetworkModule;

/// <summary>
/// Implements the same IClientFunctions interface that the hub uses as its typed client, so every
/// method here has the signature of the client method it forwards to. A member added to the
/// interface must also be implemented here, and it fires automatically only once the constructor
/// subscribes an event to it.
/// </summary>
public sealed class NotificationService : IClientFunctions
{
    /// <summary>
    /// Source of every notification this class relays; subscriptions are made once, in the
    /// constructor.
    /// </summary>
    private readonly IEventAggregator _eventAggregator;
    /// <summary>
    /// Typed hub context that allows sending outside a hub call; Clients.Group and Clients.All on
    /// it return IClientFunctions proxies, so calling a method on them sends that message to the
    /// selected connections.
    /// </summary>
    private readonly IHubContext<TimerHub, IClientFunctions> _hubContext;
    /// <summary>
    /// Receives a trace entry per send, an information entry for race starts, and an error entry
    /// for each send whose task faults.
    /// </summary>
    private readonly ILogger<NotificationService> _logger;
    /// <summary>
    /// Consulted only by the session-scoped methods, to find which courses currently run a given
    /// session.
    /// </summary>
    private readonly IServerSystemController _systemController;

    /// <summary>
    /// All subscriptions are made here, so they take effect as soon as the service is constructed.
    /// No unsubscribe is done in this class, so each subscription lasts as long as the aggregator
    /// keeps it.
    /// </summary>
    public NotificationService(IHubContext<TimerHub, IClientFunctions> hubContext, IServerSystemController systemController, IEventAggregator eventAggregator, ILogger<NotificationService> logger)
    {
        _hubContext = hubContext;
        _systemController = systemController;
        _eventAggregator = eventAggregator;
        _logger = logger;
        // Every subscription follows this pattern. ThreadOption.BackgroundThread makes Prism run
        // the handler on a thread pool thread, so the publisher does not wait for the hub send,
        // and handlers for different events may run concurrently. The handler calls the forwarding
        // method, which starts the send, and hands the resulting task to InvokeMethodAsync for
        // awaiting and error logging.
        _eventAggregator.GetEvent<RaceStartedEvent>().Subscribe(info =>
        {
            // info comes straight from the publisher. A null payload makes RaceStarted throw while
            // reading CourseId inside this lambda, before InvokeMethodAsync is reached, so its try
            // block does not catch that exception.
            InvokeMethodAsync(RaceStarted(info));
        }, ThreadOption.BackgroundThread);
        _eventAggregator.GetEvent<RaceFinishedEvent>().Subscribe(info =>
        {
            InvokeMethodAsync(RaceFinished(info));
        }, ThreadOption.BackgroundThread);
        _eventAggregator.GetEvent<RaceResetEvent>().Subscribe(info =>
        {
            InvokeMethodAsync(RaceReset(info));
        }, ThreadOption.BackgroundThread);
        _eventAggregator.GetEvent<LaneBackupButtonEvent>().Subscribe(info =>
        {
            InvokeMethodAsync(BackupButton(info));
        }, ThreadOption.BackgroundThread);
        _eventAggregator.GetEvent<LaneDataChangedEvent>().Subscribe(info =>
        {
            InvokeMethodAsync(LaneDataChanged(info));
        }, ThreadOption.BackgroundThread);
        _eventAggregator.GetEvent<LaneStatusChangedEvent>().Subscribe(info =>
        {
            InvokeMethodAsync(LaneStatusChanged(info));
        }, ThreadOption.BackgroundThread);
        _eventAggregator.GetEvent<UpdateLanePlacesEvent>().Subscribe(info =>
        {
            InvokeMethodAsync(UpdateLanePlaces(info));
        }, ThreadOption.BackgroundThread);
        // ADC stream and clear messages are scoped to one course group, while NodeAdcReceived
        // below goes to all clients.
        _eventAggregator.GetEvent<AdcStreamValuesEvent>().Subscribe(info =>
        {
            InvokeMethodAsync(AdcStreamValues(info));
        }, ThreadOption.BackgroundThread);
        _eventAggregator.GetEvent<AdcClearValuesEvent>().Subscribe(info =>
        {
            InvokeMethodAsync(AdcClearValues(info));
        }, ThreadOption.BackgroundThread);
        // Firmware update status is broadcast to every client rather than to a course group.
        _eventAggregator.GetEvent<FirmwareUpdateStatusEvent>().Subscribe(info =>
        {
            InvokeMethodAsync(FirmwareUpdateStatus(info));
        }, ThreadOption.BackgroundThread);
        _eventAggregator.GetEvent<CurrentEventHeatChangedEvent>().Subscribe(info =>
        {
            InvokeMethodAsync(CurrentEventHeatChanged(info));
        }, ThreadOption.BackgroundThread);
        _eventAggregator.GetEvent<CurrentRaceDistanceChangedEvent>().Subscribe(info =>
        {
            InvokeMethodAsync(CurrentRaceDistanceChanged(info));
        }, ThreadOption.BackgroundThread);
        _eventAggregator.GetEvent<CurrentRaceOptionsChangedEvent>().Subscribe(info =>
        {
            InvokeMethodAsync(CurrentRaceOptionsChanged(info));
        }, ThreadOption.BackgroundThread);
        _eventAggregator.GetEvent<CurrentSessionChangedEvent>().Subscribe(info =>
        {
            InvokeMethodAsync(CurrentSessionChanged(info));
        }, ThreadOption.BackgroundThread);
        _eventAggregator.GetEvent<DeckPowerChangedEvent>().Subscribe(info =>
        {
            InvokeMethodAsync(DeckPowerChanged(info));
        }, ThreadOption.BackgroundThread);
        _eventAggregator.GetEvent<LanePlaceAdjustmentEvent>().Subscribe(info =>
        {
            InvokeMethodAsync(LanePlaceAdjustment(info));
        }, ThreadOption.BackgroundThread);
        _eventAggregator.GetEvent<LaneFinishArmEvent>().Subscribe(info =>
        {
            InvokeMethodAsync(LaneFinishArm(info));
        }, ThreadOption.BackgroundThread);
        _eventAggregator.GetEvent<LaneTouchEvent>().Subscribe(info =>
        {
            InvokeMethodAsync(LaneTouch(info));
        }, ThreadOption.BackgroundThread);
        _eventAggregator.GetEvent<LaneOnOffEvent>().Subscribe(info =>
        {
            InvokeMethodAsync(LaneOnOff(info));
        }, ThreadOption.BackgroundThread);
        _eventAggregator.GetEvent<LaneTimeWarningEvent>().Subscribe(info =>
        {
            InvokeMethodAsync(LaneTimeWarning(info));
        }, ThreadOption.BackgroundThread);
        _eventAggregator.GetEvent<LaneSplitArmEvent>().Subscribe(info =>
        {
            InvokeMethodAsync(LaneSplitArm(info));
        }, ThreadOption.BackgroundThread);
        _eventAggregator.GetEvent<LaneUpdateSplitsEvent>().Subscribe(info =>
        {
            InvokeMethodAsync(LaneUpdateSplits(info));
        }, ThreadOption.BackgroundThread);
        _eventAggregator.GetEvent<SwimmingSettingsChangedEvent>().Subscribe(info =>
        {
            InvokeMethodAsync(SwimmingSettingsChanged(info));
        }, ThreadOption.BackgroundThread);
        _eventAggregator.GetEvent<MeetPropertiesChangedEvent>().Subscribe(info =>
        {
            InvokeMethodAsync(MeetPropertiesChanged(info));
        }, ThreadOption.BackgroundThread);
        _eventAggregator.GetEvent<SessionPropertiesChangedEvent>().Subscribe(info =>
        {
            InvokeMethodAsync(SessionPropertiesChanged(info));
        }, ThreadOption.BackgroundThread);
        // This handler may send nothing, because EventSequenceUpdated checks NotifyClients before
        // sending.
        _eventAggregator.GetEvent<EventSequenceUpdatedEvent>().Subscribe(info =>
        {
            InvokeMethodAsync(EventSequenceUpdated(info));
        }, ThreadOption.BackgroundThread);
        _eventAggregator.GetEvent<LaneDiscardBackupEvent>().Subscribe(info =>
        {
            InvokeMethodAsync(LaneDiscardBackup(info));
        }, ThreadOption.BackgroundThread);
        _eventAggregator.GetEvent<StartWithoutResetEvent>().Subscribe(info =>
        {
            InvokeMethodAsync(StartWithoutReset(info));
        }, ThreadOption.BackgroundThread);
        _eventAggregator.GetEvent<StartFromWrongEndEvent>().Subscribe(info =>
        {
            InvokeMethodAsync(StartFromWrongEnd(info));
        }, ThreadOption.BackgroundThread);
        _eventAggregator.GetEvent<BulkheadStatusChangedEvent>().Subscribe(info =>
        {
            InvokeMethodAsync(BulkheadStatusChanged(info));
        }, ThreadOption.BackgroundThread);
        _eventAggregator.GetEvent<NodeAdcReceivedEvent>().Subscribe(info =>
        {
            InvokeMethodAsync(NodeAdcReceived(info));
        }, ThreadOption.BackgroundThread);
        // Running-time updates take the same course-group path as the other race events; each
        // publication produces one hub send.
        _eventAggregator.GetEvent<RunningTimeUpdatedEvent>().Subscribe(info =>
        {
            InvokeMethodAsync(RunningTimeUpdated(info));
        }, ThreadOption.BackgroundThread);
        _eventAggregator.GetEvent<SavedRaceUpdatedEvent>().Subscribe(info =>
        {
            InvokeMethodAsync(SavedRaceUpdated(info));
        }, ThreadOption.BackgroundThread);
        _eventAggregator.GetEvent<PowerStateChangedEvent>().Subscribe(info =>
        {
            InvokeMethodAsync(PowerStateChanged(info));
        }, ThreadOption.BackgroundThread);
        _eventAggregator.GetEvent<LaneRaceDistanceChangedEvent>().Subscribe(info =>
        {
            InvokeMethodAsync(LaneRaceDistanceChanged(info));
        }, ThreadOption.BackgroundThread);
        _eventAggregator.GetEvent<SessionSettingsChangedEvent>().Subscribe(info =>
        {
            InvokeMethodAsync(SessionSettingsChanged(info));
        }, ThreadOption.BackgroundThread);
        // Start list updates are session-scoped: the forwarding method sends to every course
        // currently running the payload's session.
        _eventAggregator.GetEvent<StartListUpdatedEvent>().Subscribe(info =>
        {
            InvokeMethodAsync(StartListUpdated(info));
        }, ThreadOption.BackgroundThread);
        _eventAggregator.GetEvent<PaceClockGroupStatusChangedEvent>().Subscribe(info =>
        {
            InvokeMethodAsync(PaceClockGroupStatusChanged(info));
        }, ThreadOption.BackgroundThread);
        _eventAggregator.GetEvent<PaceClockWorkoutStatusChangedEvent>().Subscribe(info =>
        {
            InvokeMethodAsync(PaceClockWorkoutStatusChanged(info));
        }, ThreadOption.BackgroundThread);
        _eventAggregator.GetEvent<ServerLogLevelChangedEvent>().Subscribe(info =>
        {
            InvokeMethodAsync(ServerLogLevelChanged(info));
        }, ThreadOption.BackgroundThread);
        _eventAggregator.GetEvent<PaceClockNewDataLoadedEvent>().Subscribe(info =>
        {
            InvokeMethodAsync(PaceClockNewDataLoaded(info));
        }, ThreadOption.BackgroundThread);
        // ServerError is sent only to the group of the payload's course, not to all clients.
        _eventAggregator.GetEvent<ServerErrorEvent>().Subscribe(info =>
        {
            InvokeMethodAsync(ServerError(info));
        }, ThreadOption.BackgroundThread);
    }

    /// <summary>
    /// Course-scoped forwarders like this one use the payload's CourseId, converted with ToString,
    /// as the SignalR group name. For CourseId 3 the message goes only to connections in group "3";
    /// if no connection is in that group, the call has no recipients.
    /// </summary>
    public Task AdcClearValues(AdcClearValuesEventInfo info)
    {
        // The trace entry is written before the send, so it appears even if the send later fails.
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(AdcClearValues));
        return _hubContext.Clients.Group(info.CourseId.ToString()).AdcClearValues(info);
    }

    public Task AdcStreamValues(AdcStreamValuesEventInfo valuesInfo)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(AdcStreamValues));
        return _hubContext.Clients.Group(valuesInfo.CourseId.ToString()).AdcStreamValues(valuesInfo);
    }

    public Task BackupButton(LaneBackupButtonEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(BackupButton));
        return _hubContext.Clients.Group(info.CourseId.ToString()).BackupButton(info);
    }

    public Task BulkheadStatusChanged(BulkheadStatusChangeEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(BulkheadStatusChanged));
        return _hubContext.Clients.Group(info.CourseId.ToString()).BulkheadStatusChanged(info);
    }


    public Task CurrentEventHeatChanged(CurrentEventHeatChangeEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(CurrentEventHeatChanged));
        return _hubContext.Clients.Group(info.CourseId.ToString()).CurrentEventHeatChanged(info);
    }

    public Task CurrentRaceDistanceChanged(CurrentRaceDistanceChangedEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(CurrentRaceDistanceChanged));
        return _hubContext.Clients.Group(info.CourseId.ToString()).CurrentRaceDistanceChanged(info);
    }

    public Task CurrentRaceOptionsChanged(CurrentRaceOptionsChangedEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(CurrentRaceOptionsChanged));
        return _hubContext.Clients.Group(info.CourseId.ToString()).CurrentRaceOptionsChanged(info);
    }

    public Task CurrentSessionChanged(CurrentSessionChangeEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(CurrentSessionChanged));
        return _hubContext.Clients.Group(info.CourseId.ToString()).CurrentSessionChanged(info);
    }

    /// <summary>
    /// Deck power goes only to the payload's course group, unlike PowerStateChanged, which is
    /// broadcast to all clients.
    /// </summary>
    public Task DeckPowerChanged(DeckPowerInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(DeckPowerChanged));
        return _hubContext.Clients.Group(info.CourseId.ToString()).DeckPowerChanged(info);
    }

    /// <summary>
    /// Unlike the plain course-scoped forwarders, this one fans out by session. When NotifyClients
    /// is false it only logs and returns. Otherwise it sends to the group of each course whose
    /// active session id matches the payload's SessionId.
    /// </summary>
    public async Task EventSequenceUpdated(EventSequenceUpdatedEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(EventSequenceUpdated));
        // The trace entry above is written even when this check suppresses the send.
        if (info.NotifyClients)
        {
            // ToList takes a snapshot of the active course/session pairs before any await, so the
            // sends iterate a fixed list. Example: active pairs (course 1, session 7), (course 2,
            // session 7) and (course 3, session 9) with SessionId 7 give groups "1" and "2"; no
            // match gives no send.
            var connectedClients = _systemController.GetActiveSessions().Where(courseSessionId => courseSessionId.SessionId == info.SessionId)
                .ToList();
            // Sends go one group at a time. If one throws, the loop stops, later groups are
            // skipped, and the exception reaches InvokeMethodAsync through the returned task.
            foreach (var (courseId, _) in connectedClients)
            {
                await _hubContext.Clients.Group(courseId.ToString()).EventSequenceUpdated(info);
            }
        }
    }

    /// <summary>
    /// Broadcast through Clients.All: every connected client receives it, whatever course group the
    /// client belongs to.
    /// </summary>
    public Task FirmwareUpdateStatus(FirmwareUpdateStatusEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(FirmwareUpdateStatus));
        return _hubContext.Clients.All.FirmwareUpdateStatus(info);
    }

    public Task LaneDataChanged(LaneDataChangedEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(LaneDataChanged));
        return _hubContext.Clients.Group(info.CourseId.ToString()).LaneDataChanged(info);
    }

    public Task LaneDiscardBackup(SetLaneDiscardBackupEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(LaneDiscardBackup));
        return _hubContext.Clients.Group(info.CourseId.ToString()).LaneDiscardBackup(info);
    }

    public Task LaneFinishArm(LaneFinishArmEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(LaneFinishArm));
        return _hubContext.Clients.Group(info.CourseId.ToString()).LaneFinishArm(info);
    }

    public Task LaneOnOff(LaneOnOffEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(LaneOnOff));
        return _hubContext.Clients.Group(info.CourseId.ToString()).LaneOnOff(info);
    }

    public Task LanePlaceAdjustment(LanePlaceAdjustmentEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(LanePlaceAdjustment));
        return _hubContext.Clients.Group(info.CourseId.ToString()).LanePlaceAdjustment(info);
    }

    public Task LaneRaceDistanceChanged(LaneRaceDistanceChangedEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(LaneRaceDistanceChanged));
        return _hubContext.Clients.Group(info.CourseId.ToString()).LaneRaceDistanceChanged(info);
    }

    public Task LaneSplitArm(LaneSplitArmEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(LaneSplitArm));
        return _hubContext.Clients.Group(info.CourseId.ToString()).LaneSplitArm(info);
    }

    public Task LaneStatusChanged(LaneStatusChangedEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(LaneStatusChanged));
        return _hubContext.Clients.Group(info.CourseId.ToString()).LaneStatusChanged(info);
    }

    public Task LaneTimeWarning(LaneTimeWarningEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(LaneTimeWarning));
        return _hubContext.Clients.Group(info.CourseId.ToString()).LaneTimeWarning(info);
    }

    public Task LaneTouch(LaneTouchEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(LaneTouch));
        return _hubContext.Clients.Group(info.CourseId.ToString()).LaneTouch(info);
    }

    public Task LaneUpdateSplits(LaneUpdateSplitsEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(LaneUpdateSplits));
        return _hubContext.Clients.Group(info.CourseId.ToString()).LaneUpdateSplits(info);
    }

    public Task MeetPropertiesChanged(MeetPropertiesChangedEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(MeetPropertiesChanged));
        return _hubContext.Clients.Group(info.CourseId.ToString()).MeetPropertiesChanged(info);
    }

    /// <summary>
    /// Also broadcast to all connections, unlike the course-scoped ADC stream and clear messages.
    /// </summary>
    public Task NodeAdcReceived(NodeAdcReceivedEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(NodeAdcReceived));
        return _hubContext.Clients.All.NodeAdcReceived(info);
    }

    public Task Noop(NoopEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(Noop));
        return _hubContext.Clients.All.Noop(info);
    }

    /// <summary>
    /// Pace clock group status, workout status and newly loaded pace clock data all go to every
    /// client, not to a course group.
    /// </summary>
    public Task PaceClockGroupStatusChanged(PaceClockGroupStatus info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(PaceClockGroupStatusChanged));
        return _hubContext.Clients.All.PaceClockGroupStatusChanged(info);
    }

    public Task PaceClockNewDataLoaded(PaceClockNewDataInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S-C> {0}", nameof(PaceClockNewDataLoaded));
        return _hubContext.Clients.All.PaceClockNewDataLoaded(info);
    }

    public Task PaceClockWorkoutStatusChanged(PaceClockWorkoutStatus info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(PaceClockWorkoutStatusChanged));
        return _hubContext.Clients.All.PaceClockWorkoutStatusChanged(info);
    }

    /// <summary>
    /// Power state changes are broadcast to every client, while deck power changes go only to one
    /// course group.
    /// </summary>
    public Task PowerStateChanged(PowerStateChangedEventInfo changedEventInfo)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(PowerStateChanged));
        return _hubContext.Clients.All.PowerStateChanged(changedEventInfo);
    }

    /// <summary>
    /// Course-scoped like the other race lifecycle messages, so a race finishing on one course
    /// reaches only clients in that course's group.
    /// </summary>
    public Task RaceFinished(RaceFinishedEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(RaceFinished));
        return _hubContext.Clients.Group(info.CourseId.ToString()).RaceFinished(info);
    }

    public Task RaceReset(RaceResetEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(RaceReset));
        return _hubContext.Clients.Group(info.CourseId.ToString()).RaceReset(info);
    }

    /// <summary>
    /// The only forwarder that logs at Information level. In the interpolated template the doubled
    /// braces become a literal {0}, so the course id is baked into the template and
    /// nameof(RaceStarted) is passed as the argument for {0}. For CourseId 5 the template is "Hub
    /// S-&gt;C: {0} - 5", so each course produces a distinct template string.
    /// </summary>
    public Task RaceStarted(RaceStartedEventInfo info)
    {
        _logger.LogInformationWithCallerName($"Hub S->C: {{0}} - {info.CourseId}", nameof(RaceStarted));
        return _hubContext.Clients.Group(info.CourseId.ToString()).RaceStarted(info);
    }

    public Task RunningTimeUpdated(RunningTimeUpdatedEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(RunningTimeUpdated));
        return _hubContext.Clients.Group(info.CourseId.ToString()).RunningTimeUpdated(info);
    }

    /// <summary>
    /// Saved race updates reach every client, not only the clients of the course the race ran on.
    /// </summary>
    public Task SavedRaceUpdated(SavedRaceUpdatedEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(SavedRaceUpdated));
        return _hubContext.Clients.All.SavedRaceUpdated(info);
    }

    /// <summary>
    /// Course-scoped: an error reported for one course reaches only clients in that course's group.
    /// </summary>
    public Task ServerError(ServerErrorEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(ServerError));
        return _hubContext.Clients.Group(info.CourseId.ToString()).ServerError(info);
    }

    /// <summary>
    /// Log level changes are broadcast to all connections.
    /// </summary>
    public Task ServerLogLevelChanged(ServerLogLevelChangedEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(ServerLogLevelChanged));
        return _hubContext.Clients.All.ServerLogLevelChanged(info);
    }

    /// <summary>
    /// Uses the same session fan-out as EventSequenceUpdated but has no NotifyClients check, so it
    /// sends whenever a course runs the matching session. With no match it logs and completes
    /// without sending.
    /// </summary>
    public async Task SessionPropertiesChanged(SessionPropertiesChangedEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(SessionPropertiesChanged));
        var connectedClients = _systemController.GetActiveSessions().Where(courseSessionId => courseSessionId.SessionId == info.SessionId)
            .ToList();
        foreach (var (courseId, _) in connectedClients)
        {
            await _hubContext.Clients.Group(courseId.ToString()).SessionPropertiesChanged(info);
        }
    }

    /// <summary>
    /// Session settings use the same fan-out: one sequential send per course whose active session
    /// id equals SessionId, stopping at the first failed send.
    /// </summary>
    public async Task SessionSettingsChanged(SessionSettingsChangedEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(SessionSettingsChanged));
        var connectedClients = _systemController.GetActiveSessions().Where(courseSessionId => courseSessionId.SessionId == info.SessionId)
            .ToList();
        foreach (var (courseId, _) in connectedClients)
        {
            await _hubContext.Clients.Group(courseId.ToString()).SessionSettingsChanged(info);
        }
    }

    public Task StartFromWrongEnd(StartFromWrongEndEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(StartFromWrongEnd));
        return _hubContext.Clients.Group(info.CourseId.ToString()).StartFromWrongEnd(info);
    }

    /// <summary>
    /// Start list updates fan out the same way; the lambda parameter cs holds one course/session
    /// pair from the active list.
    /// </summary>
    public async Task StartListUpdated(StartListUpdatedEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(StartListUpdated));
        var connectedClients = _systemController.GetActiveSessions().Where(cs => cs.SessionId == info.SessionId)
            .ToList();
        foreach (var (courseId, _) in connectedClients)
        {
            await _hubContext.Clients.Group(courseId.ToString()).StartListUpdated(info);
        }
    }

    public Task StartWithoutReset(StartWithoutResetEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(StartWithoutReset));
        return _hubContext.Clients.Group(info.CourseId.ToString()).StartWithoutReset(info);
    }

    /// <summary>
    /// Swimming settings are broadcast to all clients rather than grouped by course or session.
    /// </summary>
    public Task SwimmingSettingsChanged(SwimmingSettingsChangedEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(SwimmingSettingsChanged));
        return _hubContext.Clients.All.SwimmingSettingsChanged(info);
    }

    /// <summary>
    /// Lane place updates go only to the group of the payload's course.
    /// </summary>
    public Task UpdateLanePlaces(UpdateLanePlaceEventInfo info)
    {
        _logger.LogTraceWithCallerName("Hub S->C: {0}", nameof(UpdateLanePlaces));
        return _hubContext.Clients.Group(info.CourseId.ToString()).UpdateLanePlaces(info);
    }

    /// <summary>
    /// async void lets the subscription lambdas fire the send and forget it while its outcome is
    /// still observed. Awaiting here collects any fault from the task and logs it, so the fault
    /// neither propagates to the Prism handler nor remains an unobserved task exception. Only
    /// faults carried by the task are caught; an exception thrown while building the task happens
    /// in the caller, before this method runs.
    /// </summary>
    private async void InvokeMethodAsync(Task task)
    {
        try
        {
            // If the task has already faulted, the await rethrows its exception at once into the
            // catch below.
            await task;
        }
        catch (Exception ex)
        {
            // Logs at Error level with the exception attached. When trace logging is enabled, the
            // entry written before the send shows which method failed.
            _logger.LogError(ex, "Hub S->C send failed");
        }
    }
}
