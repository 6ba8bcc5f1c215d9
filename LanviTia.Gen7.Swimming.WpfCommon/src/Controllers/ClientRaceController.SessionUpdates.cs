/*
 * Keeps the client race controller in step with the timer server for one course: start-up session
 * recovery, resync after a firmware update, lane arming and toggling, start list refresh and
 * pushing event edits. SetSessionFirstTime branches on what the server reports. It may recover the
 * running race, reset it and adopt the server's session, confirm the current session with the
 * user, or raise NewSessionNeeded. All of this goes through the shared TimerClient, dialog
 * service, LaneControllers and the CurrentSession/CurrentEvent/CurrentHeat state. The async
 * methods log failures with their own name and rethrow, so callers still see the exception.
 */
using LanviTia.Gen7.Swimming.ClientShared;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Extensions;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.Interfaces;
using LanviTia.Gen7.Swimming.Common.Properties;
using LanviTia.Gen7.Swimming.Common.Settings;
using LanviTia.Gen7.Swimming.WpfCommon.Helpers;
using LanviTia.Gen7.Swimming.WpfCommon.Interfaces;
using LanviTia.WpfHelpers.Data;
using Microsoft.Extensions.Logging;

namespace LanviTia.Gen7.Swimming.WpfCommon.Controllers;

public sealed partial class ClientRaceController : ModelBase
{
    #region Methods

    /// <summary>
    /// Registers control of the course before any query, then uses the server's current event/heat,
    /// running flag and session to choose among recovery, reset, confirmation or a request for a
    /// new session.
    /// </summary>
    public async Task SetSessionFirstTime()
    {
        try
        {
            var controlledCourse = await TimerClient.RegisterControlForCourseAsync(new RegisterControlForCourseInfo(CourseId)).ConfigureAwait(true);
            // The check below uses "is not > 0", so a null, zero or negative number counts as no
            // race. For example, event 3 with heat null raises NewSessionNeeded with false.
            var currentEventHeat = await TimerClient.GetCurrentEventHeatAsync(new GetCurrentEventHeatInfo(CourseId)).ConfigureAwait(true);

            // If there is not a current event, try to act smartly
            if (currentEventHeat.EventNumber is not > 0 || currentEventHeat.HeatNumber is not > 0)
            {
                // If server is not running a race, then we need a new
                // session selected.  So, raise the event for that and return
                NewSessionNeeded?.Invoke(this, new GenericEventArgs<bool?>(false));
                return;
            }

            // If server is running a race, need to determine if
            // the running race is the one to be recovered.  Then run
            // either the current race or a new session to be loaded.

            // First check if the server is using the CurrentSession.  If not, switch
            var currentHeatInfo = await TimerClient.GetCurrentSwimHeatAsync(new GetCurrentSwimHeatInfo(CourseId)).ConfigureAwait(true);
            if (currentHeatInfo.IsRunning)
            {
                // It is running, see if they want to continue to run current race
                var keepRunning = await _dialogService.ShowYesNoQuestionAsync("A race is currently running. Would you like to keep running this race?")
                    .ConfigureAwait(true);

                // Keeping the race hands off to RecoverCurrentlyRunningRace and skips the rest.
                // Declining resets the race on the server and re-reads the event, session and
                // event/heat after the reset.
                if (keepRunning)
                {
                    await RecoverCurrentlyRunningRace().ConfigureAwait(true);
                    return;
                }

                //  They selected a new race
                await SendRaceResetToServer().ConfigureAwait(true);

                // Get the details of the current event
                var swimEvent = await TimerClient.GetCurrentSwimEventAsync(new GetCurrentSwimEventInfo(CourseId)).ConfigureAwait(true);

                // Get the session based upon the current event details
                var currentSession = await TimerClient.GetSessionAsync(swimEvent.SessionId).ConfigureAwait(true);

                // Get the event/heat that is current
                var runningEventHeat = await TimerClient.GetCurrentEventHeatAsync(new GetCurrentEventHeatInfo(CourseId)).ConfigureAwait(true);

                // Finally, change the session and do all the appropriate
                // events to sync the server, UI, and configuration
                await ChangeCurrentSession(currentSession.Id);
                // The session is changed before the event/heat. Null numbers from the server
                // become -1, and a null AlreadyUsed becomes false.
                await ChangeCurrentEventHeat(runningEventHeat.EventNumber ?? -1, runningEventHeat.HeatNumber ?? -1, runningEventHeat.AlreadyUsed ?? false);
                return;
            }

            // Server is not already running a race so let user pick
            var swimEvent1 = await TimerClient.GetCurrentSwimEventAsync(new GetCurrentSwimEventInfo(CourseId)).ConfigureAwait(true);

            var currentSession1 = await TimerClient.GetSessionAsync(swimEvent1.SessionId).ConfigureAwait(true);
            // The meet is fetched with its Sessions so both it and the session can be formatted
            // into the prompt below.
            var meet = await TimerClient.GetSwimMeetAsync(currentSession1.SwimMeetId, "Sessions").ConfigureAwait(true);

            var result = await _dialogService
                .ShowQuestionWithAnswersAsync(
                    string.Format(Resources.WouldYouLikeToChangeMeetSession, meet, currentSession1),
                    Resources.UseCurrent,
                    Resources.SelectDifferent)
                .ConfigureAwait(true);

            // Only an explicit false leads to a new-session request. Any other answer keeps the
            // server's current session.
            if (result == false)
            {
                NewSessionNeeded?.Invoke(this, new GenericEventArgs<bool?>(false));
                return;
            }

            // Activates the course and pins the confirmed session on the server before any lane
            // mapping is chosen.
            await TimerClient.ActivateCourseAsync(new ActivateCourseInfo(CourseId)).ConfigureAwait(true);
            await TimerClient.SetCurrentSessionAsync(new SetCurrentSessionInfo(CourseId, currentSession1.Id)).ConfigureAwait(true);

            // A SerialUsb backplane always activates mapping 0. Otherwise a mapping is activated
            // only when the session has a serial course config id above zero for
            // ClientConstants.CurrentCourseId, and that id is the one used.
            if (TimerClient.ServerInfo.BackplaneType == BackplaneType.SerialUsb)
            {
                await TimerClient.ActivateLaneMappingAsync(new ActivateLaneMappingInfo(CourseId, 0)).ConfigureAwait(true);
            }
            else if (currentSession1.GetSerialCourseConfigId(ClientConstants.CurrentCourseId) > 0)
            {
                await TimerClient.ActivateLaneMappingAsync(
                    new ActivateLaneMappingInfo(
                        CourseId,
                        currentSession1.GetSerialCourseConfigId(ClientConstants.CurrentCourseId))).ConfigureAwait(true);
            }
        }
        catch (Exception e)
        {
            _logger.LogErrorWithCallerName(e, "{0}|", nameof(SetSessionFirstTime));
            throw;
        }
    }

