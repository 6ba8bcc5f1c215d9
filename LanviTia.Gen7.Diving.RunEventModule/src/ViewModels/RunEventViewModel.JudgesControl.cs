/*
 * Bridges the judges' hardware layer to the run-event screen: handlers react to judge score
 * entries, change requests, terminal and hub discovery, hardware presence and RS-232 unlock
 * traffic, and record the results on the current dive's Awards, which are indexed by judge number
 * minus one. The hub branch of the device-found handler stores the hub serial number, which the
 * presence handler's scan loop waits for and the unlock challenge response reads. Helpers switch
 * every terminal between demo, waiting and scoring modes, move the run to another diver, browse
 * already-run dives and toggle the MaxTwo and MaxFourAndHalf penalties after confirmation.
 * _inDemoMode, set by the demo and judging helpers, decides the terminal mode chosen on reconnect
 * and after a diver jump.
 */
using System.Timers;
using LanviTia.CommonData.BaseClasses;
using LanviTia.CommonData.Helpers;
using LanviTia.Gen7.Diving.Common.BaseClasses;
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Events;
using LanviTia.Gen7.Diving.Common.Feature_Toggle;
using LanviTia.Gen7.Diving.Common.Helpers;
using LanviTia.Gen7.Diving.Common.Interfaces;
using LanviTia.Gen7.Diving.Common.Models;
using LanviTia.Gen7.Diving.Common.Settings;
using LanviTia.Gen7.Diving.DataAccess.Helpers;
using LanviTia.Gen7.Diving.RunEventModule.Controls.PopupControls;
using LanviTia.Gen7.Diving.SharedData;
using LanviTia.Gen7.Diving.WpfCommon.Interfaces;
using LanviTia.JudgesControlData;
using LanviTia.WpfHelpers.Data;
using Microsoft.Extensions.Logging;
using Prism.Ioc;
using Prism.Regions;
using ScoreChangeEventArgs = LanviTia.JudgesControlData.ScoreChangeEventArgs;

namespace LanviTia.Gen7.Diving.RunEventModule.ViewModels;

public partial class RunEventViewModel : ModelBase, INavigationAware, INavigationDepth
{
    #region Event Handlers

    /// <summary>
    /// Spins in 25 ms sleeps on the event's thread until judges are enabled. With &amp;&amp;
    /// binding tighter than ||, a change is flagged when (hold mode and scores sent) or (not hold
    /// mode and all judges in); otherwise the request clears that judge's terminal entry. Judge
    /// numbers above the pattern's judge count are ignored.
    /// </summary>
    private void JudgesControlChangeRequested(object sender, ChangeRequestedEventArgs e)
    {
        while (!_judgesEnabled) Thread.Sleep(25);
        if (CurrentEvent != null && CurrentDive != null && e.JudgeNumber <= CurrentEvent.JudgePattern.NumberOfJudges)
            if (InHoldMode && ScoresSent || !InHoldMode && AllJudgesIn())
                CurrentDive.Awards[e.JudgeNumber - 1].ChangeRequested = true;
            else
                ClearJudgeByNumber(e.JudgeNumber);
    }

    /// <summary>
    /// Builds one response byte per requested position by cycling through the hub serial's
    /// characters with a modulo; with an 8-character serial, Offset 6 and Count 4 read characters
    /// 6, 7, 0 and 1. Each byte also gets the challenge Index, its zero-based position in the
    /// response and the Location.
    /// </summary>
    private void JudgesControlerUnlockChallengeReceived(object sender, UnlockRs232ChallengeEventArgs e)
    {
        if (!_featureToggle.Is232UnlockAvailable) return;

        var responseBytes = new List<byte>();
        for (var i = e.Offset; i < e.Offset + e.Count; i++)
            responseBytes.Add(Mapper.MapAtLocation((byte)DataAccessHelpers.ConnectedHubSerialNumber[i % DataAccessHelpers.ConnectedHubSerialNumber.Length], e.Index, i - e.Offset, e.Location));

        ((IJudgesControl)sender).SendChallengeResponse(responseBytes);
    }

