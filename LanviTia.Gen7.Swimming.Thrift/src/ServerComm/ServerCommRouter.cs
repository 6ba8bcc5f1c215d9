/*
 * Client-side access to a Thrift timing server through a generated `Gen7Timer.Client`, converting
 * domain models to and from Thrift types around each remote call. Most request methods pass
 * through `ExecuteInPolicyWithContextName`, whose single-slot semaphore lets only one request run
 * at a time. `Connect` obtains a token from `TokenProvider`, retries the connect with the delays
 * in `ReconnectDelays`, then marks the state Connected and starts a 200 ms heartbeat timer.
 * `CloseTransport` reverses this: it stops the heartbeat, notifies `Closed`, marks the state
 * Failed and closes the transport and server. The constructor does not assign `Client`, so it must
 * be set before any request is made.
 */
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using LanviTia.Gen7.Swimming.Common.SemVer;
using LanviTia.Gen7.Swimming.Thrift.Extensions;
using LanviTia.Gen7.Swimming.Thrift.Types;
using Microsoft.Extensions.Logging;
using Polly;
using Polly.CircuitBreaker;
using Polly.Fallback;
using Polly.Timeout;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using Thrift;
using Thrift.Protocol;
using Thrift.Server;
using Thrift.Transport;
using Thrift.Transport.Client;

namespace LanviTia.Gen7.Swimming.Thrift.ServerComm
{
    public abstract partial class ServerCommRouter
    {
        /// <summary>
        /// Created stopped and started only by a successful `Connect`; `CloseTransport` stops it
        /// before the transport is closed.
        /// </summary>
        private readonly System.Timers.Timer _serverHeartbeatTimer;

        /// <summary>
        /// Opens after a single counted exception and stays open for 5 seconds; exceptions that
        /// `ExceptionPredicate` accepts are not counted.
        /// </summary>
        protected readonly CircuitBreakerPolicy CircuitBreakerPolicy;
        protected Gen7Timer.Client Client;
        protected ILogger<ServerCommRouter> Logger;
        protected TServer Server;
        protected TTransport Transport;

        /// <summary>
        /// Awaited with null when `CloseTransport` closes on purpose, and with the caught exception
        /// when `Connect` fails.
        /// </summary>
        public event Func<Exception, Task> Closed;

        /// <summary>
        /// These are public delegate fields rather than events, so any holder of the router can
        /// replace or invoke them directly.
        /// </summary>
        public EventHandler AdcClearAllValues;
        public EventHandler<GenericEventArgs<AdcStreamValuesEventInfo>> AdcStreamValues;
        public EventHandler<GenericEventArgs<LaneBackupButtonEventInfo>> BackupButton;
        public EventHandler<GenericEventArgs<int, byte, bool>> BulkheadStatusChanged;
        public EventHandler<GenericEventArgs<int, int, bool>> CurrentEventHeat;
        public EventHandler<GenericEventArgs<int>> CurrentRaceDistanceChanged;
        public EventHandler<GenericEventArgs<RaceOptions>> CurrentRaceOptionsChanged;
        public EventHandler<GenericEventArgs<int, bool>> CurrentSessionChanged;
        public EventHandler<GenericEventArgs<bool>> EventSequenceUpdated;
        public EventHandler<GenericEventArgs<LaneFinishEventInfo>> Finish;
        public EventHandler<GenericEventArgs<FirmwareUpdateStatusEventInfo>> FirmwareUpdateStatus;
        public EventHandler<GenericEventArgs<int, bool, bool, bool>> LaneDiscardButton;
        public EventHandler<GenericEventArgs<int, bool>> LaneDq;
        public EventHandler<GenericEventArgs<int, bool>> LaneExhib;
        public EventHandler<GenericEventArgs<int, int>> LaneFinishArm;
        public EventHandler<GenericEventArgs<int, int>> LaneMinusTouch;
        public EventHandler<GenericEventArgs<int, bool>> LaneNoShow;
        public EventHandler<GenericEventArgs<int, bool>> LaneOnOff;
        public EventHandler<GenericEventArgs<int, int>> LanePlusTouch;
        public EventHandler<GenericEventArgs<int>> LaneSplitArm;
        public EventHandler<GenericEventArgs<LaneStatusChangedEventInfo>> LaneStatus;
        public EventHandler<GenericEventArgs<int, bool>> LaneTimeWarning;
        public EventHandler<GenericEventArgs<int, IEnumerable<string>>> LogFilesReceived;
        public EventHandler<GenericEventArgs<LogReplayComplete>> LogReplayCompleted;
        public EventHandler<GenericEventArgs<string>> MeetPropertiesUpdated;
        public EventHandler<GenericEventArgs<byte, NodeAdcTypes, object>> NodeAdcReceived;
        public EventHandler<GenericEventArgs<PowerStateChangedEventInfo>> PowerStateChanged;
        public EventHandler<GenericEventArgs<bool>> RaceFinished;
        public EventHandler<GenericEventArgs<bool, int>> RaceReset;
        public EventHandler<GenericEventArgs<RaceStartedEventInfo>> RaceStarted;
        public EventHandler<GenericEventArgs<RelayExchangeEventInfo>> RelayExchange;
        public EventHandler<GenericEventArgs<long>> RunningTimeUpdated;
        public EventHandler<GenericEventArgs<int>> SavedRaceUpdated;
        public EventHandler<GenericEventArgs<int>> SessionPropertiesUpdated;
        public EventHandler<EventArgs> SettingsChanged;
        public EventHandler SimulatorReset;
        public EventHandler<GenericEventArgs<LaneSplitEventInfo>> Split;
        public EventHandler<GenericEventArgs<int, int>> StartListUpdated;
        public EventHandler<GenericEventArgs<LaneStartReactionEventInfo>> StartReaction;
        public EventHandler<GenericEventArgs<TimingEventEnd, DateTime, uint>> StartWithoutReset;
        public EventHandler<GenericEventArgs<TimingEventEnd, DateTime, uint>> StartWrongEnd;
        public EventHandler<GenericEventArgs<List<LanePlaceInfo>>> UpdateLanePlaces;
        public EventHandler<GenericEventArgs<int>> UpdateSplits;
        public EventHandler<GenericEventArgs<SemanticVersion, SemanticVersion>> VersionsMismatched;

