/*
 * Manages end-of-round cuts, the leaderboard, dive saving and reset, referee approval results,
 * judge-console calls and presence scanning for the event being run. A saved or reset dive goes
 * through SaveAndUpdateCurrentDive, which recomputes the diver's total, writes the dive and its
 * awards to the repository, refreshes the leaderboard on the UI thread and then forwards scores.
 * RefreshLeaderboard assigns each diver's CurrentRank, and OnEndOfRound later uses it to order the
 * list of cut divers. Work for the judges' consoles runs on background tasks, so command-state
 * refreshes are marshalled back through _execute.OnUIThread.
 */
using LanviTia.CommonData.BaseClasses;
using LanviTia.Gen7.Diving.Common.BaseClasses;
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Events;
using LanviTia.Gen7.Diving.Common.Helpers;
using LanviTia.Gen7.Diving.Common.Interfaces;
using LanviTia.Gen7.Diving.Common.Models;
using LanviTia.Gen7.Diving.Common.Properties;
using LanviTia.Gen7.Diving.DataAccess.Helpers;
using LanviTia.Gen7.Diving.RunEventModule.Views;
using LanviTia.Gen7.Diving.WpfCommon.Interfaces;
using LanviTia.Gen7.Diving.WpfCommon.PubSubEvents;
using LanviTia.Gen7.Diving.WpfCommon.ViewModels;
using LanviTia.JudgesControlData;
using LanviTia.WpfHelpers.BaseClasses;
using Prism.Ioc;
using Prism.Regions;
using System.ComponentModel;
using System.Timers;
using System.Windows.Input;
using Timer = System.Timers.Timer;

namespace LanviTia.Gen7.Diving.RunEventModule.ViewModels
{
    public partial class RunEventViewModel : ModelBase, INavigationAware, INavigationDepth
    {
        /// <summary>
        /// Returns true only when a pending cut is set for this round, the operator confirms it,
        /// and it is then applied and saved. It returns false when no incomplete cut has AfterRound
        /// equal to the argument, or when the operator declines.
        /// </summary>
        private async Task<bool> OnEndOfRound(int eventId)
        {
            _logger.EndOfRound(eventId);
            var cut = CurrentEvent.CutDescriptions.FirstOrDefault(cd => cd.AfterRound == eventId && !cd.IsComplete);

            if (cut != null)
            {
                // Auto-advance is turned off while the question and result dialogs are open, and
                // the finally block restores the saved value whether the cut is confirmed,
                // declined or throws.
                var savedAutoAdvance = AutoAdvance;
                AutoAdvance = false;

                try
                {
                    // Picks the reorder sentence for the question from the cut's SortOrder:
                    // Random, Reverse or Normal each have their own text, and any other value
                    // reports that divers will not be reordered.
                    var diverOrder = cut.SortOrder == DiverOrder.Random ? Resources.DiversWillBeReorderedRandomly : cut.SortOrder == DiverOrder.Reverse ? Resources.DiversWillBeReorderedReverse : cut.SortOrder == DiverOrder.Normal ? Resources.DiversWillBeReorderedNormal : Resources.DiversWillNotBeReordered;
                    var question = string.Format(Resources.CutQuestionFormatString, cut.AfterRound, cut.NumberOfDiversRemaining, diverOrder);

                    if (await _dialogService.ShowYesNoQuestionAsync(question))
                    {
                        var divers = CurrentEvent.ProcessEventCut(cut);

                        // The completion flag is set on shallow copies, then all cut descriptions
                        // are serialised, ordered by AfterRound and joined with ';', into
                        // CutDescriptionString, which is the value saved with the event.
                        var temp = CurrentEvent.CutDescriptions.OrderBy(cd => cd.AfterRound).Select(cd => cd.ShallowCopyEntity()).ToList();

                        var cutDescription = temp.FirstOrDefault(cd => cd.AfterRound == eventId && !cd.IsComplete);
                        cutDescription.IsComplete = true;
                        CurrentEvent.CutDescriptionString = String.Join(';', temp.OrderBy(cd => cd.AfterRound).Select(c => c.ToString()));

                        using (var repo = _containerProvider.Resolve<IGenericRepository<DataAccess.DivingContext>>())
                        {
                            // Every diver is written back, not only the ones that were cut,
                            // because ProcessEventCut may have changed cut flags or order on any
                            // of them.
                            foreach (var diver in CurrentEvent.Divers)
                            {
                                repo.Update(diver);
                            }

                            repo.Update(CurrentEvent);

                            repo.Backup(DataAccessHelpers.BackupLocation);

                            if (divers != null && divers.Count > 0)
                            {
                                // Cut divers are listed in the order of the CurrentRank values
                                // last assigned by RefreshLeaderboard.
                                await _dialogService.ShowMessageAsync("Divers Cut:\n" +
                                                                      String.Join('\n', divers.OrderBy(d => d.CurrentRank)));
                            }

                            GoToFirstUncompletedDive();
                            return true;
                        }
                    }
                }
                finally
                {
                    AutoAdvance = savedAutoAdvance;
                }
            }

            return false;
        }