    private void JudgesControllerUnlockStatusReceived(object sender, UnlockRs232StatusEventArgs e)
    {
        // Locked and Lockout are only logged; an unlocked status also triggers the first-unlock
        // work below.
        if (e.LockStatus == LockStatus.Locked)
        {
            _logger.LogDebug($@"Device Locked: {e.SerialNumber}");
        }
        else if (e.LockStatus == LockStatus.Unlocked)
        {
            _logger.LogDebug($@"Device Unlocked: {e.SerialNumber}");
            // Runs once: the first unlock clears the flag and, when a dive is loaded, resends its
            // result to every initialized scoreboard; later unlocks only log.
            if (_firstTimeUnlocked)
            {
                _firstTimeUnlocked = false;

            if(CurrentDive != null)
                _scoreboards.Where(s => s.IsInitialized).ForEachAsync(s => s.SendDiveResultAsync(CurrentDive));
            }
        }
        else if (e.LockStatus == LockStatus.Lockout)
        {
            _logger.LogDebug($@"Device In Challenge Mode: {e.SerialNumber}");
        }
    }

    private void JudgesControlNewDeviceFoundReceived(object sender, FirmwareUpdateEventArgs e)
    {
        _logger.LogInformation($"NDF {e.Device.DeviceType}");
        // A hub report sets the backlight flags from its voltage, above 7.1 only, and records its
        // serial number before the unlock request, which sends that serial.
        if (e.Device.DeviceType == DeviceType.Hub)
        {
            BacklightEnabled = e.Device.Voltage > 7.1M;
            BacklightState = e.Device.Voltage > 7.1M;
            _sendBacklightCommandsEnabled = BacklightEnabled;
            DataAccessHelpers.SetHubSerialNumber(e.Device.SerialNumber);
            if (!BacklightEnabled)
                BacklightState = false;

            if(_featureToggle.Is232UnlockAvailable)
                ((IJudgesControl)sender).RequestUnlockRs232(DataAccessHelpers.ConnectedHubSerialNumber);
        }

        else if(e.Device.DeviceType == DeviceType.Terminal)
        {
            // A terminal that reports a judge number marks that judge present on the current dive,
            // e.g. judge 3 sets Awards[2].
            if(e.Device.JudgeNumber.HasValue)
            {
                CurrentDive.Awards[e.Device.JudgeNumber.Value - 1].IsPresent = true;
                CurrentDive.Awards[e.Device.JudgeNumber.Value - 1].GotPresenceIndicator = true;
            }
        }
    }

    private void JudgesControlOnBacklightStateChanged(object sender, BacklightStateEventArgs backlightStateEventArgs)
    {
    }

    /// <summary>
    /// Runs only when hardware becomes present, then refreshes command availability in every case.
    /// It scans twice, then up to three more times while no hub serial has been recorded, 150 ms
    /// apart, so the serial can reach the feature toggle before the terminals are configured.
    /// </summary>
    private async void JudgesControlOnJudgesHardwarePresenceChanged(JudgesHardwarePresence presence)
    {
        if (presence == JudgesHardwarePresence.Present)
        {
            var ds = DataAccessHelpers.GetDivingSettings(_containerProvider);
            _judgesControl.ScanForDevices();
            Thread.Sleep(150);
            _judgesControl.ScanForDevices();
            Thread.Sleep(150);

            for (var i = 0; string.IsNullOrWhiteSpace(DataAccessHelpers.ConnectedHubSerialNumber) && i < 3; i++)
            {
                _judgesControl.ScanForDevices();
                Thread.Sleep(150);
            }

            if(!string.IsNullOrWhiteSpace(DataAccessHelpers.ConnectedHubSerialNumber))
            {
                _featureToggle.SetInterfaceHubSerialNumber(DataAccessHelpers.ConnectedHubSerialNumber);
            }

            // The terminals are set up in this order: judge count with referee options, full hub
            // mode, system id and count, both event titles, then the current diver, a clear of
            // every judge and finally the display mode.
            _judgesControl.SetJudgeCount(CurrentEvent.JudgePattern.NumberOfJudges, ds.EnableReferee, ds.EnableAsstReferee);
            _judgesControl.SetHubMode(HubMode.Full);
            _judgesControl.SetSystemId(ds.CurrentSystemIdNumber, ds.SystemCount);
            _judgesControl.SetMultiSystemMode(ds.SystemCount);
            _judgesControl.SetEventString(CurrentEvent.TitleForScoreboard);
            _judgesControl.SetEventStringShort(DivingEventFormatter.GetCondensedTitle(CurrentEvent).ExactPad(22));
            await SendCurrentDiverInfoToTerminals();
            await Task.Run(() => { _judgesControl.ClearAllJudges(); });

            if(_inDemoMode)
                await Task.Run(( ) => { SetAllJudgesMode(JudgesDisplayMode.Demo); });
            else
            {
                await Task.Run(() =>
                {
                    // Shows the score display when judges' awards are shown on terminals and the
                    // dive is no longer pending; otherwise synchro events hold scores and other
                    // events open score entry. The screen's own mode is set to ScoreEntry in all
                    // three cases.
                    SetAllJudgesMode(_showJudgesAwardsOnTerminals && CurrentDive.DiveStatus != DiveStatus.Pending ? JudgesDisplayMode.ScoreDisplay : CurrentEvent.IsSynchro ? JudgesDisplayMode.HoldScore : JudgesDisplayMode.ScoreEntry);
                    JudgesDisplayMode = JudgesDisplayMode.ScoreEntry;
                    JudgeControlInitialized = _judgesControl.IsInitialized;
                });
            }
        }
        RaiseJudgesControlCommandsChanged();
    }

