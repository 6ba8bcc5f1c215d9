/*
 * Handles judges' awards as they arrive for the current dive. Each change to an award or to
 * take-average first checks the panel. Once every judge is in, the handler scores and saves the
 * dive, records how long it took, refreshes the time projections and the event status, and can
 * advance to the next dive. While awards are still missing, it moves the selected judge on
 * instead. The other helpers build the penalty menu, send results and leaderboards to scoreboard
 * outputs, and set the judges' terminal display modes, all working on shared state such as
 * CurrentDive, CurrentEvent, Judges and _diveTimeStopwatch.
 */
#region Assemblies

using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using LanviTia.CommonData;
using LanviTia.CommonData.BaseClasses;
using LanviTia.Gen7.Diving.Common;
using LanviTia.Gen7.Diving.Common.BaseClasses;
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Events;
using LanviTia.Gen7.Diving.Common.Helpers;
using LanviTia.Gen7.Diving.Common.Interfaces;
using LanviTia.Gen7.Diving.Common.Models;
using LanviTia.Gen7.Diving.Common.Properties;
using LanviTia.Gen7.Diving.DataAccess;
using LanviTia.Gen7.Diving.DataAccess.Helpers;
using LanviTia.Gen7.Diving.WpfCommon.Interfaces;
using LanviTia.JudgesControlData;
using LanviTia.WpfHelpers.Data.Commands;
using Microsoft.Extensions.Logging;
using Prism.Ioc;
using Prism.Regions;

#endregion

namespace LanviTia.Gen7.Diving.RunEventModule.ViewModels
{
    public partial class RunEventViewModel : ModelBase, INavigationAware, INavigationDepth
    {
        #region · Private Methods ·

        private void UpdatePenaltyTypes()
        {
            // The list is cleared first so each call rebuilds the menu rather than appending to
            // it. With no current dive the menu stays empty.
            PenaltyTypes.Clear();
            if (CurrentDive != null)
            {
                // The menu always offers exactly one toggle per penalty type; the model has one
                // type per penalty, which the command sets or removes by its flag (balk, max 4.5
                // and max 2 stand for the older balk, amplitude and DD Set/Remove pairs).
                if (CurrentDive.DiveStatus.HasFlag(DiveStatus.Balked))
                    PenaltyTypes.Add(new PenaltyTypeEntry(PenaltyType.Balk20PaF, PenaltyCommand));
                else
                    PenaltyTypes.Add(new PenaltyTypeEntry(PenaltyType.Balk20PaF, PenaltyCommand));

                if (CurrentDive.DiveStatus.HasFlag(DiveStatus.MaxFourAndHalf))
                    PenaltyTypes.Add(new PenaltyTypeEntry(PenaltyType.MaxFourAndHalf, PenaltyCommand));
                else
                    PenaltyTypes.Add(new PenaltyTypeEntry(PenaltyType.MaxFourAndHalf, PenaltyCommand));

                if (CurrentDive.DiveStatus.HasFlag(DiveStatus.MaxTwo))
                    PenaltyTypes.Add(new PenaltyTypeEntry(PenaltyType.MaxTwoInStandBack, PenaltyCommand));
                else
                    PenaltyTypes.Add(new PenaltyTypeEntry(PenaltyType.MaxTwoInStandBack, PenaltyCommand));
            }
        }

        private void UpdateTimeStats()
        {
            Stopwatch stopwatch = Stopwatch.StartNew();
            var now = DateTime.Now;
            // Averages the elapsed ticks of the last 10 dives that have a recorded time.
            // DefaultIfEmpty keeps Average from throwing on an empty sequence. Example: times of
            // 60 s and 90 s give 75 s.
            double avgTime = CurrentEvent.OrderedDives
                .Where(d => d.TimeToComplete > TimeSpan.Zero)
                .DefaultIfEmpty(new Dive())
                .TakeLast(10)
                .Average(d => d.TimeToComplete.Ticks);

            // Any dive without a score counts as remaining, including dives that have not started.
            var divesLeft = CurrentEvent.OrderedDives.Count(d => !d.Score.HasValue);
            DivesRemaining = $" ({divesLeft} {Resources.DivesLeft})";
            // A zero average means there is no timing data, so the projections are cleared rather
            // than computed.
            if (Math.Abs(avgTime) >= double.Epsilon)
            {
                AverageTimePerDive = TimeSpan.FromTicks((long)avgTime);
                // Remaining time is the average multiplied by dives left. With a 75 s average, 4
                // dives give 300 s and show "(5m)". 60 dives give 4500 s and show "(1:15)" through
                // the hours branch.
                var t = TimeSpan.FromTicks(AverageTimePerDive.Value.Ticks * divesLeft);
                ProjectedCompletion = now + t;
                if(t.TotalHours >= 1)
                    TimeRemaining = $" ({t:h\\:mm})";
                else 
                    TimeRemaining = $" ({t.TotalMinutes:0}m)";
            }
            else
            {
                AverageTimePerDive = null;
                ProjectedCompletion = null;
                TimeRemaining = string.Empty;
            }

            stopwatch.Stop();
        }

