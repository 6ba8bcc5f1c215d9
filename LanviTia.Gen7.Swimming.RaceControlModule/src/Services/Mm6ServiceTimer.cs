/*
 * Tracks which session, event and heat each course is on and turns changes into requests queued on
 * the meet-management notification service. Initialize subscribes to three aggregator events on
 * background threads and starts a periodic timer; Shutdown stops the timer and unsubscribes, and
 * Dispose frees the timer. A session change clears that course's event and heat. A heat change on
 * a known course records it and asks for its start list at once, and each tick or CyclePort asks
 * again for recorded heats whose start list is missing from the database. A stored finished race
 * without a false start asks for event results. The course map is shared by event threads and the
 * timer callback, so every access locks it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Interfaces;
using LanviTia.Gen7.Swimming.Common.PubSubEvents;
using LanviTia.Gen7.Swimming.DataAccess;
using LanviTia.Gen7.Swimming.DataAccess.Interfaces;
using LanviTia.Gen7.Swimming.MMConnections.Services;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Prism.Events;

namespace LanviTia.Gen7.Swimming.RaceControlModule.Services;

/// <summary>
/// The timer's side of the meet-management link that the meet-management program polls
/// (api/v1/MeetManagement/GetPendingRequestsPolling): it follows each course's session, event and
/// heat and queues what the timer needs from the program. The start list of the heat on a course
/// is asked for when the heat is chosen, and again on every tick of the timer while the swimming
/// database still has none; after a race is stored the event's results are asked for.
/// </summary>
public class Mm6ServiceTimer : IMeetMgmtService, IDisposable
{
    /// <summary>
    /// The first tick comes one period after Initialize, then one every period.
    /// </summary>
    private static readonly TimeSpan PollPeriod = TimeSpan.FromSeconds(30);

    private readonly IMeetManagementApiNotificationService _notificationService;
    private readonly IServiceScopeFactory _serviceScopeFactory;
    private readonly IEventAggregator _eventAggregator;
    private readonly ILogger<Mm6ServiceTimer> _logger;
    /// <summary>
    /// Key is the course number. An event or heat of 0 means none is chosen yet, and polling skips
    /// such entries.
    /// </summary>
    private readonly Dictionary<int, (int SessionId, int EventNumber, int HeatNumber)> _courses = new();
    private readonly Timer _pollTimer;
    private SubscriptionToken? _sessionToken;
    private SubscriptionToken? _eventHeatToken;
    private SubscriptionToken? _savedRaceToken;

    public Mm6ServiceTimer(IMeetManagementApiNotificationService notificationService, IServiceScopeFactory serviceScopeFactory,
        IEventAggregator eventAggregator, ILogger<Mm6ServiceTimer> logger)
    {
        _notificationService = notificationService;
        _serviceScopeFactory = serviceScopeFactory;
        _eventAggregator = eventAggregator;
        _logger = logger;
        // Created stopped (Infinite due time), so no tick can fire before Initialize starts it.
        _pollTimer = new Timer(PollTimerCallback, null, Timeout.Infinite, Timeout.Infinite);
    }

    public void Initialize()
    {
        // keepSubscriberReferenceAlive true holds the handlers strongly, so they stay subscribed
        // until Shutdown removes them by token.
        _sessionToken = _eventAggregator.GetEvent<CurrentSessionChangedEvent>()
            .Subscribe(info => SetCurrentSession(info.CourseId, info.SessionId), ThreadOption.BackgroundThread, true);
        _eventHeatToken = _eventAggregator.GetEvent<CurrentEventHeatChangedEvent>()
            .Subscribe(OnCurrentEventHeatChanged, ThreadOption.BackgroundThread, true);
        _savedRaceToken = _eventAggregator.GetEvent<SavedRaceUpdatedEvent>()
            .Subscribe(OnSavedRaceUpdated, ThreadOption.BackgroundThread, true);
        _pollTimer.Change(PollPeriod, PollPeriod);
        _logger.LogInformation($"{nameof(Mm6ServiceTimer)} initialized");
    }

    public void SetCurrentSession(int courseId, int sessionId)
    {
        lock (_courses)
        {
            // The whole entry is overwritten, which also adds a course not seen before. Resetting
            // event and heat to 0 keeps the previous session's heat out of the polling.
            _courses[courseId] = (sessionId, 0, 0);
        }
    }

    /// <summary>
    /// Starts over: the start lists of the heats now on the courses are asked for again at once.
    /// </summary>
    public void CyclePort()
    {
        RequestMissingStartLists();
    }

    public void Shutdown()
    {
        _pollTimer.Change(Timeout.Infinite, Timeout.Infinite);
        _eventAggregator.GetEvent<CurrentSessionChangedEvent>().Unsubscribe(_sessionToken);
        _eventAggregator.GetEvent<CurrentEventHeatChangedEvent>().Unsubscribe(_eventHeatToken);
        _eventAggregator.GetEvent<SavedRaceUpdatedEvent>().Unsubscribe(_savedRaceToken);
        _logger.LogInformation($"{nameof(Mm6ServiceTimer)} shut down");
    }

    public void Dispose()
    {
        _pollTimer.Dispose();
        GC.SuppressFinalize(this);
    }

    private void OnCurrentEventHeatChanged(CurrentEventHeatChangeEventInfo info)
    {
        lock (_courses)
        {
            // A course whose session was never set is ignored, so its heat changes queue nothing.
            if (!_courses.TryGetValue(info.CourseId, out var course))
            {
                return;
            }

            _courses[info.CourseId] = (course.SessionId, info.EventNumber, info.HeatNumber);
        }

        // Queued outside the lock and without checking the database, unlike the polling path.
        Enqueue(new ServerRequest(RequestType.StartLists, info.EventNumber, info.HeatNumber, null));
    }

    /// <summary>
    /// As async void, any exception that escaped would not reach a caller, so the whole body is
    /// wrapped in the catch.
    /// </summary>
    private async void OnSavedRaceUpdated(SavedRaceUpdatedEventInfo info)
    {
        try
        {
            using var scope = _serviceScopeFactory.CreateScope();
            var repo = scope.ServiceProvider.GetRequiredService<IGenericRepository<SwimmingContext>>();
            // SwimEvent is loaded with the heat because its EventNumber goes into the request.
            var heat = await repo.GetSingleReadOnlyAsync<SwimHeat>(h => h.Id == info.HeatId, nameof(SwimHeat.SwimEvent));
            if (heat?.SwimEvent is not null && heat.IsFinished && !heat.FalseStart)
            {
                Enqueue(new ServerRequest(RequestType.EventResults, heat.SwimEvent.EventNumber, heat.HeatNumber, null));
            }
        }
        catch (Exception e)
        {
            _logger.LogError(e, $"{nameof(Mm6ServiceTimer)}: saved race {info.HeatId}");
        }
    }

    private void PollTimerCallback(object? state) => RequestMissingStartLists();

    private void RequestMissingStartLists()
    {
        List<(int SessionId, int EventNumber, int HeatNumber)> heats;
        lock (_courses)
        {
            // The matching entries are copied under the lock and the database is read after it is
            // released. Distinct sends one request when several courses share a session, event and
            // heat.
            heats = _courses.Values.Where(c => c.EventNumber > 0 && c.HeatNumber > 0).Distinct().ToList();
        }

        if (heats.Count == 0)
        {
            return;
        }

        try
        {
            using var scope = _serviceScopeFactory.CreateScope();
            var repo = scope.ServiceProvider.GetRequiredService<IGenericRepository<SwimmingContext>>();
            foreach (var (sessionId, eventNumber, heatNumber) in heats)
            {
                // One existence query per heat, matched on session, event and heat.
                if (!repo.Any<StartList>(s => s.SessionId == sessionId && s.EventNumber == eventNumber && s.HeatNumber == heatNumber))
                {
                    Enqueue(new ServerRequest(RequestType.StartLists, eventNumber, heatNumber, null));
                }
            }
        }
        catch (Exception e)
        {
            // A failure ends this round for the remaining heats as well; the next tick tries them
            // all again.
            _logger.LogError(e, $"{nameof(Mm6ServiceTimer)}: start lists");
        }
    }

    private void Enqueue(ServerRequest request)
    {
        try
        {
            _notificationService.EnqueueRequest(request);
        }
        catch (ArgumentException e)
        {
            // Only an ArgumentException from the queue is logged and dropped; any other exception
            // goes on to the caller.
            _logger.LogWarning(e, $"{nameof(Mm6ServiceTimer)}: {request} not queued");
        }
    }
}