    /// <summary>
    /// Does nothing when no controller exists for the lane.
    /// </summary>
    private void SplitArm(Lane lane) => GetLaneController(lane)?.SplitArmCommand.Execute();

    public void SplitArmAll()
    {
        // Arms only active, unfinished lanes that have a real lane number (not -1). ToList takes a
        // snapshot before any command runs.
        foreach (var laneController in LaneControllers.Where(lc => lc.IsActive && (lc.Lane.LaneNumber != -1) && !lc.IsFinished).ToList())
        {
            laneController.SplitArmCommand.Execute();
        }
    }

    /// <summary>
    /// Re-applies the last known session and event/heat to the server after a firmware update. It
    /// does nothing when no session is loaded.
    /// </summary>
    public async Task TimerServerFirmwareUpdated()
    {
        try
        {
            if (CurrentSession is null)
            {
                return;
            }

            // Client doesn't know if server power was switched off while Client was on
            await TimerClient.RegisterControlForCourseAsync(new RegisterControlForCourseInfo(CourseId)).ConfigureAwait(true);
            await TimerClient.SetCurrentSessionAsync(new SetCurrentSessionInfo(CourseId, CurrentSession.Id)).ConfigureAwait(true);
            // Assumes that a loaded session also has a current event and heat. If either is null,
            // the exception is logged and rethrown by the catch below.
            await TimerClient.SetCurrentEventHeatAsync(new SetCurrentEventHeatInfo(CourseId, CurrentEvent!.Id, CurrentHeat!.HeatNumber)).ConfigureAwait(true);

            _logger.LogInformation("Firmware Update Status: Set server to last known M/S/E/H settings");

            // Asks the server for the backplane type again instead of reading the cached
            // ServerInfo.
            var backplaneType = await TimerClient.GetBackplaneTypeAsync().ConfigureAwait(true);

            // The course is reactivated only for a serial USB backplane or when the session has a
            // serial course config.
            if (backplaneType == BackplaneType.SerialUsb || CurrentSession?.GetSerialCourseConfigId(ClientConstants.CurrentCourseId) > 0)
            {
                await TimerClient.ActivateCourseAsync(new ActivateCourseInfo(CourseId)).ConfigureAwait(true);
            }
        }
        catch (Exception e)
        {
            _logger.LogErrorWithCallerName(e, "{0}|", nameof(TimerServerFirmwareUpdated));
            throw;
        }
    }