        /// <summary>
        /// The console calls run inside Task.Run so the UI thread is not blocked. The event title
        /// is padded to exactly 22 characters for the short event string, and the panel is sent as
        /// 'B' or 'A'.
        /// </summary>
        private async void PostJudgesCallCallback(PostJudgesCallViewModel obj)
        {
            if (obj.Confirmed)
            {
                // Define JudgeCallInfo
                JudgesCallInfo judgesCallInfo = JudgesControlDataConverters.GetJudgesCallInfo(CurrentEvent, obj.IsPanelB);
                await Task.Run(() =>
                {
                    _judgesControl.SetEventStringShort(CurrentEvent.GetCondensedTitle().ExactPad(22));
                    _judgesControl.PostJudgesCall(judgesCallInfo, obj.IsPanelB ? 'B' : 'A');
                    JudgesDisplayMode = JudgesDisplayMode.WaitingToNextCall;

                    // Waits half a second after posting the call before switching every judge to
                    // the waiting mode.
                    Thread.Sleep(500);
                    SetAllJudgesMode(JudgesDisplayMode.WaitingToNextCall);
                });
            }
        }

        /// <summary>
        /// PageDown and PageUp are marked handled even when navigation is not possible, so WPF does
        /// not route these keys on to other controls.
        /// </summary>
        private void PreviewKeyDown(KeyEventArgs obj)
        {
            if (obj.Key == Key.PageDown)
            {
                if (CanGoToNextDive())
                {
                    GoToNextDive();
                }
                obj.Handled = true;
            }
            else if (obj.Key == Key.PageUp)
            {
                if (CanGoToPreviousDive())
                {
                    GoToPreviousDive();
                }
                obj.Handled = true;
            }
        }

        private void RaiseCanExecuteChangedMainNavigation()
        {
            GoToPreviousDiveCommand.RaiseCanExecuteChanged();
            GoToNextDiveCommand.RaiseCanExecuteChanged();
            SkipDiveCommand.RaiseCanExecuteChanged();
            GoToLastSkippedDiveCommand.RaiseCanExecuteChanged();
            GoToFirstUncompletedDiveCommand.RaiseCanExecuteChanged();
        }

        private void RaiseJudgesControlCommandsChanged()
        {
            // Marshalled to the UI thread because this can be raised from the background tasks
            // that talk to the judges' consoles.
            _execute.OnUIThread(() =>
            {
                JudgesDemoModeCommand.RaiseCanExecuteChanged();
                JudgesCallCommand.RaiseCanExecuteChanged();
                JudgesJudgingCommand.RaiseCanExecuteChanged();
                JudgesWaitingModeCommand.RaiseCanExecuteChanged();
            });
        }

        private void RefApprovalIssued(object sender, RefereeApprovalEventArgs e)
        {
            // Approval is checked before rejection. An approval also clears ChangeRequested on
            // each filtered award of the current dive.
            if (e.ResultsApproved)
            {
                RefStatus = RefStatus.Approved;

                foreach (var award in CurrentDive.FilteredAwards)
                {
                    award.ChangeRequested = false;
                }
            }
            else if (e.ResultsRejected)
            {
                RefStatus = RefStatus.Rejected;
            }
            else
            {
                RefStatus = RefStatus.Unknown;
            }
        }