    private void JudgesControlOnTerminalStatusReceived(object sender, TerminalStatusEventArgs args)
    {
        // Any status from a terminal counts as a presence report for that judge; the 1-based judge
        // number picks the award.
        _logger.LogInformation($"Got Judge {args.JudgeNumber}");
        CurrentDive.Awards[args.JudgeNumber - 1].IsPresent = true;
        CurrentDive.Awards[args.JudgeNumber - 1].GotPresenceIndicator = true;
    }

    /// <summary>
    /// Waits like the change handler, then accepts only the first score each judge sends for the
    /// dive; repeats, out-of-range judges and a missing event or dive are just logged.
    /// </summary>
    private void JudgesControlScoreChanged(object sender, ScoreChangeEventArgs e)
    {
        while (!_judgesEnabled)
        {
            _logger.LogDebug(@"Judges Not Enabled!");
            Thread.Sleep(25);
        }
        if (CurrentEvent != null && CurrentDive != null)
            if (e.JudgeNumber <= CurrentEvent.JudgePattern.NumberOfJudges)
                if (!CurrentDive.Awards[e.JudgeNumber - 1].Award.HasValue)
                    _execute.OnUIThread(delegate
                    {
#pragma warning disable IntelliSense
                        // Accepts scores up to 10 in half-point steps: 7.5 gives 75 % 5 = 0 and is
                        // stored as both Award and OriginalAward, while 7.3 gives 73 and 7.25
                        // truncates to 72, so both clear that judge's terminal instead. The check
                        // and the store run on the UI thread.
                        if (e.Score > 10.0M || (int)(e.Score * 10) % 5 != 0)
#pragma warning restore IntelliSense
                        {
                            _judgesControl.ClearOneJudge(e.JudgeNumber);
                            _logger.LogDebug($@"Clearing {e.JudgeNumber}");
                        }
                        else
                        {
                            CurrentDive.Awards[e.JudgeNumber - 1].Award = e.Score;
                            CurrentDive.Awards[e.JudgeNumber - 1].OriginalAward = e.Score;
                        }
                    });
                else
                    _logger.LogDebug($@"Skipping {e.JudgeNumber}, already has value {CurrentDive.Awards[e.JudgeNumber - 1].Award}");
            else
                _logger.LogDebug($@"{e.JudgeNumber} exceeds {CurrentEvent.JudgePattern.NumberOfJudges}");
        else
            _logger.LogDebug($@"CE = {CurrentEvent}, CD = {CurrentDive}");
    }

    #endregion

    #region Event Handler Helpers

    private void JudgesDemo()
    {
        // Recording demo mode here makes later reconnects and diver jumps keep the terminals in
        // demo.
        _inDemoMode = true;
        SetAllJudgesMode(JudgesDisplayMode.Demo);
        JudgesDisplayMode = JudgesDisplayMode.Demo;
    }

