/*
 * Pushes the current diver, dive results and standings out to the judges' terminals, the
 * scoreboards and the meet-management link, and works out per-round ranks and overtake figures for
 * the operator. Scores travel in a fixed order: terminal results when award display is on, then
 * meet management, then each initialized scoreboard gets the dive result followed by a leaderboard
 * sorted by rank. SettingsChanged reloads the display flags and overtake places from the diving
 * settings, resets the judge count and re-sends everything to the scoreboards. The methods share
 * CurrentEvent, CurrentDiver and CurrentDive, the _show…OnTerminals flags and the _overtakeBPlace
 * and _overtakeCPlace positions. SetRankAfterRound and the skip and overtake paths also persist
 * their changes through a repository resolved from the container.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using LanviTia.Gen7.Diving.Common;
using LanviTia.Gen7.Diving.Common.BaseClasses;
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Events;
using LanviTia.Gen7.Diving.Common.Helpers;
using LanviTia.Gen7.Diving.Common.Interfaces;
using LanviTia.Gen7.Diving.Common.Models;
using LanviTia.Gen7.Diving.Common.Settings;
using LanviTia.Gen7.Diving.DataAccess;
using LanviTia.Gen7.Diving.DataAccess.Helpers;
using LanviTia.Gen7.Diving.WpfCommon.Interfaces;
using LanviTia.Gen7.Diving.WpfCommon.ViewModels;
using LanviTia.JudgesControlData;
using LanviTia.WpfHelpers;
using MoreLinq;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Prism.Services.Dialogs;
using PropertyChanged;

using EventType = LanviTia.Gen7.Diving.Common.Enums.EventType;

namespace LanviTia.Gen7.Diving.RunEventModule.ViewModels
{
    public partial class RunEventViewModel : ModelBase, INavigationAware, INavigationDepth
    {
        /// <summary>
        /// Runs on the scroll timer; only scoreboards reporting IsInitialized get a tick, so boards
        /// still starting up are left alone.
        /// </summary>
        private void ScrollScrollTimerElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            _scoreboards.Where(s => s.IsInitialized).ForEach(s => s.ScrollTimerTick());
        }

        private async Task SendCurrentDiverInfoToTerminals()
        {
            // A dive with a number gets full diver info, shaped by the three display flags; with a
            // blank number the null-info form goes to both the current and diver B slots. Each
            // Task.Run is awaited before the next, so the terminal calls run off the calling
            // thread but strictly in sequence.
            if (!string.IsNullOrWhiteSpace(CurrentDive.DiveNumber))
            {
                await Task.Run(() =>
                    _judgesControl.SetCurrentDiverInfo(JudgesControlDataConverters.GetDiverInfo(CurrentDiver, CurrentDive, _showDiveDdOnTerminals, _showDiverNameOnTerminals, _showDiverTeamOnTerminals)));
                // Synchro events also fill the diver B slot; non-synchro events leave it untouched
                // on this path.
                if (CurrentEvent.IsSynchro)
                {
                    await Task.Run(() => _judgesControl.SetJustDiverBInfo(JudgesControlDataConverters.GetSynchroDiverInfo(CurrentDiver, CurrentDive, _showDiveDdOnTerminals, _showDiverNameOnTerminals, _showDiverTeamOnTerminals)));
                }
            }
            else
            {
                await Task.Run(() => _judgesControl.SetCurrentDiverInfo(JudgesControlDataConverters.GetNullDiverInfo(CurrentDiver, CurrentDive)));
                await Task.Run(() => _judgesControl.SetJustDiverBInfo(JudgesControlDataConverters.GetNullDiverInfo(CurrentDiver, CurrentDive)));
            }

            // A golf diver with a sub-event gets that sub-event's titles and returns early, so the
            // event-level titles below are skipped. A golf diver with no sub-event falls through
            // to them.
            if (CurrentEvent.EventType == EventType.Golf)
            {
                if (CurrentDiver?.SubEvent != null)
                {
                    await Task.Run(() => _judgesControl.SetEventString(CurrentDiver.SubEvent.ToString()));
                    await Task.Run(() => _judgesControl.SetEventStringShort(DivingEventFormatter.GetCondensedTitle(CurrentDiver.SubEvent).ExactPad(22)));
                    return;
                }
            }

            await Task.Run(() => _judgesControl.SetEventString(CurrentEvent.TitleForScoreboard));
            // The short title is forced to exactly 22 characters by ExactPad.
            await Task.Run(() => _judgesControl.SetEventStringShort(DivingEventFormatter.GetCondensedTitle(CurrentEvent).ExactPad(22)));
        }

        /// <summary>
        /// Parameterless form used where results should also reach meet management.
        /// </summary>
        private void SendScores()
        {
            SendScores(true);
        }

        /// <summary>
        /// Async void, so callers cannot await it; RefStatus becomes Sent at once, but ScoresSent
        /// becomes true only after both scoreboard passes finish.
        /// </summary>
        private async void SendScores(bool sendToMM)
        {
            RefStatus = RefStatus.Sent;
            // Incomplete dives never put results on the terminals, but they still go to meet
            // management and the scoreboards below.
            if (_showJudgesAwardsOnTerminals && CurrentDive.DiveStatus != DiveStatus.Incomplete)
            {
                ResultsInfo results = JudgesControlDataConverters.GetResultsInfo(CurrentEvent, CurrentDive);
                await Task.Run(() =>
                {
                    // Results are loaded before the display mode switches, inside the same task,
                    // so the mode change follows the data.
                    _judgesControl.SetCurrentResults(results);
                    SetAllJudgesMode(JudgesDisplayMode.Results);
                });
            }

            if (sendToMM)
            {
                _divingMeetManagement.SendDiveResult(CurrentDive, false);
            }

            // Every scoreboard gets the dive result before any gets the ranked leaderboard;
            // settings are fetched again for each board.
            await _scoreboards.Where(s => s.IsInitialized).ForEachAsync(s => s.SendDiveResultAsync(CurrentDive));
            await _scoreboards.Where(s => s.IsInitialized).ForEachAsync(s => s.UpdateLeaderboardAsync(CurrentEvent, DiverSortOrder.ByRank, _containerProvider.GetDivingSettings()));
            ScoresSent = true;
        }

        /// <summary>
        /// Runs synchronously on the caller's thread and switches only ids 99 and 98 to results,
        /// unlike SetAllJudgesMode, which also makes the general call.
        /// </summary>
        private void SendScoreToReferee()
        {
            ResultsInfo results = JudgesControlDataConverters.GetResultsInfo(CurrentEvent, CurrentDive);
            _judgesControl.SetCurrentResults(results);
            _judgesControl.SetDisplayMode(99, JudgesDisplayMode.Results);
            _judgesControl.SetDisplayMode(98, JudgesDisplayMode.Results);
        }

        private async void SendStartlist()
        {
            // The start list is the leaderboard in diving order rather than by rank.
            await _scoreboards.Where(s => s.IsInitialized).ForEachAsync(s => s.UpdateLeaderboardAsync(CurrentEvent, DiverSortOrder.ByOrder, _containerProvider.GetDivingSettings()));
        }

        private void SetAllJudgesMode(JudgesDisplayMode mode)
        {
            // The general call comes first, then ids 99 and 98 are set one by one.
            _judgesControl.SetDisplayMode(mode);
            _judgesControl.SetDisplayMode(99, mode);
            _judgesControl.SetDisplayMode(98, mode);
        }

        /// <summary>
        /// Ranks divers by their total after the given round, separately for each sub-event
        /// (SubEventKey for golf, SubEventId otherwise). Ties share a rank and the next distinct
        /// total skips places: totals 80, 75, 75, 70 give ranks 1, 2, 2, 4.
        /// </summary>
        private void SetRankAfterRound(int roundNumber)
        {
            Stopwatch stopwatch = Stopwatch.StartNew();
            List<int> subIds;
          
            if (CurrentEvent.EventType == EventType.Golf)
            {
                subIds = CurrentEvent.Divers.Select(d => d.SubEventKey).Distinct().ToList();
            }
            else
            {
                subIds = CurrentEvent.Divers.Select(d => d.SubEventId).Distinct().ToList();
            }

            // One repository holds every deferred update, so all ranks are saved together and
            // backed up once at the end.
            using (IGenericRepository<DivingContext> repo = _containerProvider.Resolve<IGenericRepository<DivingContext>>())
            {

                foreach (int subId in subIds)
                {
                    int rank = 1;
                    int position = 1;
                    // Starting at decimal.MaxValue makes the first diver's total always lower, so
                    // the first ranked diver gets rank 1.
                    decimal? previousTotal = decimal.MaxValue;

                    List<Diver> orderedDivers;
                    if (CurrentEvent.EventType == EventType.Golf)
                    {
                        // Cut and alternate divers are left out, so their dives keep whatever
                        // RankAfterRound they already had. OrderByDescending puts null totals
                        // last.
                        orderedDivers = CurrentEvent.Divers.Where(d => !d.IsCut && !d.IsAlternate && d.SubEventKey == subId)
                        .OrderByDescending(diver => diver.Dives.FirstOrDefault(dive => dive.Order == roundNumber)?.TotalAfterRound)
                        .ToList();
                    }
                    else 
                    {
                        orderedDivers = CurrentEvent.Divers.Where(d => !d.IsCut && !d.IsAlternate && d.SubEventId == subId)
                        .OrderByDescending(diver => diver.Dives.FirstOrDefault(dive => dive.Order == roundNumber)?.TotalAfterRound)
                        .ToList();
                    }
                    

                    foreach (Diver diver in orderedDivers)
                    {
                        Dive dive = diver.Dives.FirstOrDefault(d => d.Order == roundNumber);


                        decimal? total = dive?.TotalAfterRound;

                        // A null total always takes the current position as its rank; since
                        // comparing a total with a null previousTotal is false, a diver after a
                        // null keeps that null diver's rank.
                        if (total == null || total < previousTotal)
                        {
                            rank = position;
                            previousTotal = total;
                        }


                        // Divers with no dive for this round still use up a position but have
                        // nothing written.
                        if (dive != null)
                        {
                            dive.RankAfterRound = rank;
                            repo.UpdateDeferSave(dive);
                        }

                        position++;
                    }
                }

                repo.Save();
                repo.Backup(DataAccessHelpers.BackupLocation);
            }

            stopwatch.Stop();
        }

        private void SettingsChanged(string obj)
        {
            // Settings are read fresh from the container, and each overtake place is followed by a
            // change notice for its ordinal text.
            DivingSettings settings = _containerProvider.GetDivingSettings();
            InHoldMode = settings.InHoldMode;
            _showJudgesAwardsOnTerminals = settings.ShowJudgesAwardsOnTerminals;
            _showDiveDdOnTerminals = settings.ShowDiveDdOnTerminals;
            _showDiverNameOnTerminals = settings.ShowDiverNameOnTerminals;
            _showDiverTeamOnTerminals = settings.ShowDiverAffiliationOnTerminals;
            _overtakeBPlace = settings.OvertakeBPlace;
            RaisePropertyChanged(nameof(OvertakeBOrdinal));
            _overtakeCPlace = settings.OvertakeCPlace;
            RaisePropertyChanged(nameof(OvertakeCOrdinal));
            _judgesEnabled = true;
            // The terminal judge count comes from the current event's judge pattern plus the
            // referee and assistant-referee switches.
            _judgesControl.SetJudgeCount(CurrentEvent.JudgePattern.NumberOfJudges, settings.EnableReferee, settings.EnableAsstReferee);
            RefereeEnabled = settings.EnableReferee;
            // Raising CanExecuteChanged is marshalled to the UI thread, as is the leaderboard
            // refresh further down.
            _execute.OnUIThread(SendScoresCommand.RaiseCanExecuteChanged);
            CurrentDiver?.RaiseChangedEvents();
            OnDeckDiver?.RaiseChangedEvents();
            LastDiver?.RaiseChangedEvents();
          // For each initialized scoreboard the dive result is sent only when a current dive
          // exists, and the ranked leaderboard is always sent after it.
          _scoreboards.ForEachAsync(s => s.IsInitialized, async s =>
            {
                if (CurrentDive != null)
                {
                    await s.SendDiveResultAsync(CurrentDive);
                }

                await s.UpdateLeaderboardAsync(CurrentEvent, DiverSortOrder.ByRank, DataAccessHelpers.GetDivingSettings(_containerProvider));
            });
            try
            {
                _execute.OnUIThread(RefreshLeaderboard);
            }
            catch (NullReferenceException)
            {
            }
        }

        private void ShowKeyboardHelp()
        {
            _dialogService.ShowDialogFromViewModel(new KeyboardHelpViewModel());
        }

        private void ShowReportChooser()
        {
            _dialogService.ShowDialogFromViewModel<ReportChooserViewModel>(new ReportChooserViewModel(), ReportChooserCallback);
        }

        private void SkipDive()
        {
            // Confirmation is offered only while not all judges are in; otherwise the command does
            // nothing.
            if (!AllJudgesIn())
            {
                _dialogService.ShowYesNoQuestionWithCallback(Common.Properties.Resources.ReallySkip, SkipDiveCallback);
            }
        }

        /// <summary>
        /// The Skipped status is saved and backed up before the event advances. The finally block
        /// sets _judgesEnabled back to true even when cleanup or advancing throws.
        /// </summary>
        private async void SkipDiveCallback(bool confirmed)
        {
            if (confirmed)
            {
                CurrentDive.DiveStatus = DiveStatus.Skipped;
                using (IGenericRepository<DivingContext> repo = _containerProvider.Resolve<IGenericRepository<DivingContext>>())
                {
                    repo.Update(CurrentDive);
                    repo.Backup(DataAccessHelpers.BackupLocation);
                }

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
        }

        private void StopOutputs()
        {
            // Only the scroll timer is stopped.
            _scrollTimer.Enabled = false;
        }

        private void ToggleAutoAdvance(bool obj)
        {
            AutoAdvance = !AutoAdvance;
        }

        private void ToggleDemoMode(bool obj)
        {
            IsDemoModeEnabled = !IsDemoModeEnabled;
        }

        /// <summary>
        /// Entering edit mode copies the live places into the editable fields. Leaving it commits
        /// them, writes them to the stored settings and refreshes both ordinals.
        /// </summary>
        private void ToggleOvertakeEdit()
        {
            if (InEditOvertakeMode)
            {
                _overtakeBPlace = NewOvertakeB;
                _overtakeCPlace = NewOvertakeC;
                InEditOvertakeMode = false;
                DivingSettings settings = _containerProvider.GetDivingSettings();
                settings.OvertakeBPlace = _overtakeBPlace;
                settings.OvertakeCPlace = _overtakeCPlace;
                using (IGenericRepository<DivingContext> repo = _containerProvider.Resolve<IGenericRepository<DivingContext>>())
                {
                    repo.Update(settings);
                }

                RaisePropertyChanged(nameof(OvertakeBOrdinal));
                RaisePropertyChanged(nameof(OvertakeCOrdinal));
            }
            else
            {
                NewOvertakeB = _overtakeBPlace;
                NewOvertakeC = _overtakeCPlace;
                InEditOvertakeMode = true;
            }
        }

        private void ToggleShowOvertake(bool obj)
        {
            ShowOverTake = !ShowOverTake;
        }

        /// <summary>
        /// Expects divers in standing order: index 0 is treated as first place and index place
        /// minus one as the B and C places, each guarded by a Count check, so with an overtake B
        /// place of 2 and a single diver SecondPlaceTotal is null.
        /// </summary>
        private void UpdateOvertakePoints(List<Diver> divers)
        {
            // A fixed panel of 3 judges with a top award of 10 is assumed here, whatever the
            // event's judge pattern.
            int numJudges = 3;
            int maxJudgeScore = 10;

            decimal myTotal = CurrentDiver.TotalScore ?? 0.0m;

            FirstPlaceTotal = divers.Count > 0 ? divers[0].TotalScore : null;
            SecondPlaceTotal = divers.Count > _overtakeBPlace - 1 ? divers[_overtakeBPlace - 1].TotalScore : null;
            ThirdPlaceTotal = divers.Count > _overtakeCPlace - 1 ? divers[_overtakeCPlace - 1].TotalScore : null;

            // A zero degree of difficulty blanks both fields, which also keeps the award
            // calculation from dividing by zero.
            if (FirstPlaceTotal != null && CurrentDive.DegreeOfDifficulty != 0)
            {
                // A diver already level with or ahead of the target gets blank points and award.
                if (myTotal >= FirstPlaceTotal)
                {
                    FirstPlacePoints = string.Empty;
                    FirstPlaceAward = string.Empty;
                }
                else
                {
                    decimal? pointsToTie = FirstPlaceTotal - myTotal;
                    FirstPlacePoints = $"{pointsToTie:0.00}";

                    // Once the current dive has a score, only the points gap is shown and the
                    // award is blanked.
                    if (CurrentDive.Score != null)
                    {
                        FirstPlaceAward = string.Empty;
                    }
                    else
                    {
                        // The award is the gap split over the difficulty and the judges: leader
                        // 250.00, own total 220.50 and difficulty 2.0 give 29.50 / 2.0 / 3 =
                        // 4.916…, shown as "4.9". A result over 10 shows "Can't".
                        decimal? pointsToTieAfterStatePositiveAdjustmentMinus0_05 = (pointsToTie / CurrentDive.DegreeOfDifficulty) / numJudges;

                        FirstPlaceAward = pointsToTieAfterStatePositiveAdjustmentMinus0_05 > maxJudgeScore
                            ? "Can't"
                            : $"{pointsToTieAfterStatePositiveAdjustmentMinus0_05:0.0}";
                    }
                }
            }
            else
            {
                FirstPlacePoints = string.Empty;
                FirstPlaceAward = string.Empty;
            }

            // Same rules as first place, measured against the configured B place.
            if (SecondPlaceTotal != null && CurrentDive.DegreeOfDifficulty != 0)
            {
                if (myTotal >= SecondPlaceTotal)
                {
                    SecondPlacePoints = string.Empty;
                    SecondPlaceAward = string.Empty;
                }
                else
                {
                    decimal? pointsToTie = SecondPlaceTotal - myTotal;
                    SecondPlacePoints = $"{pointsToTie:0.00}";


                    if (CurrentDive.Score != null)
                    {
                        SecondPlaceAward = string.Empty;
                    }
                    else
                    {
                        decimal? pointsToTieAfterStatePositiveAdjustmentMinus0_05 = (pointsToTie / CurrentDive.DegreeOfDifficulty) / numJudges;
                        SecondPlaceAward = pointsToTieAfterStatePositiveAdjustmentMinus0_05 > maxJudgeScore
                            ? "Can't"
                            : $"{pointsToTieAfterStatePositiveAdjustmentMinus0_05:0.0}";
                    }
                }
            }
            else
            {
                SecondPlacePoints = string.Empty;
                SecondPlaceAward = string.Empty;
            }

            // Same rules again, measured against the configured C place.
            if (ThirdPlaceTotal != null && CurrentDive.DegreeOfDifficulty != 0)
            {
                if (myTotal >= ThirdPlaceTotal)
                {
                    ThirdPlacePoints = string.Empty;
                    ThirdPlaceAward = string.Empty;
                }
                else
                {
                    decimal? pointsToTie = ThirdPlaceTotal - myTotal;
                    ThirdPlacePoints = $"{pointsToTie:0.00}";

                    if (CurrentDive.Score != null)
                    {
                        ThirdPlaceAward = string.Empty;
                    }
                    else
                    {
                        decimal? pointsToTieAfterStatePositiveAdjustmentMinus0_05 = (pointsToTie / CurrentDive.DegreeOfDifficulty) / numJudges;
                        ThirdPlaceAward = pointsToTieAfterStatePositiveAdjustmentMinus0_05 > maxJudgeScore
                            ? "Can't"
                            : $"{pointsToTieAfterStatePositiveAdjustmentMinus0_05:0.0}";
                    }
                }
            }
            else
            {
                ThirdPlacePoints = string.Empty;
                ThirdPlaceAward = string.Empty;
            }
        }
    }
}
