using System;
using System.Linq;
using System.Threading.Tasks;
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Swimming.ClientShared.Helpers;
using LanviTia.Gen7.Swimming.ClientShared.PubSubEvents;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Extensions;
using LanviTia.Gen7.Swimming.WpfCommon.Interfaces;
using Microsoft.Extensions.Logging;

namespace LanviTia.Gen7.Swimming.WpfCommon.Controllers;

// NewRace and CreateNewSession, which the other parts call: ported from the ClientShared (036)
// copy of this controller.
public sealed partial class ClientRaceController : ModelBase
{
    /// <summary>
    /// Loads the course's current race from the server (event, heat with its lanes, lane statuses)
    /// and rebuilds CurrentHeat and the lane controllers from it. A start end other than None means
    /// the race has started: every lane is started from that end at StartTime.
    /// </summary>
    public async Task NewRace(TimingEventEnd startEnd = TimingEventEnd.None)
    {
        _logger.LogInformation("Creating race from Server event");
        try
        {
            var currentEventTask = TimerClient.GetCurrentSwimEventAsync(new GetCurrentSwimEventInfo(CourseId));
            var currentHeatTask = TimerClient.GetCurrentSwimHeatAsync(new GetCurrentSwimHeatInfo(CourseId, nameof(SwimHeat.Lanes)));
            var currentHeatStatusTask = TimerClient.GetCurrentSwimHeatStatusAsync(new GetCurrentSwimHeatStatusInfo(CourseId));

            await Task.WhenAll(currentEventTask, currentHeatTask, currentHeatStatusTask).ConfigureAwait(false);

            var currentEventFromServer = currentEventTask.Result;
            var currentHeatFromServer = currentHeatTask.Result;
            var currentHeatStatus = currentHeatStatusTask.Result;

            _execute.OnUIThread(() =>
            {
                _logger.LogInformation($"Server Race {currentEventFromServer.Id} {currentEventFromServer.DescriptionString}");
                CurrentEvent = currentEventFromServer;
                // Event and heat numbers are set with changes disabled, so they are not sent back
                // to the server as a new event/heat request.
                EventHeatChangeEnabled = false;
                EventNumber = currentEventFromServer.EventNumber;
                HeatNumber = currentHeatFromServer.HeatNumber;
                SelectedEvent = CurrentSession?.Events?.ToList().FirstOrDefault(e => e.Id == CurrentEvent.Id);
                SelectedEventTitle = SelectedEvent?.NumberDescriptionAndRound ?? EventNumber.ToString();
                EventHeatChangeEnabled = true;

                CurrentHeat = new SwimHeat
                {
                    Distance = currentHeatFromServer.Distance,
                    PoolUnit = currentHeatFromServer.PoolUnit,
                    PoolLength = currentHeatFromServer.PoolLength,
                    TimingResolution = currentHeatFromServer.TimingResolution,
                    FirstLane = currentHeatFromServer.FirstLane,
                    RaceNumber = currentHeatFromServer.RaceNumber,
                    IsRelay = currentHeatFromServer.IsRelay,
                    StartTime = currentHeatFromServer.StartTime,
                    RaceOptions = currentHeatFromServer.RaceOptions,
                    SwimEvent = CurrentEvent,
                    HeatNumber = currentHeatFromServer.HeatNumber,
                    StartEnd = CurrentEvent.StartEnd,
                    FinishEnd = CurrentEvent.FinishEnd,
                    StartType = currentHeatFromServer.StartType
                };

                // Only lanes present in the lane controllers, the server heat and the lane
                // statuses are updated; the others keep their previous data.
                var laneDetails = LaneControllers.ToList()
                    .Join(currentHeatFromServer.Lanes,
                        laneController => laneController.Lane.LaneNumber,
                        lane => lane.LaneNumber,
                        (laneController, lane) => (laneController, lane))
                    .Join(currentHeatStatus ?? Enumerable.Empty<ServerLaneStatus>(),
                        tuple => tuple.laneController.Lane.LaneNumber,
                        laneStatus => laneStatus.LaneNumber,
                        (tuple, status) => (tuple.laneController, tuple.lane, status))
                    .ToArray();

                // The session-wide lane -1 joins no server lane; it follows the new heat.
                var sessionLaneController = LaneControllers.FirstOrDefault(lc => lc.Lane.LaneNumber == -1);
                if (sessionLaneController?.Lane != null)
                {
                    sessionLaneController.Lane.SwimHeat = CurrentHeat;
                }

                foreach (var (laneController, incomingLane, serverLaneStatus) in laneDetails)
                {
                    laneController.UpdateLaneData(incomingLane);
                    laneController.LengthsCompleted = 0;
                    laneController.IsTimeWarning = false;
                    laneController.Lane.SwimHeat = CurrentHeat;
                    laneController.Lane.LengthsRequired = CurrentHeat.Lengths;
                    laneController.Lane.AthleteId = incomingLane?.AthleteId;
                    laneController.Lane.AthleteStatus = incomingLane?.AthleteStatus ?? AthleteStatus.Normal;
                    laneController.Lane.RelayAthletes = incomingLane?.RelayAthletes?.Select(r => new RelayAthlete
                    {
                        AthleteId = r.AthleteId,
                        ExchangePosition = r.ExchangePosition,
                        LaneId = r.LaneId,
                        Lane = laneController.Lane
                    }).ToObservableCollection() ?? laneController.Lane.RelayAthletes;

                    CurrentHeat.Lanes.Add(laneController.Lane);

                    // Active means within the lane count of this course (CourseId 1 to 4 index
                    // the four per-course mappings).
                    laneController.IsActive = laneController.Lane.LaneNumber <= CurrentSession!.Settings.PerCourseLaneMappings[CourseId - 1].LanesInPool;
                    laneController.NearEndTimingStatus = serverLaneStatus?.NearEndTimingStatus ?? TimingStatus.None;
                    laneController.FarEndTimingStatus = serverLaneStatus?.FarEndTimingStatus ?? TimingStatus.None;

                    _execute.OnUIThread(laneController.ClearSplits);

                    if (startEnd != TimingEventEnd.None)
                    {
                        CurrentHeat.StartTime = StartTime;
                        laneController.Start(startEnd);
                    }

                    // Athletes are looked up for active lanes only: one athlete in an individual
                    // race, the legs and their teams in a relay.
                    if (!laneController.IsActive)
                        continue;

                    if (!CurrentHeat.IsRelay && laneController.Lane.AthleteId != null)
                    {
                        laneController.Lane.Athlete = _athletesDictionary?.GetValueOrDefault(laneController.Lane.AthleteId.Value);
                        continue;
                    }

                    foreach (var relayAthlete in laneController.Lane.RelayAthletes.ToList())
                    {
                        if (relayAthlete.AthleteId != null)
                        {
                            relayAthlete.Athlete = _athletesDictionary?.GetValueOrDefault(relayAthlete.AthleteId.Value);
                        }

                        if (relayAthlete.Athlete != null)
                        {
                            relayAthlete.Athlete.Team = _teamsDictionary?.GetValueOrDefault(relayAthlete.Athlete.TeamId);
                        }
                    }
                }

                // Published once every lane is bound to the new heat.
                _eventAggregator.GetEvent<CurrentRaceChangedEvent>().Publish(CurrentHeat);
                RaisePropertyChanged(nameof(CurrentHeat));
                BackupsAreFlagged = false;
            });
        }
        catch (Exception e)
        {
            _logger.LogErrorWithCallerName(e, "{0}|", nameof(NewRace));
            throw;
        }
    }

    /// <summary>
    /// A new session built from the new-session data and the server's default settings; this
    /// version of the controller builds it in StartSessionFromOverlay.
    /// </summary>
    private Task<Session?> CreateNewSession(INewSessionData newSessionData, DateTime? startDate)
    {
        return StartSessionFromOverlay(newSessionData, startDate);
    }
}
