using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using LanviTia.CommonData.BaseClasses;
using LanviTia.Gen7.Diving.Common.BaseClasses;
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Events;
using LanviTia.Gen7.Diving.Common.Helpers;
using LanviTia.Gen7.Diving.Common.Interfaces;
using LanviTia.Gen7.Diving.Common.Models;
using LanviTia.Gen7.Diving.Common.Properties;
using LanviTia.Gen7.Diving.Common.Settings;
using LanviTia.Gen7.Diving.DataAccess;
using LanviTia.Gen7.Diving.DataAccess.Helpers;
using LanviTia.Gen7.Diving.WpfCommon.Interfaces;
using LanviTia.Gen7.Diving.WpfCommon.PubSubEvents;
using LanviTia.JudgesControlData;
using LanviTia.WpfHelpers.Data.Commands;
using Microsoft.Extensions.Logging;
using MoreLinq;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Regions;
using JudgesDisplayMode = LanviTia.JudgesControlData.JudgesDisplayMode;

namespace LanviTia.Gen7.Diving.RunEventModule.ViewModels;

/// <inheritdoc cref="ModelBase" />
/// <summary>
///     The view model class responsible for the Run Event view.
/// </summary>
public partial class RunEventViewModel : ModelBase, INavigationAware, INavigationDepth
{
    public DebouncedDelegateCommand LastDiverGoToPreviousDiveCommand
    {
        get
        {
            // Commands are created lazily on first access and kept for the life of this view
            // model.
            return _lastDiverGoToPreviousDiveCommand ??= new DebouncedDelegateCommand(
                LastDiverGoToPreviousDive, CanLastDiverGoToPreviousDive);
        }
    }

    /// <summary>
    ///     Returns the leaderboard.
    /// </summary>
    public ObservableCollection<LeaderboardInfo> LeaderBoard
    {
        // Created on first read, so bindings never see null. Assigning a new collection does not
        // rebuild LeaderboardView, which wraps the collection that existed when OnNavigatedTo ran.
        get { return _leaderBoard ??= new ObservableCollection<LeaderboardInfo>(); }
        set { SetProperty(ref _leaderBoard, value); }
    }

    /// <summary>
    ///     Returns the view of the leaderboard, which will be a sorted view of the <see cref="Diver" />'s scores.
    /// </summary>
    public ListCollectionView LeaderboardView
    {
        get { return _leaderboardView; }
        set { SetProperty(ref _leaderboardView, value); }
    }

    public int NewOvertakeB
    {
        get { return _newOvertakeB; }
        set { SetProperty(ref _newOvertakeB, value); }
    }

    public int NewOvertakeC
    {
        get { return _newOvertakeC; }
        set { SetProperty(ref _newOvertakeC, value); }
    }

    /// <summary>
    ///     Returns the <see cref="Dive" /> that is on deck.
    /// </summary>
    public Dive OnDeckDive
    {
        get { return _onDeckDive; }
        set { SetProperty(ref _onDeckDive, value); }
    }

    /// <summary>
    ///     Returns the <see cref="Diver" /> that is on deck.
    /// </summary>
    public Diver OnDeckDiver
    {
        get { return _onDeckDiver; }
        set { SetProperty(ref _onDeckDiver, value); }
    }

    /// <summary>
    ///     Returns the sort order to use as a <see cref="DiverSortOrder" />.
    /// </summary>
    public DiverSortOrder OnScreenLeaderboardSortOrder
    {
        get { return _onScreenLeaderboardSortOrder; }
        set { SetProperty(ref _onScreenLeaderboardSortOrder, value); }
    }

    /// <summary>
    /// For example, a place of 3 shows as "#3". The getter has no setter, so any change
    /// notification has to be raised elsewhere.
    /// </summary>
    public string OvertakeBOrdinal { get { return $"#{_overtakeBPlace}"; } }

    public string OvertakeCOrdinal { get { return $"#{_overtakeCPlace}"; } }

    public DebouncedDelegateCommand<object> PenaltyCommand
    {
        get
        {
            return _penaltyCommand ??= new DebouncedDelegateCommand<object>(
                AssessPenalty, CanAssessPenalty);
        }
    }