        /// <summary>
        /// Rebuilds LeaderBoard for divers who are neither cut nor alternates, ranking each
        /// sub-event on its own, and nothing happens when no diver is current.
        /// </summary>
        private void RefreshLeaderboard()
        {
            if (CurrentDiver == null)
            {
                return;
            }

            // Sorting by total before grouping keeps each sub-event group in descending score
            // order. In a descending LINQ sort, null totals come after every scored diver.
            var newDivers = CurrentEvent.Divers.Where(d => d.IsCut == false && !d.IsAlternate).OrderByDescending(d => d.TotalScore).GroupBy(d => d.SubEventKey).ToList();
            LeaderBoard.Clear();

            foreach (var subEvent in newDivers)
            {
                var rank = 1;
                var iteration = 1;
                decimal? topScore = decimal.MaxValue;

                foreach (var diver in subEvent)
                {
                    // A diver takes a new rank, equal to its position in the group, only when its
                    // score is lower than the previous one, so tied divers share a rank. For
                    // example, totals 300, 280, 280 and 250 give ranks 1, 2, 2 and 4. Each null
                    // total also starts a new rank.
                    if (diver.TotalScore == null || diver.TotalScore < topScore)
                    {
                        rank = iteration;
                        topScore = diver.TotalScore;
                    }

                    // The last round is the highest Order among scored dives, or 0 when none are
                    // scored, and CompletedRound is true when it equals the current dive's Order.
                    var lastRound = diver.Dives.Any(d => d.Score.HasValue)
                        ? diver.Dives.Where(d => d.Score.HasValue).Max(d => d.Order)
                        : 0;

                    LeaderBoard.Add(new LeaderboardInfo
                    {
                        Name = diver.GetFormattedNameForLeaderboard(),
                        Order = diver.Order,
                        Team = diver.Athlete?.Team?.AbbrevOrName ?? string.Empty,
                        Rank = rank,
                        TotalScore = diver.TotalScore,
                        CompletedRound = lastRound == CurrentDive.Order,
                        IsCurrentDiver = diver == CurrentDiver,
                        SubEvent = diver.SubEvent
                    });

                    diver.CurrentRank = rank;
                    iteration += 1;
                }
                // Overtake points are computed only for the sub-event that contains the current
                // diver.
                if (CurrentDiver.SubEventKey == subEvent.Key)
                {
                    UpdateOvertakePoints(subEvent.ToList());
                }
            }
        }

        private void ReportChooserCallback(ReportChooserViewModel obj)
        {
            if (obj.Confirmed)
            {
                var args = new PrintReportArgs(obj.IsExport, obj.ReportType, obj.SortByOrder, obj.WithResults);

                _eventAggregator.GetEvent<PrintReport>().Publish(args);
            }
        }

        private void RequestJudge(MouseButtonEventArgs args)
        {
        }

        private void ResetDive()
        {
            _dialogService.ShowYesNoQuestionWithCallback(Resources.ReallyReset, ResetDiveCallback);
        }

        private async void ResetDiveCallback(bool confirmed)
        {
            if (confirmed && CurrentDive != null)
            {
                // The ItemChanged handler is detached while the awards are reset, so
                // AwardsItemChanged does not react to each cleared award, and it is attached again
                // afterwards.
                CurrentDive.Awards.ItemChanged -= AwardsItemChanged;
                CurrentDive.ResetDive();
                CurrentDive.Awards.ItemChanged += AwardsItemChanged;

                SaveAndUpdateCurrentDive();
                RefStatus = RefStatus.Unknown;
                // Clears all judges' consoles and waits 750 ms before resetting frame ids and
                // putting the judges back into judging mode.
                await Task.Run(async () =>
                {
                    _judgesControl.ClearAllJudges();
                    await Task.Delay(750);
                    _judgesControl.ResetFrameIds();
                    JudgesJudging();
                });

                if (Judges.Any())
                {
                    SelectedJudge = Judges[0];
                }
                IsBingo = false;

                _execute.OnUIThread(RaiseCanExecuteChangedMainNavigation);
            }
        }

