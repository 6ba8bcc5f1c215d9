/*
 * These members move one timing course back by one event or one heat, and they relay lane and
 * reset requests to the server through TimerClient. For event and heat moves the controller works
 * out the target locally from CurrentSession, SelectedEvent, EventNumber, HeatNumber and the
 * session's EventSkipMode, then sends one SetCurrentEventHeatAsync request for CourseId.
 * SetCurrentEventHeat runs the other way: it reads the current event and heat back from the
 * server, copies them into CurrentHeat, re-resolves athletes and teams from the cached
 * dictionaries, publishes CurrentRaceChangedEvent and refreshes the start list.
 * RecoverCurrentlyRunningRace rebuilds session, start time, lane status, reactions and lane data
 * when attaching to a race already in progress on the server. Every server call logs failures with
 * the caller's name and rethrows them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Swimming.ClientShared.PubSubEvents;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Extensions;
using LanviTia.Gen7.Swimming.Common.PubSubEvents;
using LanviTia.Gen7.Swimming.WpfCommon.PubSubEvents;

namespace LanviTia.Gen7.Swimming.WpfCommon.Controllers;

public sealed partial class ClientRaceController : ModelBase
{
    /// <summary>
    /// Steps the course back one event. The events are sorted by Order, and the skip mode decides
    /// which list to walk: a gender-filtered list in the two pool-by-gender modes, or the full list
    /// otherwise. When there is no earlier event in that list, the method asks the server to create
    /// one. It then requests that event as current with heat -1.
    /// </summary>
    public async Task PreviousEvent()
    {
        // A missing or empty event list leaves the method without touching CanChangeEventOrHeat.
        if (this.CurrentSession?.Events == null || !this.CurrentSession.Events.Any())
        {
            return;
        }

        try
        {
            // Disables further event and heat changes while the request is in progress. Only the
            // catch block re-enables it.
            this.CanChangeEventOrHeat = false;

            // Sorting by Order makes list position match running order, so index - 1 is the event
            // run just before.
            var events = this.CurrentSession.Events.OrderBy(evt => evt.Order)
                                                   .ToList();
            List<SwimEvent> girlsEvents;
            List<SwimEvent> boysEvents;
            int boysIndex;
            int girlsIndex;
            int previousEventIndex;

            switch (this.CurrentSession.Settings.EventSkipMode)
            {
                case SessionEventSkipMode.Pool1MalePool2Female:
                    girlsEvents = events.Where(evt => evt.Gender is Gender.Mens or Gender.None)
                                        .ToList();
                    boysEvents = events.Where(evt => evt.Gender is Gender.Womens or Gender.Mixed)
                                       .ToList();

                    // In Pool1MalePool2Female, boysIndex is looked up in girlsEvents and girlsIndex in
                    // boysEvents; course 1 steps back through girlsEvents by boysIndex, course 2
                    // through boysEvents by girlsIndex. Each index is -1 when the selected event
                    // is not in that list.
                    boysIndex = this.SelectedEvent == null
                                    ? -1
                                    : girlsEvents.IndexOf(this.SelectedEvent);
                    girlsIndex = this.SelectedEvent == null ? -1 : boysEvents.IndexOf(this.SelectedEvent);

                    if (this.CourseId == 1)
                    {
                        // ElementAtOrDefault returns null for any index outside the list. That
                        // covers the first event (index 0 gives -1) and an event missing from this
                        // list (-1 gives -2). Both cases fall through to CreateEventAsync with
                        // EventNumber - 2 and heat int.MaxValue. For example, with girlsEvents
                        // [E1, E3, E5] and E5 selected, boysIndex is 2, so E3 is chosen.
                        var previousEvent = girlsEvents.ElementAtOrDefault(boysIndex - 1) ??
                                    await this
                                          .TimerClient.CreateEventAsync(new CreateEventInfo(this.CourseId,
                                                                                            this.EventNumber - 2,
                                                                                            int.MaxValue))
                                          .ConfigureAwait(true);

                        // CreateEventAsync may return null. In that case no current-event request
                        // is sent.
                        if (previousEvent != null)
                        {
                            await this
                                  .TimerClient
                                  .SetCurrentEventHeatAsync(new SetCurrentEventHeatInfo(this.CourseId,
                                                                                        previousEvent.Id,
                                                                                        -1))
                                  .ConfigureAwait(false);
                        }

                        break;
                    }

                    if (this.CourseId == 2)
                    {
                        // Same lookup as course 1, but over boysEvents using girlsIndex. The
                        // create fallback uses the same EventNumber - 2 and int.MaxValue
                        // arguments.
                        var swimEvent = boysEvents.ElementAtOrDefault(girlsIndex - 1) ??
                                        await this
                                              .TimerClient.CreateEventAsync(new CreateEventInfo(this.CourseId,
                                                                                                this.EventNumber -
                                                                                                2,
                                                                                                int.MaxValue))
                                              .ConfigureAwait(true);

                        if (swimEvent != null)
                        {
                            await this
                                  .TimerClient
                                  .SetCurrentEventHeatAsync(new SetCurrentEventHeatInfo(this.CourseId,
                                                                                        swimEvent.Id,
                                                                                        -1))
                                  .ConfigureAwait(false);
                        }
                    }

                    // A CourseId other than 1 or 2 ends up here without sending anything.
                    break;

                // The reversed mode swaps the gender groups of the two lists. Course 1 then walks
                // the Womens/Mixed events and course 2 walks the Mens/None events.
                case SessionEventSkipMode.Pool1FemalePool2Male:
                    girlsEvents = events.Where(evt => evt.Gender is Gender.Womens or Gender.Mixed)
                                        .ToList();
                    boysEvents = events.Where(evt => evt.Gender is Gender.Mens or Gender.None)
                                       .ToList();

                    // Both indexes are recomputed against the swapped lists. The course 1 and
                    // course 2 branches below match the first mode exactly.
                    boysIndex = this.SelectedEvent == null
                                    ? -1
                                    : girlsEvents.IndexOf(this.SelectedEvent);
                    girlsIndex = this.SelectedEvent == null ? -1 : boysEvents.IndexOf(this.SelectedEvent);

                    if (this.CourseId == 1)
                    {
                        var previousEvent = girlsEvents.ElementAtOrDefault(boysIndex - 1) ??
                                    await this
                                          .TimerClient.CreateEventAsync(new CreateEventInfo(this.CourseId,
                                                                                            this.EventNumber - 2,
                                                                                            int.MaxValue))
                                          .ConfigureAwait(true);

                        if (previousEvent != null)
                        {
                            await this
                                  .TimerClient
                                  .SetCurrentEventHeatAsync(new SetCurrentEventHeatInfo(this.CourseId,
                                                                                        previousEvent.Id,
                                                                                        -1))
                                  .ConfigureAwait(false);
                        }

                        break;
                    }

                    if (this.CourseId == 2)
                    {
                        var previousEvent = boysEvents.ElementAtOrDefault(girlsIndex - 1) ??
                                    await this
                                          .TimerClient.CreateEventAsync(new CreateEventInfo(this.CourseId,
                                                                                            this.EventNumber - 2,
                                                                                            int.MaxValue))
                                          .ConfigureAwait(true);

                        if (previousEvent != null)
                        {
                            await this
                                  .TimerClient
                                  .SetCurrentEventHeatAsync(new SetCurrentEventHeatInfo(this.CourseId,
                                                                                        previousEvent.Id,
                                                                                        -1))
                                  .ConfigureAwait(false);
                        }
                    }

                    break;

                // Without a pool-splitting skip mode, the method steps back through all sorted
                // events. The create fallback uses EventNumber - 1 and heat -1 instead of the - 2
                // and int.MaxValue used above. For example, with events [A, B, C] and A selected,
                // index -1 gives null, so an event numbered EventNumber - 1 is requested from the
                // server.
                default:
                    girlsEvents = null;
                    boysEvents = null;
                    // The index is -1 when nothing is selected or the selected event is not in the
                    // list, so the create fallback is taken.
                    previousEventIndex = this.SelectedEvent == null ? -1 : events.IndexOf(this.SelectedEvent);
                    var requestedEvent = events.ElementAtOrDefault(previousEventIndex - 1) ??
                                         await this
                                               .TimerClient.CreateEventAsync(new CreateEventInfo(this.CourseId,
                                                                                                 this.EventNumber -
                                                                                                 1,
                                                                                                 -1))
                                               .ConfigureAwait(true);

                    if (requestedEvent != null)
                    {
                        await this
                              .TimerClient
                              .SetCurrentEventHeatAsync(new SetCurrentEventHeatInfo(this.CourseId,
                                                                                    requestedEvent.Id,
                                                                                    -1))
                              .ConfigureAwait(true);
                    }

                    break;
            }
        }
        catch (Exception ex)
        {
            // The exception is logged and rethrown, so the caller still sees the failure.
            // CanChangeEventOrHeat is re-enabled here, as in PreviousHeat.
            this.CanChangeEventOrHeat = true;
            this._logger.LogErrorWithCallerName(ex, "{0}|", nameof(this.PreviousEvent));
            throw;
        }
    }

    /// <summary>
    /// Steps the current event back by one or two heats, depending on skip mode and course parity,
    /// and sends the result for the same event. Unlike PreviousEvent, it reads
    /// CurrentSession.Settings without a null check.
    /// </summary>
    public async Task PreviousHeat()
    {
        if ((this.TimerClient == null) || (this.CurrentEvent == null))
        {
            return;
        }

        try
        {
            this.CanChangeEventOrHeat = false;

            // Stays 0 when a parity mode runs with a CourseId other than 1 or 2. The heatNumber >
            // 0 check below then sends nothing.
            int heatNumber = 0;

            switch (this.CurrentSession.Settings.EventSkipMode)
            {
                // In Pool1OddHeatsPool2EvenHeats, course 1 skips back two heats from an odd heat and one from an
                // even heat; course 2 does the reverse. For example, course 1 at heat 5 goes to 3,
                // at heat 4 goes to 3; course 2 at heat 4 goes to 2, at heat 5 goes to 4.
                case SessionEventSkipMode.Pool1OddHeatsPool2EvenHeats:

                    switch (this.CourseId)
                    {
                        // In C# a negative odd number % 2 gives -1, not 1. This test uses != 0, so
                        // any odd HeatNumber counts as odd.
                        case 1 when this.HeatNumber % 2 != 0:
                            heatNumber = this.HeatNumber - 2;

                            break;

                        case 1:
                            heatNumber = this.HeatNumber - 1;

                            break;
                    }

                    if (this.CourseId == 2)
                    {
                        if (this.HeatNumber % 2 == 0)
                        {
                            heatNumber = this.HeatNumber - 2;
                        }
                        else
                        {
                            heatNumber = this.HeatNumber - 1;
                        }
                    }

                    break;

                // Pool1EvenHeatsPool2OddHeats uses the opposite parity from Pool1OddHeatsPool2EvenHeats: course 1 skips two
                // heats from an even heat and course 2 from an odd heat.
                case SessionEventSkipMode.Pool1EvenHeatsPool2OddHeats:

                    // For example, course 1 at heat 6 goes to 4 and at heat 5 goes to 4. Course 2
                    // at heat 5 goes to 3 and at heat 6 goes to 5.
                    switch (this.CourseId)
                    {
                        case 1 when this.HeatNumber % 2 == 0:
                            heatNumber = this.HeatNumber - 2;

                            break;

                        case 1:
                            heatNumber = this.HeatNumber - 1;

                            break;
                    }

                    if (this.CourseId == 2)
                    {
                        if (this.HeatNumber % 2 != 0)
                        {
                            heatNumber = this.HeatNumber - 2;
                        }
                        else
                        {
                            heatNumber = this.HeatNumber - 1;
                        }
                    }

                    break;

                default:
                    // Without a parity skip mode, the method always steps back exactly one heat.
                    heatNumber = this.HeatNumber - 1;

                    break;
            }

            // Heat numbers of 0 or below are not sent, so stepping back from heat 1 (or heat 2
            // when skipping two) sends nothing and re-enables CanChangeEventOrHeat.
            if (heatNumber > 0)
            {
                // On success CanChangeEventOrHeat stays false after this call.
                await this.TimerClient
                          .SetCurrentEventHeatAsync(new SetCurrentEventHeatInfo(this.CourseId,
                                                                                this.CurrentEvent.Id,
                                                                                heatNumber))
                          .ConfigureAwait(false);
            }
            else
            {
                this.CanChangeEventOrHeat = true;
            }
        }
        catch (Exception ex)
        {
            this.CanChangeEventOrHeat = true;
            this._logger.LogErrorWithCallerName(ex, "{0}|", nameof(this.PreviousHeat));
            throw;
        }
    }

    /// <summary>
    ///     Ask the server to promote a lane's backup time to be current
    /// </summary>
    /// <param name="laneNumber">The lane to promote the backup time for.</param>
    public async Task PromoteBackupTime(int laneNumber)
    {
        // A plain pass-through: the lane number and this controller's CourseId go to the server.
        // No local state changes here.
        try
        {
            await this
                  .TimerClient
                  .CurrentCoursePromoteLaneCalculatedBackupTimeAsync(new CurrentPromoteLaneCalculatedBackupTimeInfo(this.CourseId,
                                                                                                                     laneNumber))
                  .ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            this._logger.LogErrorWithCallerName(ex, "{0}|", nameof(this.PromoteBackupTime));
            throw;
        }
    }

    /// <summary>
    /// Order matters. The session is switched before lane status, start reactions and lane data are
    /// loaded. The finished state is published last, so listeners see a fully restored race.
    /// </summary>
    private async Task RecoverCurrentlyRunningRace()
    {
        try
        {
            // The current event is read first because its SessionId is the only source of the
            // session to load.
            var swimEvent = await this.TimerClient
                                      .GetCurrentSwimEventAsync(new GetCurrentSwimEventInfo(this.CourseId))
                                      .ConfigureAwait(true);
            // GetSessionAsync is keyed by session id, so despite its name this variable holds a
            // session, and its Id is passed to ChangeCurrentSession.
            var fullSwimEvent = await this.TimerClient
                                          .GetSessionAsync(swimEvent.SessionId)
                                          .ConfigureAwait(true);

            // The "Lanes" and "Lanes.SplitTimes" arguments go with the heat request.
            // currentRace.Lanes is later handed to the lane controllers.
            var currentRace = await this.TimerClient
                                        .GetCurrentSwimHeatAsync(new GetCurrentSwimHeatInfo(this.CourseId,
                                                                                            "Lanes",
                                                                                            "Lanes.SplitTimes"))
                                        .ConfigureAwait(true);

            await this.ChangeCurrentSession(fullSwimEvent.Id);

            // A heat with no StartTime has not started, so the restart step is skipped. The lane
            // data and finished flag are still applied.
            if (currentRace.StartTime != null)
            {
                // The current local DateTime.Now ticks go along with the server's start time.
                // RestartAfterDisconnection itself reads only IsClosed and RealStartTime.
                this.RestartAfterDisconnection(new RaceStartedEventInfo(this.CourseId,
                                                                        true,
                                                                        false,
                                                                        currentRace.StartTime.Value,
                                                                        DateTime.Now.Ticks,
                                                                        TimingEventEnd.FromServer));
            }

            await this.GetLaneStatusFromServer().ConfigureAwait(true);
            await this.GetStartReactionsFromServer().ConfigureAwait(true);

            // Pushes the server's lane records, including split times, into the matching lane
            // controllers.
            this.RecoverLaneDataInLaneControllers(currentRace.Lanes);

            // Tell it's finished if that's a case
            this._eventAggregator
                .GetEvent<RaceFinishedEvent>()
                .Publish(new RaceFinishedEventInfo(this.CourseId, currentRace.IsFinished));
        }
        catch (Exception ex)
        {
            this._logger.LogErrorWithCallerName(ex, "{0}|", nameof(this.RecoverCurrentlyRunningRace));
            throw;
        }
    }

    /// <summary>
    /// The join is an inner join on lane number. A controller with no Lane, or with no incoming
    /// lane of the same number, is left unchanged. Incoming lanes with no controller are ignored.
    /// If two incoming lanes share a number, the controller receives both updates in input order,
    /// and the last one applied remains.
    /// </summary>
    private void RecoverLaneDataInLaneControllers(IEnumerable<Lane> incomingLaneData)
    {
        // Join lane controllers with lane data to update corresponding lane controllers
        var joinedData = from controller in this.LaneControllers
                         join lane in incomingLaneData on controller.Lane?.LaneNumber equals lane.LaneNumber
                         select (Controller: controller, Lane: lane);

        // Now, update lane controllers in code
        foreach (var (controller, lane) in joinedData)
        {
            controller.UpdateLaneData(lane);
        }
    }

    private void RefreshLaneNumbers()
    {
        // Every lane controller refreshes its own number. No lane data is fetched here.
        foreach (var laneController in this.LaneControllers)
        {
            laneController.RefreshLaneNumber();
        }
    }

    /// <summary>
    /// A null splitIndex is sent to the server as 0.
    /// </summary>
    internal async Task RemoveRjpTime(int laneNumber, int? splitIndex)
    {
        try
        {
            await this
                  .TimerClient
                  .RemoveRjpTimeAsync(new RemoveRjpTimeInfo(this.CourseId, laneNumber, splitIndex ?? 0))
                  .ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            this._logger.LogErrorWithCallerName(ex, "{0}|", nameof(this.RemoveRjpTime));
            throw;
        }
    }

    /// <summary>
    ///     This restarts the race when the timer attaches to a race that's already running on
    ///     the server
    /// </summary>
    private void RestartAfterDisconnection(RaceStartedEventInfo startedInfo)
    {
        // Nothing changes unless the info reports IsClosed. The method also does nothing if the
        // controller is no longer in its reset state, so an already-running local race keeps its
        // own start time.
        if (!startedInfo.IsClosed)
        {
            return;
        }

        if (!this.IsReset)
        {
            return;
        }

        // StartTime is taken from RealStartTime. Clearing IsReset and IsFinished then marks the
        // race as running.
        this.StartTime = startedInfo.RealStartTime;
        this.IsReset = false;
        this.IsFinished = false;
    }

    /// <summary>
    ///     Ask the server to restore a lane's original pad time.
    /// </summary>
    /// <param name="laneNumber">The lane to restore the original pad time for.</param>
    internal async Task RestorePadTime(int laneNumber)
    {
        try
        {
            // Sends CourseId and the lane number only. Any change to the lane's pad time comes
            // back from the server, not from this method.
            await this
                  .TimerClient
                  .CurrentCourseRestoreLaneOriginalPadTimeAsync(new CurrentCourseRestoreLaneOriginalPadTimeInfo(this
                                                                                                                    .CourseId,
                                                                                                                laneNumber))
                  .ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            this._logger.LogErrorWithCallerName(ex, "{0}|", nameof(this.RestorePadTime));
            throw;
        }
    }

    public async Task SendRaceResetToServer()
    {
        try
        {
            // Only requests the reset. Local race state is not cleared here.
            await this.TimerClient
                      .CurrentCourseRequestResetAsync(new CurrentCourseRequestResetInfo(this.CourseId))
                      .ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            this._logger.LogErrorWithCallerName(ex, "{0}|", nameof(this.SendRaceResetToServer));
            throw;
        }
    }

    /// <summary>
    /// The eventNumber and heatNumber parameters set the local numbers and the start list query.
    /// The event object itself is always read from the server's current event for this course, so
    /// the two can differ if the server is ahead.
    /// </summary>
    private async Task SetCurrentEventHeat(int eventNumber, int heatNumber)
    {
        try
        {
            this.CurrentEvent = await this
                                      .TimerClient.GetCurrentSwimEventAsync(new GetCurrentSwimEventInfo(this
                                                                                 .CourseId));
            // EventHeatChangeEnabled is held false while the event, heat, selection and title are
            // updated together. It is set back to true before the heat is fetched.
            this.EventHeatChangeEnabled = false;
            this.EventNumber = eventNumber;
            this.HeatNumber = heatNumber;
            // The selected event is matched by Id in the session's own list, not by reference. An
            // event outside the session leaves SelectedEvent null, and the title then falls back
            // to the bare event number.
            this.SelectedEvent = this.CurrentSession
                                     .Events.FirstOrDefault(e => e.Id == this.CurrentEvent.Id);
            this.SelectedEventTitle = this.SelectedEvent?.NumberDescriptionAndRound ?? this.EventNumber.ToString();
            this.EventHeatChangeEnabled = true;

            var newCurrentHeat = await this
                                       .TimerClient
                                       .GetCurrentSwimHeatAsync(new GetCurrentSwimHeatInfo(this.CourseId, "Lanes"))
                                       .ConfigureAwait(true);
            // Fields are copied onto the existing CurrentHeat object instead of replacing it. Code
            // holding a reference to CurrentHeat keeps seeing the same instance.
            this.CurrentHeat.RaceOptions = newCurrentHeat.RaceOptions;
            this.CurrentHeat.Distance = newCurrentHeat.Distance;
            this.CurrentHeat.PoolUnit = newCurrentHeat.PoolUnit;
            this.CurrentHeat.PoolLength = newCurrentHeat.PoolLength;
            this.CurrentHeat.TimingResolution = newCurrentHeat.TimingResolution;
            this.CurrentHeat.FirstLane = newCurrentHeat.FirstLane;
            this.CurrentHeat.RaceNumber = newCurrentHeat.RaceNumber;
            this.CurrentHeat.IsRelay = newCurrentHeat.IsRelay;
            this.CurrentHeat.StartTime = newCurrentHeat.StartTime;
            this.CurrentHeat.StartType = newCurrentHeat.StartType;

            this.CurrentHeat.RaceOptions = newCurrentHeat.RaceOptions;
            // HeatNumber comes from the parameter, not from newCurrentHeat. The event and both
            // ends come from the event just read from the server.
            this.CurrentHeat.HeatNumber = heatNumber;
            this.CurrentHeat.SwimEvent = this.CurrentEvent;
            this.CurrentHeat.StartEnd = this.CurrentEvent.StartEnd;
            this.CurrentHeat.FinishEnd = this.CurrentEvent.FinishEnd;

            // Athlete names and teams on every lane controller, active or not, are cleared before
            // the new heat is announced.
            foreach (var activeLane in this.LaneControllers.ToList())
            {
                activeLane.AthleteName = null;
                activeLane.AthleteTeam = null;
            }

            // CurrentRaceChangedEvent is published before athletes are re-resolved below.
            // Subscribers receive the heat while lane Athlete references may still be stale.
            this._eventAggregator.GetEvent<CurrentRaceChangedEvent>()
                .Publish(this.CurrentHeat);

            var activeLanes = this.LaneControllers.Where(lc => lc.IsActive)
                                  .ToList();

            foreach (var activeLane in activeLanes.ToList())
            {
                if (this.CurrentHeat.IsRelay)
                {
                    // In a relay, the lane-level athlete is dropped, and each relay swimmer is
                    // resolved separately.
                    activeLane.Lane.Athlete = null;

                    foreach (var relayAthleteCurrent in activeLane.Lane.RelayAthletes.ToList())
                    {
                        if (relayAthleteCurrent.Athlete != null)
                        {
                            // Only relay entries that already had an Athlete are re-resolved. A
                            // null AthleteId is looked up as -1. A missing dictionary or id sets
                            // Athlete to null, and that entry's team step is then skipped.
                            var relayAthlete = relayAthleteCurrent;
                            relayAthlete.Athlete = this._athletesDictionary
                                                       ?.GetValueOrDefault(relayAthleteCurrent.AthleteId ?? -1);
                        }

                        if (relayAthleteCurrent.Athlete != null)
                        {
                            var athlete = relayAthleteCurrent.Athlete;
                            // The team is looked up by the freshly resolved athlete's TeamId and
                            // assigned onto the shared athlete object from the dictionary.
                            athlete.Team = this._teamsDictionary?.GetValueOrDefault(relayAthleteCurrent.Athlete.TeamId);
                        }
                    }
                }
                else
                {
                    var lane = activeLane.Lane;
                    // For individual events the lane's athlete is rebuilt from AthleteId. It is
                    // null when there is no id, no dictionary, or no matching entry.
                    lane.Athlete = activeLane.Lane.AthleteId.HasValue
                                       ? this._athletesDictionary?.GetValueOrDefault(activeLane.Lane.AthleteId.Value)
                                       : null;
                }
            }

            // Raised after all lanes are updated, so bindings to CurrentHeat re-read the completed
            // state.
            this.RaisePropertyChanged(nameof(this.CurrentHeat));

            // The start list is refreshed last, using the current session id and the caller's
            // event and heat numbers.
            await this.UpdateStartList(this.CurrentSession.Id, eventNumber, heatNumber).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            this._logger.LogErrorWithCallerName(ex, "{0}|", nameof(this.SetCurrentEventHeat));
            throw;
        }
    }

    public async Task SetCurrentRaceDistance(int distance)
    {
        try
        {
            // Sends the new distance for this course only. The local CurrentHeat.Distance is not
            // changed here; SetCurrentEventHeat copies it in from the server.
            await this.TimerClient
                      .ChangeCurrentRaceDistanceAsync(new ChangeCurrentRaceDistanceInfo(this.CourseId,
                                                                                        distance))
                      .ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            this._logger.LogErrorWithCallerName(ex, "{0}|", nameof(this.SetCurrentRaceDistance));
            throw;
        }
    }
}