    /// <summary>
    ///     Collection of penalty type strings.
    /// </summary>
    public ObservableCollection<PenaltyTypeEntry> PenaltyTypes
    {
        get { return _penaltyTypes ??= new ObservableCollection<PenaltyTypeEntry>(); }
        set { SetProperty(ref _penaltyTypes, value); }
    }

    public DebouncedDelegateCommand<KeyEventArgs> PreviewKeyDownCommand
    {
        get
        {
            return _previewKeyDownCommand ??= new DebouncedDelegateCommand<KeyEventArgs>(
                PreviewKeyDown);
        }
    }

    /// <summary>
    ///     Returns the projected completion.
    /// </summary>
    public DateTime? ProjectedCompletion
    {
        get { return _projectedCompletion; }
        set { SetProperty(ref _projectedCompletion, value); }
    }

    /// <summary>
    ///     Gets or sets the value that specifies if the referee is supplied or not.
    /// </summary>
    public bool RefereeEnabled
    {
        get { return _refereeEnabled; }
        set { SetProperty(ref _refereeEnabled, value); }
    }

    /// <summary>
    ///     Returns the status for the referee that should be shown on the <see cref="JudgesDiverControl" />
    ///     control.
    /// </summary>
    public RefStatus RefStatus
    {
        get { return _refStatus; }
        set { SetProperty(ref _refStatus, value); }
    }

    public DebouncedDelegateCommand<MouseButtonEventArgs> RequestJudgeCommand
    {
        get
        {
            return _requestJudgeCommand ??= new DebouncedDelegateCommand<MouseButtonEventArgs>(
                RequestJudge, CanRequestJudge);
        }
    }

    /// <summary>
    ///     Command to allow the judges to be reset, clearing all the scores.
    /// </summary>
    public DebouncedDelegateCommand ResetJudgesCommand
    {
        get
        {
            return _resetJudgesCommand ??= new DebouncedDelegateCommand(ResetDive, CanResetDive);
        }
    }

    public DebouncedDelegateCommand RestartOutputsCommand
    {
        get { return _restartOutputsCommand ??= new DebouncedDelegateCommand(RestartOutputs); }
    }

    /// <summary>
    ///     Gets the results command.
    /// </summary>
    public DebouncedDelegateCommand ResultsCommand
    {
        get { return _resultsCommand; }
        set { SetProperty(ref _resultsCommand, value); }
    }

    public bool ScoresSent
    {
        get { return _scoresSent; }
        set { SetProperty(ref _scoresSent, value); }
    }

    public string SecondPlaceAward
    {
        get { return _secondPlaceAward; }
        set { SetProperty(ref _secondPlaceAward, value); }
    }

    public string SecondPlacePoints
    {
        get { return _secondPlacePoints; }
        set { SetProperty(ref _secondPlacePoints, value); }
    }

    public decimal? SecondPlaceTotal
    {
        get { return _secondPlaceTotal; }
        set { SetProperty(ref _secondPlaceTotal, value); }
    }

    /// <summary>
    ///     Returns the selected <see cref="JudgesAward" />
    /// </summary>
    public JudgesAward SelectedJudge
    {
        get { return _selectedJudge; }
        set { SetProperty(ref _selectedJudge, value); }
    }

    public DebouncedDelegateCommand SendScoresCommand
    {
        get { return _sendScoresCommand ??= new DebouncedDelegateCommand(SendScores, CanSendScores); }
    }

    public DebouncedDelegateCommand SendStartlistCommand
    {
        get { return _sendStartlistCommand ??= new DebouncedDelegateCommand(SendStartlist); }
    }

    public DelegateCommand ShowKeyboardHelpCommand
    {
        get { return _showKeyboardHelpCommand ??= new DelegateCommand(ShowKeyboardHelp); }
    }

    public bool ShowOverTake
    {
        get { return _showOverTake; }
        set { SetProperty(ref _showOverTake, value); }
    }

    /// <summary>
    ///     Command that allows the user to view a report to view or print.
    /// </summary>
    public DebouncedDelegateCommand ShowReportChooserCommand
    {
        get
        {
            return _showReportChooserCommand ??= new DebouncedDelegateCommand(
                ShowReportChooser);
        }
    }