        private void RestartOutputs()
        {
            _scrollTimer.Enabled = true;
        }

        private void RunEventViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(CurrentDive))
            {
                // While UpdatingCurrentDive is set, CurrentDive changes do not refresh commands,
                // the fail label or penalty types.
                if (!UpdatingCurrentDive)
                {
                    _execute.OnUIThread(() =>
                    {
                        RaiseCanExecuteChangedMainNavigation();
                        BalkCommand.RaiseCanExecuteChanged();
                        FailCommand.RaiseCanExecuteChanged();
                        RequestJudgeCommand.RaiseCanExecuteChanged();
                        CutDiverCommand.RaiseCanExecuteChanged();
                        PenaltyCommand.RaiseCanExecuteChanged();
                    });

                    if (CurrentDive != null)
                    {
                        FailLabel = CurrentDive.DiveStatus == DiveStatus.Failed
                            ? Resources.Unfail
                            : Resources.Fail;

                        UpdatePenaltyTypes();
                    }
                }
            }
            else if (e.PropertyName == nameof(CurrentDiver))
            {
                RaisePropertyChanged(nameof(ShowVoluntaryMarks));
            }
            else if (e.PropertyName == nameof(CurrentEvent))
            {
                // Awards show two decimals by default and three when the judge pattern has exactly
                // two judges.
                AwardFormat = "{0:0.00}";

                if (CurrentEvent != null && CurrentEvent.JudgePattern != null && CurrentEvent.JudgePattern.NumberOfJudges == 2)
                {
                    AwardFormat = "{0:0.000}";
                }

                RaisePropertyChanged(nameof(ShowVoluntaryMarks));
            }
            else if (e.PropertyName == nameof(BacklightState))
            {
                // Backlight changes reach the consoles only while _sendBacklightCommandsEnabled is
                // set.
                if (_sendBacklightCommandsEnabled)
                {
                    _judgesControl.SetBacklightState(BacklightState);
                }
            }
            else if (e.PropertyName == nameof(LastDive))
            {
                _execute.OnUIThread(() =>
                {
                    LastDiverGoToLastCompletedDiveCommand.RaiseCanExecuteChanged();
                    LastDiverGoToNextDiveCommand.RaiseCanExecuteChanged();
                    LastDiverGoToPreviousDiveCommand.RaiseCanExecuteChanged();
                });
            }

            else if (e.PropertyName == nameof(OnScreenLeaderboardSortOrder))
            {
                // SplitRanking sorts by sub-event order first and then by rank. Any other order
                // sorts by rank first, so equal ranks from different sub-events are grouped
                // together.
                if (OnScreenLeaderboardSortOrder == DiverSortOrder.SplitRanking)
                {
                    LeaderboardView.SortDescriptions.Clear();
                    LeaderboardView.SortDescriptions.Add(new SortDescription("SubEvent.Order", ListSortDirection.Ascending));
                    LeaderboardView.SortDescriptions.Add(new SortDescription("Rank", ListSortDirection.Ascending));
                }
                else
                {
                    LeaderboardView.SortDescriptions.Clear();
                    LeaderboardView.SortDescriptions.Add(new SortDescription("Rank", ListSortDirection.Ascending));
                    LeaderboardView.SortDescriptions.Add(new SortDescription("SubEvent.Order", ListSortDirection.Ascending));
                }
            }

            else if (e.PropertyName == nameof(AverageTimePerDive))
            {
                // Formats seconds with one decimal place, so 12.34 s becomes "12.3s", and null
                // gives a null string.
                AverageTimePerDiveString = AverageTimePerDive != null ? $"{AverageTimePerDive.Value.TotalSeconds:#.0}s" : null;
            }