        #endregion

        #region · Event Handlers ·

        /// <summary>
        /// Logs the buffer character count and queue slot usage reported by the USB connection.
        /// </summary>
        private void UsbBufferStatusRecieved(object sender, UsbBufferStatusEventArgs e) =>
            _logger.LogInformation(
                $"USB Buffer Status- Chars:{e.CharsInBuffer}/512  Queues:{e.QueueSlotsUsed}/{e.MaxQueueSlots}");

        #endregion

        /// <summary>
        /// An async void event handler, so exceptions thrown after an await are not returned to the
        /// raiser. It reacts only to Award and TakeAverage changes.
        /// </summary>
        private async void AwardsItemChanged(object sender, ItemChangedEventArgs e)
        {
        switch (e.PropertyName)
        {
            case "Award":
            case "TakeAverage":
            {
                // The panel needs at least one real award. If every filtered award is now
                // take-average, the change at e.Index is reverted and an error is shown.
                if (CurrentDive.FilteredAwards.All(a => a.TakeAverage))
                {
                    CurrentDive.Awards[e.Index].TakeAverage = false;
                    await _dialogService.ShowErrorAsync(Resources.CannotSetEntirePanelToAverage);
                }
                _logger.ScoresIn(CurrentDive, CurrentDiver);
                // The result decides between scoring the dive and moving the judge selection
                // forward.
                var diveComplete = AllJudgesIn();
                if (diveComplete)
                {
                    var sw = Stopwatch.StartNew();
                    RefStatus = RefStatus.Waiting;
                    // Navigation commands depend on the dive being complete, so their CanExecute
                    // is re-evaluated on the UI thread.
                    _execute.OnUIThread(GoToNextDiveCommand.RaiseCanExecuteChanged);
                    _execute.OnUIThread(SkipDiveCommand.RaiseCanExecuteChanged);
                    // Only NotScored or Incomplete are promoted; any other status, such as one
                    // carrying penalty flags, is kept as it is.
                    if(CurrentDive.DiveStatus ==  DiveStatus.NotScored ||
                        CurrentDive.DiveStatus == DiveStatus.Incomplete)
                        CurrentDive.DiveStatus = DiveStatus.Complete;
                    //  temporarily remove item changed handler so that the score calculations below don't evaluate the dive again
                    CurrentDive.Awards.ItemChanged -= AwardsItemChanged;
                    // A balked dive is scored through Balk() after the message, instead of
                    // CalculateScore().
                    if (CurrentDive.DiveStatus.HasFlag(DiveStatus.Balked))
                    {
                        await _dialogService.ShowMessageAsync("This dive will now be assessed a 2 point deduction");
                        CurrentDive.Balk();
                    }
                    else
                        CurrentDive.CalculateScore();

                    //  put the item changed handler back
                    CurrentDive.Awards.ItemChanged += AwardsItemChanged;
                    // The handler is reattached before saving, so later award edits are seen
                    // again.
                    SaveAndUpdateCurrentDive(true);


                    _logger.ScoresIn(CurrentDive, CurrentDiver, "", true);
                    
                    // Elapsed time is stored only when the stopwatch is running, the dive has a
                    // score and the diver is not first in order. The stopwatch restarts right
                    // after, so the next dive is timed from this scoring moment.
                    if(CurrentDiver?.Order != 1 && CurrentDive?.Score != null && (_diveTimeStopwatch?.IsRunning ?? false))
                        CurrentDive.TimeToComplete = _diveTimeStopwatch.Elapsed;

                    _diveTimeStopwatch = Stopwatch.StartNew();
                    try
                    {
                        // UpdateTimeStats reads TimeToComplete, so it runs after the time above is
                        // stored.
                        UpdateTimeStats();
                    }
                    catch (MissingMethodException mex)
                    {
                        _logger.LogError(mex.Message);
                    }
                    // IsBingo is true when every filtered award equals the first one.
                    IsBingo = CurrentDive.FilteredAwards.All(a => a.Award == CurrentDive.FilteredAwards[0].Award);
                    // The event counts as completed once CanMoveToNextDiver reports no further
                    // diver.
                    CurrentEvent.DivingEventStatus = CurrentEvent.CanMoveToNextDiver() ? DivingEventStatus.Incomplete : DivingEventStatus.Completed;

                    if(CurrentEvent.DivingEventStatus == DivingEventStatus.Completed)
                    {
                        _popupService.ShowPopup(Resources.EventCompleted, Resources.EventCompletedLong);
                        using IGenericRepository<DivingContext>
                            repository = _containerProvider.Resolve<IGenericRepository<DivingContext>>();
                        {
                            // The stored event is loaded by Id and only its status is updated and
                            // saved. The using declaration disposes the repository at the end of
                            // the block.
                            var d = repository.GetSingle<DivingEvent>(de => de.Id == CurrentEvent.Id);
                            d.DivingEventStatus = CurrentEvent.DivingEventStatus;
                            repository.Update(d);
                            repository.Save();
                        }
                    }
                    if (Debugger.IsAttached && LastDive != null)
                    {
                        var matches = 0;
                        for (var i = 0; i < CurrentEvent.JudgePattern.NumberOfJudges; i++)
                            if (Judges[i].Award == LastDive.Awards[i].Award)
                                matches++;
                        if(matches > 1)
                            break;
                    }
                    // In hold mode with the referee enabled, scores are sent after 250 ms and the
                    // next dive follows 500 ms later. Otherwise the next dive follows after 1 s.
                    // The awaits do not block the UI thread, and the actions are marshalled back
                    // onto it.
                    if (AutoAdvance)
                    {
                        if (InHoldMode && RefereeEnabled)
                        {
                            int holdTime = 500;
                            if(InHoldMode)
                            {
                                await Task.Delay(holdTime / 2);
                                _execute.OnUIThread(()=>SendScores(true));
                            }
                            await Task.Delay(holdTime);
                            _execute.OnUIThread(GoToNextDive);
                        }
                        else
                        {
                            await Task.Delay(1000);
                            _execute.OnUIThread(GoToNextDive);
                        }
                    }
                }
                else
                {
                    if (SelectedJudge == null)
                        SelectedJudge = Judges[0];
                    // Judge numbers are 1-based. The loop walks forward, wrapping by
                    // NumberOfJudges, to the first judge with neither an award nor take-average.
                    // Example: with 5 judges, if judge 4 is selected and judges 4 and 5 are in, i
                    // goes 3, 4, 0 and judge 1 is selected.
                    int i = SelectedJudge.JudgeNumber - 1;
                    if (i >= 0)
                    {
                        while (Judges[i].Award != null || Judges[i].TakeAverage)
                            i = (i + 1) % CurrentEvent.JudgePattern.NumberOfJudges;
                        SelectedJudge = Judges[i];
                    }
                    else if (Judges.Any())
                        SelectedJudge = Judges[0];
                }
                // Both cases share this block, and any other property name leaves the switch
                // untouched.
                break;
            }
        }
        }

