/*
 * Runs the dive-level commands of the run-event screen: balking, failing, editing, clearing judge
 * awards, cutting or disqualifying divers, and moving between dives. The can-execute predicates
 * enable these commands based on whether a current dive or diver exists, whether the judges'
 * control is initialized, or whether AllJudgesIn holds. Each navigation method follows the same
 * order: CleanUpCurrentDiver turns judge input off and detaches the award handler, the event
 * pointer moves, UpdateCurrentAndOnDeck refreshes the screen, and a finally block sets
 * _judgesEnabled back to true even if a step throws. Status changes to a dive run with
 * AwardsItemChanged detached and reattach it before SaveAndUpdateCurrentDive, while the cut and
 * edit paths write through a resolved generic repository and then back up.
 */
using LanviTia.CommonData.BaseClasses;
using LanviTia.Gen7.Diving.Common.BaseClasses;
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Helpers;
using LanviTia.Gen7.Diving.Common.Models;
using LanviTia.Gen7.Diving.Common.Properties;
using LanviTia.Gen7.Diving.DataAccess;
using LanviTia.Gen7.Diving.DataAccess.Helpers;
using LanviTia.Gen7.Diving.WpfCommon.ViewModels;
using LanviTia.Gen7.Diving.Common.Interfaces;
using LanviTia.JudgesControlData;
using LanviTia.WpfHelpers.Data;
using LanviTia.WpfHelpers.Data.Commands;
using Microsoft.Extensions.Logging;
using MoreLinq;
using Prism.Ioc;
using Prism.Regions;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using LanviTia.Gen7.Diving.WpfCommon.Controls;
using LanviTia.Gen7.Diving.WpfCommon.Interfaces;

namespace LanviTia.Gen7.Diving.RunEventModule.ViewModels;

public partial class RunEventViewModel : ModelBase, INavigationAware, INavigationDepth
{
    /// <summary>
    /// Runs after the balk confirmation and toggles the balk: a balked dive is un-balked, otherwise
    /// it is balked only when every judge has entered, else it is only pre-balked.
    /// </summary>
    private void BalkCurrentDiveCallback(bool confirmed)
    {
        if (confirmed && CurrentDive != null)
        {
            // The handler is detached so that AwardsItemChanged does not run for any award changes
            // made while the status is being toggled.
            CurrentDive.Awards.ItemChanged -= AwardsItemChanged;
            // b4b is true when an existing balk was removed; it only picks the label written to
            // the log.
            bool b4b;
            if (CurrentDive.DiveStatus.HasFlag(DiveStatus.Balked))
            {
                CurrentDive.RemoveBalk();
                b4b = true;
            }
            else
            {
                if (AllJudgesIn())
                {
                    CurrentDive.Balk();
                    b4b = false;
                }
                else
                {
                    // With judges still missing, PreBalk is applied and the method returns early
                    // without saving or logging, but it still reattaches the handler first.
                    CurrentDive.PreBalk();
                    CurrentDive.Awards.ItemChanged += AwardsItemChanged;
                    return;
                }
            }

            CurrentDive.Awards.ItemChanged += AwardsItemChanged;
            SaveAndUpdateCurrentDive();

            _logger.ScoresIn(CurrentDive, CurrentDiver!, b4b ? Resources.RemoveBalk : Resources.Balk);

            if (CurrentDive != null)
            {
                // The status is compared with equality rather than HasFlag, so only a status that
                // is exactly Failed shows the Unfail label.
                FailLabel = CurrentDive.DiveStatus == DiveStatus.Failed ? Resources.Unfail : Resources.Fail;
                UpdatePenaltyTypes();
            }
        }
    }

    private bool CanAssessPenalty(object? arg)
    {
        return CurrentDive != null;
    }

    private bool CanBalkCurrentDive()
    {
        return CurrentDive != null;
    }

    private bool CanClearJudge(JudgesAward? award)
    {
        return CurrentDive != null && award != null;
    }

    private bool CanClearJudgeByNumber(int? arg)
    {
        return CurrentDive != null;
    }