    public bool ShowVoluntaryMarks
    {
        get
        {
            // && binds tighter than ||. The result is true for a synchronized event whose current
            // diver's sub-event is a men's or women's one, and for any men's or women's event. For
            // synchronized events CurrentDiver and its SubEvent must be set before this is read.
            // (Synchronized is the event's IsSynchro and Men/Women its gender in the model.)
            return CurrentEvent.IsSynchro
                   && (CurrentDiver.SubEvent.EventGender == CommonData.Enums.Gender.Mens
                       || CurrentDiver.SubEvent.EventGender == CommonData.Enums.Gender.Womens)
                   || CurrentEvent.EventGender == CommonData.Enums.Gender.Mens
                   || CurrentEvent.EventGender == CommonData.Enums.Gender.Womens;
        }
    }

    /// <summary>
    ///     Allows to dive to be skipped.  The judges will not be allowed to score until this dive is unskipped.
    /// </summary>
    public DebouncedDelegateCommand SkipDiveCommand
    {
        get
        {
            return _skipDiveCommand ??= new DebouncedDelegateCommand(SkipDive, CanSkip);
        }
    }

    /// <summary>
    ///     Stops any outputs that were set to start.  This will stop lower thirds, scoreboards, and any other outputs.
    /// </summary>
    public DebouncedDelegateCommand StopOutputsCommand
    {
        get { return _stopOutputsCommand ??= new DebouncedDelegateCommand(StopOutputs); }
    }

    public string ThirdPlaceAward
    {
        get { return _thirdPlaceAward; }
        set { SetProperty(ref _thirdPlaceAward, value); }
    }

    public string ThirdPlacePoints
    {
        get { return _thirdPlacePoints; }
        set { SetProperty(ref _thirdPlacePoints, value); }
    }

    public decimal? ThirdPlaceTotal
    {
        get { return _thirdPlaceTotal; }
        set { SetProperty(ref _thirdPlaceTotal, value); }
    }

    public string TimeRemaining
    {
        get { return _timeRemaining; }
        set { SetProperty(ref _timeRemaining, value); }
    }

    public DebouncedDelegateCommand ToggleOvertakeEditModeCommand
    {
        get
        {
            return _toggleOvertakeEditModeCommand ??= new DebouncedDelegateCommand(
                ToggleOvertakeEdit);
        }
    }

    /// <summary>
    ///     Gets or sets the value that determines if the page has finished updating on a navigate from so that other updates may
    ///     be performed.
    /// </summary>
    public bool UpdatingCurrentDive
    {
        // A plain auto property, so changes to it raise no notification to the view.
        get;
        set;
    }

    /// <summary>
    ///     Determines if the current view model is a potential target for any navigation.
    /// </summary>
    /// <param name="navigationContext">The current <see cref="NavigationContext" />.</param>
    public bool IsNavigationTarget(NavigationContext navigationContext)
    {
        // Returning true means Prism always reuses this same instance when navigating back, so the
        // OnNavigatedTo/OnNavigatedFrom pairing must hold across visits.
        return true;
    }