    /// <summary>
    /// Leaves demo mode with the same terminal mode choice used on reconnect, then resends the
    /// current diver.
    /// </summary>
    private async void JudgesJudging()
    {
        _inDemoMode = false;
        SetAllJudgesMode(_showJudgesAwardsOnTerminals && CurrentDive.DiveStatus != DiveStatus.Pending ? JudgesDisplayMode.ScoreDisplay : CurrentEvent.IsSynchro ? JudgesDisplayMode.HoldScore : JudgesDisplayMode.ScoreEntry);
        JudgesDisplayMode = JudgesDisplayMode.ScoreEntry;
        await SendCurrentDiverInfoToTerminals();
    }

    private void JudgesScanTimerElapsed(object sender, ElapsedEventArgs e)
    {
        ScanForJudges();
    }

    private void JudgesWaiting()
    {
        SetAllJudgesMode(JudgesDisplayMode.Waiting);
        JudgesDisplayMode = JudgesDisplayMode.Waiting;
    }

    /// <summary>
    /// Offers only divers who are neither cut nor alternate, in running order, and rounds 1 to
    /// NumberOfRounds; the current diver is preselected, or nothing if it is not in that list.
    /// </summary>
    private void JumpToDiver()
    {
        var vm = new JumpToDiverViewModel();
        vm.AvailableDivers = new List<Diver>(CurrentEvent.Divers.Where(d => !(d.IsCut || d.IsAlternate)).OrderBy(d => d.Order));
        vm.AvailableRounds = Enumerable.Range(1, CurrentEvent.NumberOfRounds).ToList();
        vm.SelectedDiver = vm.AvailableDivers.FirstOrDefault(d => d.Id == CurrentDiver.Id);
        vm.SelectedRound = CurrentEvent.CurrentRound;

        // The dialog's answer goes to JumpToDiver in RunEventViewModel.StartDiver.cs, the current
        // handler; JumpToDiverCallBack below is the older one.
        _dialogService.ShowDialogFromViewModel(vm, JumpToDiver);
    }

    /// <summary>
    /// CurrentDiverPointer is 1-based, so OrderedDives[CurrentDiverPointer - 1] is the dive being
    /// run. Handlers are detached from the old dive before the pointer moves.
    /// </summary>
    private async void JumpToDiverCallBack(JumpToDiverViewModel obj)
    {
        if (obj.Confirmed)
        {
            _lastDiverPointer = 0;
            CurrentDive.PropertyChanged -= DivePropertyChanged;
            CurrentDive.Awards.ItemChanged -= AwardsItemChanged;
            // An Order of 0 or a different round means an alternate or a scratched dive: the
            // diver's sequence entry is found, or added as an alternate, and the current dive's
            // data is copied into that dive.
            if (obj.SelectedDiver.Order == 0 || obj.SelectedRound != CurrentEvent.CurrentRound)
            {
                // Moving to an Alternate or Clearing a Scratch.
                CurrentEvent.CurrentRound = obj.SelectedRound!.Value;
                var dr = CurrentEvent.DiverRoundSequences.FirstOrDefault(d => d.DiverId == obj.SelectedDiver.Id && d.Round == obj.SelectedRound);

                if (dr == null)
                    dr = CurrentEvent.AddAlternateToCurrentRound(obj.SelectedDiver);

                CurrentEvent.Divers.SelectMany(d => d.Dives)
                    .First(d => d.EventId == CurrentEvent.Id && d.Id == dr.DiveId).UpdateDive(CurrentDive);

                if (CurrentEvent.OrderedDives[CurrentEvent.CurrentDiverPointer - 1].DiverId != CurrentDive.DiverId)
                    CurrentEvent.CurrentDiverPointer--;
            }
            else
            {
                // Moving to a different diver.
                var dd = CurrentEvent.GetDiverDive(obj.SelectedDiver, CurrentEvent.CurrentRound);
                if (CurrentEvent.OrderedDives[CurrentEvent.CurrentDiverPointer - 1].DiverId != CurrentDive.DiverId)
                    CurrentEvent.CurrentDiverPointer--;

                // Points at the chosen diver's dive for the round: a dive at index 4 gives pointer
                // 5.
                CurrentEvent.CurrentDiverPointer = CurrentEvent.OrderedDives.IndexOf(dd) + 1;
            }
            // Cached judge values and abort mode are reset off the UI thread before the terminals
            // return to score entry, which is skipped in demo mode.
            await Task.Run(() =>
            {
                _judgesControl.ClearAllJudges();
                _judgesControl.SetAbortMode(false);
                _logger.LogDebug(Common.Properties.Resources.ClearedCashedValues);
            });
            if(!_inDemoMode)
                SetAllJudgesMode(JudgesDisplayMode.ScoreEntry);
            JudgesDisplayMode = JudgesDisplayMode.ScoreEntry;
            var scnm = new ShowCurrentNextModel { CurrentDiver = CurrentEvent.OrderedDives[CurrentEvent.CurrentDiverPointer - 1].Diver, CurrentRound = CurrentEvent.CurrentRound};
            // A next diver is sent only while one remains: with 10 dives and pointer 10 there is
            // none.
            if (CurrentEvent.CurrentDiverPointer < CurrentEvent.OrderedDives.Count)
                scnm.NextDiver = CurrentEvent.OrderedDives[CurrentEvent.CurrentDiverPointer].Diver;
            SendCurrentDiverInfoToTerminals(scnm).FireAndForget();
            LoadCurrentDive();
        }
    }