    private bool CanCutDiver()
    {
        return CurrentDiver != null;
    }

    /// <summary>
    /// The five judges-screen predicates (call, demo, judging, setup, waiting) all share this same
    /// test on the judges' control.
    /// </summary>
    private bool CanEnterJudgesCall()
    {
        return _judgesControl != null && _judgesControl.IsInitialized;
    }

    private bool CanEnterJudgesDemo()
    {
        return _judgesControl != null && _judgesControl.IsInitialized;
    }

    private bool CanEnterJudgesJudging()
    {
        return _judgesControl != null && _judgesControl.IsInitialized;
    }

    private bool CanEnterJudgesSetup()
    {
        return _judgesControl != null && _judgesControl.IsInitialized;
    }

    private bool CanEnterJudgesWaiting()
    {
        return _judgesControl != null && _judgesControl.IsInitialized;
    }

    private bool CanFailCurrentDive()
    {
        return CurrentDive != null;
    }


    private bool CanGoToFirstUncompletedDive()
    {
        return CurrentEvent.CanGoToFirstUncompletedDive();
    }

    /// <summary>
    /// Checks the first skipped dive, which matches MoveToFirstSkippedDive used by
    /// GoToLastSkippedDive.
    /// </summary>
    private bool CanGoToLastSkippedDive()
    {
        return CurrentEvent.CanGoToFirstSkippedDive();
    }

    private bool CanGoToNextDive()
    {
        // Moving forward needs a complete set of awards, so the command stays disabled until every
        // judge has entered.
        return AllJudgesIn() && CurrentEvent.CanMoveToNextDiver();
    }

    private bool CanGoToPreviousDive()
    {
        return CurrentEvent.CanMoveToPreviousDiver();
    }

    private bool CanLastDiverGoToLastCompletedDive()
    {
        // Enabled only when the last-diver pointer is at least two behind the current pointer,
        // e.g. current 5 and last 3 gives true, last 4 gives false.
        return _lastDiverPointer < CurrentEvent.CurrentDiverPointer - 1;
    }

    private bool CanLastDiverGoToNextDive()
    {
        return _lastDiverPointer < CurrentEvent.CurrentDiverPointer - 1;
    }

    private bool CanLastDiverGoToPreviousDive()
    {
        return _lastDiverPointer > 0;
    }

    private bool CanRequestJudge(MouseEventArgs? arg)
    {
        return CurrentDive != null && SelectedJudge != null;
    }

    private bool CanResetDive()
    {
        return CurrentDive != null;
    }

    /// <summary>
    /// Send and Skip use opposite tests on AllJudgesIn, so while that result holds, exactly one of
    /// them is enabled.
    /// </summary>
    private bool CanSendScores()
    {
        return AllJudgesIn();
    }

    private bool CanSkip()
    {
        return !AllJudgesIn();
    }

    private void CleanUpCurrentDiver()
    {
        // Judge input stays off until the caller's finally block sets _judgesEnabled back to true.
        _judgesEnabled = false;
        // The judges are cleared twice, 500 ms apart, on a background task that is not awaited, so
        // this method returns before either clear finishes.
        Task.Run(async () =>
        {
            _judgesControl.ClearAllJudges();
            await Task.Delay(500);
            _judgesControl.ClearAllJudges();
        });

        // Judges is nulled and the award handler detached only when there is a current dive.
        if (CurrentDive != null)
        {
            Judges = null!;
            CurrentDive.IsBeingScored = false;
            CurrentDive.Awards.ItemChanged -= AwardsItemChanged;
        }
    }

    private void ClearAward(JudgesAward judgesAward)
    {
        // The hardware slot for this judge is cleared first, then every award field on the model
        // is reset.
        _judgesControl.ClearOneJudge(judgesAward.JudgeNumber);
        judgesAward.ChangeRequested = false;
        judgesAward.OriginalAward = null;
        judgesAward.TakeAverage = false;
        judgesAward.Award = null;
        judgesAward.OutOfRange = false;
    }


