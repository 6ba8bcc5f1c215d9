/*
 * Console starts and lane events reach this course through the SwimStartEvent and SwimTimingEvent
 * subscriptions made in Activate, and OnSwimStart and OnSwimTiming pass them to the lane
 * controllers as race times measured from _startCount. A start that comes while a race runs, or
 * from the wrong end, is held for the operator, who can take it through ProcessStartWithoutReset
 * or ProcessStartFromWrongEnd and then ProcessMissedEventsAfterNewStart. Every change to a lane is
 * followed by UpdatePlaces and CheckRaceFinished, which publish places and the finish state to the
 * clients. A session must be set first, because CurrentSessionChanged builds the lane controllers,
 * and a heat must be chosen through ChangeEventHeatById before a start is taken.
 * ResetSaveAndCreateNewRace takes a detached copy of a started race under the lock and stores it
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Exceptions;
using LanviTia.Gen7.Swimming.Common.Extensions;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.PubSubEvents;
using LanviTia.Gen7.Swimming.Common.Settings;
using LanviTia.Gen7.Swimming.DataAccess;
using LanviTia.Gen7.Swimming.DataAccess.Interfaces;
using LanviTia.Gen7.Swimming.Logging.Server;
using LanviTia.Gen7.Swimming.ServerCommon.EventArguments;
using LanviTia.Gen7.Swimming.ServerCommon.Interfaces;
using LanviTia.Gen7.Swimming.ServerCommon.PubSubEvents;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Prism.Events;
using Prism.Ioc;
using Unity;

namespace LanviTia.Gen7.Swimming.RaceControlModule.Controllers;

/// <summary>
/// Runs one course: holds its session, event and heat, keeps one ServerLaneController per lane of
/// the pool, and turns the timing console's starts and lane events for this course into the race.
/// Race times come from the console's time stamps (counts of 250 µs) relative to the start. Every
/// change of the race happens under one lock; database work runs in its own service scope outside
/// it. A race is stored (as a SwimHeat with its lanes and splits) when it is reset.
/// </summary>
public class ServerCourseController : IServerCourseController
{
    /// <summary>
    /// Lane count used when the session's lane mapping for this course gives no LanesInPool, or a
    /// value of zero or less.
    /// </summary>
    private const int DefaultLanesInPool = 8;
    /// <summary>
    /// Distance that CreateEvent gives every event it creates.
    /// </summary>
    private const int DefaultEventDistance = 100;
    /// <summary>
    /// One console count in .NET ticks of 100 ns, so 2500 ticks is 250 µs. For example, 4000 counts
    /// times 2500 is 10,000,000 ticks, which is one second.
    /// </summary>
    private const long TicksPerConsoleCount = 2500;
    /// <summary>
    /// Limit on the held-back lane events. When the list is full, the oldest entry is removed
    /// before a new one is added.
    /// </summary>
    private const int MissedEventsKept = 1000;
    /// <summary>
    /// The running timer ticks every 100 ms while a race runs. RunningTimeUpdatedEvent goes out
    /// only when the whole second changes.
    /// </summary>
    private static readonly TimeSpan RunningTimePeriod = TimeSpan.FromMilliseconds(100);

    /// <summary>
    /// Matches a start line of a raw race log. End is parsed as a TimingEventEnd, State C means
    /// closed and O means open, and Timestamp is the console count as 16 hex digits.
    /// </summary>
    private static readonly Regex StartLineRegex = new(@"START (?<End>\w+) (?<State>[CO]) (?<Timestamp>[0-9A-F]{16})", RegexOptions.Compiled);
    /// <summary>
    /// Matches a lane event line of a raw race log. Lane is the lane number and Type is parsed as a
    /// TimingEventType; the other groups read the same way as on a start line.
    /// </summary>
    private static readonly Regex EventLineRegex = new(@"EVENT L(?<Lane>\d+) (?<End>\w+) (?<Type>\w+) (?<State>[CO]) (?<Timestamp>[0-9A-F]{16})", RegexOptions.Compiled);

    private readonly IContainerProvider _containerProvider;
    private readonly IEventAggregator _eventAggregator;
    private readonly IServiceScopeFactory _serviceScopeFactory;
    private readonly ILogger<ServerCourseController> _logger;
    /// <summary>
    /// Null when the container provides no timing controller. ActivateLaneMapping then returns
    /// false.
    /// </summary>
    private readonly ITimingControllerInterface? _timingController;
    /// <summary>
    /// Null when the container provides no scoreboard controller. SendToScoreboard then sends
    /// nothing.
    /// </summary>
    private readonly IScoreboardControllerInterface? _scoreboardController;

    /// <summary>
    /// Guards the heat, the lane controllers, the held-back events, the start and count fields, and
    /// the subscription tokens. Console handlers, the timer callback and client calls all take it.
    /// </summary>
    private readonly object _raceLock = new();
    private readonly List<IServerLaneController> _laneControllers = new();
    /// <summary>
    /// Lane events that were not timed against a start: those that came while no race ran, or while
    /// an unexpected start waited for the operator.
    /// </summary>
    private readonly List<SwimTimingEventArgs> _missedEvents = new();
    /// <summary>
    /// Local monotonic clock. It measures the time since the last console count so the current
    /// count can be estimated between messages.
    /// </summary>
    private readonly Stopwatch _clock = Stopwatch.StartNew();
    /// <summary>
    /// Created stopped. StartRace starts it, Activate restarts it, and Deactivate and
    /// ResetSaveAndCreateNewRace stop it.
    /// </summary>
    private readonly Timer _runningTimer;

    /// <summary>
    /// True when the current heat number was already swum (finished, not a false start), or a
    /// finished race was stored for it. It is sent to clients with the event and heat.
    /// </summary>
    private bool _alreadyUsed;
    /// <summary>
    /// Count of client connections, changed only through Interlocked. Disconnect sets it back to 0
    /// if it would drop below zero.
    /// </summary>
    private int _connections;
    /// <summary>
    /// Last console count seen in any start or lane event, together with the local time it arrived
    /// in _lastCountAt.
    /// </summary>
    private uint _lastCount;
    private TimeSpan _lastCountAt;
    /// <summary>
    /// Highest race number in the session. Each start takes the next one, so a restarted heat gets
    /// a new race number.
    /// </summary>
    private int _lastRaceNumber;
    /// <summary>
    /// Whole second of running time last published. It is set to -1 so the first timer tick of a
    /// race always publishes.
    /// </summary>
    private int _lastRunningSecond = -1;
    /// <summary>
    /// True once a start has been taken for the current race. Lane events are timed only while this
    /// flag and the heat's IsRunning are both true.
    /// </summary>
    private bool _hasStart;
    /// <summary>
    /// True while a start that came during a race, or from the wrong end, waits for the operator.
    /// Meanwhile lane events are also kept in _missedEvents.
    /// </summary>
    private bool _unexpectedStart;
    /// <summary>
    /// Console count of the start. All race times are measured from this value.
    /// </summary>
    private uint _startCount;
    /// <summary>
    /// Not null while the course is subscribed to console starts. Activate uses this to subscribe
    /// only once.
    /// </summary>
    private SubscriptionToken? _startToken;
    private SubscriptionToken? _timingToken;

    public ServerCourseController(IContainerProvider containerProvider, IEventAggregator eventAggregator,
        IServiceScopeFactory serviceScopeFactory, ILogger<ServerCourseController> logger,
        [OptionalDependency] ITimingControllerInterface? timingController = null,
        [OptionalDependency] IScoreboardControllerInterface? scoreboardController = null)
    {
        _containerProvider = containerProvider;
        _eventAggregator = eventAggregator;
        _serviceScopeFactory = serviceScopeFactory;
        _logger = logger;
        _timingController = timingController;
        _scoreboardController = scoreboardController;
        // Due time and period Infinite mean the timer does not fire until Change is called.
        _runningTimer = new Timer(RunningTimerCallback, null, Timeout.Infinite, Timeout.Infinite);
    }

    #region Properties

    public WriteOnce<int> CourseId { get; } = new();

    public SwimEvent CurrentEvent { get; private set; }

    public SwimHeat CurrentHeat { get; private set; }

    /// <summary>
    /// 0 when no heat is chosen.
    /// </summary>
    public int CurrentRaceNumber => CurrentHeat?.RaceNumber ?? 0;

    public Session CurrentSession { get; private set; }

    public bool IsActive { get; private set; }

    /// <summary>
    /// Volatile.Read returns the latest value written by Connect and Disconnect on other threads.
    /// </summary>
    public bool IsConnected => Volatile.Read(ref _connections) > 0;

    public bool IsFinished => CurrentHeat?.IsFinished ?? false;

    public bool IsRunning => CurrentHeat?.IsRunning ?? false;

    /// <summary>
    /// The lanes of the pool on this course: the course's LanesInPool of the session (8 when the
    /// session gives none); none before a session is chosen.
    /// </summary>
    public int LaneCount
    {
        get
        {
            lock (_raceLock)
            {
                // Zero until CurrentSessionChanged has built the lane controllers.
                return _laneControllers.Count;
            }
        }
    }

    /// <summary>
    /// The lanes in use (active and switched on).
    /// </summary>
    public IReadOnlyList<Lane> LanesForPosting
    {
        get
        {
            lock (_raceLock)
            {
                // The list is copied under the lock, but the Lane objects in it are the live ones
                // the lane controllers keep changing.
                return _laneControllers.Where(lc => lc.IsActive && !lc.IsTurnedOff).Select(lc => lc.Lane).ToList();
            }
        }
    }

    public int? LastSavedRaceId { get; private set; }

    #endregion

    #region Course

    /// <summary>
    /// A second call does not subscribe again. It only sets IsActive and restarts the timer when a
    /// race is running.
    /// </summary>
    public Task Activate()
    {
        lock (_raceLock)
        {
            if (_startToken is null)
            {
                // The filter passes only events for this course. With PublisherThread the handlers
                // run on the publishing thread, which is why they take _raceLock. The true
                // argument keeps a strong reference to the subscriber.
                _startToken = _eventAggregator.GetEvent<SwimStartEvent>()
                    .Subscribe(OnSwimStart, ThreadOption.PublisherThread, true, e => e.CourseId == CourseId.ValueOrDefault);
                _timingToken = _eventAggregator.GetEvent<SwimTimingEvent>()
                    .Subscribe(OnSwimTiming, ThreadOption.PublisherThread, true, e => e.CourseId == CourseId.ValueOrDefault);
            }

            IsActive = true;
            // Resumes the timer that Deactivate stopped, if a started race is still running.
            if (_hasStart && IsRunning)
            {
                _runningTimer.Change(RunningTimePeriod, RunningTimePeriod);
            }
        }

        _logger.LogInformation($"Course {CourseId} activated");
        return Task.CompletedTask;
    }

    /// <summary>
    /// With unlinkTimingEvents false the subscriptions stay. Console events still arrive and are
    /// logged raw, but OnSwimStart and OnSwimTiming ignore them because IsActive is false.
    /// </summary>
    public Task Deactivate(bool unlinkTimingEvents)
    {
        lock (_raceLock)
        {
            IsActive = false;
            _runningTimer.Change(Timeout.Infinite, Timeout.Infinite);
            if (unlinkTimingEvents && _startToken is not null)
            {
                _eventAggregator.GetEvent<SwimStartEvent>().Unsubscribe(_startToken);
                _eventAggregator.GetEvent<SwimTimingEvent>().Unsubscribe(_timingToken);
                _startToken = null;
                _timingToken = null;
            }
        }

        _logger.LogInformation($"Course {CourseId} deactivated");
        return Task.CompletedTask;
    }

    public void Connect() => Interlocked.Increment(ref _connections);

    public void Disconnect()
    {
        // Called more often than Connect, the count is set back to 0 instead of staying negative.
        if (Interlocked.Decrement(ref _connections) < 0)
        {
            Interlocked.Exchange(ref _connections, 0);
        }
    }

    /// <summary>
    /// Subscriptions are removed first so no console event reaches lanes that are being unlinked.
    /// The timer is disposed last.
    /// </summary>
    public async Task Shutdown()
    {
        await Deactivate(true);
        lock (_raceLock)
        {
            UnlinkLanes();
        }

        await _runningTimer.DisposeAsync();
    }

    /// <summary>
    /// Sends this course's near-end and far-end lane mappings from the session settings, or Normal
    /// for any mapping not given, to the timing controller. A failure is logged and returns false.
    /// </summary>
    public async Task<bool> ActivateLaneMapping(int serialCourseConfigId)
    {
        if (_timingController is null)
        {
            return false;
        }

        var mapping = CurrentSession?.Settings?.PerCourseLaneMappings?.FirstOrDefault(m => m.CourseId == CourseId.Value);
        try
        {
            await _timingController.SetLaneMappingSerial(CourseId.Value, serialCourseConfigId,
                mapping?.NearEndLaneMapping ?? LaneMapping.Normal, mapping?.FarEndLaneMapping ?? LaneMapping.Normal, true);
            return true;
        }
        catch (Exception e)
        {
            _logger.LogError(e, $"Course {CourseId}: lane mapping {serialCourseConfigId} not activated");
            return false;
        }
    }

    /// <summary>
    /// Returns 0 without a session, and also when the session's lookup for this course throws
    /// ArgumentException.
    /// </summary>
    public Task<int> GetSerialConfigId()
    {
        var session = CurrentSession;
        if (session is null)
        {
            return Task.FromResult(0);
        }

        try
        {
            return Task.FromResult(session.GetSerialCourseConfigId(CourseId.Value));
        }
        catch (ArgumentException)
        {
            return Task.FromResult(0);
        }
    }

    /// <summary>
    /// Throws without a session, or when the session row is not stored. The stored row is written
    /// before the copy in memory is changed and the mapping is sent.
    /// </summary>
    public async Task<bool> SetSerialConfigId(int configId)
    {
        var session = CurrentSession ?? throw new InvalidOperationException($"Course {CourseId} has no session");
        using (var scope = _serviceScopeFactory.CreateScope())
        {
            var repo = scope.ServiceProvider.GetRequiredService<IGenericRepository<SwimmingContext>>();
            var stored = await repo.GetSingleAsync<Session>(s => s.Id == session.Id)
                         ?? throw new RecordNotFoundException(nameof(Session));
            stored.SetSerialCourseConfigId(CourseId.Value, configId);
            await repo.UpdateAsync(stored);
        }

        // CurrentSession was loaded read-only in another scope, so the in-memory copy is updated
        // separately to match the stored row.
        session.SetSerialCourseConfigId(CourseId.Value, configId);
        return await ActivateLaneMapping(configId);
    }

    #endregion

    #region Session, event and heat

    /// <summary>
    /// A running race is reset and stored first. Then the session is loaded with its scoreboard and
    /// lane mappings, the event and heat are cleared, and the lane controllers are built again.
    /// </summary>
    public async Task CurrentSessionChanged(int sessionId)
    {
        if (IsRunning)
        {
            await ResetSaveAndCreateNewRace();
        }

        Session session;
        int lastRaceNumber;
        using (var scope = _serviceScopeFactory.CreateScope())
        {
            var repo = scope.ServiceProvider.GetRequiredService<IGenericRepository<SwimmingContext>>();
            session = await repo.GetSingleReadOnlyAsync<Session>(s => s.Id == sessionId, "Settings.ScoreboardMappings",
                          "Settings.PerCourseLaneMappings")
                      ?? throw new RecordNotFoundException(string.Format("{0} {1} not found", nameof(Session), sessionId));
            // A cast to int? makes MaxAsync give null when the session has no heats, which becomes
            // 0. For heats with race numbers 3 and 7 the result is 7, so the next start takes race
            // 8.
            lastRaceNumber = await repo.FindByReadOnly<SwimHeat>(h => h.SwimEvent.SessionId == sessionId)
                .MaxAsync(h => (int?)h.RaceNumber) ?? 0;
        }

        lock (_raceLock)
        {
            CurrentSession = session;
            CurrentEvent = null;
            CurrentHeat = null;
            _alreadyUsed = false;
            _lastRaceNumber = lastRaceNumber;
            var lanes = session.Settings?.PerCourseLaneMappings?.FirstOrDefault(m => m.CourseId == CourseId.Value)?.LanesInPool ?? 0;
            // Every lane controller is replaced, so any lane switched off before is on again with
            // the new session.
            CreateLaneControllers(lanes > 0 ? lanes : DefaultLanesInPool);
        }

        _logger.LogInformation($"Course {CourseId}: session {sessionId}");
        _eventAggregator.GetEvent<CurrentSessionChangedEvent>().Publish(new CurrentSessionChangeEventInfo(CourseId.Value, sessionId));
    }

    public async Task ChangeEventHeatById(int eventId, int heatNumber, SwimmingSettings settings = null)
    {
        SwimEvent swimEvent;
        using (var scope = _serviceScopeFactory.CreateScope())
        {
            var repo = scope.ServiceProvider.GetRequiredService<IGenericRepository<SwimmingContext>>();
            swimEvent = await repo.GetSingleReadOnlyAsync<SwimEvent>(e => e.Id == eventId, "RecordTimes", "Heats")
                        ?? throw new RecordNotFoundException(string.Format("{0} {1} not found", nameof(SwimEvent), eventId));
        }

        // Changing to an event of another session first switches the session. That resets and
        // stores a running race and clears the current heat.
        if (CurrentSession?.Id != swimEvent.SessionId)
        {
            await CurrentSessionChanged(swimEvent.SessionId);
        }

        // Heats already swum: a false start does not count. A heat number below 1 asks for the heat
        // after the last one swum.
        var swum = swimEvent.Heats.Where(h => h.IsFinished && !h.FalseStart).Select(h => h.HeatNumber).ToList();
        if (heatNumber < 1)
        {
            // Swum heats 1, 2 and 4 give heat 5; with no swum heats the result is 1.
            heatNumber = swum.Count == 0 ? 1 : swum.Max() + 1;
        }

        lock (_raceLock)
        {
            CurrentEvent = swimEvent;
            // Tells the clients that this heat number already has a result.
            _alreadyUsed = swum.Contains(heatNumber);
            if (CurrentHeat is not null && CurrentHeat.IsRunning)
            {
                // The race on the water keeps its lanes and times; only what it is filed under
                // changes.
                CurrentHeat.SwimEventId = swimEvent.Id;
                CurrentHeat.HeatNumber = heatNumber;
            }
            else
            {
                // Without a running race, a new heat is built from the event and the lanes are
                // reset to its length count.
                CurrentHeat = NewHeat(swimEvent, heatNumber);
                ResetLanes();
            }
        }

        _logger.LogInformation($"Course {CourseId}: event {swimEvent.EventNumber} heat {heatNumber}");
        _eventAggregator.GetEvent<CurrentEventHeatChangedEvent>()
            .Publish(new CurrentEventHeatChangeEventInfo(swimEvent.EventNumber, heatNumber, CourseId.Value, _alreadyUsed));
        // Sent after the lock is released. SendToScoreboard logs a scoreboard failure instead of
        // passing it on.
        await SendToScoreboard(s => s.SetEventHeat(CourseId.Value, swimEvent.EventNumber, heatNumber, swimEvent.Lengths));
    }

    public async Task<SwimEvent> CreateEvent(int eventNumber, int requestIndex)
    {
        // Throws when no session is set. An event that already has this number is reused, not
        // created again.
        var sessionId = CurrentSession?.Id ?? throw new InvalidOperationException($"Course {CourseId} has no session");
        int eventId;
        using (var scope = _serviceScopeFactory.CreateScope())
        {
            var repo = scope.ServiceProvider.GetRequiredService<IGenericRepository<SwimmingContext>>();
            var session = await repo.GetSingleAsync<Session>(s => s.Id == sessionId, "Events", "Settings")
                          ?? throw new RecordNotFoundException(string.Format("{0} {1} not found", nameof(Session), sessionId));
            var swimEvent = session.Events.FirstOrDefault(e => e.EventNumber == eventNumber);
            if (swimEvent is null)
            {
                // The new event goes in at the requested place of the sequence; out of range, at
                // its end.
                var ordered = session.Events.OrderBy(e => e.Order).ToList();
                int order;
                if (requestIndex >= 0 && requestIndex < ordered.Count)
                {
                    order = ordered[requestIndex].Order;
                    // Events at and after the requested place move down by one. With orders 1, 2,
                    // 3 and requestIndex 1, the new event takes order 2 and the old events with
                    // orders 2 and 3 become 3 and 4.
                    ordered.Skip(requestIndex).ToList().ForEach(e => e.Order++);
                }
                else
                {
                    // The new event goes after the highest order, or takes order 1 in an empty
                    // session.
                    order = ordered.Count == 0 ? 1 : ordered.Max(e => e.Order) + 1;
                }

                var settings = session.Settings;
                swimEvent = new SwimEvent
                {
                    EventNumber = eventNumber,
                    EventNumberString = eventNumber.ToString(),
                    Order = order,
                    Distance = DefaultEventDistance,
                    PoolLength = settings.PoolLength,
                    PoolUnit = settings.PoolUnit
                };
                // The start end comes from the session settings, chosen by whether the event has
                // an even or odd length count.
                swimEvent.StartEnd = swimEvent.EvenLengthCount ? settings.EvenLengthRaceStartEnd : settings.OddLengthRaceStartEnd;
                swimEvent.RaceOptions = SwimEvent.FarEndSplitOn(swimEvent, settings);
                session.Events.Add(swimEvent);
                await repo.SaveAsync();
                // Published only after the new event is saved, so clients that reload the sequence
                // find it.
                _eventAggregator.GetEvent<EventSequenceUpdatedEvent>().Publish(new EventSequenceUpdatedEventInfo(sessionId, false, true));
            }

            eventId = swimEvent.Id;
        }

        // The course starts taking console events once an event exists for it.
        await Activate();
        using (var scope = _serviceScopeFactory.CreateScope())
        {
            var repo = scope.ServiceProvider.GetRequiredService<IGenericRepository<SwimmingContext>>();
            // Read again in a new scope so the returned event comes with its record times.
            return await repo.GetSingleReadOnlyAsync<SwimEvent>(e => e.Id == eventId, "RecordTimes");
        }
    }

    public Task<EventHeatInfo> GetEventHeatInfo()
    {
        lock (_raceLock)
        {
            // Event and heat numbers are null while none is chosen.
            return Task.FromResult(new EventHeatInfo(CurrentEvent?.EventNumber, CurrentHeat?.HeatNumber, _alreadyUsed));
        }
    }

    public Task ChangeRaceOptions(RaceOptions raceOptions)
    {
        lock (_raceLock)
        {
            // Throws without a heat. The options go to the heat and to every lane controller.
            RequireHeat().RaceOptions = raceOptions;
            _laneControllers.ForEach(lc => lc.RaceOptions = raceOptions);
        }

        _eventAggregator.GetEvent<CurrentRaceOptionsChangedEvent>().Publish(new CurrentRaceOptionsChangedEventInfo(CourseId.Value, raceOptions));
        return Task.CompletedTask;
    }

    public Task AdjustRaceDistance(int distance)
    {
        int poolLength;
        lock (_raceLock)
        {
            var heat = RequireHeat();
            heat.Distance = distance;
            poolLength = heat.PoolLength;
            // With an even length count the race finishes at the start end; with an odd count it
            // finishes at the opposite end.
            var finishEnd = heat.HasEvenLengthCount ? heat.StartEnd : heat.StartEnd.OppositeEnd();
            heat.FinishEnd = finishEnd;
            var recalculate = false;
            foreach (var lc in _laneControllers)
            {
                lc.SetStartFinishEnd(heat.StartEnd, finishEnd);
                // The |= operator keeps looping after one lane reports a change, so every lane
                // gets the new length count.
                recalculate |= lc.AdjustRaceDistance(heat.Lengths, heat.StartTime);
            }

            if (recalculate)
            {
                // Monitor locks are re-entrant, so UpdatePlaces takes _raceLock again here. Its
                // event is published while this method still holds the lock.
                UpdatePlaces();
            }

            CheckRaceFinished();
        }

        _eventAggregator.GetEvent<CurrentRaceDistanceChangedEvent>().Publish(new CurrentRaceDistanceChangedEventInfo(CourseId.Value, distance, poolLength));
        return Task.CompletedTask;
    }

    #endregion

    #region Race

    public Task ManualStart(int courseId)
    {
        lock (_raceLock)
        {
            // A manual start is refused when the course is inactive, has no heat, or already has a
            // race running.
            if (!IsActive || CurrentHeat is null || IsRunning)
            {
                _logger.LogWarning($"Course {CourseId}: manual start refused");
                return Task.CompletedTask;
            }

            // No console count came with the start, so the start count is estimated from the last
            // count and the local clock. Held-back events are cleared.
            StartRace(ConsoleCountNow(), DateTime.Now, CurrentHeat.StartEnd, true, StartType.Manual, false, Array.Empty<byte>());
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// The operator has taken a held start, which may come while a race runs. Held-back events are
    /// kept so ProcessMissedEventsAfterNewStart can time them against this start.
    /// </summary>
    public Task ProcessStartWithoutReset(long absoluteTimeStamp, DateTime realStartTime, TimingEventEnd startEnd, byte[] rawMessage,
        StartType startType)
    {
        lock (_raceLock)
        {
            RequireHeat();
            // Only the low 32 bits of the timestamp are used: 0x1_0000_0005 becomes 5.
            StartRace(unchecked((uint)absoluteTimeStamp), realStartTime, startEnd, false, startType, true, rawMessage);
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// A start from the wrong end goes the same way. The end given becomes the heat's start end in
    /// StartRace.
    /// </summary>
    public Task ProcessStartFromWrongEnd(long absoluteTimeStamp, DateTime realStartTime, TimingEventEnd stertEnd, byte[] rawMessage,
        StartType startType) =>
        ProcessStartWithoutReset(absoluteTimeStamp, realStartTime, stertEnd, rawMessage, startType);

    /// <summary>
    /// Lane events held back while no race ran (or while an unexpected start waited for the
    /// operator) are timed against the start now set; those from before it are dropped.
    /// </summary>
    public Task ProcessMissedEventsAfterNewStart()
    {
        lock (_raceLock)
        {
            // The difference is taken in uint and cast to int, so it survives the counter
            // wrapping. With a start at 0xFFFFFFF0, an event at 0x10 gives 32 and is kept, while
            // one at 0xFFFFFFE0 gives -16 and is dropped. The kept events are then timed in order.
            var missed = _missedEvents.Where(e => unchecked((int)(e.TimeStamp - _startCount)) >= 0).OrderBy(e => e.TimeStamp - _startCount).ToList();
            _missedEvents.Clear();
            // Without a running race the held events are dropped.
            if (IsRunning)
            {
                missed.ForEach(ProcessTimingEvent);
            }
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// Stops the race, stores it when it was started, and makes the course ready for the next start
    /// of the same event and heat; lanes switched off stay off.
    /// </summary>
    public async Task ResetSaveAndCreateNewRace()
    {
        SwimHeat? toSave;
        bool potentialFalseStart;
        lock (_raceLock)
        {
            if (CurrentHeat is null)
            {
                return;
            }

            _runningTimer.Change(Timeout.Infinite, Timeout.Infinite);
            // A race counts as started when a start was taken or the heat is marked running. Only
            // such a race is stored.
            var started = _hasStart || CurrentHeat.IsRunning;
            // The copy is taken under the lock so the database work after it does not touch the
            // live lanes.
            toSave = started ? SnapshotHeat() : null;
            // A started race where no lane has an official finish time is reported to clients as a
            // possible false start.
            potentialFalseStart = started && !_laneControllers.Any(lc => lc.Lane.OfficialFinishTime.HasValue);

            _hasStart = false;
            CurrentHeat.IsRunning = false;
            CurrentHeat.IsFinished = false;
            CurrentHeat.StartTime = null;
            CurrentHeat.HeatStatus = EventHeatStatus.None;
            // The heat keeps its event, heat number and race options. Only its run state and lanes
            // are reset.
            ResetLanes();
        }

        var raceId = 0;
        if (toSave is not null)
        {
            // Saved outside the lock. A new start can already come in while the copy is being
            // stored.
            raceId = await SaveHeat(toSave);
            lock (_raceLock)
            {
                LastSavedRaceId = raceId;
                // Only a finished race marks the heat number as already used.
                _alreadyUsed |= toSave.IsFinished;
            }

            _eventAggregator.GetEvent<SavedRaceUpdatedEvent>().Publish(new SavedRaceUpdatedEventInfo(raceId));
        }

        _logger.LogInformation($"Course {CourseId}: race reset, saved {raceId}");
        _eventAggregator.GetEvent<RaceResetEvent>().Publish(new RaceResetEventInfo(CourseId.Value, potentialFalseStart, raceId));
    }

    public Task ReplayLog(string logFileName) => ReplayFullLogAsync(logFileName, false);

    /// <summary>
    /// Times a raw race log again as a new race: its start and lane events go through the same path
    /// as the console's; with realTime they come as far apart as they were recorded.
    /// </summary>
    public async Task ReplayFullLogAsync(string logFileName, bool realTime)
    {
        var session = CurrentSession ?? throw new InvalidOperationException($"Course {CourseId} has no session");
        // The log file is looked up in the raw log folder of the current session and meet.
        var path = Path.Combine(SwimmingServerLogger.GetRawLogPath(session.Id, session.SwimMeetId), logFileName);
        var lines = await File.ReadAllLinesAsync(path);
        if (IsRunning)
        {
            // A running race is reset and stored, so the replay starts a new race.
            await ResetSaveAndCreateNewRace();
        }

        long? previous = null;
        foreach (var line in lines)
        {
            var start = StartLineRegex.Match(line);
            var input = EventLineRegex.Match(line);
            var match = start.Success ? start : input;
            // Lines that are neither a start nor a lane event are skipped.
            if (!match.Success)
            {
                continue;
            }

            var timestamp = Convert.ToInt64(match.Groups["Timestamp"].Value, 16);
            if (realTime && previous is not null && timestamp > previous)
            {
                // Waits as long as the gap between console counts. For example, 4000 counts apart
                // means a one-second wait. Equal or decreasing timestamps cause no wait.
                await Task.Delay(TimeSpan.FromTicks((timestamp - previous.Value) * TicksPerConsoleCount));
            }

            previous = timestamp;
            var end = Enum.Parse<TimingEventEnd>(match.Groups["End"].Value);
            var isClosed = match.Groups["State"].Value == "C";
            if (start.Success)
            {
                // Called directly, not through the event aggregator, so no course filter applies.
                // The course must still be active and have a heat for the start to be taken.
                OnSwimStart(new SwimStartEventArgs
                {
                    CourseId = CourseId.Value, EventEnd = end, IsClosed = isClosed, TimeStamp = unchecked((uint)timestamp),
                    AbsoluteTimeStamp = unchecked((uint)timestamp), StartTime = DateTime.Now, RawMessage = Array.Empty<byte>()
                });
            }
            else
            {
                OnSwimTiming(new SwimTimingEventArgs
                {
                    CourseId = CourseId.Value, EventEnd = end, IsClosed = isClosed, TimeStamp = unchecked((uint)timestamp),
                    LaneNumber = int.Parse(match.Groups["Lane"].Value), TimingEventType = Enum.Parse<TimingEventType>(match.Groups["Type"].Value)
                });
            }
        }
    }

    public IReadOnlyList<StartReaction> GetStartReactions()
    {
        lock (_raceLock)
        {
            // A copy of each lane's start reaction, taken under the lock.
            return _laneControllers.Select(lc => new StartReaction(lc.Lane.LaneNumber, lc.Lane.StartReaction)).ToList();
        }
    }

    public Task<IEnumerable<ServerLaneStatus>> GetServerLaneStatus()
    {
        lock (_raceLock)
        {
            return Task.FromResult<IEnumerable<ServerLaneStatus>>(_laneControllers
                .Select(lc => new ServerLaneStatus(lc.Lane.LaneNumber, lc.IsTurnedOff, lc.NearEndTimingStatus, lc.FarEndTimingStatus))
                .ToList());
        }
    }

    /// <summary>
    /// Puts the live lanes (times, splits, flags) of the race into a copy of the current heat.
    /// </summary>
    public void InsertRecoveryDataIntoHeat(SwimHeat heat)
    {
        lock (_raceLock)
        {
            // Clones, so the heat passed in does not share Lane objects with the live lane
            // controllers.
            heat.Lanes = new ObservableCollection<Lane>(_laneControllers.Select(lc => lc.Lane.GetValueClone()));
        }
    }

    public string GetRecordTag(Lane lane)
    {
        // Two spaces are the default record tag; a record's code only when the lane places first
        // and its time meets the record.
        var recordTag = string.Empty.PadRight(2);
        // The first record time marked UsedForScoreboard is used. An event with none, or no event,
        // keeps the two spaces. A code of "R" becomes "R ".
        var recordTime = CurrentEvent?.RecordTimes.FirstOrDefault(r => r.UsedForScoreboard);
        if (recordTime is not null && lane.PlaceInHeatNumber.GetValueOrDefault() == 1 &&
            lane.OriginalOfficialFinishTime <= recordTime.Time)
        {
            recordTag = recordTime.Code.ExactPad(2);
        }

        return recordTag;
    }

    /// <summary>
    /// Places by official finish time among the lanes switched on (disqualified, no-show and
    /// exhibition lanes take none; equal times share a place), sent to the clients.
    /// </summary>
    public void UpdatePlaces()
    {
        List<LanePlaceInfo> places;
        lock (_raceLock)
        {
            if (CurrentHeat is null)
            {
                return;
            }

            foreach (var lane in _laneControllers.Select(lc => lc.Lane))
            {
                // Places are cleared on every lane first, so lanes switched off end up with none.
                lane.PlaceInHeatNumber = null;
            }

            // The heat's own ranking, run over the lanes switched on only.
            new SwimHeat { Lanes = new ObservableCollection<Lane>(_laneControllers.Where(lc => !lc.IsTurnedOff).Select(lc => lc.Lane)) }
                .SetPlaces();
            // Built for every lane, including switched-off lanes, whose place stays null.
            places = _laneControllers.Select(lc => new LanePlaceInfo(lc.Lane.LaneNumber, lc.Lane.PlaceInHeatNumber, lc.LengthsCompleted,
                lc.Lane.PlaceAdjustmentFlags, lc.Lane.IsFinished)).ToList();
        }

        _eventAggregator.GetEvent<UpdateLanePlacesEvent>().Publish(new UpdateLanePlaceEventInfo(CourseId.Value, places));
    }

    /// <summary>
    /// Shows the places of the finished lanes on the scoreboard.
    /// </summary>
    public void TransmitLanePlaces()
    {
        List<(int Lane, int Place)> places;
        lock (_raceLock)
        {
            places = _laneControllers.Where(lc => lc.Lane.PlaceInHeatNumber.HasValue)
                .Select(lc => (lc.Lane.LaneNumber, lc.Lane.PlaceInHeatNumber!.Value)).ToList();
        }

        // Not awaited. Places are sent one lane at a time, and a failure is logged by
        // SendToScoreboard.
        _ = SendToScoreboard(async s =>
        {
            foreach (var (lane, place) in places)
            {
                await s.SetPlace(CourseId.Value, lane, place, true);
            }
        });
    }

    #endregion

    #region Lanes

    public Task<Lane> GetCurrentLaneData(int laneNumber)
    {
        lock (_raceLock)
        {
            // Throws ArgumentOutOfRangeException for a lane number the course does not have. A
            // clone is returned, not the live lane.
            return Task.FromResult(RequireLane(laneNumber).Lane.GetValueClone());
        }
    }

    public bool IsLaneActive(int laneNumber)
    {
        lock (_raceLock)
        {
            // A lane number the course does not have counts as inactive.
            return FindLane(laneNumber)?.IsActive ?? false;
        }
    }

    public bool IsLaneOff(int laneNumber)
    {
        lock (_raceLock)
        {
            // A lane number the course does not have counts as switched off.
            return FindLane(laneNumber)?.IsTurnedOff ?? true;
        }
    }

    public Task<int> LaneFinishArm(int laneNumber)
    {
        int lengths;
        lock (_raceLock)
        {
            // FinishArm returns the lane's lengths, which are published to the clients with the
            // lane number.
            lengths = RequireLane(laneNumber).FinishArm();
            UpdatePlaces();
            CheckRaceFinished();
        }

        _eventAggregator.GetEvent<LaneFinishArmEvent>().Publish(new LaneFinishArmEventInfo(CourseId.Value, laneNumber, lengths));
        return Task.FromResult(lengths);
    }

    public Task LaneSplitArm(int laneNumber)
    {
        lock (_raceLock)
        {
            RequireLane(laneNumber).SplitArm();
        }

        _eventAggregator.GetEvent<LaneSplitArmEvent>().Publish(new LaneSplitArmEventInfo(CourseId.Value, laneNumber));
        return Task.CompletedTask;
    }

    /// <summary>
    /// Both touch corrections go through LaneTouch, which updates places and checks the finish.
    /// </summary>
    public Task<int> LaneMinusTouch(int laneNumber) => LaneTouch(laneNumber, LaneTouchType.Minus);

    public Task<int> LanePlusTouch(int laneNumber) => LaneTouch(laneNumber, LaneTouchType.Plus);

    /// <summary>
    /// Disqualify, no-show and exhibition all go through PlaceAdjustment, which also sends the new
    /// places to the scoreboard.
    /// </summary>
    public Task LaneDisqualify(int laneNumber, bool isDq) =>
        PlaceAdjustment(laneNumber, PlaceAdjustmentFlags.Disqualified, isDq, lc => lc.SetDisqualify(isDq));

    public Task LaneNoShow(int laneNumber, bool isNoShow) =>
        PlaceAdjustment(laneNumber, PlaceAdjustmentFlags.NoShow, isNoShow, lc => lc.SetNoShow(isNoShow));

    public Task SetLaneExhibition(int laneNumber, bool isExhib) =>
        PlaceAdjustment(laneNumber, PlaceAdjustmentFlags.Exhibition, isExhib, lc => lc.SetExhibition(isExhib));

    public Task SetLaneOnOff(int laneNumber, bool isOn)
    {
        bool isFinished;
        bool isReset;
        lock (_raceLock)
        {
            var lc = RequireLane(laneNumber);
            lc.SetOnOff(isOn);
            UpdatePlaces();
            CheckRaceFinished();
            isFinished = lc.IsFinished;
            // isReset tells clients whether no race is running when the lane is switched.
            isReset = !IsRunning;
        }

        _eventAggregator.GetEvent<LaneOnOffEvent>().Publish(new LaneOnOffEventInfo(CourseId.Value, laneNumber, isOn, isFinished, isReset));
        return Task.CompletedTask;
    }

    public Task SetLaneRaceDistance(int laneNumber, int distance)
    {
        lock (_raceLock)
        {
            var heat = RequireHeat();
            // Integer division: 100 over a 25 pool gives 4 lengths, and 110 also gives 4. A pool
            // length of 0 gives 1 length.
            var lengths = heat.PoolLength == 0 ? 1 : distance / heat.PoolLength;
            if (RequireLane(laneNumber).AdjustRaceDistance(lengths, heat.StartTime))
            {
                UpdatePlaces();
            }

            CheckRaceFinished();
        }

        _eventAggregator.GetEvent<LaneRaceDistanceChangedEvent>().Publish(new LaneRaceDistanceChangedEventInfo(CourseId.Value, laneNumber, distance));
        return Task.CompletedTask;
    }

    public Task PromoteCalculatedBackup(int laneNumber)
    {
        lock (_raceLock)
        {
            // The lane's finish may change, so the race's finish state is checked again.
            RequireLane(laneNumber).PromoteCalculatedBackup();
            CheckRaceFinished();
        }

        return Task.CompletedTask;
    }

    public Task RestoreOriginalPadTime(int laneNumber)
    {
        lock (_raceLock)
        {
            RequireLane(laneNumber).RestoreOriginalPadTime();
            CheckRaceFinished();
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// A null time clears the finish and arms the lane for it again; a time is a finish entered by
    /// hand.
    /// </summary>
    public Task SetFinishTime(int laneNumber, TimeSpan? time)
    {
        lock (_raceLock)
        {
            var lc = RequireLane(laneNumber);
            if (time is null)
            {
                lc.FinishArm();
                UpdatePlaces();
            }
            else
            {
                // Unlike the null path, this path does not call UpdatePlaces itself.
                lc.SetFinishTime(time, TimingEventEnd.None, false);
            }

            CheckRaceFinished();
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// A backup button time entered (or, with null, cleared) by hand; the lane's calculated backup
    /// time follows.
    /// </summary>
    public Task SetBackupButton(int laneNumber, TimingEventType eventType, TimeSpan? time)
    {
        Lane lane;
        lock (_raceLock)
        {
            lane = RequireLane(laneNumber).Lane;
            lane.SetBackup(eventType, time, false);
            switch (eventType)
            {
                case TimingEventType.ButtonA:
                    lane.IsManualBackupATime = time is not null;
                    break;
                case TimingEventType.ButtonB:
                    lane.IsManualBackupBTime = time is not null;
                    break;
                // ButtonC and any other event type set the C flag.
                default:
                    lane.IsManualBackupCTime = time is not null;
                    break;
            }

            // The calculated backup time is worked out again from the lane's buttons, rounded to
            // the heat's timing resolution.
            lane.CalculatedBackupTime = lane.CalculateButtonTime(null, RequireHeat().TimingResolution);
        }

        // Two events go out: the button that was entered, with the first bool false, and the
        // lane's new calculated backup time, with it true.
        var end = CurrentHeat.FinishEnd;
        _eventAggregator.GetEvent<LaneBackupButtonEvent>()
            .Publish(new LaneBackupButtonEventInfo(CourseId.Value, laneNumber, false, time, end, eventType));
        _eventAggregator.GetEvent<LaneBackupButtonEvent>()
            .Publish(new LaneBackupButtonEventInfo(CourseId.Value, laneNumber, true, lane.CalculatedBackupTime, end));
        return Task.CompletedTask;
    }

    public Task SetDiscardBackup(sbyte laneNumber, bool shouldDiscardA, bool shouldDiscardB, bool shouldDiscardC)
    {
        lock (_raceLock)
        {
            RequireLane(laneNumber).SetDiscardBackup(shouldDiscardA, shouldDiscardB, shouldDiscardC);
        }

        _eventAggregator.GetEvent<LaneDiscardBackupEvent>()
            .Publish(new SetLaneDiscardBackupEventInfo(CourseId.Value, laneNumber, shouldDiscardA, shouldDiscardB, shouldDiscardC));
        return Task.CompletedTask;
    }

    public Task RemoveRjpTime(int laneNumber, int splitIndex)
    {
        LaneDataChangedEventInfo info;
        lock (_raceLock)
        {
            var lc = RequireLane(laneNumber);
            lc.RemoveRjpTime(splitIndex);
            // A clone of the lane is published, with the split index and the RelayExchange flag.
            info = new LaneDataChangedEventInfo(CourseId.Value, lc.Lane.GetValueClone(), splitIndex, TimingEventEnd.None,
                LaneDataChangeFlag.RelayExchange);
        }

        _eventAggregator.GetEvent<LaneDataChangedEvent>().Publish(info);
        return Task.CompletedTask;
    }

    #endregion

    #region Hardware events

    private void OnSwimStart(SwimStartEventArgs e)
    {
        lock (_raceLock)
        {
            // Every start message updates the console count, even an ignored one, so
            // ConsoleCountNow keeps following the console.
            NoteConsoleCount(e.TimeStamp);
            // Only the closing of the start contact starts a race.
            if (!IsActive || CurrentHeat is null || !e.IsClosed)
            {
                _logger.RawLogStart(CourseId.Value, e.TimeStamp, e.EventEnd, e.IsClosed, e.RawMessage ?? Array.Empty<byte>());
                _logger.RawIgnored();
                return;
            }

            // StartRace opens a new raw log and writes its own start line. A start that StartRace
            // does not take is written to the log already open. A heat with start end None accepts
            // either end.
            if (CurrentHeat.IsRunning || (e.EventEnd != CurrentHeat.StartEnd && CurrentHeat.StartEnd != TimingEventEnd.None))
            {
                _logger.RawLogStart(CourseId.Value, e.TimeStamp, e.EventEnd, e.IsClosed, e.RawMessage ?? Array.Empty<byte>());
            }

            if (CurrentHeat.IsRunning)
            {
                // The operator decides: reset and take this start (ProcessStartWithoutReset), or
                // keep the race. Lane events are kept meanwhile for the new start.
                _unexpectedStart = true;
                _eventAggregator.GetEvent<StartWithoutResetEvent>()
                    .Publish(new StartWithoutResetEventInfo(CourseId.Value, e.EventEnd, e.StartTime, e.AbsoluteTimeStamp));
                return;
            }

            if (e.EventEnd != CurrentHeat.StartEnd && CurrentHeat.StartEnd != TimingEventEnd.None)
            {
                _unexpectedStart = true;
                _eventAggregator.GetEvent<StartFromWrongEndEvent>()
                    .Publish(new StartFromWrongEndEventInfo(CourseId.Value, e.EventEnd, e.StartTime, e.AbsoluteTimeStamp));
                return;
            }

            // The start type follows the end the start came from: Far gives FarEnd, and any other
            // end gives NearEnd.
            StartRace(e.TimeStamp, e.StartTime, e.EventEnd, e.ManualStart,
                e.EventEnd == TimingEventEnd.Far ? StartType.FarEnd : StartType.NearEnd, false, e.RawMessage);
        }
    }

    private void OnSwimTiming(SwimTimingEventArgs e)
    {
        lock (_raceLock)
        {
            NoteConsoleCount(e.TimeStamp);
            _logger.RawLogEvent(CourseId.Value, e.TimeStamp, e.LaneNumber, e.EventEnd, e.TimingEventType, e.IsClosed);
            if (!IsActive)
            {
                _logger.RawIgnored();
                return;
            }

            // A lane event is timed only when a start was taken and the heat runs.
            var running = _hasStart && IsRunning;
            // While an unexpected start waits, events are also timed against the old start. A copy
            // is kept in case the operator takes the new start.
            if (!running || _unexpectedStart)
            {
                // Kept for a start the operator may still set (ProcessMissedEventsAfterNewStart).
                if (_missedEvents.Count >= MissedEventsKept)
                {
                    _missedEvents.RemoveAt(0);
                }

                _missedEvents.Add(e);
            }

            if (running)
            {
                ProcessTimingEvent(e);
            }
        }
    }

    private void ProcessTimingEvent(SwimTimingEventArgs e)
    {
        // The difference is taken in uint and cast to int, so the counter can wrap. A start at
        // 0xFFFFFF00 and an event at 0x100 give 512 counts, which is 128 ms. A negative result is
        // an event before the start and is dropped.
        var counts = unchecked((int)(e.TimeStamp - _startCount));
        var lc = FindLane(e.LaneNumber);
        if (counts < 0 || lc is null || !lc.IsActive || lc.IsTurnedOff)
        {
            _logger.RawIgnored();
            return;
        }

        // counts is an int and the constant is a long, so the product is computed as a long.
        var time = TimeSpan.FromTicks(counts * TicksPerConsoleCount);
        try
        {
            // The lane's pad delays are run up to the time of this event first, so the event is
            // judged by the race clock of the console, not by when it arrived. Each call moves a
            // state one step, and the longest way is two (start delay, then split delay).
            lc.UpdateTimingStatus(time, e.EventEnd);
            lc.UpdateTimingStatus(time, e.EventEnd);
            switch (e.TimingEventType)
            {
                case TimingEventType.Pad:
                    lc.ProcessTouchPad(time, e.EventEnd, e.IsClosed);
                    break;
                case TimingEventType.ButtonA:
                case TimingEventType.ButtonB:
                case TimingEventType.ButtonC:
                    lc.ProcessButton(time, e.EventEnd, e.TimingEventType, e.IsClosed);
                    break;
                case TimingEventType.Rjp:
                    lc.ProcessRelayExchange(time, e.EventEnd, e.TimingEventType, e.IsClosed);
                    break;
                // Other event types are not timed. The return also skips the finish check.
                default:
                    _logger.RawIgnored();
                    return;
            }
        }
        catch (Exception ex)
        {
            // A failing lane event is logged and the finish check still runs.
            _logger.LogError(ex, $"Course {CourseId}: lane event {e} failed");
        }

        CheckRaceFinished();
    }

    #endregion

    #region Private

    /// <summary>
    /// A new raw race log is opened and takes the start as its first line.
    /// </summary>
    private void StartRace(uint startCount, DateTime realStartTime, TimingEventEnd startEnd, bool manualStart, StartType startType,
        bool keepMissedEvents, byte[] rawMessage)
    {
        // Callers hold _raceLock and make sure a heat is set. The session must be set too, since
        // the raw log and the lanes use it.
        var heat = CurrentHeat;
        _startCount = startCount;
        _hasStart = true;
        _unexpectedStart = false;
        // Makes the first timer tick of this race publish its running time.
        _lastRunningSecond = -1;
        if (!keepMissedEvents)
        {
            _missedEvents.Clear();
        }

        // With an even length count the finish end is the start end; with an odd count it is the
        // opposite end.
        var finishEnd = heat.HasEvenLengthCount ? startEnd : startEnd.OppositeEnd();
        heat.StartEnd = startEnd;
        heat.FinishEnd = finishEnd;
        heat.StartTime = realStartTime;
        heat.StartType = startType;
        heat.IsRunning = true;
        heat.IsFinished = false;
        heat.HeatStatus = EventHeatStatus.Started;
        // Each start takes a new race number. After race 7 the next start is race 8, even when it
        // restarts the same heat.
        heat.RaceNumber = ++_lastRaceNumber;
        _logger.RawNewLog(CourseId.Value, heat.RaceNumber, CurrentSession.Id, CurrentSession.SwimMeetId);
        _logger.RawLogStart(CourseId.Value, startCount, startEnd, true, rawMessage ?? Array.Empty<byte>());

        // Every lane controller, including switched-off lanes, gets the session, the race options,
        // both ends and the start.
        foreach (var lc in _laneControllers)
        {
            lc.CurrentSession = CurrentSession;
            lc.RaceOptions = heat.RaceOptions;
            lc.SetStartFinishEnd(startEnd, finishEnd);
            lc.Start(startEnd);
        }

        _runningTimer.Change(RunningTimePeriod, RunningTimePeriod);
        _logger.LogInformation($"Course {CourseId}: race {heat.RaceNumber} started at the {startEnd} end");
        _eventAggregator.GetEvent<RaceStartedEvent>()
            .Publish(new RaceStartedEventInfo(CourseId.Value, true, manualStart, realStartTime, startCount, startEnd));
    }

    /// <summary>
    /// The race is finished once every lane in use (active and switched on) has finished, and
    /// unfinished again when a correction takes a finish away.
    /// </summary>
    private void CheckRaceFinished()
    {
        var heat = CurrentHeat;
        if (heat is null || !heat.IsRunning)
        {
            return;
        }

        var inUse = _laneControllers.Where(lc => lc.IsActive && !lc.IsTurnedOff).ToList();
        // With no lanes in use the race never counts as finished.
        var finished = inUse.Count > 0 && inUse.All(lc => lc.IsFinished);
        // RaceFinishedEvent is published only when the finished state changes.
        if (finished == heat.IsFinished)
        {
            return;
        }

        heat.IsFinished = finished;
        heat.HeatStatus = finished ? EventHeatStatus.Completed : EventHeatStatus.Started;
        _eventAggregator.GetEvent<RaceFinishedEvent>().Publish(new RaceFinishedEventInfo(CourseId.Value, finished));
    }

    /// <summary>
    /// Runs on a thread-pool thread, so it takes _raceLock like the console handlers do.
    /// </summary>
    private void RunningTimerCallback(object? state)
    {
        TimeSpan runningTime;
        lock (_raceLock)
        {
            if (!_hasStart || !IsRunning)
            {
                return;
            }

            // The race time is based on the estimated console count, so it matches the time stamps
            // of lane events.
            runningTime = TimeSpan.FromTicks(unchecked((int)(ConsoleCountNow() - _startCount)) * TicksPerConsoleCount);
            foreach (var lc in _laneControllers.Where(lc => !lc.IsTurnedOff))
            {
                try
                {
                    // Lets pad delays run out even when no lane event arrives. A failure on one
                    // lane is logged and the other lanes are still updated.
                    lc.UpdateTimingStatus(runningTime);
                }
                catch (Exception e)
                {
                    _logger.LogError(e, $"Course {CourseId}: lane {lc.Lane?.LaneNumber} timing status");
                }
            }

            // Ticks at 1.95 s and 2.05 s move the whole second from 1 to 2 and publish once. Later
            // ticks up to 2.95 s publish nothing.
            if ((int)runningTime.TotalSeconds == _lastRunningSecond)
            {
                return;
            }

            _lastRunningSecond = (int)runningTime.TotalSeconds;
        }

        // Published after the lock is released.
        _eventAggregator.GetEvent<RunningTimeUpdatedEvent>().Publish(new RunningTimeUpdatedEventInfo(CourseId.Value, runningTime));
    }

    private void NoteConsoleCount(uint count)
    {
        // Called under _raceLock. ConsoleCountNow adds the local time passed since, in counts: 0.5
        // s later gives _lastCount + 2000.
        _lastCount = count;
        _lastCountAt = _clock.Elapsed;
    }

    /// <summary>
    /// The console's count now, reckoned from the last count it sent.
    /// </summary>
    private uint ConsoleCountNow() => unchecked(_lastCount + (uint)((_clock.Elapsed - _lastCountAt).Ticks / TicksPerConsoleCount));

    private void CreateLaneControllers(int laneCount)
    {
        // The old controllers are unlinked and removed first. Lanes are then numbered from 1 to
        // laneCount, all active.
        UnlinkLanes();
        for (var laneNumber = 1; laneNumber <= laneCount; laneNumber++)
        {
            var lane = new Lane(laneNumber) { IsActive = true };
            // The new Lane and this course are passed to the container as overrides for the lane
            // controller it resolves.
            var lc = _containerProvider.Resolve<IServerLaneController>((typeof(Lane), lane), (typeof(IServerCourseController), this));
            lc.CurrentSession = CurrentSession;
            lc.PropertyChanged += LaneControllerOnPropertyChanged;
            _laneControllers.Add(lc);
        }
    }

    /// <summary>
    /// The handler is detached before each lane is unlinked, so a late property change does not
    /// reach this course.
    /// </summary>
    private void UnlinkLanes()
    {
        foreach (var lc in _laneControllers)
        {
            lc.PropertyChanged -= LaneControllerOnPropertyChanged;
            lc.UnlinkLane();
        }

        _laneControllers.Clear();
    }

    private void LaneControllerOnPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Only IsTimeWarning is passed on to clients. A controller without a lane is skipped.
        if (e.PropertyName == nameof(IServerLaneController.IsTimeWarning) && sender is IServerLaneController { Lane: not null } lc)
        {
            _eventAggregator.GetEvent<LaneTimeWarningEvent>()
                .Publish(new LaneTimeWarningEventInfo(CourseId.Value, lc.Lane.LaneNumber, lc.IsTimeWarning));
        }
    }

    private void ResetLanes()
    {
        var lengths = CurrentHeat?.Lengths ?? 0;
        foreach (var lc in _laneControllers)
        {
            // Every lane becomes active again and keeps its switched-off state. It gets the heat's
            // length count, or 0 without a heat.
            lc.Reset(true, lc.IsTurnedOff, lengths);
            lc.CurrentSession = CurrentSession;
            lc.RaceOptions = CurrentHeat?.RaceOptions ?? RaceOptions.None;
        }

        if (CurrentHeat is not null)
        {
            // The heat holds the live Lane objects, so it follows every change the lane
            // controllers make.
            CurrentHeat.Lanes = new ObservableCollection<Lane>(_laneControllers.Select(lc => lc.Lane));
        }
    }

    private SwimHeat NewHeat(SwimEvent swimEvent, int heatNumber)
    {
        // Needs a session with settings, which ChangeEventHeatById ensures by switching the
        // session first.
        var settings = CurrentSession.Settings;
        var heat = new SwimHeat
        {
            SwimEventId = swimEvent.Id,
            HeatNumber = heatNumber,
            Distance = swimEvent.Distance,
            PoolLength = swimEvent.PoolLength,
            PoolUnit = swimEvent.PoolUnit,
            Stroke = swimEvent.Stroke,
            Gender = swimEvent.Gender,
            Round = swimEvent.Round,
            IsRelay = swimEvent.IsRelay,
            NumberOfRelaySwimmers = swimEvent.NumberOfRelaySwimmers,
            IsCustom = swimEvent.IsCustom,
            CustomString = swimEvent.CustomString,
            CustomGender = swimEvent.CustomGender,
            CustomStroke = swimEvent.CustomStroke,
            CustomRound = swimEvent.CustomRound,
            CustomAgeGroupString = swimEvent.CustomAgeGroupString,
            LowerAge = swimEvent.LowerAge,
            UpperAge = swimEvent.UpperAge,
            EventTag = swimEvent.Tag,
            RaceOptions = swimEvent.RaceOptions,
            FirstLane = settings.FirstLane,
            TimingResolution = settings.TimingResolution,
            BackupComparisonInterval = settings.BackupComparisonInterval,
            BackupTimeAdjustment = settings.BackupButtonAdjustment
        };
        // Set after the distance and pool length, as the finish end follows from the start end.
        heat.StartEnd = swimEvent.StartEnd != TimingEventEnd.None
            ? swimEvent.StartEnd
            : heat.HasEvenLengthCount ? settings.EvenLengthRaceStartEnd : settings.OddLengthRaceStartEnd;
        return heat;
    }

    /// <summary>
    /// A detached copy of the race for storing: new rows for the heat, its lanes and their splits.
    /// </summary>
    private SwimHeat SnapshotHeat()
    {
        var heat = new SwimHeat();
        // Id and PerformanceMetricsId are left out so the stored heat becomes a new row.
        CurrentHeat.CopyNewValues(heat, new[] { nameof(SwimHeat.Id), nameof(SwimHeat.PerformanceMetricsId) });
        heat.FinishEnd = CurrentHeat.FinishEnd;
        // The stored copy never counts as running.
        heat.IsRunning = false;
        // Every stored heat has its metrics row; race control has no bus figures to put in it.
        heat.PerformanceMetrics = new PerformanceMetrics();
        foreach (var lc in _laneControllers)
        {
            var lane = lc.Lane.GetValueClone();
            // Ids and links are cleared so the lane and its splits are added as new rows under the
            // new heat.
            lane.Id = 0;
            lane.SwimHeatId = 0;
            foreach (var split in lane.SplitTimes)
            {
                split.Lane = null;
                split.LaneId = null;
                split.Id = 0;
                split.PreviousSplitId = null;
            }

            heat.Lanes.Add(lane);
        }

        return heat;
    }

    /// <summary>
    /// Uses its own scope, outside _raceLock, and returns the Id found on the heat after it is
    /// added.
    /// </summary>
    private async Task<int> SaveHeat(SwimHeat heat)
    {
        using var scope = _serviceScopeFactory.CreateScope();
        var repo = scope.ServiceProvider.GetRequiredService<IGenericRepository<SwimmingContext>>();
        await repo.AddAsync(heat);
        return heat.Id;
    }

    private Task<int> LaneTouch(int laneNumber, LaneTouchType touchType)
    {
        int lengths;
        lock (_raceLock)
        {
            var lc = RequireLane(laneNumber);
            // Returns the lane's lengths after the touch, which are published to the clients.
            lengths = touchType == LaneTouchType.Plus ? lc.PlusTouch() : lc.MinusTouch();
            UpdatePlaces();
            CheckRaceFinished();
        }

        _eventAggregator.GetEvent<LaneTouchEvent>().Publish(new LaneTouchEventInfo(CourseId.Value, laneNumber, touchType, lengths));
        return Task.FromResult(lengths);
    }

    private Task PlaceAdjustment(int laneNumber, PlaceAdjustmentFlags flag, bool isSet, Action<IServerLaneController> change)
    {
        lock (_raceLock)
        {
            change(RequireLane(laneNumber));
            UpdatePlaces();
            // The scoreboard gets the new places as soon as a disqualification, no-show or
            // exhibition changes them.
            TransmitLanePlaces();
            CheckRaceFinished();
        }

        _eventAggregator.GetEvent<LanePlaceAdjustmentEvent>().Publish(new LanePlaceAdjustmentEventInfo(CourseId.Value, laneNumber, flag, isSet));
        return Task.CompletedTask;
    }

    /// <summary>
    /// Without a scoreboard controller nothing is sent. A failure is logged, not passed on.
    /// </summary>
    private async Task SendToScoreboard(Func<IScoreboardControllerInterface, Task> send)
    {
        if (_scoreboardController is null)
        {
            return;
        }

        try
        {
            await send(_scoreboardController);
        }
        catch (Exception e)
        {
            _logger.LogError(e, $"Course {CourseId}: scoreboard");
        }
    }

    /// <summary>
    /// Returns null for a lane number the course does not have, and for any lane before a session
    /// is set.
    /// </summary>
    private IServerLaneController? FindLane(int laneNumber) => _laneControllers.FirstOrDefault(lc => lc.Lane?.LaneNumber == laneNumber);

    /// <summary>
    /// Throws ArgumentOutOfRangeException for an unknown lane. The exception leaves the caller's
    /// lock before reaching the client.
    /// </summary>
    private IServerLaneController RequireLane(int laneNumber) =>
        FindLane(laneNumber) ?? throw new ArgumentOutOfRangeException(nameof(laneNumber), laneNumber, $"Course {CourseId} has no lane {laneNumber}");

    /// <summary>
    /// Throws InvalidOperationException when no event and heat have been chosen.
    /// </summary>
    private SwimHeat RequireHeat() => CurrentHeat ?? throw new InvalidOperationException($"Course {CourseId} has no heat");

    #endregion
}
