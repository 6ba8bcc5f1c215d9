/*
 * Carries out the client race controller's session and lane actions against the timer server for
 * the course in CourseId. It switches the current session, pulls lane timing status and start
 * reactions, and sends per-lane actions (finish arm, disqualify, minus touch) to the
 * ClientLaneController with the same lane number. Most server failures are logged and rethrown,
 * but GetRaceRunningStatus and ManualStart only log them. ChangeCurrentSession turns off
 * EventHeatChangeEnabled while it settles the event and heat, and turns it back on before clearing
 * lanes and splits.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Extensions;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.Interfaces;
using LanviTia.Gen7.Swimming.Common.Properties;
using LanviTia.Gen7.Swimming.Common.Settings;
using LanviTia.Gen7.Swimming.WpfCommon.Interfaces;
using LanviTia.WpfHelpers.Data;
using MoreLinq;

namespace LanviTia.Gen7.Swimming.WpfCommon.Controllers;

public sealed partial class ClientRaceController : ModelBase
{
    #region Functions

    /// <summary>
    /// Loads the session together with its events, meet, settings and per-course lane mappings. If
    /// the server returns null, it returns before changing any state or raising
    /// CurrentSessionChanged.
    /// </summary>
    private async Task ChangeCurrentSession(int sessionId)
    {
        try
        {
            var session = await TimerClient.GetSessionAsync(sessionId, nameof(Session.Events), nameof(Session.SwimMeet),
                    nameof(Session.Settings), $"{nameof(Session.Settings)}.{nameof(SessionSpecificSettings.PerCourseLaneMappings)}")
                .ConfigureAwait(true);

            if (session == null)
            {
                return;
            }

            // Stays false while CurrentSession and the server's current event and heat are
            // rewritten, and is set back to true only after SetCurrentEventHeatAsync succeeds.
            EventHeatChangeEnabled = false;

            CurrentSession = session;
            CurrentSessionChanged?.Invoke(this, new(session));

            var currentServerEvent =
                await TimerClient.GetCurrentEventHeatAsync(new GetCurrentEventHeatInfo(CourseId));

            // Event 0 is always filtered out. If the server has no current event number, the
            // lowest-numbered event is used. Otherwise the event with that number is used, for
            // example server event 3 picks session event 3, or null if the session has no event 3.
            var swimEvent = currentServerEvent.EventNumber is null
                ? CurrentSession.Events.Where(static e => e.EventNumber != 0).OrderBy(static evt => evt.EventNumber)
                    .FirstOrDefault()
                : CurrentSession.Events.Where(static e => e.EventNumber != 0)
                    .FirstOrDefault(e => e.EventNumber == currentServerEvent.EventNumber.Value);

            // A server event number of 0 would be filtered out above and give null, so the lowest
            // non-zero event is chosen instead.
            if (currentServerEvent.EventNumber == 0)
            {
                swimEvent = CurrentSession.Events.Where(static e => e.EventNumber != 0).OrderBy(static evt => evt.EventNumber)
                    .FirstOrDefault();
            }

            // Creates event 1 when nothing matched, for example in a session with no non-zero
            // events.
            swimEvent ??=
                await TimerClient.CreateEventAsync(new CreateEventInfo(CourseId, 1, -1)).ConfigureAwait(true);

            // Checks the session as loaded, so event 0 is created only when the fetched events do
            // not already contain one.
            if (session.Events.All(static e => e.EventNumber != 0))
            {
                await TimerClient.CreateEventAsync(new CreateEventInfo(CourseId, 0, -1)).ConfigureAwait(true);
            }

            // Keeps the server's heat number, or uses heat 1 if it has none.
            await TimerClient.SetCurrentEventHeatAsync(new(CourseId, swimEvent.Id, currentServerEvent?.HeatNumber ?? 1))
                .ConfigureAwait(true);
            
            EventHeatChangeEnabled = true;

            // Clears the lanes on the server first and then clears each local lane controller's
            // splits.
            await TimerClient.ClearLanesAsync(new(CourseId)).ConfigureAwait(true);
            LaneControllers.ForEach(static lc => lc.ClearSplits());
        }
        catch (Exception exception)
        {
            _logger.LogErrorWithCallerName(exception, "{0}|");
            throw;
        }
    }

    public void ClosePopups()
    {
        // Closes only the final-time backup popup on each lane.
        foreach (var laneController in LaneControllers)
        {
            laneController.FinalTimeBackupPopupOpen = false;
        }
    }

    public void CurrentRaceOptionsChangedEvent(CurrentRaceOptionsChangedEventInfo info)
    {
        // With no current heat the new race options are discarded.
        if (CurrentHeat == null)
        {
            return;
        }

        CurrentHeat.RaceOptions = info.RaceOptions;
    }

    public event EventHandler<GenericEventArgs<Session?>>? CurrentSessionChanged;

    private void CurrentSessionOnPropertyChanged(object? sender, PropertyChangedEventArgs propertyChangedEventArgs)
    {
        // Only a change to FirstLane renumbers the lanes; other property changes are ignored.
        if (propertyChangedEventArgs.PropertyName == nameof(SessionSpecificSettings.FirstLane))
        {
            RefreshLaneNumbers();
        }
    }

    private void Disqualify(Lane lane)
    {
        var laneController = GetLaneController(lane);
        // Does nothing if no controller has this lane's number.
        laneController?.DqCommand.Execute();
    }

    public async Task EditFinishTime(int laneNumber, TimeSpan? time)
    {
        try
        {
            await TimerClient.SetLaneFinishTimeAsync(new(CourseId, laneNumber, time))
                .ConfigureAwait(false);
        }
        catch (Exception exception)
        {
            _logger.LogErrorWithCallerName(exception, "{0}|");
            throw;
        }
    }

    public event EventHandler<GenericEventArgs<int, int, bool>>? EventHeatChanged;

    private void FinishArm(Lane lane)
    {
        var laneController = GetLaneController(lane);
        laneController?.FinishArmCommand.Execute();
    }

    public void FinishArmAll()
    {
        // Works on a snapshot of the lane controllers. It arms only lanes that are active, have a
        // lane number other than -1, are not finished and have no backup A, B or C time. For
        // example, a lane with only BackupBTime set is skipped.
        foreach (var laneController in LaneControllers!.ToList().Where(static lc =>
                     lc.IsActive && lc.Lane.LaneNumber != -1 && !lc.IsFinished &&
                     lc is { Lane.BackupATime: null, Lane.BackupBTime: null, Lane.BackupCTime: null }))
        {
            _logger.LogDebug($"Calling {nameof(FinishArmAll)} on Lane {laneController.Lane.LaneNumber}");
            laneController.FinishArmCommand.Execute();
        }
    }

    private ClientLaneController? GetLaneController(Lane? lane)
    {
        // A null lane gives null. Otherwise it returns the first controller whose lane number
        // matches.
        return lane is null
            ? null
            : LaneControllers!.FirstOrDefault(lc => lc.Lane.LaneNumber == lane.LaneNumber);
    }

    private async Task GetLaneStatusFromServer()
    {
        try
        {
            var info = new GetCurrentSwimHeatStatusInfo(CourseId);
            var response = await TimerClient.GetCurrentSwimHeatStatusAsync(info).ConfigureAwait(true);

            // Pairs controllers with status entries by lane number. Controllers or status entries
            // without a partner are left unchanged.
            foreach (var (controller, value) in from controller in LaneControllers!.ToList()
                     join lane in response on controller.Lane?.LaneNumber equals lane.LaneNumber
                     select (controller, lane))
            {
                controller.NearEndTimingStatus = value.NearEndTimingStatus;
                controller.FarEndTimingStatus = value.FarEndTimingStatus;
                controller.Lane!.IsTurnedOff = value.IsTurnedOff;
            }
        }
        catch (Exception exception)
        {
            _logger.LogErrorWithCallerName(exception, "{0}|");
            throw;
        }
    }

    public async Task<bool> GetRaceRunningStatus()
    {
        try
        {
            // Registers this client as control for the course before reading the current heat.
            await TimerClient.RegisterControlForCourseAsync(new(CourseId)).ConfigureAwait(true);
            var currentHeat = await TimerClient.GetCurrentSwimHeatAsync(new(CourseId)).ConfigureAwait(true);

            // No current heat counts as not running.
            return currentHeat?.IsRunning ?? false;
        }
        catch (Exception exception)
        {
            // Any failure is logged as a warning and reported as not running instead of being
            // rethrown.
            _logger.LogWarningWithCallerName(exception.Message, "{0}|{1}");
            return false;
        }
    }

    private async Task GetStartReactionsFromServer()
    {
        try
        {
            var info = new GetCurrentStartReactionsInfo(CourseId);
            var response = await TimerClient.GetCurrentStartReactionsAsync(info).ConfigureAwait(true);

            // Each entry gives a lane number and its reaction. Entries for lanes without a
            // controller are skipped.
            foreach (var (laneNumber, startReaction) in response)
            {
                LaneControllers!.FirstOrDefault(lc => lc.Lane.LaneNumber == laneNumber)
                    ?.SetStartReaction(startReaction);
            }
        }
        catch (Exception exception)
        {
            _logger.LogErrorWithCallerName(exception, "{0}|");
            throw;
        }
    }

    /// <summary>
    /// Invokes the new split arrived.
    /// </summary>
    internal void InvokeNewSplitArrived() => NewSplitArrived?.Invoke(this, EventArgs.Empty);

    private void LaneControllerOnPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName != nameof(ClientLaneController.IsBackupFlagged))
        {
            return;
        }

        // Recomputed over all lanes rather than taken from the sender, so clearing one lane's flag
        // keeps this true while another lane is still flagged.
        BackupsAreFlagged = LaneControllers?.Any(static lc => lc.IsBackupFlagged) == true;
    }

    public event EventHandler? LanesChanged;

    private async void ManualStart(bool obj)
    {
        // With no timer client the manual start is skipped without logging.
        if (TimerClient == null)
        {
            return;
        }

        try
        {
            // Being async void, nothing awaits this, so failures are only logged below.
            await TimerClient.CurrentManualStartAsync(new CurrentCourseManualStartInfo(CourseId));
        }
        catch (Exception exception)
        {
            _logger.LogErrorWithCallerName(exception, "{0}|");
        }
    }

    private async void MinusTouch(Lane? lane)
    {
        if (lane == null!)
        {
            return;
        }

        // Lanes with no matching controller, or whose minus-touch command cannot run, return
        // before any dialog is shown.
        var laneController = LaneControllers!.FirstOrDefault(lc => lc.Lane.LaneNumber == lane.LaneNumber);
        if (laneController is null)
        {
            return;
        }

        if (!laneController.MinusTouchCommand.CanExecute(null))
        {
            return;
        }

        // The question offers two actions and a cancel, and the chosen answer is passed unchanged
        // as the minus-touch command's parameter.
        var result = await _dialogService.ShowQuestionWithAnswersAsync(
            $"{Resources.MinusTouch} {Resources.Lane} {laneController.Lane!.LaneNumber}?",
            Resources.MinusTouch + " & " + Resources.SplitArm,
            Resources.MinusTouch,
            Resources.Cancel).ConfigureAwait(true);

        laneController.MinusTouchCommand.Execute(result);
    }

    #endregion
}