        /// <summary>
        /// Waits between connect attempts in `Connect`: one first attempt plus one retry per entry.
        /// The first retry is immediate, and the worst case waits 0+2+10+20 = 32 seconds before
        /// giving up.
        /// </summary>
        public TimeSpan[] ReconnectDelays = { TimeSpan.FromSeconds(0), TimeSpan.FromSeconds(2), TimeSpan.FromSeconds(10), TimeSpan.FromSeconds(20) };

        protected ServerCommRouter(IPAddress address, int port, ILogger<ServerCommRouter> logger)
        {
            Address = address;
            Logger = logger;
            Port = port;

            // A new timer is idle, and the explicit `Stop` keeps it idle until `Connect` succeeds.
            _serverHeartbeatTimer = new System.Timers.Timer(200);
            _serverHeartbeatTimer.Elapsed += HeartbeatTimerCallback;
            _serverHeartbeatTimer.Stop();

            // With the pessimistic strategy, the caller is released after 6.5 seconds even if the
            // wrapped call ignores cancellation.
            var timeoutPolicy = Policy.Timeout(new TimeSpan(0, 0, 0, 6, 500), TimeoutStrategy.Pessimistic, OnTimeout);
            // Negating the predicate keeps Thrift application errors from opening the circuit, so
            // only transport-level failures trip it.
            CircuitBreakerPolicy = Policy.Handle<Exception>(e => !ExceptionPredicate(e))
                .CircuitBreaker(1, TimeSpan.FromSeconds(5), OnBreak, OnReset, OnHalfOpen);
            // The empty fallback action swallows any exception that reaches this outer policy.
            var fallbackPolicy = Policy.Handle<Exception>().Fallback(() =>
            {
            });

            _ = Policy.Wrap(fallbackPolicy, CircuitBreakerPolicy, timeoutPolicy);
        }

        public IPAddress Address { get; }
        /// <summary>
        /// Set to Connected only by a successful `Connect`; set to Failed by a failed `Connect` or
        /// by `CloseTransport`.
        /// </summary>
        public ServerCommState CommState { get; private set; }
        public ServerConnectionType ConnectionType { get; set; }

        public int Port { get; }

        /// <summary>
        /// `Connect` throws if this is unset. It is called once per `Connect`, and that token is
        /// reused for every retry.
        /// </summary>
        public Func<string> TokenProvider { get; set; }

        private readonly object _lockObject = new();
        /// <summary>
        /// A count of one means at most one remote call holds the client at a time.
        /// </summary>
        private readonly SemaphoreSlim semaphore = new SemaphoreSlim(1, 1);

        public abstract Task<bool> CloseAndReopenTransport();

        public abstract Task OpenTransport();

        public Task ActivateCourse(int courseId)
        {
            // The cast to sbyte wraps in the default unchecked context, so a course id of 200
            // reaches the server as -56.
            return ExecuteInPolicyWithContextName(() => Client.ActivateCourseAsync((sbyte)courseId));
        }

        public Task<bool> ActivateLaneMapping(int courseId, int configId)
        {
            return ExecuteInPolicyWithContextName(() => Client.ActivateLaneMappingAsync((sbyte)courseId, configId));
        }