        #region · Predicates ·

        /// <summary>
        /// Compares against the first filtered award, as in the bingo check.
        /// </summary>
        private bool AwardMatchesFirstAward(JudgesAward a)
        {
        return a.Award == CurrentDive.FilteredAwards[0].Award;
        }

        private bool IsCurrentDive(Dive d)
        {
        return d.Id == CurrentDive.Id;
        }

        #endregion

        #region · Command Methods ·

        private void ForceSendScores()
        {
            // Passing true sends the scores regardless of the usual conditions in SendScores.
            SendScores(true);
        }

        private async Task SendDiveResultAndLeaderboardAsync(IScoreboardOutput s)
        {
            // The dive result is sent only when there is a current dive, but the leaderboard is
            // always sent, ranked, with the current diving settings.
            if(CurrentDive != null)
                await s.SendDiveResultAsync(CurrentDive);
            await s.UpdateLeaderboardAsync(CurrentEvent, DiverSortOrder.ByRank, _containerProvider.GetDivingSettings());
        }

        private void SelectFirstJudgeWithoutAward()
        {
            // Only judges within the pattern's judge count are considered. The lowest-numbered one
            // without an award is chosen, or null when all have awards.
            SelectedJudge = Judges.Where(j => j.JudgeNumber <= CurrentEvent.JudgePattern.NumberOfJudges).OrderBy(j => j.JudgeNumber).FirstOrDefault(j => j.Award == null);
        }

        private Task SendCurrentDiveResultAsync(IScoreboardOutput s)
        {
        return s.SendDiveResultAsync(CurrentDive);
        }

        private bool SendCurrentDiveResult()
        {
        return _divingMeetManagement.SendDiveResult(CurrentDive, true);
        }

        private void ScrambleJudges()
        {
            SetAllJudgesMode(JudgesDisplayMode.Scramble);
        }

        /// <summary>
        /// Awards are shown with the score only when that option is on and the dive is already
        /// scored. Synchro events get the score only, and everything else gets no score.
        /// </summary>
        private void ResetJudgesDisplayMode()
        {
        JudgesDisplayMode mode;
            if (_showJudgesAwardsOnTerminals && CurrentDive.Score.HasValue)
            {
                mode = JudgesDisplayMode.ScoreWithJudges;
            }
            else if (CurrentEvent.IsSynchro)
                mode = JudgesDisplayMode.ScoreOnly;
            else
                mode = JudgesDisplayMode.NoScore;
            SetAllJudgesMode(mode);
            JudgesDisplayMode = JudgesDisplayMode.NoScore;
        }

        #endregion
    }
}