    /// <summary>
    ///     Called when the <see cref="IRegionNavigationService" /> is navigated from a container's
    ///     <see cref="IRegion" />.
    /// </summary>
    /// <param name="navigationContext">The current <see cref="NavigationContext" />.</param>
    public void OnNavigatedFrom(NavigationContext navigationContext)
    {
        // Everything subscribed or registered in OnNavigatedTo is released here. If a subscription
        // is added there, it must be removed here too, or the handler keeps firing after this page
        // is left.
        _eventAggregator.GetEvent<HelpContextChangedEvent>()
            .Publish(new HelpContextChangedEventArgs(false, HelpDictionary, nameof(RunEventViewModel)));
        _scrollTimer.Enabled = false;
        // The judge terminals are blanked before the hardware events are detached.
        SetAllJudgesMode(JudgesDisplayMode.NoDisplay);
        JudgesDisplayMode = JudgesDisplayMode.NoDisplay;
        _judgesControl.ChangeRequested -= JudgesControlChangeRequested;
        _judgesControl.ScoreChanged -= JudgesControlScoreChanged;
        _judgesControl.TerminalStatusReceived -= JudgesControlOnTerminalStatusReceived;
        _judgesControl.BacklightStateChanged -= JudgesControlOnBacklightStateChanged;
        _judgesControl.UnlockRs232StatusReceived -= JudgesControllerUnlockStatusReceived;
        _judgesControl.UnlockRs232ChallengeReceived -= JudgesControlerUnlockChallengeReceived;
        _judgesControl.NewDeviceFound -= JudgesControlNewDeviceFoundReceived;
        _judgesControl.LogMessage -= NewLogMessage;
        _judgesControl.CommError -= CommError;
        _judgesControl.RefereeApprovalIssued -= RefApprovalIssued;
        _judgesControl.UsbBufferStatusRecieved -= UsbBufferStatusRecieved;
        _judgesControl.JudgePresent -= JudgePresentReceived;
        _commandService.StopOutputsCommand.UnregisterCommand(StopOutputsCommand);
        _commandService.RestartOutputsCommand.UnregisterCommand(RestartOutputsCommand);
        _commandService.PreviewKeyDownCommand.UnregisterCommand(PreviewKeyDownCommand);
        _eventAggregator.GetEvent<JudgesPresenceChangedEvent>().Unsubscribe(_judgesPresenceChangedEventToken);
        _eventAggregator.GetEvent<SettingsChangedEvent>().Unsubscribe(_settingsChangedSubscriptionToken);
        _eventAggregator.GetEvent<ToggleDemoModeEvent>().Unsubscribe(_toggleDemoModeSubcriptionToken);
        _eventAggregator.GetEvent<ToggleAutoAdvanceEvent>().Unsubscribe(_toggleAutoAdvanceSubscriptionToken);
        _eventAggregator.GetEvent<ToggleShowOvertakeEvent>().Unsubscribe(_toggleShowOvertakeSubscriptionToken);
        _commandService.GoBackCommand.UnregisterCommand(GoBackCommand);
    }