        public Task<Athlete> AddAthlete(Athlete athlete)
        {
            // The foreign key is copied from the navigation object only when it is still 0, so the
            // Thrift copy carries the team id. The returned athlete is reattached to the caller's
            // `Team` instance.
            if (athlete.Team != null && athlete.TeamId == 0)
            {
                athlete.TeamId = athlete.Team.Id;
            }

            return ExecuteInPolicyWithContextName(async () =>
                (await Client.AddAthleteAsync(athlete.ToThriftAthlete())).FromThriftAthlete(athlete.Team));
        }

        public Task<RecordTime> AddRecordTime(RecordTime recordTime)
        {
            // Copies the event id into the unset foreign key and reattaches the caller's
            // `SwimEvent` to the result.
            if (recordTime.SwimEvent != null && recordTime.SwimEventId == 0)
            {
                recordTime.SwimEventId = recordTime.SwimEvent.Id;
            }

            return ExecuteInPolicyWithContextName(async () =>
                (await Client.AddRecordTimeAsync(recordTime.ToThriftRecordTime())).FromThriftRecordTime(recordTime
                    .SwimEvent));
        }

        public Task<Session> AddSession(Session session)
        {
            if (session.SwimMeet != null && session.SwimMeetId == 0)
            {
                session.SwimMeetId = session.SwimMeet.Id;
            }

            return ExecuteInPolicyWithContextName(async () =>
                (await Client.AddSessionAsync(session.ToThriftSession())).FromThriftSession(session.SwimMeet));
        }

        public Task<SwimEvent> AddSwimEvent(SwimEvent swimEvent, Session session)
        {
            // The result is attached to the `session` argument, not to `swimEvent.Session`, so the
            // two can differ.
            if (swimEvent.Session != null && swimEvent.SessionId == 0)
            {
                swimEvent.SessionId = swimEvent.Session.Id;
            }

            return ExecuteInPolicyWithContextName(async () =>
                (await Client.AddSwimEventAsync(swimEvent.ToThriftSwimEvent())).FromThriftSwimEvent(session));
        }

        public Task<SwimMeet> AddSwimMeet(SwimMeet meet)
        {
            return ExecuteInPolicyWithContextName(async () =>
                (await Client.AddSwimMeetAsync(meet.ToThriftSwimMeet())).FromThriftSwimMeet());
        }

        public Task<Team> AddTeam(Team team)
        {
            if (team.SwimMeet != null && team.SwimMeetId == 0)
            {
                team.SwimMeetId = team.SwimMeet.Id;
            }

            return ExecuteInPolicyWithContextName(async () =>
                (await Client.AddTeamAsync(team.ToThriftTeam())).FromThriftTeam(team.SwimMeet));
        }

        public Task<bool> Authenticate(string clientId, string token, string version)
        {
            return ExecuteInPolicyWithContextName(async () =>
                await Client.AuthenticateAsync(clientId, token, version));
        }

        public Task ChangeCurrentRaceDistance(int courseId, int distance)
        {
            return ExecuteInPolicyWithContextName(() => Client.ChangeCurrentRaceDistanceAsync((sbyte)courseId, distance));
        }

        public Task ChangeCurrentRaceOptions(int courseId, RaceOptions raceOptions)
        {
            return ExecuteInPolicyWithContextName(() => Client.ChangeCurrentRaceOptionsAsync((sbyte)courseId, raceOptions.ToRaceOptionsThrift()));
        }

        public Task ClearAdcLane(int courseId, TimingEventEnd eventEnd, int laneNumber)
        {
            return ExecuteInPolicyWithContextName(() => Client.ClearAdcLaneAsync((sbyte)courseId, eventEnd.ToTimingEventEndThrift(), laneNumber));
        }

        public Task ClearAdcLaneType(int courseId, TimingEventEnd eventEnd, int laneNumber, TimingEventType type)
        {
            return ExecuteInPolicyWithContextName(() => Client.ClearAdcLaneTypeAsync((sbyte)courseId, eventEnd.ToTimingEventEndThrift(), laneNumber, type.ToTimingEventTypeThrift()));
        }

        public async Task CloseTransport()
        {
            // The heartbeat is stopped first so it cannot fire against a transport that is being
            // closed.
            _serverHeartbeatTimer.Stop();

            if (Closed != null)
            {
                // Subscribers finish handling the close before the transport itself is closed.
                await Closed.Invoke(null);
            }
            CommState = ServerCommState.Failed;
            Transport.Close();
            // `Server` may be null, so it is stopped only when present.
            Server?.Stop();
        }