    private void ClearJudge(JudgesAward jAward)
    {
        var jNum = jAward.JudgeNumber;
        // Captured before the clear, because clearing an award makes AllJudgesIn false.
        var wasBingo = AllJudgesIn();
        ClearAward(jAward);
        CurrentDive!.Unscore();
        IsBingo = false;
        ScoresSent = false;

        if (wasBingo)
        {
            // If the dive had been complete, the judges are put back into judging so the cleared
            // judge can re-enter.
            JudgesJudging();
        }

        SaveAndUpdateCurrentDive(false);

        // Judge numbers are 1-based, so judge 3 is reselected from index 2.
        SelectedJudge = Judges[jNum - 1];
    }

    private void ClearJudgeByNumber(int? obj)
    {
        if (obj != null)
        {
            // SelectedJudge is set before the clear and again after it, and a null number is
            // ignored.
            SelectedJudge = Judges[obj.Value - 1];
            ClearJudge(SelectedJudge);
            SelectedJudge = Judges[obj.Value - 1];
        }
    }

    private void ClearLeaderboard()
    {
        _scoreboards.Where(s => s.IsInitialized)
            .ForEach(s => { s.ClearLeaderboard(); });
    }

    private void ClearScorebaordAndLeaderboard()
    {
        _scoreboards.Where(s => s.IsInitialized)
            .ForEach(s => { s.ClearScoreboard(); });
        _scoreboards.Where(s => s.IsInitialized)
            .ForEach(s => { s.ClearLeaderboard(); });
    }

    private void ClearScoreboard()
    {
        _scoreboards.Where(s => s.IsInitialized)
            .ForEach(s => { s.ClearScoreboard(); });

        _judgesControl.SetEventString(string.Empty);
        // The short event string is blanked as an empty string padded to 22 characters.
        _judgesControl.SetEventStringShort(string.Empty.ExactPad(22));
    }

    private void CommError(object? sender, CommErrorEventArgs e)
    {
        var message = string.Empty;
        // Codes 1 to 5 are logged by name and any other code is logged as its number.
        switch (e.Error)
        {
            case 1:
                message = "USB_ERROR_CHECKSUM";
                break;
            case 2:
                message = "USB_ERROR_FRAMING";
                break;
            case 3:
                message = "USB_ERROR_BADCHALLENGERESPONSE";
                break;
            case 4:
                message = "USB_ERROR_BAD_PROTOCOL";
                break;
            case 5:
                message = "USB_ERROR_MESSAGE_BUFFER_FULL";
                break;
            default:
                message = e.Error.ToString();
                break;
        }

        _logger.LogError("Comm Error: " + message);
    }

    /// <summary>
    /// An async void event handler: a change to dive number or tower level resends the dive result
    /// and diver info, and a change to the degree of difficulty also rescores the dive when it
    /// already has a score.
    /// </summary>
    private async void CurrentDiveOnPropertyChanged(object? sender, PropertyChangedEventArgs args)
    {
        if (args.PropertyName == "DiveNumber" || args.PropertyName == "TowerLevel")
        {
            await _scoreboards.Where(s => s.IsInitialized).ForEachAsync(s => s.SendDiveResultAsync(CurrentDive!));
            await SendCurrentDiverInfoToTerminals();
        }
        else if (args.PropertyName == "DegreeOfDifficulty")
        {
            if (CurrentDive!.Score != null)
            {
                CurrentDive.CalculateScore();
                // The diver total is the sum of all dive scores plus any starting score, e.g.
                // scores 50.0, 45.5 and one unscored dive plus a start of 10 gives 105.5, since
                // Sum skips null scores.
                CurrentDive.Diver.TotalScore = CurrentDive.Diver.Dives.Sum(d => d.Score)
                                               + (CurrentDive.Diver.StartingScore ?? 0);
            }

            await _scoreboards.Where(s => s.IsInitialized).ForEachAsync(s => s.SendDiveResultAsync(CurrentDive!));
            await SendCurrentDiverInfoToTerminals();
        }
    }