    /// <summary>
    /// _lastDiverPointer is a 0-based index into OrderedDives used to browse dives in the
    /// last-diver display. This jumps to the index of the dive at CurrentDiverPointer, but only
    /// while the browse index is below the last one.
    /// </summary>
    private void LastDiverGoToLastCompletedDive()
    {
        if (_lastDiverPointer < CurrentEvent.OrderedDives.Count - 1)
        {
            _lastDiverPointer = CurrentEvent.CurrentDiverPointer - 1;
            LastDiver = CurrentEvent.OrderedDives[_lastDiverPointer].Diver;
            LastDive = CurrentEvent.OrderedDives[_lastDiverPointer];
        }
    }

    /// <summary>
    /// Stops at the final index, so with 5 dives the browse index never passes 4.
    /// </summary>
    private void LastDiverGoToNextDive()
    {
        if (_lastDiverPointer < CurrentEvent.OrderedDives.Count - 1)
        {
            _lastDiverPointer++;
            LastDiver = CurrentEvent.OrderedDives[_lastDiverPointer].Diver;
            LastDive = CurrentEvent.OrderedDives[_lastDiverPointer];
        }
    }

    /// <summary>
    /// Stops at index 0.
    /// </summary>
    private void LastDiverGoToPreviousDive()
    {
        if (_lastDiverPointer > 0)
        {
            _lastDiverPointer--;
            LastDiver = CurrentEvent.OrderedDives[_lastDiverPointer].Diver;
            LastDive = CurrentEvent.OrderedDives[_lastDiverPointer];
        }
    }

    /// <summary>
    /// Toggles the penalty on the flag the dive has now, so one callback serves both the apply and
    /// remove questions. AwardsItemChanged is detached while the penalty edits the awards and
    /// reattached before saving; declared picks the assessed or removed log text.
    /// </summary>
    private void MaxFourAndHalfCallback(bool confirmed)
    {
        if (confirmed && CurrentDive != null)
        {
            CurrentDive.Awards.ItemChanged -= AwardsItemChanged;
            var declared = false;

            if (CurrentDive.DiveStatus.HasFlag(DiveStatus.MaxFourAndHalf))
                CurrentDive.RemoveMaxFourAndHalf();
            else
            {
                CurrentDive.MaxFourAndHalf();
                declared = true;
            }

            CurrentDive.Awards.ItemChanged += AwardsItemChanged;
            SaveAndUpdateCurrentDive(true);
            _logger.ScoresIn(CurrentDive, CurrentDiver, string.Format(declared ? Common.Properties.Resources.AssessedPenalty : Common.Properties.Resources.RemovedPenalty, _enumConverter.GetString(PenaltyType.MaxFourAndHalf)));

            if(CurrentDive is not null)
            {
                FailLabel = CurrentDive.DiveStatus == DiveStatus.Failed ? Common.Properties.Resources.Unfail : Common.Properties.Resources.Fail;
                UpdatePenaltyTypes();
            }
        }
    }