        public async Task<bool> Connect(CancellationToken ct = default(CancellationToken))
        {
            if (TokenProvider == null)
                throw new ArgumentException("TokenProvider cannot be null");

            try
            {
                var token = TokenProvider();
                // Any exception is retried. A false result is not an exception, so it is returned
                // at once without a retry.
                var connected = await Policy
                   .Handle<Exception>()
                   .WaitAndRetryAsync(ReconnectDelays)
                   .ExecuteAsync(async () =>
                   {
                       return await Client.ConnectAsync(token, ct);
                   });

                if (!connected)
                {
                    // A refused connection is turned into an exception so it takes the same
                    // failure path as a thrown error.
                    throw new System.Net.Sockets.SocketException();
                }

                CommState = ServerCommState.Connected;
                _serverHeartbeatTimer.Start();
                // This reports the timer's `Enabled` flag, which is true right after `Start`.
                return _serverHeartbeatTimer.Enabled;
            }
            catch (Exception ex)
            {
                // This also catches exceptions thrown by `TokenProvider` and by cancellation
                // through `ct`, and hands them to `Closed`.
                if (Closed != null)
                {
                    await Closed.Invoke(ex);
                }
                CommState = ServerCommState.Failed;
                return false;
            }
        }

        public Task DeactivateCourse(int courseId)
        {
            // `Task.Run` with an async delegate returns a proxy task that completes when the inner
            // policy call completes.
            return Task.Run(() =>
            {
                return ExecuteInPolicyWithContextName(() => Client.DeactivateCourseAsync((sbyte)courseId));
            });
        }

        public Task EnableTimerLicensedFeatures(List<string> licensedFeatures)
        {
            // This call goes to the client directly without taking the semaphore, so it can
            // overlap another request.
            return Client.EnableTimerLicensedFeaturesAsync(licensedFeatures);
        }

        /// <summary>
        /// For an `AggregateException`, only the first inner exception is inspected. True means the
        /// exception is an application-level error that the circuit breaker ignores.
        /// </summary>
        private static bool ExceptionPredicate(Exception e)
        {
            if (e is AggregateException ae && ae.InnerExceptions.Count > 0)
            {
                return ae.InnerExceptions[0] is TApplicationException or NullReferenceException;
            }

            return e is TApplicationException or ThriftErrorException;
        }

        /// <summary>
        /// Waits for the single semaphore slot with no timeout or token, so a call that never
        /// completes holds the slot for every later caller. The `finally` block releases the slot
        /// even when `func` throws.
        /// </summary>
        public async Task<T> ExecuteInPolicyWithContextName<T>(Func<Task<T>> func, [System.Runtime.CompilerServices.CallerMemberName] string callerName = "")
        {
            if (func == null) throw new ArgumentNullException(nameof(func));
            await semaphore.WaitAsync();
            try
            {
                return await func();
            }
            finally
            {
                semaphore.Release();
            }
        }

        /// <summary>
        /// The task is already running when it is passed in, so only awaiting its result is
        /// serialized, not the remote call itself.
        /// </summary>
        public Task<T> ExecuteInPolicyWithContextName<T>(Task<T> func, [System.Runtime.CompilerServices.CallerMemberName] string callerName = "")
        {
            return ExecuteInPolicyWithContextName(async () => await func, callerName);
        }

        public Task ExecuteInPolicyWithContextName(Func<Task> func, [System.Runtime.CompilerServices.CallerMemberName] string callerName = "")
        {
            // Adapts a void call to the generic overload by returning a placeholder `true`.
            // `ConfigureAwait(false)` keeps the continuation off the captured context.
            return ExecuteInPolicyWithContextName(async () => { await func().ConfigureAwait(false); return true; }, callerName);
        }

        public Task<List<CourseMapping>> GetAllSerialCourseConfigs()
        {
            return ExecuteInPolicyWithContextName(async () =>
                (await Client.GetAllSerialCourseConfigsAsync()).Select(s => s.FromThriftSerialCourseInfo())
                .ToList());
        }

        public Task<List<Gen7SerialSegment>> GetAllSerialSegments()
        {
            return ExecuteInPolicyWithContextName(async () =>
                (await Client.GetAllSerialSegmentsAsync()).Select(s => s.FromThriftSerialSegment()).ToList());
        }

        public async Task<List<Session>> GetAllSessions()
        {
            // The conversion runs after the semaphore is released, so only the remote fetch is
            // serialized.
            return (await ExecuteInPolicyWithContextName(() =>
                Client.GetAllSessionsAsync())).Select(t => t.FromThriftSession())
                .ToList();
        }

        public Task<Athlete> GetAthlete(int athleteId)
        {
            return ExecuteInPolicyWithContextName(async () =>
                (await Client.GetAthleteAsync(athleteId)).FromThriftAthlete());
        }

        public async Task<List<Athlete>> GetAthletes(Team team)
        {
            // `team` must not be null: its `Id` is read inside the locked call, and each returned
            // athlete is attached to this same team instance.
            return (await ExecuteInPolicyWithContextName(() =>
                Client.GetAthletesAsync(team.Id))).Select(t => t.FromThriftAthlete(team))
                .ToList();
        }

    }
}