    /// <summary>
    ///     Called when the <see cref="IRegionNavigationService" /> is navigated to a container's <see cref="IRegion" />.
    /// </summary>
    /// <param name="navigationContext">The current <see cref="NavigationContext" />.</param>
    public void OnNavigatedTo(NavigationContext navigationContext)
    {
        var settings = _containerProvider.GetDivingSettings();
        _settingsChangedSubscriptionToken =
            _eventAggregator.GetEvent<SettingsChangedEvent>().Subscribe(SettingsChanged);
        _toggleDemoModeSubcriptionToken = _eventAggregator.GetEvent<ToggleDemoModeEvent>().Subscribe(ToggleDemoMode);
        _toggleAutoAdvanceSubscriptionToken =
            _eventAggregator.GetEvent<ToggleAutoAdvanceEvent>().Subscribe(ToggleAutoAdvance);
        _toggleShowOvertakeSubscriptionToken =
            _eventAggregator.GetEvent<ToggleShowOvertakeEvent>().Subscribe(ToggleShowOvertake);
        _commandService.StopOutputsCommand.RegisterCommand(StopOutputsCommand);
        _commandService.RestartOutputsCommand.RegisterCommand(RestartOutputsCommand);
        _commandService.PreviewKeyDownCommand.RegisterCommand(PreviewKeyDownCommand);
        _navigationService = navigationContext.NavigationService;
        using (var repository = _containerProvider.Resolve<IGenericRepository<DivingContext>>())
        {
            CurrentEvent = repository.GetSingle<DivingEvent>(
                e => e.Id == DataAccessHelpers.CurrentEventId, "DivingMeet", "PanelJudges",
                "DiversDb.DivesDb.AwardsDb", "DiversDb.Athlete.Team", "DiversDb.SynchroAthlete.Team",
                "Referee", "AsstReferee", "JudgePattern.JudgeTypes", "SubEvents");
        }

        LeaderboardView = new ListCollectionView(LeaderBoard);
        // Rank is the primary sort key. For synchronized events the sub-event order is added after
        // it, so it only breaks ties in rank within the grouped view.
        LeaderboardView.SortDescriptions.Add(new SortDescription(nameof(LeaderboardInfo.Rank),
            ListSortDirection.Ascending));
        // This check depends on CurrentEvent, so the event has to be loaded before the view is
        // built.
        if (CurrentEvent.IsSynchro)
        {
            LeaderboardView.GroupDescriptions.Add(new PropertyGroupDescription(nameof(LeaderboardInfo.SubEvent)));
            LeaderboardView.SortDescriptions.Add(new SortDescription($"{nameof(LeaderboardInfo.SubEvent)}." +
                                                                     $"{nameof(SubEvent.Order)}",
                ListSortDirection.Ascending));
        }

        // Every output device is initialized before StartEvent and SettingsChanged run, so the
        // later updates find ready devices.
        _scoreboards = DataAccessHelpers.Scoreboards;
        _scoreboards.ForEach(s =>
        {
            s.OutputDevice.Initialize();
            if (s.Protocol.CanScroll)
            {
                ((ScoreboardOutput)s).ScrollTime = settings.LeaderboardScrollTime;
            }
        });
        CurrentEvent.StartEvent();
        // Passing an empty name applies the current settings once, as if they had just changed.
        SettingsChanged(string.Empty);
        JudgeControlInitialized = _judgesControl.IsInitialized;
        _judgesPresenceChangedEventToken = _eventAggregator.GetEvent<JudgesPresenceChangedEvent>()
            .Subscribe(JudgesControlOnJudgesHardwarePresenceChanged);
        // Hardware handlers are attached only when the judges control is ready. Detaching a
        // handler that was never attached does nothing, so OnNavigatedFrom can remove all of them
        // unconditionally.
        if (JudgeControlInitialized)
        {
            _firstTimeUnlocked = true;
            _logger.LogInformation("JudgesControl Initialized and Configured");
            _judgesControl.ChangeRequested += JudgesControlChangeRequested;
            _judgesControl.ScoreChanged += JudgesControlScoreChanged;
            _judgesControl.TerminalStatusReceived += JudgesControlOnTerminalStatusReceived;
            _judgesControl.BacklightStateChanged += JudgesControlOnBacklightStateChanged;
            _judgesControl.UnlockRs232StatusReceived += JudgesControllerUnlockStatusReceived;
            _judgesControl.UnlockRs232ChallengeReceived += JudgesControlerUnlockChallengeReceived;
            _judgesControl.NewDeviceFound += JudgesControlNewDeviceFoundReceived;
            _judgesControl.LogMessage += NewLogMessage;
            _judgesControl.CommError += CommError;
            _judgesControl.RefereeApprovalIssued += RefApprovalIssued;
            _judgesControl.UsbBufferStatusRecieved += UsbBufferStatusRecieved;
            _judgesControl.JudgePresent += JudgePresentReceived;
            RefereeEnabled = settings.EnableReferee;
            _judgesControl.SetJudgeCount(CurrentEvent.JudgePattern.NumberOfJudges, settings.EnableReferee,
                settings.EnableAsstReferee);
            _judgesControl.SetHubMode(HubMode.MeetManagerGraphic);
            _judgesControl.SetSystemId(settings.CurrentSystemIdNumber, settings.SystemCount);
            _judgesControl.SetMultiSystemMode(settings.SystemCount);
            // Frame ids are reset before devices are scanned, so the scan starts from a fresh
            // numbering.
            _judgesControl.ResetFrameIds();
            _judgesControl.ScanForDevices();
        }
        else
        {
            _logger.LogError("JudgesControl could not be initialized");
        }

        RaiseJudgesControlCommandsChanged();
        // The starting position is chosen only after the judge count and hub mode have been sent
        // to the hardware.
        GoToFirstUncompletedDive();
        _scrollTimer.Enabled = true;
        _sendingScan = true;
        _eventAggregator.GetEvent<HelpContextChangedEvent>()
            .Publish(new HelpContextChangedEventArgs(true, HelpDictionary, nameof(RunEventViewModel)));
        _commandService.GoBackCommand.RegisterCommand(GoBackCommand);
        UpdateTimeStats();
        // A dive in any status other than NotScored means the event is already under way. In that
        // case the start list is not sent automatically again; the scoreboards get the current
        // ranked leaderboard instead.
        var listSent = CurrentEvent.Divers.Any(diver => diver.Dives.Any(d => d.DiveStatus != DiveStatus.NotScored));
        if (_containerProvider.GetDivingSettings().AutoSendStartlist && !listSent)
        {
            // Sent on a worker thread so navigation is not held up by output devices.
            Task.Run(SendStartlist);
        }
        else if (listSent)
        {
            // Only scoreboards that finished initializing are updated; the rest are passed over
            // for now.
            _scoreboards.Where(s => s.IsInitialized).ForEachAsync(
                s => s.UpdateLeaderboardAsync(CurrentEvent,
                    DiverSortOrder.ByRank, _containerProvider.GetDivingSettings()));
        }
    }