    private void CurrentEventOnPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // When the round advances past 1, ranks are set for the round just finished, e.g.
        // CurrentRound 3 calls SetRankAfterRound(2).
        if (e.PropertyName == "CurrentRound" && CurrentEvent!.CurrentRound > 1)
        {
            SetRankAfterRound(CurrentEvent.CurrentRound - 1);
        }
    }

    /// <summary>
    /// Works on three cases: a disqualified diver can be restored, a cut diver can be uncut, and
    /// otherwise a three-answer dialog offers cut, DQ or cancel; declining any prompt returns with
    /// nothing changed.
    /// </summary>
    private async void CutDiver()
    {
        if (CurrentDiver!.IsDisqualified)
        {
            if (await _dialogService.ShowYesNoQuestionAsync(string.Format(Resources.ConfirmUnDqDiver,
                    NameFormatter.GetFormattedNameForScreen(CurrentDiver))))
            {
                // Undoing a disqualification also clears the cut and the round of the cut.
                CurrentDiver.IsCut = false;
                CurrentDiver.IsDisqualified = false;
                CurrentDiver.CutAfterRound = null;
                using var genericRepository = _containerProvider.Resolve<IGenericRepository<DivingContext>>();
                genericRepository.Update(CurrentDiver);
                genericRepository.Backup(DataAccessHelpers.BackupLocation);
            }
            else
            {
                return;
            }
        }
        else
        {
            if (CurrentDiver.IsCut)
            {
                if (await _dialogService.ShowYesNoQuestionAsync(string.Format(Resources.ConfirmUncutDiver,
                        NameFormatter.GetFormattedNameForScreen(CurrentDiver))))
                {
                    CurrentDiver.IsCut = false;
                    CurrentDiver.CutAfterRound = null;
                    using var genericRepository = _containerProvider.Resolve<IGenericRepository<DivingContext>>();
                    genericRepository.Update(CurrentDiver);
                    genericRepository.Backup(DataAccessHelpers.BackupLocation);
                }
                else
                {
                    return;
                }
            }
            else
            {
                bool? res = await _dialogService.ShowQuestionWithAnswersAsync(string.Format(Resources.ConfirmCutDiver,
                    NameFormatter.GetFormattedNameForScreen(CurrentDiver)), Resources.Cut, Resources.DQ, Resources.Cancel);

                // A null answer means cancel, true means cut (with a reminder shown first), and
                // false means DQ.
                if (res == null)
                {
                    return;
                }
                else if (res.Value)
                {
                    await _dialogService.ShowMessageAsync(string.Format(Resources.DontForgetToScratchInMM, CurrentDiver.DisplayName));
                }


                CurrentDiver.IsCut = true;
                // Disqualified is set only for the DQ answer, while IsCut is set for both answers.
                CurrentDiver.IsDisqualified = res != null && res == false;
                // The cut round is the highest Order among scored dives, or 0 if none is scored,
                // e.g. scored orders 1, 2 and 3 give 3.
                CurrentDiver.CutAfterRound = CurrentDiver.Dives.Where(dv => dv.Score != null)
                    .DefaultIfEmpty(new Dive { Order = 0 })
                    .Max(dv => dv.Order);
                using var genericRepository = _containerProvider.Resolve<IGenericRepository<DivingContext>>();
                genericRepository.Update(CurrentDiver);
                genericRepository.Backup(DataAccessHelpers.BackupLocation);
            }
        }

        try
        {
            CleanUpCurrentDiver();
            CurrentEvent.RefreshOrderedDives();
            // After the change, the ordered dives are rebuilt and LastDive is located; if it is
            // found, play moves on from it, and otherwise the pointer is -1 and play falls back to
            // the first uncompleted dive.
            CurrentEvent.CurrentDiverPointer = CurrentEvent.OrderedDives.IndexOf(LastDive!);
            if (CurrentEvent.CurrentDiverPointer >= 0)
            {
                await GoToNextDiveAsync();
            }
            else
            {
                GoToFirstUncompletedDive();
            }
        }
        finally
        {
            _judgesEnabled = true;
        }
    }

    public void EditDive()
    {
        // Board and gender come from the diver's sub-event when it has one and from the event
        // otherwise, and high-school DDs apply for NFHS six- or eleven-dive sub-events or when the
        // event flag is set.
        var vm = new EditDiveViewModel
        {
            DivingBoard = CurrentDiver.SubEvent?.DivingBoard ?? CurrentEvent.DivingBoard,
            EventGender = CurrentDiver.SubEvent?.EventGender ?? CurrentEvent.EventGender,
            Order = CurrentDive!.Order,
            IsSynchro = CurrentEvent.IsSynchro,
            DiveNumber = CurrentDive.DiveNumber,
            DegreeOfDifficulty = CurrentDive.DegreeOfDifficulty,
            TowerLevel = CurrentDive.TowerLevel,
            ShowPlatformLevel = CurrentEvent.DivingBoard == DivingBoard.Platform,
            ShowSpringboardLevel = CurrentEvent.DivingBoard == DivingBoard.ComboSpringboard,
            UseHighSchoolDDs = CurrentDiver.SubEvent?.EventType is EventType.NfhsSixDive or EventType.NfhsElevenDive || CurrentEvent.UseHighSchoolDDs
        };
        
        _dialogService.ShowDialogFromViewModel(vm, EditDiveCallback);
    }

    private void EditDiveCallback(EditDiveViewModel vm)
    {
        if (vm.Confirmed)
        {
            CurrentDive!.DiveNumber = vm.DiveNumber;
            CurrentDive.DegreeOfDifficulty = vm.DegreeOfDifficulty;
            CurrentDive.TowerLevel = vm.TowerLevel;


            // Any edit marks the scores as not yet sent.
            ScoresSent = false;

            // Scored dives go through SaveAndUpdateCurrentDive, while unscored ones are written
            // and backed up directly through the repository.
            if (CurrentDive.Score.HasValue)
            {
                SaveAndUpdateCurrentDive();
            }
            else
            {
                using var genericRepository = _containerProvider.Resolve<IGenericRepository<DivingContext>>();
                genericRepository.Update(CurrentDive);
                genericRepository.Backup(DataAccessHelpers.BackupLocation);
            }
        }
    }

    private void FailCurrentDive()
    {
        // The question text depends on whether the Failed flag is set now, and the callback
        // toggles the flag.
        if (CurrentDive!.DiveStatus.HasFlag(DiveStatus.Failed))
        {
            _dialogService.ShowYesNoQuestionWithCallback(Resources.ReallyUnFail, FailCurrentDiveCallback);
        }
        else
        {
            _dialogService.ShowYesNoQuestionWithCallback(Resources.ReallyFail, FailCurrentDiveCallback);
        }
    }

    private void FailCurrentDiveCallback(bool confirmed)
    {
        if (confirmed && CurrentDive != null)
        {
            CurrentDive.Awards.ItemChanged -= AwardsItemChanged;
            bool fail;

            // Uses HasFlag, so a status with Failed among other flags is unfailed.
            if (CurrentDive.DiveStatus.HasFlag(DiveStatus.Failed))
            {
                CurrentDive.Unfail();
                fail = false;
            }
            else
            {
                CurrentDive.Fail();
                fail = true;
            }

            // Unlike the balk callback, the label and penalty types are updated here before the
            // handler is reattached and the dive saved.
            if (CurrentDive != null)
            {
                FailLabel = CurrentDive.DiveStatus == DiveStatus.Failed ? Resources.Unfail : Resources.Fail;
                UpdatePenaltyTypes();
            }

            CurrentDive.Awards.ItemChanged += AwardsItemChanged;
            SaveAndUpdateCurrentDive();

            _logger.ScoresIn(CurrentDive, CurrentDiver!, fail ? Resources.Fail : Resources.Unfail);

            // Failing can change whether the next and skip commands are enabled, so both are
            // refreshed on the UI thread.
            _execute.OnUIThread(GoToNextDiveCommand.RaiseCanExecuteChanged);
            _execute.OnUIThread(SkipDiveCommand.RaiseCanExecuteChanged);
        }
    }

    private bool FilterJudges(object obj)
    {
        if (obj is not JudgesAward j)
        {
            return false;
        }

        // Hides award rows beyond the judge pattern, e.g. with five judges, judges 6 and 7 are
        // filtered out.
        return j.JudgeNumber <= CurrentEvent.JudgePattern.NumberOfJudges;
    }

    private void GoBack()
    {
        _navigationService.Journal.GoBack();
    }

    /// <summary>
    /// Clears the current diver, jumps to the first uncompleted diver, refreshes the screen, and
    /// then turns judge input back on.
    /// </summary>
    private async void GoToFirstUncompletedDive()
    {
        try
        {
            CleanUpCurrentDiver();
            CurrentEvent.MoveToFirstUncompletedDiver();
            await UpdateCurrentAndOnDeck();
        }
        finally
        {
            _judgesEnabled = true;
        }
    }

    private async void GoToLastSkippedDive()
    {
        try
        {
            CleanUpCurrentDiver();
            CurrentEvent.MoveToFirstSkippedDive();
            await UpdateCurrentAndOnDeck();
        }
        finally
        {
            _judgesEnabled = true;
        }
    }

    private async void GoToNextDive()
    {
        await GoToNextDiveAsync();
    }

    /// <summary>
    /// Does nothing unless every judge is in.
    /// </summary>
    private async Task GoToNextDiveAsync()
    {
        if (AllJudgesIn())
        {
            var moveContinued = false;

            // A higher Order on deck than on the current dive means the round is ending; when
            // OnEndOfRound returns true, the move is handled there and skipped here.
            if (OnDeckDive?.Order > CurrentDive?.Order)
            {
                moveContinued = await OnEndOfRound(CurrentDive.Order);
            }

            if (!moveContinued)
            {
                try
                {
                    var stopWatch = Stopwatch.StartNew();
                    CleanUpCurrentDiver();
                    CurrentEvent.MoveToNextDiver();
                    await UpdateCurrentAndOnDeck();
                }
                finally
                {
                    _judgesEnabled = true;
                }
            }
        }
    }

    private async void GoToPreviousDive()
    {
        try
        {
            CleanUpCurrentDiver();
            CurrentEvent.MoveToPreviousDiver();
            await UpdateCurrentAndOnDeck();
        }
        finally
        {
            _judgesEnabled = true;
        }
    }

    private void InsertAward(decimal? award)
    {
        // Fills only an empty award, setting both the original and the current value, so a second
        // value for the same judge is ignored.
        if (SelectedJudge != null && award != null)
        {
            if (SelectedJudge.Award == null)
            {
                SelectedJudge.OriginalAward = award;
                SelectedJudge.Award = award;
            }
        }
    }

    internal void JudgeGotFocus(JudgeAwardBox jab)
    {
        // The flag is true only for the duration of the SelectedJudge assignment.
        _fromKeyboardOrMouse = true;
        SelectedJudge = Judges.FirstOrDefault(j => j.JudgeNumber == jab.JudgeNumber);
        _fromKeyboardOrMouse = false;
    }

    internal void JudgeLostFocus(JudgeAwardBox jab)
    {
    }

    private void JudgePresentReceived(object? sender, JudgePresentEventArgs e)
    {
        // Judge numbers are 1-based, and a number past the end of Awards is ignored.
        if (CurrentDive?.Awards != null && CurrentDive.Awards.Count > e.JudgeNumber - 1)
        {
            CurrentDive.Awards[e.JudgeNumber - 1].IsPresent = true;
            CurrentDive.Awards[e.JudgeNumber - 1].GotPresenceIndicator = true;
        }
    }

    private void JudgesCall()
    {
        // Opens the post-judges-call dialog, and PostJudgesCallCallback handles the result.
        _dialogService.ShowDialogFromViewModel(new PostJudgesCallViewModel(), PostJudgesCallCallback);
    }
}
