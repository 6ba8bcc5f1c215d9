/*
 * Exposes the HTTP endpoints through which a meet management client exchanges data with a running
 * session. It reads heat results, stores event, heat and team-score results, pushes start lists
 * and event sequences, and polls for queued server requests. Heat reads and start-list or
 * event-sequence writes go through the swimming context functions service. Result and team-score
 * upserts go straight to the generic meet management repository. Active-session checks come from
 * the server system controller, and AutoMapper converts between DTOs and stored entities in both
 * directions. Only UploadEventSequences needs an order of calls: its staged update must run Start,
 * then Continue chunks, then Done.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.DataAccess;
using LanviTia.Gen7.Swimming.DataAccess.Interfaces;
using LanviTia.Gen7.Swimming.MMConnections.Services;
using LanviTia.Gen7.Swimming.NetworkModule.Models.MeetManagement.V1;
using LanviTia.Gen7.Swimming.ServerCommon.Interfaces;
using LanviTia.Gen7.Swimming.ServerCommon.Models;
using LanviTia.Gen7.Swimming.SharedData;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Unity.Resolution;

namespace LanviTia.Gen7.Swimming.NetworkModule.Controllers.MeetManagement.V1
{
    /// <summary>
    /// Every action is addressed by API version, controller name and method name. Beyond the
    /// class-wide authorization, each action in this controller also requires the
    /// "MeetManagement:Connect" policy.
    /// </summary>
    [Route("api/v{version:apiVersion}/[controller]/[action]")]
    [ApiController]
    [Authorize]
    [ApiVersion("1.0")]
    public class MeetManagementController : Controller
    {
        /// <summary>
        /// All dependencies arrive through constructor injection and are only read afterwards; the
        /// controller keeps no state of its own between requests.
        /// </summary>
        private readonly ILogger<MeetManagementController> _logger;
        private readonly IMapper _mapper;
        private readonly IGenericRepository<MeetManagementContext> _meetManageRepository;

        private readonly IMeetManagementApiNotificationService _mmNotificationService;
        private readonly IServerSystemController _serverSystemController;
        private readonly TimerSwimmingContextFunctionsService _swimmingContextFunctions;

        public MeetManagementController(
            IMapper mapper,
            IServerSystemController serverSystemController,
            TimerSwimmingContextFunctionsService swimmingContextFunctions,
            IGenericRepository<MeetManagementContext> meetManageRepository,
            IMeetManagementApiNotificationService mmNotificationService,
            ILogger<MeetManagementController> logger)
        {
            _mapper = mapper;
            _serverSystemController = serverSystemController;
            _swimmingContextFunctions = swimmingContextFunctions;
            _meetManageRepository = meetManageRepository;
            _mmNotificationService = mmNotificationService;
            _logger = logger;
        }

        /// <summary>
        /// Returns active meet session infos
        /// </summary>
        /// <returns>Current Meet Sessions</returns>
        [HttpGet]
        [Authorize(Policy = "MeetManagement:Connect")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        public ActionResult<IEnumerable<ActiveSessionInfo>> GetActiveSessions()
        {
            // Passes the server system controller's session list straight through; the same source
            // is used below to decide whether a session counts as active.
            return Ok(_serverSystemController.GetActiveSessions());
        }

        /// <summary>
        /// Requests to process for the current connection
        /// This polling call should return all pending requests after the last successful poll
        /// Pending requests should be removed on successful call.
        /// </summary>
        [HttpGet]
        [Authorize(Policy = "MeetManagement:Connect")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        public ActionResult<IEnumerable<ServerRequest>> GetPendingRequestsPolling()
        {
            // Each poll hands back whatever the notification service dequeues at that moment, so
            // two clients polling concurrently do not receive the same queued requests twice from
            // this method.
            return Ok(_mmNotificationService.DequeueRequests());
        }

        /// <summary>
        /// Gets a heat from the session that matches the requested event and heat number and returns it as a MeetManagementSwimHeatDto
        /// </summary>
        /// <param name="sessionId">sessionId to retrieve the heat from</param>
        /// <param name="eventNumber">event number of the heat requested</param>
        /// <param name="heatNumber">heat number of the heat to retrieve</param>
        [HttpGet("{sessionId:int}")]
        [Authorize(Policy = "MeetManagement:Connect")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status404NotFound)]
        public async Task<ActionResult<MeetManagementSwimHeatDto>> GetRaceResultsByEventHeatNumber(int sessionId,
            [FromQuery] [Required] int eventNumber, [FromQuery] [Required] int heatNumber)
        {
            // The extra names ask the lookup to also load the heat's lanes, each lane's split
            // times and the parent event, so the mapped DTO can include them.
            var getSwimHeatInfo = new GetSwimHeatByEventHeatNumberInfo(sessionId, eventNumber, heatNumber, new[]
            {
                nameof(SwimHeat.Lanes), $"{nameof(SwimHeat.Lanes)}.{nameof(Lane.SplitTimes)}",
                nameof(SwimHeat.SwimEvent)
            });
            var foundSwimHeat = await _swimmingContextFunctions.GetSwimHeatByEventHeatNumberAsync(getSwimHeatInfo);
            switch (foundSwimHeat)
            {
                // No matching heat for the session, event and heat triple gives a 404 rather than
                // an empty body.
                case null:
                    return NotFound();
                default:
                {
                    // The mapped DTO converts implicitly to ActionResult and is sent as 200.
                    return _mapper.Map<MeetManagementSwimHeatDto>(foundSwimHeat);
                }
            }
        }

        /// <summary>
        /// Gets a heat from the session that matches the requested race number and returns it as a MeetManagementSwimHeatDto
        /// </summary>
        /// <param name="sessionId">sessionId to retrieve the heat from</param>
        /// <param name="raceNumber">race number of the heat requested</param>
        [HttpGet("{sessionId:int}")]
        [Authorize(Policy = "MeetManagement:Connect")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status404NotFound)]
        public async Task<ActionResult<MeetManagementSwimHeatDto>> GetRaceResultsByRaceNumber(int sessionId,
            [FromQuery] [Required] int raceNumber)
        {
            // Loads the same related data as the event/heat lookup, so both endpoints return an
            // equally complete DTO.
            var getSwimHeatInfo = new GetSwimHeatByRaceNumberInfo(sessionId, raceNumber, new[]
            {
                nameof(SwimHeat.Lanes), $"{nameof(SwimHeat.Lanes)}.{nameof(Lane.SplitTimes)}",
                nameof(SwimHeat.SwimEvent)
            });
            var foundSwimHeat = await _swimmingContextFunctions.GetSwimHeatByRaceNumberAsync(getSwimHeatInfo);
            switch (foundSwimHeat)
            {
                case null:
                    return NotFound();
                default:
                {
                    return _mapper.Map<MeetManagementSwimHeatDto>(foundSwimHeat);
                }
            }
        }

        /// <summary>
        /// Updates (or adds) a specific event result on the session
        /// </summary>
        /// <param name="sessionId">sessionId to update</param>
        [HttpPost("{sessionId:int}")]
        [Authorize(Policy = "MeetManagement:Connect")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        public async Task<ActionResult> UpdateEventResults(int sessionId, MeetManagementEventResultDto heatResults)
        {
            // Upsert keyed on session, result type Event and event number; heat number is not part
            // of this key, so one event result row exists per event. If several rows match,
            // FirstOrDefault takes the first.
            var foundResult =
                await _meetManageRepository.FindBy<MeetManagementApiResult>(x =>
                        x.SessionId.Equals(sessionId) && x.Type == ResultType.Event &&
                        x.EventNumber.Equals(heatResults.EventNumber)).FirstOrDefaultAsync();
            if (foundResult == null)
            {
                foundResult = new MeetManagementApiResult();
                // A blank row is added first and the instance returned by the repository is kept,
                // so the later UpdateAsync writes to the newly added record.
                foundResult = await _meetManageRepository.AddAsync(foundResult);
            }

            // Map copies the DTO onto the existing entity; Type and SessionId are set afterwards
            // so the endpoint and route values win over anything the mapping wrote.
            foundResult = _mapper.Map(heatResults, foundResult);
            foundResult.Type = ResultType.Event;
            foundResult.SessionId = sessionId;
            await _meetManageRepository.UpdateAsync(foundResult);
            _logger.LogDebug(
                $"MM API Update Event Results - Event Name:{foundResult.EventName} Event#:{foundResult.EventNumber} Heat#:{foundResult.HeatNumber}");
            return Ok();
        }

        /// <summary>
        /// Updates (or adds) a specific heat result on the session
        /// </summary>
        /// <param name="sessionId">sessionId to update</param>
        [HttpPost("{sessionId:int}")]
        [Authorize(Policy = "MeetManagement:Connect")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        public async Task<ActionResult> UpdateHeatResults(int sessionId, MeetManagementHeatResultDto heatResults)
        {
            // Same upsert pattern as event results, but keyed additionally on heat number, so each
            // heat of an event keeps its own row.
            var foundResult =
                await _meetManageRepository.FindBy<MeetManagementApiResult>(x =>
                        x.SessionId.Equals(sessionId) && x.Type == ResultType.Heat &&
                        x.EventNumber.Equals(heatResults.EventNumber) && x.HeatNumber.Equals(heatResults.HeatNumber))
                    .FirstOrDefaultAsync();
            if (foundResult == null)
            {
                foundResult = new MeetManagementApiResult();
                foundResult = await _meetManageRepository.AddAsync(foundResult);
            }

            // Set after mapping for the same reason as in UpdateEventResults.
            foundResult = _mapper.Map(heatResults, foundResult);
            foundResult.SessionId = sessionId;
            foundResult.Type = ResultType.Heat;
            await _meetManageRepository.UpdateAsync(foundResult);
            _logger.LogDebug(
                $"MM API Update Heat Results - Event Name:{foundResult.EventName} Event#:{foundResult.EventNumber} Heat#:{foundResult.HeatNumber}");
            return Ok();
        }

        /// <summary>
        /// Updates the starting lists for a session
        /// </summary>
        [HttpPost("{sessionId:int}")]
        [Authorize(Policy = "MeetManagement:Connect")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status400BadRequest)]
        public async Task<ActionResult> UpdateStartLists(
            int sessionId, IEnumerable<MeetManagementStartListDto> startListsDto)
        {
            try
            {
                // Materialized once so the body is enumerated a single time before mapping.
                var startListsDtoList = startListsDto.ToList();
                var startList = _mapper.Map<IEnumerable<StartList>>(startListsDtoList).ToList();
                // The DTOs carry no session, so every list takes the route's session.
                startList.ForEach(list => list.SessionId = sessionId);
                // Listed so the per-list All check below does not re-query active sessions for
                // every start list.
                var activeSessions = _serverSystemController.GetActiveSessions().ToList();
                // Lists whose session is active on no course are refused.
                var notFoundResults = startList.Where(list => activeSessions.All(activeSession => activeSession.SessionId != list.SessionId))
                    .ToList();
                // With an empty body there are no lists to check, so the update below proceeds
                // with an empty set.
                if (notFoundResults.Any())
                {
                    // Example: if route session 7 is not active and three lists were sent, all
                    // three carry 7, and Distinct reduces the message to "...not active: 7".
                    return BadRequest(
                        $"The Sessions with the following SessionIds are not active: {string.Join(",", notFoundResults.Select(list => list.SessionId).Distinct())}");
                }
                // The route sessionId is passed alongside the mapped lists, which carry it as their
                // SessionId.
                var getSwimStartListInfo = new UpdateStartListsInfo(sessionId, startList);
                // The context service performs the actual persistence of the lists for the
                // session.
                await _swimmingContextFunctions.UpdateStartListsAsync(getSwimStartListInfo);
                _logger.LogDebug(
                    $"MM API Update Start Lists: Session:{getSwimStartListInfo.SessionId}");
                // Logs one line per stored list, giving event title, event number and heat number.
                foreach (var info in getSwimStartListInfo.StartLists)
                {
                    _logger.LogDebug($"{info.EventTitle} - {info.EventNumber} {info.HeatNumber}");
                }
            }
            catch (Exception e)
            {
                // Any failure in mapping, the activity check or the update is reported as a 400
                // carrying the exception message instead of a server error.
                return BadRequest(e.Message);
            }

            return Ok();
        }

        /// <summary>
        /// Updates (or adds) a team score result
        /// </summary>
        /// <param name="sessionId">sessionId to update</param>
        [HttpPost("{sessionId:int}")]
        [Authorize(Policy = "MeetManagement:Connect")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        public async Task<ActionResult> UpdateTeamScores(int sessionId, MeetManagementTeamScoreDto teamResults)
        {
            // Team scores are keyed on session, event number and heat number only; there is no
            // result type on this entity.
            var foundResult =
                await _meetManageRepository.FindBy<MeetManagementApiTeamScore>(x =>
                        x.SessionId.Equals(sessionId) && x.EventNumber.Equals(teamResults.EventNumber) &&
                        x.HeatNumber.Equals(teamResults.HeatNumber))
                    .FirstOrDefaultAsync();
            if (foundResult == null)
            {
                foundResult = new MeetManagementApiTeamScore();
                foundResult = await _meetManageRepository.AddAsync(foundResult);
            }

            // Only SessionId is forced after mapping; every other field comes from the DTO.
            foundResult = _mapper.Map(teamResults, foundResult);
            foundResult.SessionId = sessionId;
            await _meetManageRepository.UpdateAsync(foundResult);
            _logger.LogDebug(
                $"MM API Update Team Score - Team:{foundResult.TeamName}({foundResult.TeamAbbreviation}) New Score:{foundResult.TeamScore}");
            return Ok();
        }

        /// <summary>
        /// Updates the event sequence of a session
        /// </summary>
        /// <remarks>
        /// A number of metadata defaults are applied here
        /// 
        /// PoolLength - If set to 0 then the session default is set
        /// PoolUnit - Defaults to the session value
        /// 
        /// Start/end type:
        ///   * Number of lengths (distance / pool length, 1 if the pool length is 0) is even ==> EvenLengthRaceStartEnd
        ///   * Else ==> OddLengthRaceStartEnd
        /// Events with a distance of 0 and diving events are skipped
        /// </remarks>
        /// <param name="sessionId">Session to update</param>
        [HttpPost("{sessionId:int}")]
        [Authorize(Policy = "MeetManagement:Connect")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        public async Task<ActionResult> UploadEventSequences(int sessionId,
            IEnumerable<MeetManagementEventDescriptionDto> eventDescriptions)
        {
            // Materialized because the descriptions are walked twice: once to build events and
            // again to attach record times.
            var eventDescriptionList = eventDescriptions.ToList();
            // The session is loaded with its events, their record times and its settings, since
            // the defaults below read the settings.
            var foundSession = await _swimmingContextFunctions.GetSessionAsync(sessionId, nameof(Session.Events),
                $"{nameof(Session.Events)}.{nameof(SwimEvent.RecordTimes)}", nameof(Session.Settings));
            // The session must be active on some course; otherwise nothing is changed and 400 is
            // returned.
            var activeSessions = _serverSystemController.GetActiveSessions();
            var foundSessions = activeSessions.Where(courseSessionId => courseSessionId.SessionId == sessionId);
            if (!foundSessions.Any())
            {
                return BadRequest("The session is not active");
            }
            foreach (var newEvent in eventDescriptionList)
            {
                _logger.LogDebug($"MM API New Event: {newEvent.EventNumber} - {newEvent.Distance} {newEvent.Stroke} {newEvent.Order}");
                // Zero-distance and diving events receive no event changes here, though their
                // record times are still collected below.
                if (newEvent.Distance == 0 || newEvent.Stroke.IsDiving())
                {
                    continue;
                }
                // Despite its name this variable holds a swim event; an existing event with the
                // same number is updated in place, otherwise a new one is appended to the session.
                var session = foundSession.Events?.FirstOrDefault(e => e.EventNumber == newEvent.EventNumber);
                if (session == null)
                {
                    session = new SwimEvent();
                    foundSession.Events?.Add(session);
                }
                _mapper.Map(newEvent, session);
                // A pool length of 0 or a unit of None in the description falls back to the
                // session settings.
                session.PoolLength = session.PoolLength == 0 ? foundSession.Settings.PoolLength : session.PoolLength;
                session.PoolUnit = session.PoolUnit == PoolUnit.None
                    ? foundSession.Settings.PoolUnit
                    : session.PoolUnit;
                // Number of lengths: 100 over a 25 pool gives 4, which is even; 50 over a 50 pool
                // gives 1, which is odd. If the length is still 0 after defaulting, 1 is used, so
                // the event counts as odd.
                var modulus = session.PoolLength == 0 ? 1 : session.Distance / session.PoolLength;
                var even = modulus % 2 == 0;
                session.StartEnd = even
                    ? foundSession.Settings.EvenLengthRaceStartEnd
                    : foundSession.Settings.OddLengthRaceStartEnd;
                // Computed last, from the event as already updated and from the session settings.
                session.RaceOptions = SwimEvent.FarEndSplitOn(session, foundSession.Settings);
            }

            // Start stage opens the staged sequence update with no events attached.
            var updateEventsForSessionInfo =
                new UpdateEventsSequenceForSessionInfo(
                    foundSession.Id,
                    null,
                    EventSequenceUpdateStage.Start);

            // One context dictionary is shared by the Start, Continue and Done calls, which lets
            // the service carry state across stages within this single upload.
            var context = new Dictionary<object, object>();
            await _swimmingContextFunctions.UpdateEventsSequenceForSessionAsync(updateEventsForSessionInfo, context);
            // All events of the session, not just the uploaded ones, are sent in chunks of at most
            // 30; for example, 65 events go as 30, 30 and 5.
            foreach (var chunkedEventList in foundSession.Events.Chunk(30))
            {
                updateEventsForSessionInfo = new UpdateEventsSequenceForSessionInfo(
                    foundSession.Id,
                    chunkedEventList,
                    EventSequenceUpdateStage.Continue);
                await _swimmingContextFunctions.UpdateEventsSequenceForSessionAsync(updateEventsForSessionInfo, context);
            }

            // Done closes the staged update; its two extra flags are both passed as true here.
            updateEventsForSessionInfo =
                new UpdateEventsSequenceForSessionInfo(
                    foundSession.Id,
                    null,
                    EventSequenceUpdateStage.Done,
                    true,
                    true);
            await _swimmingContextFunctions.UpdateEventsSequenceForSessionAsync(updateEventsForSessionInfo, context);
            // Record times from all descriptions are flattened and de-duplicated with the
            // comparer, so a tag shared by several events is submitted once.
            var recordTimeDtos = eventDescriptionList
                .SelectMany(s => s.RecordTimes)
                .Distinct(new MeetManagementRecordTimeDtoComparer());
            
            var allRecordTags = _mapper.Map<IEnumerable<RecordTag>>(recordTimeDtos);
            // Events are re-read after the sequence update so that newly created events carry
            // their stored Ids for the record time links.
            var eventsForSession = (await _swimmingContextFunctions.GetSwimEventsForSessionAsync(foundSession.Id)).ToList();
            // Record tags are updated for the meet before any record time is added, so the times
            // below are written after their tags.
            await _swimmingContextFunctions.UpdateRecordTagsAsync(new UpdateRecordTagsInfo(foundSession.SwimMeetId, allRecordTags));
            // Every description is visited again, including skipped ones; a description's record
            // times are stored only if an event with its number exists in storage.
            foreach (var newEvent in eventDescriptionList)
            {
                var mappedRecordTimes = _mapper.Map<IEnumerable<RecordTime>>(newEvent.RecordTimes);
                var matchedEvent = eventsForSession.FirstOrDefault(e => e.EventNumber == newEvent.EventNumber);
                if (matchedEvent == null)
                {
                    continue;
                }

                foreach (var recordTime in mappedRecordTimes)
                {
                    // Both the navigation property and the foreign key are set to the stored event
                    // before the add-or-update call.
                    recordTime.SwimEvent = matchedEvent;
                    recordTime.SwimEventId = matchedEvent.Id;
                    await _swimmingContextFunctions.AddOrUpdateRecordTimeAsync(recordTime, matchedEvent.Id);
                }
            }

            return Ok();
        }
    }
}
