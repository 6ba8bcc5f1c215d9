/*
 * Provides the server-side create, read, update and delete operations for meets, teams, athletes,
 * sessions, swim events, heats, record times, start lists and settings, all through one generic
 * repository over SwimmingContext. Most methods follow the same path: load the target row, throw
 * RecordNotFoundException when it is missing, copy chosen fields onto the loaded row, save it with
 * UpdateAsync, and then publish a Prism event so other parts of the server can react. Heat edits
 * recompute backup times and places on the loaded heat before saving. The settings updates watch
 * PropertyChanged notifications during assignment to decide which flags the published change event
 * carries, and the home/guest swap also drives the optional scoreboard controller. The
 * event-sequence upload keeps a list in a caller-supplied dictionary across its Start, Continue
 * and Done calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using LanviTia.CommonData.BaseClasses;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Exceptions;
using LanviTia.Gen7.Swimming.Common.Extensions;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.Interfaces;
using LanviTia.Gen7.Swimming.Common.PubSubEvents;
using LanviTia.Gen7.Swimming.Common.Settings;
using LanviTia.Gen7.Swimming.DataAccess;
using LanviTia.Gen7.Swimming.DataAccess.Interfaces;
using LanviTia.Gen7.Swimming.ServerCommon.Helpers;
using LanviTia.Gen7.Swimming.ServerCommon.Interfaces;
using LanviTia.Gen7.Swimming.ServerCommon.PubSubEvents;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using Prism.Events;
using Unity;

namespace LanviTia.Gen7.Swimming.NetworkModule
{
    /// <summary>
    /// Read methods that target one row by Id throw RecordNotFoundException when it is absent. List
    /// reads return empty lists instead. Heat lookups by event, heat or race number return null or
    /// 0, and GetStartListAsync returns a new empty StartList.
    /// </summary>
    public class TimerSwimmingContextFunctionsService : ITimerSwimmingContextFunctions
    {
        #region Constructors, Destructors

        /// <summary>
        /// Required collaborators arrive through the constructor. The scoreboard and timing
        /// controllers are set afterwards through the OptionalDependency properties, so they are
        /// still null while the constructor runs.
        /// </summary>
        public TimerSwimmingContextFunctionsService(
            IServerSystemController systemController,
            IMemoryCache cache,
            IGenericRepository<SwimmingContext> swimmingRepository,
            ILogger<TimerSwimmingContextFunctionsService> logger,
            IEventAggregator eventAggregator
            )
        {
            SwimmingRepository = swimmingRepository;
            _systemController = systemController;
            _cache = cache;
            _logger = logger;
            _eventAggregator = eventAggregator;
        }

        #endregion

        #region Properties

        /// <summary>
        /// May not be resolved (it's possible to exist without it in some contexts)
        /// </summary>
        [OptionalDependency]
        public IScoreboardControllerInterface ScoreboardControllerInterface
        {
            // Each read through this getter logs a warning when the value is null, and it still
            // returns null, so callers must handle a null result.
            // SetEventHeatHomeGuestSwapStateAsync reads the backing field directly instead, so it
            // logs no warning.
            get
            {
                if (_scoreboardControllerInterface == null)
                {
                    _logger.LogWarning("ScoreboardControllerInterface was not resolved. There will be unexpected results");
                }
                return _scoreboardControllerInterface;
            }
            set => _scoreboardControllerInterface = value;
        }

        /// <summary>
        /// May not be resolved (it's possible to exist without it in some contexts)
        /// </summary>
        [OptionalDependency]
        public ITimingControllerInterface TimingControllerInterface
        {
            // Every read logs a warning when the value is null. The PropertyChanged handlers in
            // both settings updates read this property on each notification, so an unresolved
            // timing controller gives one warning per notification. The null-conditional
            // comparisons then treat it as not being a serial backplane.
            get
            {
                if (_timingControllerInterface == null)
                {
                    _logger.LogWarning("TimingControllerInterface was not resolved. There will be unexpected results from TimerServerFunctionsService");
                }
                return _timingControllerInterface;
            }
            set => _timingControllerInterface = value;
        }

        /// <summary>
        /// This is the single data gateway for every read and write here. The generic type argument
        /// on each call chooses the entity set, and the string arguments name navigation paths to
        /// load with it, such as "Settings.ScoreboardMappings".
        /// </summary>
        private IGenericRepository<SwimmingContext> SwimmingRepository { get; }

        #endregion

        #region Methods

        #region Implementation of ITimerSwimmingContextFunctions

        /// <summary>
        /// The team is looked up first, so a missing teamId fails before anything is written; for
        /// teamId 42 with no row, the message reads "Team 42 not found". The teamId argument
        /// overrides any Team or TeamId already on the athlete, and the result of AddAsync is
        /// returned.
        /// </summary>
        public async Task<Athlete> AddAthleteAsync(Athlete athlete, int teamId)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);
            var team = await SwimmingRepository.GetSingleAsync<Team>(t => t.Id == teamId);
            if (team == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(Team), teamId));
            }

            athlete.Team = team;
            athlete.TeamId = team.Id;
            var addedAthlete = await SwimmingRepository.AddAsync(athlete);
            return addedAthlete;
        }

        /// <summary>
        /// Chooses insert or update by whether a RecordTime with recordTime.Id exists. The event
        /// check runs on both paths and uses recordTime.SwimEventId. On the insert path,
        /// AddRecordTimeAsync looks up the event again by the swimEventId argument and links the
        /// new record to that one. On the update path, the swimEventId argument is not read.
        /// </summary>
        public async Task<RecordTime> AddOrUpdateRecordTimeAsync(RecordTime recordTime, int swimEventId)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);
            var swimEvent = await SwimmingRepository.GetSingleAsync<SwimEvent>(t => t.Id == recordTime.SwimEventId, nameof(SwimEvent.RecordTimes));
            if (swimEvent == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(SwimEvent), recordTime.SwimEventId));
            }

            var foundRecordTime = await SwimmingRepository.GetSingleAsync<RecordTime>(r => r.Id == recordTime.Id);
            if (foundRecordTime == null)
            {
                var res = await AddRecordTimeAsync(recordTime, swimEventId);
                return res;
            }

            // Only these five fields and the event link are copied. The loaded row, not the
            // incoming object, is what UpdateAsync receives, so any other values on recordTime are
            // ignored.
            foundRecordTime.Code = recordTime.Code;
            foundRecordTime.Time = recordTime.Time;
            foundRecordTime.HolderName = recordTime.HolderName;
            foundRecordTime.HolderTeam = recordTime.HolderTeam;
            foundRecordTime.SwimEventId = recordTime.SwimEventId;
            foundRecordTime.SwimEvent = swimEvent;


            await SwimmingRepository.UpdateAsync(foundRecordTime);
            return foundRecordTime;
        }

        /// <summary>
        /// Links the new record to the event found by swimEventId and overwrites both the
        /// navigation and the foreign key, so a SwimEventId already set on the incoming object has
        /// no effect on where it is stored.
        /// </summary>
        public async Task<RecordTime> AddRecordTimeAsync(RecordTime recordTime, int swimEventId)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);
            var swimEvent = await SwimmingRepository.GetSingleAsync<SwimEvent>(t => t.Id == swimEventId, nameof(SwimEvent.RecordTimes));
            if (swimEvent == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(SwimEvent), swimEventId));
            }

            recordTime.SwimEvent = swimEvent;
            recordTime.SwimEventId = swimEvent.Id;
            var addedRecordTime = await SwimmingRepository.AddAsync(recordTime);
            return addedRecordTime;
        }

        /// <summary>
        /// The parent meet must exist, and the swimMeetId argument decides the parent whatever the
        /// incoming session already holds.
        /// </summary>
        public async Task<Session> AddSessionAsync(Session session, int swimMeetId)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);
            var swimMeet = await SwimmingRepository.GetSingleAsync<SwimMeet>(t => t.Id == swimMeetId);
            if (swimMeet == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(SwimMeet), swimMeetId));
            }

            session.SwimMeet = swimMeet;
            session.SwimMeetId = swimMeet.Id;
            var addedSession = await SwimmingRepository.AddAsync(session);
            return addedSession;
        }

        /// <summary>
        /// The parent session is loaded with its Settings included. A missing sessionId throws
        /// before the event is added, and the sessionId argument decides which session owns the new
        /// event.
        /// </summary>
        public async Task<SwimEvent> AddSwimEventAsync(SwimEvent swimEvent, int sessionId)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);
            var session = await SwimmingRepository.GetSingleAsync<Session>(t => t.Id == sessionId, nameof(Session.Settings));

            if (session == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(Session), sessionId));
            }

            swimEvent.Session = session;
            swimEvent.SessionId = session.Id;
            var addedSwimEvent = await SwimmingRepository.AddAsync(swimEvent);
            return addedSwimEvent;
        }

        /// <summary>
        /// There is no parent to check. The task from AddAsync is returned without awaiting, so any
        /// failure surfaces only when the caller awaits it.
        /// </summary>
        public Task<SwimMeet> AddSwimMeetAsync(SwimMeet meet)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);
            return SwimmingRepository.AddAsync(meet);
        }

        /// <summary>
        /// Same parent check and linking as AddSessionAsync: the meet must exist, and the new team
        /// is bound to it by both navigation and foreign key.
        /// </summary>
        public async Task<Team> AddTeamAsync(Team team, int swimMeetId)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);
            var swimMeet = await SwimmingRepository.GetSingleAsync<SwimMeet>(t => t.Id == swimMeetId);
            if (swimMeet == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(SwimMeet), swimMeetId));
            }

            team.SwimMeet = swimMeet;
            team.SwimMeetId = swimMeet.Id;
            var addedTeam = await SwimmingRepository.AddAsync(team);
            return addedTeam;
        }

        /// <summary>
        /// Each GetAll method reads the whole entity set read-only, with the requested include
        /// paths, into a list. An empty table yields an empty list, and no includes means no
        /// navigation paths are requested.
        /// </summary>
        public async Task<IEnumerable<Athlete>> GetAllAthletesAsync(params string[] includes)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);
            var returnVal = await SwimmingRepository.GetAllReadOnly<Athlete>(includes).ToListAsync();
            return returnVal;
        }

        public async Task<IEnumerable<RecordTime>> GetAllRecordTimesAsync(params string[] includes)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);
            var returnVal = await SwimmingRepository.GetAllReadOnly<RecordTime>(includes).ToListAsync();
            return returnVal;
        }

        public async Task<IEnumerable<Session>> GetAllSessionsAsync(params string[] includes)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);
            var returnVal = await SwimmingRepository.GetAllReadOnly<Session>(includes).ToListAsync();
            return returnVal;
        }

        public async Task<IEnumerable<SwimEvent>> GetAllSwimEventsAsync(params string[] includes)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);
            var returnVal = await SwimmingRepository.GetAllReadOnly<SwimEvent>(includes).ToListAsync();
            return returnVal;
        }

        public async Task<IEnumerable<SwimHeat>> GetAllSwimHeatsAsync(params string[] includes)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);
            var returnVal = await SwimmingRepository.GetAllReadOnly<SwimHeat>(includes).ToListAsync();
            return returnVal;
        }

        public async Task<IEnumerable<SwimMeet>> GetAllSwimMeetsAsync(params string[] includes)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);
            var returnVal = await SwimmingRepository.GetAllReadOnly<SwimMeet>(includes).ToListAsync();
            return returnVal;
        }

        /// <summary>
        /// Unlike the list reads, a single read by Id never returns null: a missing athlete turns
        /// into RecordNotFoundException through the ?? throw expression.
        /// </summary>
        public async Task<Athlete> GetAthleteAsync(int athleteId, params string[] includes)
        {
            _logger.LogTraceWithCallerName($"{DefaultLogFormat} {nameof(athleteId)}: {athleteId}");
            var athlete = await SwimmingRepository.GetSingleReadOnlyAsync<Athlete>(a => a.Id == athleteId, includes: includes);
            return athlete ?? throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(Athlete), athleteId));
        }

        /// <summary>
        /// An unknown teamId is not an error here; it just yields an empty list.
        /// </summary>
        public async Task<IEnumerable<Athlete>> GetAthletesForTeamAsync(int teamId, params string[] includes)
        {
            _logger.LogTraceWithCallerName($"{DefaultLogFormat} {nameof(teamId)}: {teamId}");
            var athletes = await SwimmingRepository.FindByReadOnly<Athlete>(a => a.TeamId == teamId, includes).ToListAsync();
            return athletes;
        }

        /// <summary>
        /// Finds a heat by session, event number and heat number, skipping heats flagged as false
        /// starts. If a flagged and an unflagged heat both have event 3, heat 2, only the unflagged
        /// one's Id can come back. With no match the result is 0, not an exception.
        /// </summary>
        public async Task<int> GetHeatIdAsync(GetHeatIdInfo request)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);
            var heat = await SwimmingRepository.GetSingleReadOnlyAsync<SwimHeat>(t => !t.FalseStart && t.SwimEvent.SessionId == request.SessionId && t.SwimEvent.EventNumber == request.EventNumber && t.HeatNumber == request.HeatNumber);
            return heat?.Id ?? 0;
        }

        public async Task<RecordTime> GetRecordTimeAsync(int recordTimeId, params string[] includes)
        {
            _logger.LogTraceWithCallerName($"{DefaultLogFormat} {nameof(recordTimeId)}: {recordTimeId}");
            var recordTime = await SwimmingRepository.GetSingleReadOnlyAsync<RecordTime>(a => a.Id == recordTimeId, includes: includes);
            return recordTime ?? throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(RecordTime), recordTimeId));
        }

        /// <summary>
        /// An event with no record times, or an unknown swimEventId, gives an empty list.
        /// </summary>
        public async Task<IEnumerable<RecordTime>> GetRecordTimesForEventAsync(int swimEventId, params string[] includes)
        {
            _logger.LogTraceWithCallerName($"{DefaultLogFormat} {nameof(swimEventId)}: {swimEventId}");
            var list = await SwimmingRepository.FindByReadOnly<RecordTime>(a => a.SwimEventId == swimEventId, includes).ToListAsync();
            return list;
        }

        /// <summary>
        /// Results are cached per session Id and include list, so the same Id with includes in a
        /// different order misses the cache. Session 5 with includes Settings and SwimMeet uses key
        /// "Session.5.Settings.SwimMeet", and with no includes the key is "Session.5.".
        /// </summary>
        public async Task<Session> GetSessionAsync(int sessionId, params string[] includes)
        {
            _logger.LogTraceWithCallerName($"{DefaultLogFormat} {nameof(sessionId)}: {sessionId}");
            
            var cacheKey = $"Session.{sessionId}.{string.Join('.',includes)}";
            // A cache hit returns the stored instance itself. Callers that change the returned
            // session therefore change the object other callers receive from the cache.
            if (_cache.TryGetValue<Session>(cacheKey, out var session))
            {
                return session;
            }

            session = await SwimmingRepository.GetSingleReadOnlyAsync<Session>(t => t.Id == sessionId, includes);
            if (session == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(Session), sessionId));
            }

            // With a one-second sliding expiration, each hit extends the entry's life. A cached
            // session keeps being returned, without later database changes, for as long as reads
            // arrive less than a second apart. It drops out about a second after the last read.
            var cacheEntryOptions = new MemoryCacheEntryOptions()
                .SetSlidingExpiration(TimeSpan.FromSeconds(1));
            _cache.Set(cacheKey, session, cacheEntryOptions);
            return session;
        }

        /// <summary>
        /// Returns the sessions whose SwimMeetId matches, as a list; a meet with no sessions gives
        /// an empty list.
        /// </summary>
        public async Task<IEnumerable<Session>> GetSessionsForMeetAsync(int swimMeetId, params string[] includes)
        {
            _logger.LogTraceWithCallerName($"{DefaultLogFormat} {nameof(swimMeetId)}: {swimMeetId}");
            var sessions = await SwimmingRepository.FindByReadOnly<Session>(t => t.SwimMeetId == swimMeetId, includes).ToListAsync();
            if (sessions == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(SwimMeet), swimMeetId));
            }

            return sessions;
        }

        /// <summary>
        /// Looks up the start list by session, event number and heat number. When nothing matches,
        /// it returns a new empty StartList instead of null or an exception, so callers always get
        /// an object to read.
        /// </summary>
        public async Task<StartList> GetStartListAsync(GetStartListInfo request, params string[] includes)
        {
            _logger.LogTraceWithCallerName($"{DefaultLogFormat} {nameof(request.CourseId)}: {request.CourseId}");

            var startList = await SwimmingRepository.GetSingleAsync<StartList>(l => l.SessionId == request.SessionId && l.EventNumber == request.EventNumber && l.HeatNumber == request.HeatNumber, includes);
            return startList ?? new StartList();
        }

        /// <summary>
        /// A missing event throws RecordNotFoundException; the include paths apply only to the
        /// returned event.
        /// </summary>
        public async Task<SwimEvent> GetSwimEventAsync(int swimEventId, params string[] includes)
        {
            _logger.LogTraceWithCallerName($"{DefaultLogFormat} {nameof(swimEventId)}: {swimEventId}");
            var swimEvent = await SwimmingRepository.GetSingleReadOnlyAsync<SwimEvent>(t => t.Id == swimEventId, includes);
            if (swimEvent == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(SwimEvent), swimEventId));
            }

            return swimEvent;
        }

        public async Task<IEnumerable<SwimEvent>> GetSwimEventsForSessionAsync(int sessionId, params string[] includes)
        {
            _logger.LogTraceWithCallerName($"{DefaultLogFormat} {nameof(sessionId)}: {sessionId}");
            var swimEvents = await SwimmingRepository.FindByReadOnly<SwimEvent>(t => t.SessionId == sessionId, includes).ToListAsync();
            return swimEvents;
        }

        /// <summary>
        /// A missing heat throws RecordNotFoundException naming the requested Id.
        /// </summary>
        public async Task<SwimHeat> GetSwimHeatAsync(int swimHeatId, params string[] includes)
        {
            _logger.LogTraceWithCallerName($"{DefaultLogFormat} {nameof(swimHeatId)}: {swimHeatId}");
            var swimHeat = await SwimmingRepository.GetSingleReadOnlyAsync<SwimHeat>(t => t.Id == swimHeatId, includes);
            if (swimHeat == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(SwimHeat), swimHeatId));
            }

            return swimHeat;
        }

        /// <summary>
        /// Works in two queries. The first finds the first non-false-start heat in the session with
        /// the matching event and heat number, loading only SwimEvent for the filter. The second
        /// reloads that heat by Id with the caller's includes. A missing heat yields null rather
        /// than an exception.
        /// </summary>
        public async Task<SwimHeat> GetSwimHeatByEventHeatNumberAsync(GetSwimHeatByEventHeatNumberInfo request)
        {
            var (sessionId, eventNumber, heatNumber, includes) = request;
            var foundHeat = await SwimmingRepository.FindByReadOnly<SwimHeat>(h => h.SwimEvent.SessionId == sessionId, $"{nameof(SwimHeat.SwimEvent)}").FirstOrDefaultAsync(h => !h.FalseStart && h.SwimEvent.EventNumber == eventNumber && h.HeatNumber == heatNumber);
            return foundHeat == null ? null : await SwimmingRepository.GetSingleReadOnlyAsync<SwimHeat>(h => h.Id == foundHeat.Id, includes);
        }

        public async Task<SwimHeat> GetSwimHeatForSessionLastCompletedAsync(GetLastCompletedSwimHeatInfo request)
        {
            _logger.LogTraceWithCallerName($"{DefaultLogFormat} {nameof(request.SessionId)}: {request.SessionId}");

            // Ranks every heat of every event in the session by RaceNumber, highest first, and
            // takes the first that is not a false start. With races 5, 6 and 7, where 7 is a false
            // start, race 6 is chosen.
            var foundHeat = await SwimmingRepository.FindByReadOnly<SwimEvent>(e => e.SessionId == request.SessionId, $"{nameof(SwimEvent.Heats)}").SelectMany(e => e.Heats)
                .OrderByDescending(h => h.RaceNumber)
                .FirstOrDefaultAsync(heat => !heat.FalseStart);

            if (foundHeat == null)
            {
                return null;
            }
            // The chosen heat is reloaded by Id with request.Includes; null above means the
            // session has no qualifying heat.
            foundHeat = await SwimmingRepository.GetSingleReadOnlyAsync<SwimHeat>(h => h.Id == foundHeat.Id, request.Includes);
            return foundHeat;
        }

        /// <summary>
        /// Resolves a race number to a heat Id within a session, returning 0 when none matches. No
        /// FalseStart filter is applied here, unlike GetSwimHeatByRaceNumberAsync, so a false-start
        /// heat with that race number can be the result.
        /// </summary>
        public async Task<int> GetSwimHeatIdByRaceNumberAsync(int sessionId, int raceNumber)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);
            var foundHeat = await SwimmingRepository.FindBy<SwimEvent>(e => e.SessionId == sessionId, $"{nameof(SwimEvent.Heats)}").SelectMany(e => e.Heats).FirstOrDefaultAsync(h => h.RaceNumber == raceNumber);
            if (foundHeat == null)
            {
                return 0;
            }
            return foundHeat.Id;
        }

        public async Task<IEnumerable<SwimHeat>> GetSwimHeatsForEventAsync(int eventId, params string[] includes)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);
            var heats = await SwimmingRepository.FindByReadOnly<SwimHeat>(t => t.SwimEventId == eventId, includes).ToListAsync();
            return heats;
        }

        public async Task<SwimMeet> GetSwimMeetAsync(int swimMeetId, params string[] includes)
        {
            _logger.LogTraceWithCallerName($"{DefaultLogFormat} {nameof(swimMeetId)}: {swimMeetId}");
            var swimMeet = await SwimmingRepository.GetSingleReadOnlyAsync<SwimMeet>(t => t.Id == swimMeetId, includes);
            if (swimMeet == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(SwimMeet), swimMeetId));
            }

            return swimMeet;
        }

        public async Task<Team> GetTeamAsync(int teamId, params string[] includes)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);
            var team = await SwimmingRepository.GetSingleReadOnlyAsync<Team>(t => t.Id == teamId, includes);
            if (team == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(Team), teamId));
            }

            return team;
        }

        /// <summary>
        /// Not async: the task from ToListAsync is returned directly without being awaited. Teams
        /// are matched through the Id of their SwimMeet navigation rather than a foreign key
        /// property.
        /// </summary>
        public Task<List<Team>> GetTeamsForMeetAsync(int meetId, params string[] includes)
        {
            _logger.LogTraceWithCallerName($"{DefaultLogFormat} {nameof(meetId)}: {meetId}");
            var teams = SwimmingRepository.FindByReadOnly<Team>(m => m.SwimMeet.Id == meetId, includes).ToListAsync();

            return teams;
        }

        /// <summary>
        /// Loads the row first, so a missing Id throws RecordNotFoundException instead of reaching
        /// RemoveAsync.
        /// </summary>
        public async Task RemoveAthleteAsync(int athleteId)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);
            var address = await SwimmingRepository.GetSingleAsync<Athlete>(a => a.Id == athleteId);
            if (address == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(Athlete), athleteId));
            }

            await SwimmingRepository.RemoveAsync(address);
        }

        /// <summary>
        /// Follows the same lookup-then-remove pattern as RemoveAthleteAsync and ends in the
        /// repository's Remove call.
        /// </summary>
        public async Task RemoveRecordTimeAsync(int recordTimeId)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);
            var address = await SwimmingRepository.GetSingleAsync<RecordTime>(r => r.Id == recordTimeId);
            if (address == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(RecordTime), recordTimeId));
            }

            SwimmingRepository.Remove(address);
        }

        /// <summary>
        /// The session is loaded with its Settings included before being handed to RemoveAsync.
        /// </summary>
        public async Task RemoveSessionAsync(int sessionId)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);
            var session = await SwimmingRepository.GetSingleAsync<Session>(t => t.Id == sessionId, nameof(Session.Settings));

            if (session == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(Session), sessionId));
            }

            await SwimmingRepository.RemoveAsync(session);
        }

        public async Task RemoveSwimEventAsync(int swimEventId)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);
            var swimEvent = await SwimmingRepository.GetSingleAsync<SwimEvent>(t => t.Id == swimEventId);
            if (swimEvent == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(SwimEvent), swimEventId));
            }

            await SwimmingRepository.RemoveAsync(swimEvent);
        }

        public async Task RemoveSwimMeetAsync(int swimMeetId)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);
            var swimMeet = await SwimmingRepository.GetSingleAsync<SwimMeet>(t => t.Id == swimMeetId);
            if (swimMeet == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(SwimMeet), swimMeetId));
            }

            await SwimmingRepository.RemoveAsync(swimMeet);
        }

        public async Task RemoveTeamAsync(int teamId)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);
            var team = await SwimmingRepository.GetSingleAsync<Team>(t => t.Id == teamId);
            if (team == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(Team), teamId));
            }

            await SwimmingRepository.RemoveAsync(team);
        }

        /// <summary>
        /// The request's enabled flag is stored inverted: enabled true writes
        /// DisableStartReactionForBackstroke false. After the save, a SessionSettingsChangedEvent
        /// goes out with course 0, all three mapping flags false, and the changed property's name.
        /// </summary>
        public async Task SetBackstrokeStartReactionAsync(SetBackstrokeStartReactionInfo request)
        {
            var (sessionId, enabled) = request;
            _logger.LogTraceWithCallerName($"{DefaultLogFormat} {nameof(sessionId)}: {sessionId}");

            var session = await SwimmingRepository.GetSingleReadOnlyAsync<Session>(t => t.Id == sessionId, $"{nameof(Session.Settings)}.{nameof(SessionSpecificSettings.ScoreboardMappings)}");
            if (session == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(Session), sessionId));
            }

            session.Settings.DisableStartReactionForBackstroke = !enabled;

            await SwimmingRepository.UpdateAsync(session);

            var eventInfo = new SessionSettingsChangedEventInfo(0, sessionId, false, false, false, nameof(SessionSpecificSettings.DisableStartReactionForBackstroke));
            _eventAggregator.GetEvent<SessionSettingsChangedEvent>().Publish(eventInfo);
        }

        /// <summary>
        /// Rewrites the modules mapped to scoreboard channels 14 and 15 according to swapState,
        /// then saves and publishes a settings change. When a scoreboard controller is present, it
        /// then resends the team scores and the event and heat display. A session without both
        /// channel mappings, or the Auto state, returns without saving or publishing.
        /// </summary>
        public async Task SetEventHeatHomeGuestSwapStateAsync(SetEventHeatHomeGuestSwapStateInfo request)
        {
            var (sessionId, swapState, courseId, eventNumber, heatNumber, eventLengths, teamScores) = request;
            var session = await SwimmingRepository.GetSingleReadOnlyAsync<Session>(t => t.Id == sessionId, $"{nameof(Session.Settings)}.{nameof(SessionSpecificSettings.ScoreboardMappings)}");
            if (session == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(Session), sessionId));
            }

            var scoreboardMappings = session.Settings.ScoreboardMappings;

            // The null-forgiving operator only silences the compiler's null warning; a null
            // ScoreboardMappings collection would still make FirstOrDefault throw here.
            var homePanelMapping = scoreboardMappings!.FirstOrDefault(m => m.ChannelNumber == 14);
            var guestPanelMapping = scoreboardMappings!.FirstOrDefault(m => m.ChannelNumber == 15);

            if (homePanelMapping == null || guestPanelMapping == null)
            {
                return;
            }

            // Normal maps channel 14 to module 12 and channel 15 to module 13, and Swapped
            // exchanges them. Any value outside the three named cases throws
            // ArgumentOutOfRangeException before anything is saved.
            switch (swapState)
            {
                case EventHeatHomeGuestSwapState.Normal:
                    //Home side, L6/L7 is home panel, guest is L8/L9
                    homePanelMapping.MappedModule = 12;
                    guestPanelMapping.MappedModule = 13;
                    break;

                case EventHeatHomeGuestSwapState.Swapped:
                    //Home side, L6/L7 is guest panel, home is L8/L9
                    homePanelMapping.MappedModule = 13;
                    guestPanelMapping.MappedModule = 12;
                    break;

                case EventHeatHomeGuestSwapState.Auto:
                    return;

                default:
                    throw new ArgumentOutOfRangeException(nameof(swapState), swapState, null);
            }

            await SwimmingRepository.UpdateAsync(session);

            // The third argument is true because channel mappings changed, in the same position
            // where UpdateSessionSettingsAsync passes its mapping-changed flag. The trailing
            // string sits where SetBackstrokeStartReactionAsync passes a property name.
            var eventInfo = new SessionSettingsChangedEventInfo(0, sessionId, true, false, false, "LED6SWAP");
            _eventAggregator.GetEvent<SessionSettingsChangedEvent>().Publish(eventInfo);

            // Reads the backing field, not the property, so no warning is logged when the
            // scoreboard controller is absent. The saved mapping and the published event stand in
            // that case.
            if (_scoreboardControllerInterface == null) return;

            // The resend runs strictly in order: a 150 ms pause, the team scores, a 10 ms pause,
            // then the event and heat display.
            await Task.Delay(150);

            _logger.LogInformation($"resending scores and e/h {eventNumber} {heatNumber}");

            await _scoreboardControllerInterface.SetTeamScores(courseId, teamScores.Score1, teamScores.Score2, teamScores.Score3, teamScores.Score4);

            await Task.Delay(10);

            // Scoreboard controllers reporting a version below 1.6.13 first receive the next heat
            // number and then the real one. With heat 3 they get 4 followed by 3, while newer
            // versions get only 3.
            if (_scoreboardControllerInterface.Version<new Version(1,6,13))
            {
                await _scoreboardControllerInterface.SetEventHeat(courseId, eventNumber, heatNumber + 1, eventLengths);
            }

            await _scoreboardControllerInterface.SetEventHeat(courseId, eventNumber, heatNumber, eventLengths);
        }

        /// <summary>
        /// Only the FalseStart flag changes, and no event is published. Once it is true,
        /// GetHeatIdAsync, GetSwimHeatByEventHeatNumberAsync,
        /// GetSwimHeatForSessionLastCompletedAsync and GetSwimHeatByRaceNumberAsync no longer
        /// return this heat.
        /// </summary>
        public async Task SetFalseStartAsync(SetFalseStartInfo request)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);
            var (sessionId, heatId, falseStart) = request;
            var swimHeat = await SwimmingRepository.GetSingleAsync<SwimHeat>(t => t.Id == heatId);
            if (swimHeat == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(SwimHeat), heatId));
            }

            swimHeat.FalseStart = falseStart;
            await SwimmingRepository.UpdateAsync(swimHeat);
        }

        /// <summary>
        /// Works on the single settings row with Id 1, loaded with its ScoreboardMappings.
        /// CopyNewValues receives the stored row and the name Id to exclude. The pad delays traced
        /// just before UpdateAsync are read from the stored row.
        /// </summary>
        public async Task SetSettingsAsDefaultsAsync(SwimmingSettings settings)
        {
            _logger.LogTraceWithCallerName($"{DefaultLogFormat}");

            var foundSettings = await SwimmingRepository.GetSingleAsync<SwimmingSettings>(ss => ss.Id == 1, nameof(SwimmingSettings.ScoreboardMappings));

            settings.CopyNewValues(foundSettings, new[] { nameof(SwimmingSettings.Id) });

            _logger.LogTraceWithCallerName($"{{0}} {foundSettings.PadDelayAtStart.TotalSeconds}, {foundSettings.NearEndPadDelay.TotalSeconds}, {foundSettings.FarEndPadDelay.TotalSeconds}");
            await SwimmingRepository.UpdateAsync(foundSettings);
        }

        /// <summary>
        /// Changes only IsArchived, then calls SaveAsync in addition to UpdateAsync.
        /// </summary>
        public async Task SetSwimMeetArchiveAsync(int meetId, bool isArchived)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);
            var swimMeet = await SwimmingRepository.GetSingleAsync<SwimMeet>(m => m.Id == meetId);
            if (swimMeet == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(SwimMeet), meetId));
            }

            swimMeet.IsArchived = isArchived;
            await SwimmingRepository.UpdateAsync(swimMeet);
            await SwimmingRepository.SaveAsync();
        }

        /// <summary>
        /// Copies six fields onto the loaded athlete. The Team navigation and every other field on
        /// the incoming object are left as stored.
        /// </summary>
        public async Task<Athlete> UpdateAthleteAsync(Athlete athlete)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);
            var foundAthlete = await SwimmingRepository.GetSingleAsync<Athlete>(a => a.Id == athlete.Id);
            if (foundAthlete == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(Athlete), athlete.Id));
            }

            foundAthlete.AthleteStatus = athlete.AthleteStatus;
            foundAthlete.FamilyName = athlete.FamilyName;
            foundAthlete.Gender = athlete.Gender;
            foundAthlete.GivenName = athlete.GivenName;
            foundAthlete.TeamId = athlete.TeamId;
            foundAthlete.UseEastAsianNameOrder = athlete.UseEastAsianNameOrder;

            await SwimmingRepository.UpdateAsync(foundAthlete);

            return foundAthlete;
        }

        /// <summary>
        /// Three-stage upload whose state survives between calls in contextItems under
        /// "tempEvtSeq". The order is Start, then any number of Continue calls, then Done.
        /// contextItems must be supplied, because each stage reads or writes it directly.
        /// </summary>
        public async Task UpdateEventsSequenceForSessionAsync(UpdateEventsSequenceForSessionInfo request, IDictionary<object, object> contextItems = null)
        {
            _logger.LogInformationWithCallerName($"{{0}}: {request.Stage}");
            _logger.LogTraceWithCallerName($"{DefaultLogFormat}: {nameof(request.SessionId)}: {request.SessionId}");

            // A stage other than Start, Continue or Done matches no branch and does nothing beyond
            // the two log lines.
            if (request.Stage == EventSequenceUpdateStage.Start)
            {
                // Start discards any list left by an earlier upload and begins an empty one.
                // Restarting partway through therefore drops the events sent so far.
                if (contextItems.ContainsKey("tempEvtSeq"))
                {
                    contextItems.Remove("tempEvtSeq");
                }
                contextItems.Add("tempEvtSeq", new List<SwimEvent>());
            }
            else if (request.Stage == EventSequenceUpdateStage.Continue)
            {
                // Continue and Done need the key that Start created. Without it they throw, and no
                // session is loaded or changed.
                if (!contextItems.ContainsKey("tempEvtSeq"))
                {
                    throw new InvalidOperationException("Event Sequence Upload must be started with EventSequenceUpdateStage.Start message");
                }

                // Each Continue appends its events in arrival order. Three Continue calls of 10 events
                // each give Done a list of 30.
                var incomingTempList = (List<SwimEvent>)contextItems["tempEvtSeq"];
                incomingTempList.AddRange(request.Events);
            }
            else if (request.Stage == EventSequenceUpdateStage.Done)
            {
                if (!contextItems.ContainsKey("tempEvtSeq"))
                {
                    throw new InvalidOperationException("Event Sequence Upload must be started with EventSequenceUpdateStage.Start message");
                }

                var finalList = (List<SwimEvent>)contextItems["tempEvtSeq"];
                // Done loads the session with each event's RecordTimes and Heats. If the session
                // is missing, the throw comes before the Clear below, so the collected events stay
                // in contextItems and a retried Done can still apply them.
                var session = await SwimmingRepository.GetSingleAsync<Session>(t => t.Id == request.SessionId, $"{nameof(Session.Events)}.{nameof(SwimEvent.RecordTimes)}", $"{nameof(Session.Events)}.{nameof(SwimEvent.Heats)}");
                if (session == null)
                {
                    throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(Session), request.SessionId));
                }

                // ToList hands UpdateEvents a copy, so clearing finalList afterwards does not
                // empty the list that UpdateEvents received.
                session.UpdateEvents(finalList.ToList());

                await SwimmingRepository.UpdateAsync(session);
                var sequenceSessionUpdatedEventInfo = new EventSequenceUpdatedEventInfo(request.SessionId, request.FromMm, request.NotifyClients);
                _eventAggregator.GetEvent<EventSequenceUpdatedEvent>().Publish(sequenceSessionUpdatedEventInfo);
                // The key stays in contextItems with an empty list. A later Continue or Done without
                // a new Start therefore does not throw, and a Done at that point applies an empty
                // list.
                finalList.Clear();
            }
        }

        /// <summary>
        /// Finds the lane by its Id among the heat's loaded Lanes, but passes its LaneNumber to
        /// SetBackupDiscards. This method does not call SetPlaces. It saves the heat and publishes
        /// SavedRaceUpdatedEvent for it.
        /// </summary>
        public async Task UpdateRaceLaneBackupDiscardsAsync(UpdateRaceLaneBackupDiscardsInfo info)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);

            var heat = await SwimmingRepository.GetSingleAsync<SwimHeat>(t => t.Id == info.HeatId, nameof(SwimHeat.Lanes));
            if (heat == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(SwimHeat), info.HeatId));
            }

            var lane = heat.Lanes.FirstOrDefault(l => l.Id == info.LaneId);

            if (lane == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(Lane), info.LaneId));
            }

            heat.SetBackupDiscards(lane.LaneNumber, info.ShouldDiscardA, info.ShouldDiscardB, info.ShouldDiscardC);
            await SwimmingRepository.UpdateAsync(heat);

            _eventAggregator.GetEvent<SavedRaceUpdatedEvent>().Publish(new SavedRaceUpdatedEventInfo(info.HeatId));
        }

        /// <summary>
        /// Edits one stored split of one lane and marks it manual. It then recomputes the lane's
        /// calculated backup time and the heat's places, saves, and publishes. Heat, lane and split
        /// are checked in turn, and each miss throws RecordNotFoundException naming the missing Id.
        /// </summary>
        public async Task UpdateRaceLaneSplitTimeAsync(UpdateRaceLaneSplitTimeInfo info)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);

            var heat = await SwimmingRepository.GetSingleAsync<SwimHeat>(t => t.Id == info.HeatId, nameof(SwimHeat.Lanes));
            if (heat == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(SwimHeat), info.HeatId));
            }

            var lane = heat.Lanes.FirstOrDefault(l => l.Id == info.LaneId);

            if (lane == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(Lane), info.LaneId));
            }

            var split = lane.SplitTimes.FirstOrDefault(s => s.Id == info.SplitId);

            if (split == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(SplitTime), info.SplitId));
            }

            switch (info.TimingEventType)
            {
                case TimingEventType.Pad:
                    split.PadTime = info.Time;
                    split.IsManualPadTime = true;
                    // Editing the pad time of the split with the greatest Length also sets the
                    // lane's official finish. With splits at lengths 1 to 4, changing length 4
                    // moves the finish and changing length 2 does not. If two splits share the top
                    // length, only the first one found counts.
                    var lastSplit = lane.SplitTimes.FirstOrDefault(s => s.Length == lane.SplitTimes.Max(sp => sp.Length));
                    if (lastSplit == split)
                    {
                        lane.OfficialFinishTime = info.Time;
                    }

                    break;

                case TimingEventType.ButtonA:
                    split.BackupATime = info.Time;
                    split.IsManualBackupATime = true;
                    break;

                case TimingEventType.ButtonB:
                    split.BackupBTime = info.Time;
                    split.IsManualBackupBTime = true;
                    break;

                case TimingEventType.ButtonC:
                    split.BackupCTime = info.Time;
                    split.IsManualBackupCTime = true;
                    break;

                case TimingEventType.Rjp:
                    split.RelayTime = info.Time;
                    split.IsManualRelayTime = true;
                    break;

                // Finish and Reaction are not accepted for split edits. They and any other
                // unlisted value throw ArgumentException before anything is saved.
                default:
                    throw new ArgumentException("Invalid Time Type");
            }

            // Runs for every accepted type, not just Pad: the backup time is recomputed from
            // whatever OfficialFinishTime now holds. SetPlaces is called after both assignments,
            // so it runs on the lane as already changed.
            lane.CalculatedBackupTime = lane.CalculateButtonTime(lane.OfficialFinishTime, heat.TimingResolution);
            heat.SetPlaces();
            await SwimmingRepository.UpdateAsync(heat);

            _eventAggregator.GetEvent<SavedRaceUpdatedEvent>().Publish(new SavedRaceUpdatedEventInfo(info.HeatId));
        }

        /// <summary>
        /// Edits a lane-level time rather than a split. Each accepted type writes its value and
        /// sets its matching manual flag. The recalculation, SetPlaces, save and publish then run
        /// for all of them.
        /// </summary>
        public async Task UpdateRaceLaneTimeAsync(UpdateRaceLaneTimeInfo info)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);

            var heat = await SwimmingRepository.GetSingleAsync<SwimHeat>(t => t.Id == info.HeatId, nameof(SwimHeat.Lanes));
            if (heat == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(SwimHeat), info.HeatId));
            }

            var lane = heat.Lanes.FirstOrDefault(l => l.Id == info.LaneId);

            if (lane == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(Lane), info.LaneId));
            }

            switch (info.TimingEventType)
            {
                // A manual finish clears IsPromotedBackupTime and is mirrored into the pad time of
                // the split with the greatest Length. A lane with no split times keeps only the
                // lane-level finish, because the predicate, and with it Max, is never evaluated on
                // an empty sequence.
                case TimingEventType.Finish:
                    lane.OfficialFinishTime = info.Time;
                    lane.IsManaualFinishTime = true;
                    lane.IsPromotedBackupTime = false;
                    var split = lane.SplitTimes.FirstOrDefault(s => s.Length == lane.SplitTimes.Max(sp => sp.Length));
                    if (split!=null)
                    {
                        split.PadTime = info.Time;
                    }
                    break;

                case TimingEventType.ButtonA:
                    lane.BackupATime = info.Time;
                    lane.IsManualBackupATime = true;
                    break;

                case TimingEventType.ButtonB:
                    lane.BackupBTime = info.Time;
                    lane.IsManualBackupBTime = true;
                    break;

                case TimingEventType.ButtonC:
                    lane.BackupCTime = info.Time;
                    lane.IsManualBackupCTime = true;
                    break;

                case TimingEventType.Reaction:
                    lane.StartReaction = info.Time;
                    lane.IsManualStartReaction = true;
                    break;

                // Pad and Rjp are split-only types and land here along with any unknown value,
                // throwing ArgumentException.
                default:
                    throw new ArgumentException("Invalid Time Type");
            }
            lane.CalculatedBackupTime =lane.CalculateButtonTime(lane.OfficialFinishTime, heat.TimingResolution);
            heat.SetPlaces();
            await SwimmingRepository.UpdateAsync(heat);

            _eventAggregator.GetEvent<SavedRaceUpdatedEvent>().Publish(new SavedRaceUpdatedEventInfo(info.HeatId));
        }

        /// <summary>
        /// Disqualified, Exhibition and NoShow each set their own lane flag to info.IsSet, then
        /// jump with goto case to the shared tail. None, NoSwim and Exempt change no lane field and
        /// only run that tail: SetPlaces, save, publish. Any other value throws
        /// ArgumentOutOfRangeException with nothing saved.
        /// </summary>
        public async Task UpdateRacePlaceAdjustmentFlagAsync(UpdateRaceLanePlaceAdjustmentInfo info)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);

            var heat = await SwimmingRepository.GetSingleAsync<SwimHeat>(t => t.Id == info.HeatId, nameof(SwimHeat.Lanes));
            if (heat == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(SwimHeat), info.HeatId));
            }

            var lane = heat.Lanes.FirstOrDefault(l => l.Id == info.LaneId);

            if (lane == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(Lane), info.LaneId));
            }
            switch (info.PlaceAdjustmentFlags)
            {
                case PlaceAdjustmentFlags.Disqualified:
                    lane.IsDisqualified = info.IsSet;
                    goto case PlaceAdjustmentFlags.None;

                case PlaceAdjustmentFlags.Exhibition:
                    lane.IsExhibition = info.IsSet;
                    goto case PlaceAdjustmentFlags.None;

                case PlaceAdjustmentFlags.NoShow:
                    lane.IsNoShow = info.IsSet;
                    goto case PlaceAdjustmentFlags.None;

                case PlaceAdjustmentFlags.None:
                case PlaceAdjustmentFlags.NoSwim:
                case PlaceAdjustmentFlags.Exempt:

                    heat.SetPlaces();
                    await SwimmingRepository.UpdateAsync(heat);

                    _eventAggregator.GetEvent<SavedRaceUpdatedEvent>().Publish(new SavedRaceUpdatedEventInfo(info.HeatId));
                    return;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Resolves the lane Id to its LaneNumber and lets the heat's PromoteBackup do the work,
        /// then saves and publishes. This method does not call SetPlaces itself.
        /// </summary>
        public async Task UpdateRacePromoteBackupAsync(UpdateRacePromoteBackupInfo info)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);

            var (heatId, laneId) = info;
            var heat = await SwimmingRepository.GetSingleAsync<SwimHeat>(t => t.Id == heatId, nameof(SwimHeat.Lanes));
            if (heat == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(SwimHeat), heatId));
            }

            var lane = heat.Lanes.FirstOrDefault(l => l.Id == laneId);

            if (lane == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(Lane), laneId));
            }

            heat.PromoteBackup(lane.LaneNumber);

            await SwimmingRepository.UpdateAsync(heat);

            _eventAggregator.GetEvent<SavedRaceUpdatedEvent>().Publish(new SavedRaceUpdatedEventInfo(heatId));
        }

        /// <summary>
        /// Same lookup as UpdateRacePromoteBackupAsync. Here the heat's RestorePadTime receives the
        /// lane number, then the heat is saved and the event published.
        /// </summary>
        public async Task UpdateRaceRestoreOriginalPadAsync(UpdateRaceRestoreOriginalPadInfo info)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);

            var (heatId, laneId) = info;
            var heat = await SwimmingRepository.GetSingleAsync<SwimHeat>(t => t.Id == heatId, nameof(SwimHeat.Lanes));
            if (heat == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(SwimHeat), heatId));
            }

            var lane = heat.Lanes.FirstOrDefault(l => l.Id == laneId);

            if (lane == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(Lane), laneId));
            }

            heat.RestorePadTime(lane.LaneNumber);

            await SwimmingRepository.UpdateAsync(heat);

            _eventAggregator.GetEvent<SavedRaceUpdatedEvent>().Publish(new SavedRaceUpdatedEventInfo(heatId));
        }

        /// <summary>
        /// The meet is loaded with its RecordTags, and the incoming tags are copied into a list
        /// before UpdateRecordTags receives them. No event is published.
        /// </summary>
        public async Task UpdateRecordTagsAsync(UpdateRecordTagsInfo request)
        {
            var (meetId, recordTags) = request;
            _logger.LogTraceWithCallerName($"{DefaultLogFormat}: {nameof(meetId)}: {meetId}, {nameof(recordTags)}: {recordTags}");
            var swimMeet = await SwimmingRepository.GetSingleAsync<SwimMeet>(m => m.Id == meetId, nameof(SwimMeet.RecordTags));
            if (swimMeet == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(SwimMeet), meetId));
            }

            swimMeet.UpdateRecordTags(recordTags.ToList());
            await SwimmingRepository.UpdateAsync(swimMeet);
        }

        /// <summary>
        /// Both the event named by recordTime.SwimEventId and the record named by recordTime.Id
        /// must exist. Unlike AddOrUpdateRecordTimeAsync, a missing record throws instead of
        /// inserting.
        /// </summary>
        public async Task<RecordTime> UpdateRecordTimeAsync(RecordTime recordTime)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);
            var swimEvent = await SwimmingRepository.GetSingleAsync<SwimEvent>(t => t.Id == recordTime.SwimEventId, nameof(SwimEvent.RecordTimes));
            if (swimEvent == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(SwimEvent), recordTime.SwimEventId));
            }

            var foundRecordTime = await SwimmingRepository.GetSingleAsync<RecordTime>(r => r.Id == recordTime.Id);
            if (foundRecordTime == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(SwimEvent), recordTime.SwimEventId));
            }

            foundRecordTime.Code = recordTime.Code;
            foundRecordTime.Time = recordTime.Time;
            foundRecordTime.HolderName = recordTime.HolderName;
            foundRecordTime.HolderTeam = recordTime.HolderTeam;
            foundRecordTime.SwimEventId = recordTime.SwimEventId;
            foundRecordTime.SwimEvent = swimEvent;

            await SwimmingRepository.UpdateAsync(foundRecordTime);
            
            return foundRecordTime;
        }

        /// <summary>
        /// Matches the stored mapping by ChannelNumber alone and changes only MappedModule. No
        /// settings event is published here, unlike UpdateSessionSettingsAsync when a mapping
        /// changes.
        /// </summary>
        public async Task<ScoreboardMapping> UpdateScoreboardMappingAsync(ScoreboardMapping mapping)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);

            var foundMapping = await SwimmingRepository.GetSingleAsync<ScoreboardMapping>(s => s.ChannelNumber == mapping.ChannelNumber);
            if (foundMapping == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(ScoreboardMapping), mapping.ChannelNumber));
            }

            foundMapping.MappedModule = mapping.MappedModule;
            await SwimmingRepository.UpdateAsync(foundMapping);

            return foundMapping;
        }

        /// <summary>
        /// Copies five fields onto the loaded session and saves with UpdateAsync and SaveAsync. It
        /// then schedules SessionPropertiesChangedEvent to be published about 500 ms later on a
        /// continuation. The method returns without waiting, and a failure in that continuation
        /// never reaches the caller.
        /// </summary>
        public async Task<Session> UpdateSessionAsync(UpdateSessionInfo request)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);

            var session = request.Session;
            var foundSession = await SwimmingRepository.GetSingleAsync<Session>(t => t.Id == session.Id, nameof(Session.Settings), nameof(Session.SwimMeet));
            if (foundSession == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(Session), session.Id));
            }

            foundSession.SessionNumber = session.SessionNumber;
            foundSession.SerialCourseConfigIdsString = session.SerialCourseConfigIdsString;
            foundSession.StartTime = session.StartTime;
            foundSession.Tag = session.Tag;
            foundSession.SwimMeetId = session.SwimMeetId;

            await SwimmingRepository.UpdateAsync(foundSession);
            await SwimmingRepository.SaveAsync();
            Task.Delay(500).ContinueWith(_ => { _eventAggregator.GetEvent<SessionPropertiesChangedEvent>().Publish(new SessionPropertiesChangedEventInfo(request.Session.Id)); });
            return foundSession;
        }

        /// <summary>
        /// Copies the incoming settings onto the stored settings row for the session, then
        /// publishes one SessionSettingsChangedEvent describing what changed. Of the per-course
        /// lane mappings, only the entry for courseId is copied. The mapping-change flags come from
        /// PropertyChanged notifications raised while the fields are assigned.
        /// </summary>
        public async Task<SessionSpecificSettings> UpdateSessionSettingsAsync(UpdateSessionSettingsInfo request)
        {
            var (courseId, sessionId, settings) = request;
            _logger.LogTraceWithCallerName($"{DefaultLogFormat} {nameof(sessionId)}: {sessionId}");

            var foundSession = await SwimmingRepository.GetSingleAsync<SessionSpecificSettings>(x => x.SessionId == sessionId, new[] { $"{nameof(SwimmingSettings.ScoreboardMappings)}", $"{nameof(SessionSpecificSettings.PerCourseLaneMappings)}" });

            if (foundSession == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(SessionSpecificSettings), settings.Id));
            }

            var serialInDeckMappingChanged = false;
            var serialOnDeckMappingChanged = false;

            //Get the swimmingSettings from the db
            var swimmingSettings = await Gen7.Swimming.ServerCommon.Helpers.ServerConstants.GetSwimmingSettingsAsync(SwimmingRepository);
            // Only a serial backplane sets any flag. Lane-mapping and lanes-in-pool changes mark
            // the in-deck mapping as changed for any course. A near-end harness change counts only
            // when courseId equals the near-end harness pool, and a far-end one only when it
            // equals the far-end pool, which marks on-deck. With NearEndCableHarnessPool 2, a
            // change for course 1 sets nothing.
            void SessionSettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                if (TimingControllerInterface?.BackplaneType != BackplaneType.Serial)
                {
                    return;
                }

                switch (e.PropertyName)
                {
                    case "FarEndLaneMapping":
                    case "LanesInPool":
                    case "NearEndAdvancedLaneMapping":
                    case "FarEndAdvancedLaneMapping":
                    case "NearEndLaneMapping":
                        serialInDeckMappingChanged = true;
                        break;

                    case "NearEndCableHarnessLaneMapping":
                        if (TimingControllerInterface?.BackplaneType != BackplaneType.Serial || courseId != swimmingSettings.NearEndCableHarnessPool)
                        {
                            break;
                        }

                        serialInDeckMappingChanged = true;
                        break;

                    case "FarEndCableHarnessLaneMapping":
                        if (TimingControllerInterface?.BackplaneType != BackplaneType.Serial || courseId != swimmingSettings.FarEndCableHarnessPool)
                        {
                            break;
                        }

                        serialOnDeckMappingChanged = true;
                        break;
                }
            }


            // Subscribed before the assignments and removed right after the lane-mapping copy, so
            // only notifications from these assignments reach the handler. EventSkipMode and the
            // scoreboard mappings are set after removal and never set a flag. courseId is 1-based:
            // course 1 uses index 0, and courseId 0 gives index -1.
            foundSession.PropertyChanged += SessionSettingsPropertyChanged;
            foundSession.PerCourseLaneMappings[courseId - 1].PropertyChanged += SessionSettingsPropertyChanged;

            foundSession.PoolUnit = settings.PoolUnit;
            foundSession.PoolLength = settings.PoolLength;

            foundSession.NearEndCableHarnessLaneMapping = settings.NearEndCableHarnessLaneMapping;
            foundSession.FarEndCableHarnessLaneMapping = settings.FarEndCableHarnessLaneMapping;

            foundSession.FirstLane = settings.FirstLane;

            foundSession.AlwaysOffLanesString = settings.AlwaysOffLanesString;

            foundSession.TimingResolution = settings.TimingResolution;
            foundSession.PadDelayAtStart = settings.PadDelayAtStart;
            foundSession.NearEndPadDelay = settings.NearEndPadDelay;
            foundSession.FarEndPadDelay = settings.FarEndPadDelay;

            foundSession.RelayJudgingInterval = settings.RelayJudgingInterval;
            foundSession.BackupComparisonInterval = settings.BackupComparisonInterval;
            foundSession.BackupButtonAdjustment = settings.BackupButtonAdjustment;

            foundSession.NearEndPrimaryFinish = settings.NearEndPrimaryFinish;
            foundSession.FarEndPrimaryFinish = settings.FarEndPrimaryFinish;
            foundSession.NearEndRelayJudgingDevice = settings.NearEndRelayJudgingDevice;
            foundSession.FarEndRelayJudgingDevice = settings.FarEndRelayJudgingDevice;

            foundSession.OddLengthRaceStartEnd = settings.OddLengthRaceStartEnd;
            foundSession.EvenLengthRaceStartEnd = settings.EvenLengthRaceStartEnd;

            foundSession.RecordBackupSplits = settings.RecordBackupSplits;
            foundSession.PromoteInputsFarEnd = settings.PromoteInputsFarEnd;
            foundSession.PromoteInputsNearEnd = settings.PromoteInputsNearEnd;
            foundSession.SplitDisplayTime1 = settings.SplitDisplayTime1;
            foundSession.SplitDisplayTime2 = settings.SplitDisplayTime2;
            foundSession.PostIntermediatePlaces = settings.PostIntermediatePlaces;

            foundSession.ScoreboardSplits = settings.ScoreboardSplits;

            foundSession.ShowStartReactionTimes = settings.ShowStartReactionTimes;
            foundSession.AutomaticallyAdjustLaneMalfunction = settings.AutomaticallyAdjustLaneMalfunction;
            foundSession.DisableStartReactionForBackstroke = settings.DisableStartReactionForBackstroke;

            foundSession.ClearLanesOnNextRace = settings.ClearLanesOnNextRace;
            foundSession.EmulateTenLaneNumber = settings.EmulateTenLaneNumber;

            foundSession.LengthsCountDirection = settings.LengthsCountDirection;
            foundSession.ModuleOrder = settings.ModuleOrder;
            foundSession.ModulesUsed = settings.ModulesUsed;
            foundSession.Use24HourClock = settings.Use24HourClock;
            foundSession.ShowSecondsOnTimeOfDay = settings.ShowSecondsOnTimeOfDay;
            foundSession.NameCasing = settings.NameCasing;
            foundSession.NameFormat = settings.NameFormat;
            foundSession.RecordFlag = settings.RecordFlag;

            foundSession.ScoreboardIntensity = settings.ScoreboardIntensity;
            foundSession.ScoreboardPhasingTime = settings.ScoreboardPhasingTime;
            foundSession.ScoreboardPhasingEnabled = settings.ScoreboardPhasingEnabled;
            foundSession.ScoreboardSingleLineIncludePlaceOrder = settings.ScoreboardSingleLineIncludePlaceOrder;

            foundSession.ScoreboardSingleLineStepCount = settings.ScoreboardSingleLineStepCount;
            foundSession.ScoreboardSingleLineStepTime = settings.ScoreboardSingleLineStepTime;
            foundSession.ScoreboardSingleLineModuleListString = settings.ScoreboardSingleLineModuleListString;


            foundSession.MissedTouchWarning = settings.MissedTouchWarning;
            foundSession.OnlyUseBackstrokeStartReactionForBackstrokeEvents = settings.OnlyUseBackstrokeStartReactionForBackstrokeEvents;
            foundSession.ScoreboardDisplayForDq = settings.ScoreboardDisplayForDq;
            foundSession.ScoreboardDisplayForMissedFinish = settings.ScoreboardDisplayForMissedFinish;

            foundSession.AllowPerLaneDistanceSetting = settings.AllowPerLaneDistanceSetting;

            foundSession.BlankRunningTime = settings.BlankRunningTime;

            foundSession.SkipBlanksWhilePhasing = settings.SkipBlanksWhilePhasing;
            foundSession.KeepTimesOnBoardForOffLanesAfterReset = settings.KeepTimesOnBoardForOffLanesAfterReset;

            foundSession.DefaultFarEndOptions = settings.DefaultFarEndOptions;
            foundSession.DefaultFarEndRelay = settings.DefaultFarEndRelay;
            foundSession.DefaultFarEndMaxRaceDistance = settings.DefaultFarEndMaxRaceDistance;

            // Reads the incoming settings at the same index, so settings.PerCourseLaneMappings
            // must also have an entry for courseId.
            foundSession.PerCourseLaneMappings[courseId - 1].NearEndLaneMapping = settings.PerCourseLaneMappings[courseId - 1].NearEndLaneMapping;
            foundSession.PerCourseLaneMappings[courseId - 1].FarEndLaneMapping = settings.PerCourseLaneMappings[courseId - 1].FarEndLaneMapping;
            foundSession.PerCourseLaneMappings[courseId - 1].LanesInPool = settings.PerCourseLaneMappings[courseId - 1].LanesInPool;
            foundSession.PerCourseLaneMappings[courseId - 1].NearEndAdvancedLaneMappingString = settings.PerCourseLaneMappings[courseId - 1].NearEndAdvancedLaneMappingString;
            foundSession.PerCourseLaneMappings[courseId - 1].FarEndAdvancedLaneMappingString = settings.PerCourseLaneMappings[courseId - 1].FarEndAdvancedLaneMappingString;
            foundSession.UseChampionshipSeedingForMmData = settings.UseChampionshipSeedingForMmData;
            //we don't update the ScoreboardLaneMappings, that's only used for testing

            foundSession.PerCourseLaneMappings[courseId - 1].PropertyChanged -= SessionSettingsPropertyChanged;
            foundSession.PropertyChanged -= SessionSettingsPropertyChanged;

            foundSession.EventSkipMode = settings.EventSkipMode;

            // Scoreboard mappings are merged channel by channel, not replaced. Stored channels
            // missing from the request are kept, and incoming channels with no stored row are
            // ignored. The flag turns true only when a MappedModule differs: stored 12 with
            // incoming 13 sets it, and incoming 12 leaves it false.
            var hasScoreboardMappingChanged = false;
            foreach (var mapping in foundSession.ScoreboardMappings)
            {
                var newMapping = settings.ScoreboardMappings.FirstOrDefault(m => m.ChannelNumber == mapping.ChannelNumber);

                if (newMapping == null)
                {
                    continue;
                }

                if (mapping.MappedModule == newMapping.MappedModule)
                {
                    continue;
                }

                mapping.MappedModule = newMapping.MappedModule;
                hasScoreboardMappingChanged = true;
            }

            await SwimmingRepository.UpdateAsync(foundSession);

            // Published after the save even when nothing changed, in which case all three flags
            // are false.
            var settingsChangedEventInfo = new SessionSettingsChangedEventInfo(courseId, sessionId, hasScoreboardMappingChanged,
                serialInDeckMappingChanged, serialOnDeckMappingChanged);
            _eventAggregator.GetEvent<SessionSettingsChangedEvent>().Publish(settingsChangedEventInfo);

            return foundSession;
        }

        /// <summary>
        /// Inserts or updates one start list keyed by session, event number and heat number. A new
        /// list gets the request's SessionId before it is added. An existing list has its title and
        /// both record times overwritten and its lanes replaced wholesale, so lanes missing from
        /// the request are dropped. Either way, StartListUpdatedEvent carries the three key values.
        /// </summary>
        public async Task UpdateStartListAsync(UpdateStartListInfo request)
        {
            _logger.LogTraceWithCallerName($"{DefaultLogFormat} {nameof(request.SessionId)}: {request.SessionId}");

            var foundStartList = SwimmingRepository.GetSingle<StartList>(l => l.SessionId == request.SessionId && l.EventNumber == request.StartList.EventNumber && l.HeatNumber == request.StartList.HeatNumber, nameof(StartList.Lanes));
            if (foundStartList == null)
            {
                request.StartList.SessionId = request.SessionId;
                await SwimmingRepository.AddAsync(request.StartList);
            }
            else
            {
                foundStartList.EventTitle = request.StartList.EventTitle;
                foundStartList.RecordTime1 = request.StartList.RecordTime1;
                foundStartList.RecordTime2 = request.StartList.RecordTime2;

                foundStartList.Lanes.Clear();
                foundStartList.Lanes.AddRange(request.StartList.Lanes);

                await SwimmingRepository.UpdateAsync(foundStartList);
            }

            var args = new StartListUpdatedEventInfo(request.SessionId, request.StartList.EventNumber, request.StartList.HeatNumber);
            _eventAggregator.GetEvent<StartListUpdatedEvent>().Publish(args);
        }

        /// <summary>
        /// A null collection clears every start list of the session. Otherwise each list goes
        /// through UpdateStartListAsync in turn, each awaited before the next and each publishing
        /// its own event. An empty collection changes nothing and publishes nothing.
        /// </summary>
        public async Task UpdateStartListsAsync(UpdateStartListsInfo request)
        {
            var (sessionId, startLists) = request;

            if (startLists==null)
            {
                await ClearStartistsAsync(sessionId);
            }
            else
            {
                foreach (var list in startLists)
                {
                    var subRequest = new UpdateStartListInfo(sessionId, list);
                    await UpdateStartListAsync(subRequest);
                }
            }
        }

        /// <summary>
        /// Copies the editable fields onto the loaded event, SessionId included, so this call can
        /// also move an event to another session. It then publishes SwimEventUpdatedEvent and
        /// EventSequenceUpdatedEvent.
        /// </summary>
        public async Task<SwimEvent> UpdateSwimEventAsync(UpdateSwimEventInfo request)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);
            var (courseId, _, swimEvent) = request;
            var foundSwimEvent = await SwimmingRepository.GetSingleAsync<SwimEvent>(t => t.Id == swimEvent.Id);
            if (foundSwimEvent == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(SwimEvent), swimEvent.Id));
            }

            foundSwimEvent.SessionId = swimEvent.SessionId;
            foundSwimEvent.CustomAgeGroupString = swimEvent.CustomAgeGroupString;
            foundSwimEvent.CustomString = swimEvent.CustomString;
            foundSwimEvent.Distance = swimEvent.Distance;
            foundSwimEvent.EventNumber = swimEvent.EventNumber;
            foundSwimEvent.Gender = swimEvent.Gender;
            foundSwimEvent.IsCustom = swimEvent.IsCustom;
            foundSwimEvent.IsRelay = swimEvent.IsRelay;
            foundSwimEvent.LowerAge = swimEvent.LowerAge;
            foundSwimEvent.NumberOfRelaySwimmers = swimEvent.NumberOfRelaySwimmers;
            // A non-positive Order keeps the stored one: incoming 0 with stored 7 leaves 7, and
            // incoming 4 writes 4.
            foundSwimEvent.Order = swimEvent.Order > 0 ? swimEvent.Order : foundSwimEvent.Order;
            foundSwimEvent.PoolLength = swimEvent.PoolLength;
            foundSwimEvent.PoolUnit = swimEvent.PoolUnit;
            foundSwimEvent.RaceOptions = swimEvent.RaceOptions;
            foundSwimEvent.Round = swimEvent.Round;
            foundSwimEvent.Stroke = swimEvent.Stroke;
            foundSwimEvent.Tag = swimEvent.Tag;
            foundSwimEvent.UpperAge = swimEvent.UpperAge;
            foundSwimEvent.CustomGender = swimEvent.CustomGender;
            foundSwimEvent.CustomStroke = swimEvent.CustomStroke;
            foundSwimEvent.CustomRound = swimEvent.CustomRound;

            var updatedSwimEvent = await SwimmingRepository.UpdateAsync(foundSwimEvent);

            var eventInfo = new SwimEventUpdatedEventInfo(updatedSwimEvent);
            _eventAggregator.GetEvent<SwimEventUpdatedEvent>().Publish(eventInfo);

            // The sequence event names the current session of the controller that
            // _systemController returns for courseId, not the edited event's SessionId. Its two
            // flags take false and true, in the positions where
            // UpdateEventsSequenceForSessionAsync passes FromMm and NotifyClients.
            _eventAggregator.GetEvent<EventSequenceUpdatedEvent>()
                .Publish(new EventSequenceUpdatedEventInfo(_systemController.GetControllerForCourse(courseId).CurrentSession.Id, false, true));
            return foundSwimEvent;
        }

        /// <summary>
        /// Copies the meet fields, IsArchived included, so this call also sets the state that
        /// SetSwimMeetArchiveAsync manages. After UpdateAsync and SaveAsync,
        /// MeetPropertiesChangedEvent is scheduled about 500 ms later. Its course Id, meet Id and
        /// title are read from foundMeet at that time, and the method returns without waiting.
        /// </summary>
        public async Task<SwimMeet> UpdateSwimMeetAsync(UpdateSwimMeetInfo request)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);
            var (courseId, swimMeet) = request;
            var foundMeet = await SwimmingRepository.GetSingleAsync<SwimMeet>(m => m.Id == swimMeet.Id);
            if (foundMeet == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(SwimMeet), swimMeet.Id));
            }

            foundMeet.Id = swimMeet.Id;
            foundMeet.StartDate = swimMeet.StartDate;
            foundMeet.EndDate = swimMeet.EndDate;
            foundMeet.Host = swimMeet.Host;
            foundMeet.HowManyIndividualPlacesToScore = swimMeet.HowManyIndividualPlacesToScore;
            foundMeet.HowManyRelayPlacesToScore = swimMeet.HowManyRelayPlacesToScore;
            foundMeet.HowManyToScorePerTeam = swimMeet.HowManyToScorePerTeam;
            foundMeet.IndividualPointsString = swimMeet.IndividualPointsString;
            foundMeet.Location = swimMeet.Location;
            foundMeet.RelayPointsString = swimMeet.RelayPointsString;
            foundMeet.Title = swimMeet.Title;
            foundMeet.IsArchived = swimMeet.IsArchived;
            await SwimmingRepository.UpdateAsync(foundMeet);
            await SwimmingRepository.SaveAsync();
            Task.Delay(500).ContinueWith((_) =>
            {
                _eventAggregator.GetEvent<MeetPropertiesChangedEvent>().Publish(new MeetPropertiesChangedEventInfo(courseId, foundMeet.Id, foundMeet.Title));
            });
            return foundMeet;
        }

        /// <summary>
        /// Updates the single global settings row with Id 1, choosing pool values by backplane
        /// type, and clamps the wireless values. It then saves and publishes
        /// SwimmingSettingsChangedEvent with wireless, beeper and on-deck flags. The object
        /// returned is the incoming settings, carrying the clamped channel and pan, not the stored
        /// row.
        /// </summary>
        public async Task<SwimmingSettings> UpdateSwimmingSettingsAsync(SwimmingSettings settings)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);

            var foundSettings = await SwimmingRepository.GetSingleReadOnlyAsync<SwimmingSettings>(ss => ss.Id == 1, nameof(SwimmingSettings.ScoreboardMappings));
            if (foundSettings == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(SwimmingSettings), settings.Id));
            }

            var reconfigureOnDeck = false;
            // On a serial backplane, any notification for a harness pool or a harness end sets
            // reconfigureOnDeck. Only assignments made after the subscription below can raise it.
            void Foundsettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                if (TimingControllerInterface?.BackplaneType != BackplaneType.Serial)
                {
                    return;
                }

                switch (e.PropertyName)
                {
                    case "NearEndCableHarnessPool":
                    case "FarEndCableHarnessPool":
                    case "NearEndCableHarnessEnd":
                    case "FarEndCableHarnessEnd":
                        reconfigureOnDeck = true;
                        break;
                }
            }

            foundSettings.PropertyChanged += Foundsettings_PropertyChanged;


            // On a serial backplane, pool choices come from the request only when the controller
            // reports more than one simultaneous course; with MaxSimultaneousCourses 1, every pool
            // is forced to 1. A missing timing controller counts as non-serial and takes the else
            // branch, which also fixes the harness ends at Near and Far.
            if (TimingControllerInterface?.BackplaneType == BackplaneType.Serial)
            {
                foundSettings.BlueSquarePrimaryPool = TimingControllerInterface.MaxSimultaneousCourses > 1 ? settings.BlueSquarePrimaryPool : 1;
                foundSettings.BlackDiamondPrimaryPool = TimingControllerInterface.MaxSimultaneousCourses > 1 ? settings.BlackDiamondPrimaryPool : 1;
                foundSettings.WirelessPrimaryPool = TimingControllerInterface.MaxSimultaneousCourses > 1 ? settings.WirelessPrimaryPool : 1;
                foundSettings.TimerStartInputPool = TimingControllerInterface.MaxSimultaneousCourses > 1 ? settings.TimerStartInputPool : 1;
                foundSettings.NearEndCableHarnessPool = TimingControllerInterface.MaxSimultaneousCourses > 1 ? settings.NearEndCableHarnessPool : 1;
                foundSettings.FarEndCableHarnessPool = TimingControllerInterface.MaxSimultaneousCourses > 1 ? settings.FarEndCableHarnessPool : 1;

                foundSettings.TimerStartInputSpeedLightSegment = settings.TimerStartInputSpeedLightSegment;
                foundSettings.TimerStartInputEnd = settings.TimerStartInputEnd;
                foundSettings.NearEndCableHarnessEnd = settings.NearEndCableHarnessEnd;
                foundSettings.FarEndCableHarnessEnd = settings.FarEndCableHarnessEnd;
            }
            else
            {
                foundSettings.BlueSquarePrimaryPool = 1;
                foundSettings.BlackDiamondPrimaryPool = 1;
                foundSettings.WirelessPrimaryPool = 1;
                foundSettings.TimerStartInputPool = 1;
                foundSettings.NearEndCableHarnessPool = 1;
                foundSettings.FarEndCableHarnessPool = 1;

                foundSettings.TimerStartInputSpeedLightSegment = 1;
                foundSettings.TimerStartInputPool = 1;
                foundSettings.TimerStartInputEnd = settings.TimerStartInputEnd;
                foundSettings.NearEndCableHarnessEnd = TimingEventEnd.Near;
                foundSettings.FarEndCableHarnessEnd = TimingEventEnd.Far;
            }

            foundSettings.BlueSquareOutputProtocol = settings.BlueSquareOutputProtocol;
            foundSettings.BlackDiamondOutputProtocol = settings.BlackDiamondOutputProtocol;
            foundSettings.MMAlphaUdpServiceMode = settings.MMAlphaUdpServiceMode;

            // Out-of-range wireless values are reset to 0 on the incoming object before any
            // comparison. Channel 12 becomes 0 while 11 is kept, and pan 15 becomes 0 while 14 is
            // kept. Both are bytes, so no value below 0 can occur.
            settings.WirelessChannel = settings.WirelessChannel > 11 ? (byte)0 : settings.WirelessChannel;
            settings.WirelessPan = settings.WirelessPan > 14 ? (byte)0 : settings.WirelessPan;

            // Both change flags compare stored values with incoming ones, so they must be computed
            // before the assignments below overwrite the stored values. Wireless counts as changed
            // when the channel, the pan or the enable switch differs.
            var hasBeeperUpdated = foundSettings.BeeperVolume != settings.BeeperVolume;

            var updateWirelessSettings = foundSettings.WirelessChannel != settings.WirelessChannel
                                         || foundSettings.WirelessPan!=settings.WirelessPan
                                         || foundSettings.EnableWireless!=settings.EnableWireless;

            foundSettings.BeeperVolume = settings.BeeperVolume;

            foundSettings.EnableWireless = settings.EnableWireless;
            foundSettings.WirelessChannel = settings.WirelessChannel;
            foundSettings.WirelessPan = settings.WirelessPan;
            foundSettings.ArchLightOnDuringRaces = settings.ArchLightOnDuringRaces;

            await SwimmingRepository.UpdateAsync(foundSettings);

            var eventInfo = new SwimmingSettingsChangedEventInfo(settings.Id, updateWirelessSettings, hasBeeperUpdated, reconfigureOnDeck);

            _eventAggregator.GetEvent<SwimmingSettingsChangedEvent>().Publish(eventInfo);
            return settings;
        }

        /// <summary>
        /// The meet named by team.SwimMeetId is checked first, then the team, and either miss
        /// throws. Three name fields and the meet link are copied, the row is saved, and
        /// TeamPropertiesChangedEvent carries the team Id.
        /// </summary>
        public async Task<Team> UpdateTeamAsync(Team team)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);

            var foundMeet = await SwimmingRepository.GetSingleAsync<SwimMeet>(t => t.Id == team.SwimMeetId);
            if (foundMeet == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(SwimMeet), team.SwimMeetId));
            }

            var foundTeam = await SwimmingRepository.GetSingleAsync<Team>(t => t.Id == team.Id);
            if (foundTeam == null)
            {
                throw new RecordNotFoundException(string.Format(ErrorNotFound, nameof(Team), team.Id));
            }

            foundTeam.Abbreviation = team.Abbreviation;
            foundTeam.FullName = team.FullName;
            foundTeam.ShortName = team.ShortName;
            foundTeam.SwimMeet = foundMeet;

            await SwimmingRepository.UpdateAsync(foundTeam);

            _eventAggregator.GetEvent<TeamPropertiesChangedEvent>().Publish(new TeamPropertiesChangedInfo(foundTeam.Id));
            return foundTeam;
        }

        #endregion

        /// <summary>
        /// Blanks each start list of the session in place rather than deleting it: empty title,
        /// null record times, no lanes, one UpdateAsync per list. A single StartListUpdatedEvent
        /// follows with event and heat numbers 0, even when the session has no start lists.
        /// </summary>
        private async Task ClearStartistsAsync(int sessionId)
        {
            _logger.LogTraceWithCallerName($"{DefaultLogFormat} {nameof(sessionId)}: {sessionId}");
            var foundStartLists = SwimmingRepository.FindBy<StartList>(l => l.SessionId == sessionId, nameof(StartList.Lanes));
            foreach (var foundStartList in foundStartLists)
            {
                foundStartList.EventTitle = string.Empty;
                foundStartList.RecordTime1 = null;
                foundStartList.RecordTime2 = null;
                foundStartList.Lanes.Clear();

                await SwimmingRepository.UpdateAsync(foundStartList);
            }

            var args = new StartListUpdatedEventInfo(sessionId, 0, 0);
            _eventAggregator.GetEvent<StartListUpdatedEvent>().Publish(args);
        }

        /// <summary>
        /// Same two-step pattern as GetSwimHeatByEventHeatNumberAsync, but keyed by race number. It
        /// finds the first non-false-start heat in the session with that RaceNumber, then reloads
        /// it with the caller's includes, and returns null when none qualifies.
        /// </summary>
        public async Task<SwimHeat> GetSwimHeatByRaceNumberAsync(GetSwimHeatByRaceNumberInfo request)
        {
            var (sessionId, raceNumber, includes) = request;

            var foundHeat = await SwimmingRepository
                .FindByReadOnly<SwimHeat>(h => h.SwimEvent.SessionId == sessionId, $"{nameof(SwimHeat.SwimEvent)}")
                .FirstOrDefaultAsync(h => !h.FalseStart && h.RaceNumber == raceNumber);

            return foundHeat == null
                ? null
                : await SwimmingRepository.GetSingleReadOnlyAsync<SwimHeat>(h => h.Id == foundHeat.Id, includes);
        }


        #endregion

        #region Fields

        /// <summary>
        /// Used only by GetSessionAsync.
        /// </summary>
        private readonly IMemoryCache _cache;
        private readonly IEventAggregator _eventAggregator;
        private readonly ILogger<TimerSwimmingContextFunctionsService> _logger;
        /// <summary>
        /// Used only by UpdateSwimEventAsync, to find the current session for a course.
        /// </summary>
        private readonly IServerSystemController _systemController;
        /// <summary>
        /// The first argument is the entity type name and the second the key, so a SwimHeat with
        /// key 9 gives "SwimHeat 9 not found".
        /// </summary>
        private const string ErrorNotFound = "{0} {1} not found";
        /// <summary>
        /// A bare {0} placeholder passed to the caller-name logging extensions; several calls
        /// append the key and its value after it.
        /// </summary>
        private static readonly string DefaultLogFormat = "{0}";
        /// <summary>
        /// Backing fields for the two optional controller properties. They stay null when property
        /// injection supplies nothing.
        /// </summary>
        private IScoreboardControllerInterface _scoreboardControllerInterface;
        private ITimingControllerInterface _timingControllerInterface;

        #endregion
    }
}