    /// <summary>
    /// Does nothing when no controller exists for the lane.
    /// </summary>
    private void ToggleLane(Lane lane) => GetLaneController(lane)?.ToggleOnOffCommand.Execute();

    /// <summary>
    /// Runs on the UI thread so the plus/minus touch buttons re-query CanExecute there.
    /// </summary>
    internal void UpdatePlusMinusTouchCommands() => _execute.OnUIThread(() =>
    {
        PlusTouchCommand.RaiseCanExecuteChanged();
        MinusTouchCommand.RaiseCanExecuteChanged();
    });

    #region Changes to this session

    /// <summary>
    /// Fetches the start list with its Lanes. A null Lanes collection leaves the athlete names and
    /// teams on the controllers unchanged.
    /// </summary>
    private async Task UpdateStartList(int sessionId, int eventNumber, int heatNumber)
    {
        try
        {
            var getStartList = new GetStartListInfo(ClientConstants.CurrentCourseId, sessionId, eventNumber, heatNumber);
            var startList = await TimerClient.GetStartListAsync(getStartList, "Lanes").ConfigureAwait(true);

            _logger.LogInformation($"New StartList {startList.EventNumber}/{startList.HeatNumber} {startList.EventTitle}");

            if (startList.Lanes is null)
            {
                return;
            }

            // Pairs controllers and start list lanes by lane number. A controller with no Lane
            // yields a null key and never matches.
            var matched = LaneControllers
                .Join(
                    startList.Lanes,
                    controller => controller.Lane?.LaneNumber,
                    lane => lane.LaneNumber,
                    (controller, lane) => (controller, lane))
                .ToList();

            // Names and teams are cleared only when nothing matched. After a partial match,
            // unmatched controllers keep their old values: with start list lanes 1–4 and
            // controllers 1–8, lanes 5–8 still show the previous athletes.
            if (matched.Any())
            {
                foreach (var (laneController, startListLane) in matched)
                {
                    // Formats the name with the session's NameFormat and NameCasing settings, so
                    // CurrentSession must be set here.
                    laneController.AthleteName = NameFormatHelpers.GetDisplayString(
                        startListLane.LastName,
                        startListLane.FirstName,
                        CurrentSession!.Settings.NameFormat,
                        CurrentSession.Settings.NameCasing);
                    laneController.AthleteTeam = startListLane.Team;
                }
            }
            else
            {
                foreach (var laneController in LaneControllers)
                {
                    laneController.AthleteName = null;
                    laneController.AthleteTeam = null;
                }
            }
        }
        catch (Exception e)
        {
            _logger.LogErrorWithCallerName(e, "{0}|", nameof(UpdateStartList));
            throw;
        }
    }

    /// <summary>
    /// Overwrites the caller's RaceOptions from the session settings before sending. A missing
    /// current heat is sent as heat -1. ConfigureAwait(false) lets the continuation, which only
    /// logs, run off the UI thread.
    /// </summary>
    public async Task UpdateSwimEvent(SwimEvent swimEvent)
    {
        swimEvent.RaceOptions = SwimEvent.FarEndSplitOn(swimEvent, CurrentSession!.Settings);

        var updateSwimEvent = new UpdateSwimEventInfo(CourseId, CurrentHeat?.HeatNumber ?? -1, swimEvent);
        try
        {
            await TimerClient.UpdateSwimEventAsync(updateSwimEvent).ConfigureAwait(false);
        }
        catch (Exception e)
        {
            _logger.LogErrorWithCallerName(e, "{0}|", nameof(UpdateSwimEvent));
            throw;
        }
    }


    #endregion

    #endregion
}