    public int NavigationDepth
    {
        // A fixed depth of 4 for this page.
        get { return 4; }
    }

    /// <summary>
    ///     Returns <see langword="true" /> if all of the judges have entered scores on the judge controls.
    /// </summary>
    private bool AllJudgesIn()
    {
        // The loop is bounded by the pattern's judge count, and slots missing from Judges are
        // skipped. A judge marked TakeAverage counts as in without an award. With zero judges the
        // result is true.
        for (var i = 0; i < _currentEvent.JudgePattern.NumberOfJudges; i++)
        {
            if (Judges.Count > i)
            {
                if (!Judges[i].Award.HasValue && !Judges[i].TakeAverage)
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    ///     Responds to the <see cref="PenaltyCommand" /> from the view model and applies the penalty.
    /// </summary>
    /// <param name="obj">The <see cref="T:System.Object" /> containing the <see cref="PenaltyType" /> from the view.</param>
    private void AssessPenalty(object obj)
    {
        // Anything that is not a PenaltyType becomes default(PenaltyType). Unless that value is
        // one of the cases below, the command does nothing.
        var penaltyType = (obj as PenaltyType?).GetValueOrDefault();
        switch (penaltyType)
        {
            // One handler per penalty type (the model's three types stand for the older pairs
            // BalkRisk1B, TwoThenHalf/PenUpTo442 and PenTwo/PenUpToTwo).
            case PenaltyType.Balk20PaF:
                BalkCurrentDive();
                break;
            case PenaltyType.MaxFourAndHalf:
                MaxFourAndHalfCurrentDive();
                break;
            case PenaltyType.MaxTwoInStandBack:
                MaxTwoCurrentDive();
                break;
        }
    }

    /// <summary>
    ///     Sends the current backlight state to the judges hardware.
    /// </summary>
    /// <param name="sender">The <see cref="object" />.</param>
    /// <param name="e">The <see cref="EventArgs" />.</param>
    private void BacklightUpdateCallback(object sender, EventArgs e)
    {
        // Once the hardware is no longer initialized the timer stops itself, and nothing restarts
        // it from here.
        if (!_judgesControl.IsInitialized)
        {
            _backlightUpdateTimer.Stop();
            return;
        }

        _judgesControl.SetBacklightState(BacklightState);
    }

    /// <summary>
    /// Declared async void so it can be called from the penalty switch without awaiting. An
    /// exception thrown after the first await is therefore not seen by the caller. Only the error
    /// dialog is awaited; both confirmation dialogs return at once and leave the change to
    /// BalkCurrentDiveCallback.
    /// </summary>
    private async void BalkCurrentDive()
    {
        // You can not penalize a failed dive.
        if (CurrentDive.DiveStatus.HasFlag(DiveStatus.Failed))
        {
            await _dialogService.ShowErrorAsync(Resources.CannotPenalizeFailed);
            return;
        }

        // Un-penalize the dive.
        if (CurrentDive.DiveStatus.HasFlag(DiveStatus.Penalized))
        {
            // Both branches hand the same callback to the dialog, so the callback has to work out
            // for itself whether to penalize or un-penalize. The prompt always names Balk20PaF,
            // even when the command was raised with BalkRisk1B.
            _dialogService.ShowYesNoQuestionWithCallback(
                string.Format(Resources.ReallyUnPenalize,
                    _enumConverter.GetString(PenaltyType.Balk20PaF, false)), BalkCurrentDiveCallback);
        }
        else
        {
            _dialogService.ShowYesNoQuestionWithCallback(
                string.Format(Resources.ReallyPenalize,
                    _enumConverter.GetString(PenaltyType.Balk20PaF, false)), BalkCurrentDiveCallback);
        }
    }
}
