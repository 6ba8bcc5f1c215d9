/*
 * Loads the event's current diver and dive into the view model and marks the judges that pass the
 * filter as present. It then recomputes the on-deck and previous-diver state and sends the dive to
 * scoreboards, meet management and judge terminals before setting the terminals' display mode.
 * JumpToDiver checks a dialog choice, cleans up the current diver, moves the event to the chosen
 * round and diver, and reloads through UpdateCurrentAndOnDeck. Judges are re-enabled even if that
 * reload throws.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using LanviTia.CommonData.BaseClasses;
using LanviTia.Gen7.Diving.Common.BaseClasses;
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Events;
using LanviTia.Gen7.Diving.Common.Helpers;
using LanviTia.Gen7.Diving.Common.Interfaces;
using LanviTia.Gen7.Diving.Common.Models;
using LanviTia.Gen7.Diving.WpfCommon;
using LanviTia.Gen7.Diving.WpfCommon.Helpers;
using LanviTia.Gen7.Diving.WpfCommon.Interfaces;
using LanviTia.Gen7.Diving.WpfCommon.ViewModels;
using LanviTia.JudgesControlData;
using Prism.Regions;
using Constants = LanviTia.Gen7.Diving.Common.Helpers.ApplicationConstants;
using Timer = System.Timers.Timer;

namespace LanviTia.Gen7.Diving.RunEventModule.ViewModels
{
    public partial class RunEventViewModel : ModelBase, INavigationAware, INavigationDepth
    {
        #region Methods

        public async Task StartDiver()
        {
            var sw = Stopwatch.StartNew();
            _judgesScanTimer.Enabled = true;
            // The flag stays true while the dive and judge list are swapped in, and CurrentDive's
            // change is raised once after it is cleared.
            UpdatingCurrentDive = true;
            CurrentDiver = CurrentEvent.CurrentDiver;
            CurrentDive = CurrentEvent.CurrentDive;
            _logger.NextDive(CurrentDive);
            CurrentDive.IsBeingScored = true;
            // From here AwardsItemChanged receives item changes on this dive's awards.
            CurrentDive.Awards.ItemChanged += AwardsItemChanged;
            Judges = CurrentDive.Awards;
            FilteredJudges = new ListCollectionView(Judges);
            FilteredJudges.SortDescriptions.Add(new SortDescription("JudgeNumber", ListSortDirection.Ascending));
            FilteredJudges.Filter = FilterJudges;
            // Only judges accepted by FilterJudges are marked present and flagged as having
            // reported presence.
            foreach (var o in FilteredJudges)
            {
                (o as JudgesAward)!.IsPresent = true;
                (o as JudgesAward)!.GotPresenceIndicator = true;
            }
            UpdatingCurrentDive = false;
            RaisePropertyChanged(nameof(CurrentDive));
            OnDeckDiver = CurrentEvent.GetOnDeckDiver();
            OnDeckDive = CurrentEvent.GetOnDeckDive();
            IsThereANextDiver = OnDeckDive != null;
            LastDiver = CurrentEvent.GetLastDiver();
            LastDive = CurrentEvent.GetLastDive();
            // One below the event's current pointer, so a pointer of 5 gives 4 and a pointer of 0
            // gives -1.
            _lastDiverPointer = CurrentEvent.CurrentDiverPointer - 1;
            IsThereAPreviousDiver = LastDive != null;
            const int speedUpFactor = 10;
            _execute.OnUIThread(RefreshLeaderboard);
            DispatcherHelper.DoEvents();
            // Picks the lowest-numbered judge within the pattern's judge count who has no award
            // yet. With 5 judges and judges 1 and 2 already scored, judge 3 is selected; if all
            // have scored, SelectedJudge becomes null.
            _execute.OnUIThread(() => SelectedJudge = Judges.Where(j => j.JudgeNumber <= CurrentEvent.JudgePattern.NumberOfJudges).OrderBy(j => j.JudgeNumber).FirstOrDefault(j => !j.Award.HasValue));
            IsBingo = false;
            ScoresSent = AllJudgesIn();
            _execute.OnUIThread(() => SendScoresCommand.RaiseCanExecuteChanged());
            _scoreboards.Where(s => s.IsInitialized).ForEachAsync(async s => await s.SendDiveResultAsync(CurrentDive));
            await Task.Run(() => _divingMeetManagement.SendDiveResult(CurrentDive, true));
            await SendCurrentDiverInfoToTerminals();
            // Blocks the calling thread for speedUpFactor milliseconds before the judges' display
            // mode is set.
            Thread.Sleep(speedUpFactor);
            if (_inDemoMode)
            {
                await Task.Run(() => SetAllJudgesMode(JudgesDisplayMode.DemoMode));
            }
            else
            {
                await Task.Run(() =>
                {
                    // Awards are shown only when that option is on and the dive already has a
                    // score; otherwise synchro events show flags and other events show judge
                    // numbers. The view model's own mode is set to numbers in every case.
                    var judgesDisplayMode = (_showJudgesAwardsOnTerminals && CurrentDive.Score != null) ? JudgesDisplayMode.JudgesAwards : CurrentEvent.IsSynchro ? JudgesDisplayMode.Flags : JudgesDisplayMode.JudgesNumbers;
                    SetAllJudgesMode(judgesDisplayMode);
                    JudgesDisplayMode = JudgesDisplayMode.JudgesNumbers;
                });
            }
            // A dive without a dive number opens the dive editor.
            if (CurrentDive.DiveNumber == null)
            {
                EditDive();
            }
            RefStatus = RefStatus.Unknown;
            _sendingScan = true;
        }

        private async void JumpToDiver(JumpToDiverViewModel dialog)
        {
            // Returns without changes when the dialog was not confirmed, the diver order or round
            // is missing, or the event refuses the move.
            if (!dialog.Confirmed || dialog.SelectedDiver?.Order == null || dialog.SelectedRound == null || !CurrentEvent.CanMoveToThisDiver(dialog.SelectedRound.Value, dialog.SelectedDiver.Order.Value))
            {
                return;
            }
            try
            {
                CleanUpCurrentDiver();
                CurrentEvent.MoveToThisDiver(dialog.SelectedRound.Value, dialog.SelectedDiver.Order.Value);
                await UpdateCurrentAndOnDeck();
            }
            finally
            {
                _judgesEnabled = true;
            }
        }
        #endregion
    }
    /// <summary>
    /// StartDiver resets this to Unknown for each new diver.
    /// </summary>
    public enum RefStatus
    {
        Unknown,
        Approved,
        Rejected,
        Sent,
        Waiting
    }

    /// <summary>
    /// Pairs a penalty type with the command that applies it.
    /// </summary>
    public class PenaltyTypeEntry(PenaltyType penaltyType, ICommand command)
    {
        public ICommand Command { get; set; } = command;
        public PenaltyType PenaltyType { get; set; } = penaltyType;
    }
}