    /// <summary>
    /// Penalties can be changed only once all judges are in and never on a failed dive; the
    /// question asked depends on whether the penalty is already set.
    /// </summary>
    private async void MaxFourAndHalfCurrentDive()
    {
        if (AllJudgesIn())
        {
            if (CurrentDive.DiveStatus.HasFlag(DiveStatus.Failed))
                await _dialogService.ShowErrorAsync(Common.Properties.Resources.CannotPenalizeFailed);
            else if (CurrentDive.DiveStatus.HasFlag(DiveStatus.MaxFourAndHalf))
                _dialogService.ShowYesNoQuestionWithCallback(string.Format(Common.Properties.Resources.ReallyUnPenalize, _enumConverter.GetString(PenaltyType.MaxFourAndHalf)), MaxFourAndHalfCallback);
            else
                _dialogService.ShowYesNoQuestionWithCallback(string.Format(Common.Properties.Resources.ReallyPenalize, _enumConverter.GetString(PenaltyType.MaxFourAndHalf)), MaxFourAndHalfCallback);
        }
        else
            await _dialogService.ShowErrorAsync(Common.Properties.Resources.CannotPenalizeYet);
    }

    /// <summary>
    /// Same toggle as MaxFourAndHalfCallback, for the MaxTwo flag, logged under MaxTwoInStandBack.
    /// </summary>
    private void MaxTwoCallback(bool confirmed)
    {
        if (confirmed && CurrentDive != null)
        {
            CurrentDive.Awards.ItemChanged -= AwardsItemChanged;
            var declared = false;

            if (CurrentDive.DiveStatus.HasFlag(DiveStatus.MaxTwo))
                CurrentDive.RemoveMaxTwo();
            else
            {
                CurrentDive.MaxTwo();
                declared = true;
            }

            CurrentDive.Awards.ItemChanged += AwardsItemChanged;
            SaveAndUpdateCurrentDive(true);
            _logger.ScoresIn(CurrentDive, CurrentDiver, string.Format(declared ? Common.Properties.Resources.AssessedPenalty : Common.Properties.Resources.RemovedPenalty, _enumConverter.GetString(PenaltyType.MaxTwoInStandBack)));

            if (CurrentDive is not null)
            {
                FailLabel = CurrentDive.DiveStatus == DiveStatus.Failed ? Common.Properties.Resources.Unfail : Common.Properties.Resources.Fail;
                UpdatePenaltyTypes();
            }
        }
    }

    /// <summary>
    /// Same rules as MaxFourAndHalfCurrentDive, applied to the MaxTwo flag.
    /// </summary>
    private async void MaxTwoCurrentDive()
    {
        if (AllJudgesIn())
        {
            if (CurrentDive.DiveStatus.HasFlag(DiveStatus.Failed))
                await _dialogService.ShowErrorAsync(Common.Properties.Resources.CannotPenalizeFailed);
            else if (CurrentDive.DiveStatus.HasFlag(DiveStatus.MaxTwo))
                _dialogService.ShowYesNoQuestionWithCallback(string.Format(Common.Properties.Resources.ReallyUnPenalize, _enumConverter.GetString(PenaltyType.MaxTwoInStandBack)), MaxTwoCallback);
            else
                _dialogService.ShowYesNoQuestionWithCallback(string.Format(Common.Properties.Resources.ReallyPenalize, _enumConverter.GetString(PenaltyType.MaxTwoInStandBack)), MaxTwoCallback);
        }
        else
            await _dialogService.ShowErrorAsync(Common.Properties.Resources.CannotPenalizeYet);
    }

    /// <summary>
    /// Drops judges-control messages starting with DEBUG, LB or RAW and writes the rest at debug
    /// level with a JC: prefix.
    /// </summary>
    private void NewLogMessage(object sender, LogEventArgs e)
    {
        if (e.LogMessage.StartsWith("DEBUG")) return;

        if (e.LogMessage.StartsWith("LB")) return;

        if (e.LogMessage.StartsWith("RAW")) return;

        _logger.LogDebug($"JC: {e.LogMessage}");
    }

    #endregion
}