            else if (e.PropertyName == nameof(SelectedJudge) && !_fromKeyboardOrMouse)
            {
                _eventAggregator.GetEvent<SelectedJudgeChangedEvent>().Publish(new SelectedJustChangedEventArgs(SelectedJudge));
            }
        }

        /// <summary>
        /// The sendToMM flag is passed on to SendScores, which is skipped entirely while
        /// _inHoldMode is set.
        /// </summary>
        private void SaveAndUpdateCurrentDive(bool sendToMM = true)
        {
            SelectedJudge = null;

            // The total is the sum of scored dives plus any StartingScore, because Sum skips null
            // scores. For example, dives of 50, 60 and unscored with a starting score of 10 give
            // 120. With no scored dives the total is null, or just the starting score when one is
            // set.
            if (!CurrentDiver.Dives.Any(d => d.Score != null))
            {
                CurrentDiver.TotalScore = null;
            }
            else
            {
                CurrentDiver.TotalScore = CurrentDiver.Dives.Sum(d => d.Score);
            }

            if (CurrentDiver.StartingScore != null)
            {
                if (CurrentDiver.TotalScore != null)
                {
                    CurrentDiver.TotalScore += CurrentDiver.StartingScore;
                }
                else
                {
                    CurrentDiver.TotalScore = CurrentDiver.StartingScore;
                }
            }

            using (var repo = _containerProvider.Resolve<IGenericRepository<DataAccess.DivingContext>>())
            {
                // The diver is loaded again from the repository with its dives and awards
                // included, and the current dive's fields and matching awards are copied onto that
                // loaded copy before it is updated.
                var diver = repo.GetSingle<Diver>(d => d.Id == CurrentDiver.Id, new[] { "DivesDb.AwardsDb" });
                diver.TotalScore = CurrentDiver.TotalScore;

                var dive = diver.Dives.FirstOrDefault(d => d.Id == CurrentDive.Id);

                if (dive != null)
                {
                    dive.DiveNumber = CurrentDive.DiveNumber;
                    dive.DegreeOfDifficulty = CurrentDive.DegreeOfDifficulty;
                    dive.TowerLevel = CurrentDive.TowerLevel;
                    dive.DiveStatus = CurrentDive.DiveStatus;
                    dive.Score = CurrentDive.Score;
                    dive.TimeToComplete = CurrentDive.TimeToComplete;
                    dive.SubTotal = CurrentDive.SubTotal;
                    dive.PanelAverageAward = CurrentDive.PanelAverageAward;
                    dive.TotalAfterRound = CurrentDive.TotalAfterRound;

                    foreach (var award in CurrentDive.FilteredAwards)
                    {
                        // Awards are matched by Id, and awards of the current dive with no stored
                        // counterpart are left unsaved.
                        var diff = dive.AwardsDb.FirstOrDefault(a => a.Id == award.Id);

                        if (diff != null)
                        {
                            diff.Award = award.Award;
                            diff.OriginalAward = award.OriginalAward;
                            diff.CastOutStatus = award.CastOutStatus;
                            diff.TakeAverage = award.TakeAverage;
                        }
                    }
                }

                repo.Update(diver);

                repo.Backup(DataAccessHelpers.BackupLocation);
            }

            _execute.OnUIThread(RefreshLeaderboard);
            _execute.OnUIThread(SendScoresCommand.RaiseCanExecuteChanged);

            // Only a dive that has a score is sent to the referee.
            if (CurrentDive.Score != null) SendScoreToReferee();

            if (!_inHoldMode)
            {
                SendScores(sendToMM);
            }
        }

        private void ScanForJudges()
        {
            if (!_judgesControl.IsInitialized)
            {
                return;
            }

            // Alternates on each call. One call clears every judge's presence indicator, and the
            // next call marks as absent any judge whose indicator was not set in the meantime, so
            // a judge must respond between two consecutive calls to stay present.
            if (_sendingScan)
            {
                // The loops index Awards from 0 to NumberOfJudges - 1, so the current dive needs
                // at least that many awards.
                for (var i = 0; i < CurrentEvent.JudgePattern.NumberOfJudges; i++)
                {
                    CurrentDive.Awards[i].GotPresenceIndicator = false;
                }
            }
            else
            {
                for (var i = 0; i < CurrentEvent.JudgePattern.NumberOfJudges; i++)
                {
                    if (!CurrentDive.Awards[i].GotPresenceIndicator)
                    {
                        CurrentDive.Awards[i].IsPresent = false;
                    }
                }
            }

            _sendingScan = !_sendingScan;
        }
    }
}
