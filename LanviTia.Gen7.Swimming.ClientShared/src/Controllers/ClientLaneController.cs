/*
 * Keeps one swimming lane's bindable state in step with the timing system, and turns operator
 * actions into requests on the current timer connection. Lane events, each filtered to this lane's
 * number and delivered on the UI thread, flow into the Set* methods. Those methods update the
 * shared Lane model and this controller's own properties, such as LengthsCompleted, IsFinished and
 * the backup-discard flags. Command methods only send requests; the lane state changes shown here
 * come from the events that follow. Most split-list access takes _laneSplitTimesLock, and many
 * predicates read IsReset and CurrentHeat from the owning ClientRaceController.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Extensions;
using LanviTia.Gen7.Swimming.Common.Interfaces;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.PubSubEvents;
using LanviTia.Gen7.Swimming.ClientShared.PubSubEvents;
using LanviTia.Gen7.Swimming.ClientShared.Interfaces;
using LanviTia.WpfHelpers.Data;
using LanviTia.WpfHelpers.Data.Commands;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Microsoft.Extensions.Logging;

namespace LanviTia.Gen7.Swimming.ClientShared.Controllers;

/// <summary>
/// One instance mirrors a single Lane object. Several members read
/// _clientRaceController.CurrentSession and CurrentHeat, so those must be set on the race
/// controller before DisplayLaneNumber, CheckForBackupDiscrepancy, EditFinishTime or
/// SetLaneRaceDistance run.
/// </summary>
public sealed class ClientLaneController : ModelBase
{
    /// <summary>
    /// Owning race controller. Its IsReset flag gates almost every command predicate here, and its
    /// CurrentHeat supplies lengths, pool length and timing resolution.
    /// </summary>
    private readonly ClientRaceController             _clientRaceController;
    private readonly IContainerProvider               _containerProvider;
    private readonly ITimerClientManager              _timerClientManager;
    private readonly IEventAggregator                 _eventAggregator;
    private readonly IExecute                         _execute;
    private readonly IDialogService                   _dialogService;
    private readonly ILogger<ClientLaneController> _logger;

    private bool                                  _allowDiscards;
    private string                                _athleteName;
    private string                                _athleteTeam;
    private bool                                  _canDiscardBackupA;
    private bool                                  _canDiscardBackupB;
    private bool                                  _canDiscardBackupC;
    private bool                                  _canUseCalculatedBackup;
    private DelegateCommand                       _closePopupCommand;
    private int                                   _courseId;
    private bool                                  _discardBackupA;
    private bool                                  _discardBackupB;
    private bool                                  _discardBackupC;
    private string                                _dqButtonString;
    private DelegateCommand                       _dqCommand;
    private DelegateCommand                       _editFinishTimeCommand;
    private string                                _exhibitionButtonString;
    private DelegateCommand                       _exhibitionCommand;
    private bool                                  _farEndButtonAClosed;
    private bool                                  _farEndButtonBClosed;
    private bool                                  _farEndButtonCClosed;
    private bool                                  _farEndPadClosed;
    private TimingStatus                          _farEndTimingStatus;
    private bool                                  _finalTimeBackupPopupOpen;
    private DebouncedDelegateCommand              _finishArmCommand;
    private bool                                  _isBackupFlagged;
    private bool                                  _isCustomDistance;
    private bool                                  _isFinishArmMinusTouchPopupOpen;
    private bool                                  _isFinishArmPopupOpen;
    private bool                                  _isFinished;
    private bool                                  _isMinusTouchPopupOpen;
    private bool                                  _isTimeWarning;
    private int                                   _lengthsCompleted;
    private DebouncedDelegateCommand<bool?>       _minusTouchCommand;
    private bool                                  _nearEndButtonAClosed;
    private bool                                  _nearEndButtonBClosed;
    private bool                                  _nearEndButtonCClosed;
    private bool                                  _nearEndPadClosed;
    private TimingStatus                          _nearEndTimingStatus;
    private string                                _noShowButtonString;
    private DelegateCommand                       _noShowCommand;
    private DelegateCommand                       _openFinishArmPopupCommand;
    private DelegateCommand                       _openMinusTouchPopupCommand;
    private DelegateCommand                       _openPopupCommand;
    private DebouncedDelegateCommand              _plusTouchCommand;
    private DelegateCommand                       _promoteBackupTimeCommand;
    private DelegateCommand                       _restorePadTimeCommand;
    private DelegateCommand                       _setLaneRaceDistanceCommand;
    /// <summary>
    /// Pulse flag: a Set* method sets it to true, and OnPropertyChanged sets it back to false after
    /// a 100 ms delay, so bindings see a brief change signal described by _whatChanged.
    /// </summary>
    private bool                                  _somethingChanged;
    private bool                                  _somethingChangedWhileOff;
    private DebouncedDelegateCommand              _splitArmCommand;
    /// <summary>
    /// Rebuilt copy of Lane.SplitTimes with one extra trailing entry; see
    /// LaneSplitsCollectionChanged.
    /// </summary>
    private ObservableCollection<SplitTime>       _splitTimesWrapper;
    private DelegateCommand                       _toggleOnOffCommand;
    private DelegateCommand                       _updateBackupDiscardsCommand;
    private string                                _whatChanged;

    /// <summary>
    /// Guards Lane.SplitTimes for the snapshot, search and edit code in this class. Several
    /// removals are handed to IExecute.OnUIThread from inside the lock, so the lock covers queuing
    /// that work, and whether it also covers the edit depends on how OnUIThread runs.
    /// </summary>
    private object _laneSplitTimesLock = new object();

    /// <summary>
    /// Wiring order matters here: the Lane must be assigned before the subscriptions, because every
    /// filter lambda reads Lane.LaneNumber each time an event is published. A renumbered lane
    /// therefore keeps receiving its own events without resubscribing.
    /// </summary>
    public ClientLaneController(ClientRaceController clientRaceController, IContainerProvider containerProvider,
        ITimerClientManager   timerClientManager, IEventAggregator eventAggregator, IExecute execute,
        IDialogService        dialogService,      Lane lane, int courseId,
        ILogger<ClientLaneController> logger)
    {
        _clientRaceController = clientRaceController;
        _containerProvider    = containerProvider;
        _timerClientManager   = timerClientManager;
        _eventAggregator      = eventAggregator;
        _execute              = execute;
        CourseId              = courseId;
        _dialogService        = dialogService;
        _logger               = logger;

        Lane = lane;
        // Lane property changes drive progress text, command refresh and the backup-discrepancy
        // flag through LaneOnPropertyChanged.
        Lane.PropertyChanged                   += LaneOnPropertyChanged;
        Lane.SplitTimes.CollectionChanged      += LaneSplitsCollectionChanged;

        // Each subscription passes false for keepSubscriberReferenceAlive, so Prism holds the
        // handler weakly. It also uses ThreadOption.UIThread, so handlers run on the UI thread,
        // and the filter drops events for other lanes.
        _eventAggregator.GetEvent<LanePlaceAdjustmentEvent>().Subscribe(OnLanePlaceAdjustmentEvent,
            ThreadOption.UIThread, false, info => info.LaneNumber == Lane.LaneNumber);

        _eventAggregator.GetEvent<LaneBackupButtonEvent>().Subscribe(OnLaneBackupEvent,
            ThreadOption.UIThread, false, info => info.LaneNumber == Lane.LaneNumber);

        _eventAggregator.GetEvent<LaneStatusChangedEvent>().Subscribe(OnLaneStatusChangedEvent,
            ThreadOption.UIThread, false, info => info.LaneNumber == Lane.LaneNumber);

        // Finish, split and start-reaction payloads carry a Lane object rather than a bare lane
        // number, so their filters compare info.Lane.LaneNumber.
        _eventAggregator.GetEvent<LaneFinishEvent>().Subscribe(OnLaneFinishEvent,
            ThreadOption.UIThread, false, info => info.Lane.LaneNumber == Lane.LaneNumber);
         
       _eventAggregator.GetEvent<LaneSplitEvent>().Subscribe(OnLaneSplitEvent,
            ThreadOption.UIThread, false, info => info.Lane.LaneNumber == Lane.LaneNumber);

        _eventAggregator.GetEvent<LaneOnOffEvent>().Subscribe(OnLaneOnOffEvent,
            ThreadOption.UIThread, false, info => info.LaneNumber == Lane.LaneNumber);

        _eventAggregator.GetEvent<LaneTouchEvent>().Subscribe(OnLaneTouchEvent,
            ThreadOption.UIThread, false, info => info.LaneNumber == Lane.LaneNumber);

        _eventAggregator.GetEvent<LaneSplitArmEvent>().Subscribe(OnLaneSplitArmEvent,
            ThreadOption.UIThread, false, info => info.LaneNumber == Lane.LaneNumber);

        _eventAggregator.GetEvent<LaneFinishArmEvent>().Subscribe(OnLaneFinishArmEvent,
            ThreadOption.UIThread, false, info => info.LaneNumber == Lane.LaneNumber);

        _eventAggregator.GetEvent<LaneDiscardBackupEvent>().Subscribe(OnLaneDiscardBackupEvent,
            ThreadOption.UIThread, false, info => info.LaneNumber == Lane.LaneNumber);

        _eventAggregator.GetEvent<LaneUpdateSplitsEvent>().Subscribe(OnLaneUpdateSplitsEvent,
            ThreadOption.UIThread, false, info => info.LaneNumber == Lane.LaneNumber);

        _eventAggregator.GetEvent<LaneTimeWarningEvent>().Subscribe(OnLaneTimeWarning,
            ThreadOption.UIThread, false, info => info.LaneNumber == Lane.LaneNumber);

        _eventAggregator.GetEvent<LaneStartReactionEvent>().Subscribe(OnLaneStartReactionEvent,
            ThreadOption.UIThread, false, info => info.Lane.LaneNumber == Lane.LaneNumber);

        _eventAggregator.GetEvent<RelayExchangeEvent>().Subscribe(SetRelayExchange,
            ThreadOption.UIThread, false, info => info.LaneNumber == Lane.LaneNumber);

        _eventAggregator.GetEvent<LaneRaceDistanceChangedEvent>().Subscribe(OnLaneRaceDistanceChanged,
            ThreadOption.UIThread, false, info => info.LaneNumber == Lane.LaneNumber);

        // One place update carries entries for many lanes, so the filter accepts it when any entry
        // names this lane; OnUpdateLanePlacesEvent then picks that entry out.
        _eventAggregator.GetEvent<UpdateLanePlacesEvent>().Subscribe(OnUpdateLanePlacesEvent,
            ThreadOption.UIThread, false, info => info.LanePlaces.Any(lp => lp.Lane == Lane.LaneNumber));

        DqButtonString          = Common.Properties.Resources.DQ;
        NoShowButtonString      = Common.Properties.Resources.NoShow;
        ExhibitionButtonString  = Common.Properties.Resources.Exhibition;
        // The controller listens to its own notifications to turn off pulse flags, cross-refresh
        // the AllowDiscardBackup* getters and re-evaluate commands.
        PropertyChanged        += OnPropertyChanged;
        _clientRaceController.PropertyChanged += ClientRaceControllerOnPropertyChanged;
        // Builds SplitTimesWrapper once at construction, so the wrapper exists before the first
        // split change arrives.
        LaneSplitsCollectionChanged(Lane.SplitTimes, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
    }

    /// <summary>
    /// Every command is created on first access with ??= and reused afterwards, so
    /// RaiseCanExecuteChanged in UpdateCommands reaches the same instance the view bound to.
    /// </summary>
    public DelegateCommand ClosePopupCommand =>
        _closePopupCommand ??= new DelegateCommand(() => FinalTimeBackupPopupOpen = false);

    public DelegateCommand DqCommand => _dqCommand ??= new DelegateCommand(Disqualify, CanDisqualify);

    public DelegateCommand EditFinishTimeCommand => _editFinishTimeCommand ??= new DelegateCommand(EditFinishTime);

    public DelegateCommand ExhibitionCommand => _exhibitionCommand ??= new DelegateCommand(Exhibition, CanExhibition);

    public DebouncedDelegateCommand FinishArmCommand => _finishArmCommand ??= new DebouncedDelegateCommand(FinishArm, CanFinishArm);

    /// <summary>
    /// The bool? parameter is passed to MinusTouch; true makes it request a split arm after the
    /// minus touch succeeds.
    /// </summary>
    public DebouncedDelegateCommand<bool?> MinusTouchCommand => _minusTouchCommand ??= new DebouncedDelegateCommand<bool?>(MinusTouch, CanMinusTouch);

    public DelegateCommand NoShowCommand => _noShowCommand ??= new DelegateCommand(NoShow, CanNoShow);

    public DelegateCommand OpenFinishArmPopupCommand =>
        _openFinishArmPopupCommand ??= new DelegateCommand(OpenFinishArmPopup, CanOpenFinishArmPopup);

    public DelegateCommand OpenMinusTouchPopupCommand => _openMinusTouchPopupCommand ??=
                                                            new DelegateCommand(OpenMinusTouchPopup, CanOpenMinusTouchPopup);

    public DelegateCommand OpenPopupCommand => _openPopupCommand ??= new DelegateCommand(OpenPopup);

    public DebouncedDelegateCommand PlusTouchCommand => _plusTouchCommand ??= new DebouncedDelegateCommand(PlusTouch, CanPlusTouch);

    public DelegateCommand PromoteBackupTimeCommand => _promoteBackupTimeCommand ??= new DelegateCommand(PromoteBackupTime, CanPromoteBackupTime);

    public DelegateCommand RestorePadTimeCommand => _restorePadTimeCommand ??= new DelegateCommand(RestorePadTime);

    public DelegateCommand SetLaneRaceDistanceCommand => _setLaneRaceDistanceCommand ??=
                                                             new DelegateCommand(SetLaneRaceDistance, CanSetLaneRaceDistance);

    /// <summary>
    /// ObservesProperty makes the command re-query CanSplitArm whenever either end's timing status
    /// changes, in addition to the explicit refresh in UpdateCommands.
    /// </summary>
    public DebouncedDelegateCommand SplitArmCommand => _splitArmCommand ??=
                                                           new DebouncedDelegateCommand(SplitArm, CanSplitArm).ObservesProperty(() => NearEndTimingStatus)
                                                               .ObservesProperty(() => FarEndTimingStatus);

    public DelegateCommand ToggleOnOffCommand => _toggleOnOffCommand ??= new DelegateCommand(ToggleOnOff);

    public DelegateCommand UpdateBackupDiscardsCommand     => _updateBackupDiscardsCommand ??= new DelegateCommand(UpdateBackupDiscards);
    /// <summary>
    /// Backup A may be marked for discard only while at least one other present backup stays kept.
    /// With B and C both present, it returns true unless both are already discarded. With only B
    /// present, it returns true when B is kept. With neither present, it returns false. This stops
    /// every backup time from being discarded.
    /// </summary>
    public bool            AllowDiscardBackupA
    {
        get
        {
            if (CanDiscardBackupB && CanDiscardBackupC)
                return !DiscardBackupB || !DiscardBackupC;
            if (CanDiscardBackupB)
                return !DiscardBackupB;
            return CanDiscardBackupC && !DiscardBackupC;
        }
    }

    /// <summary>
    /// Same rule as AllowDiscardBackupA, with A and C as the other backups.
    /// </summary>
    public bool AllowDiscardBackupB
    {
        get
        {
            if (CanDiscardBackupA && CanDiscardBackupC)
                return !DiscardBackupA || !DiscardBackupC;
            if (CanDiscardBackupA)
                return !DiscardBackupA;
            return CanDiscardBackupC && !DiscardBackupC;
        }
    }

    /// <summary>
    /// Same rule as AllowDiscardBackupA, with A and B as the other backups.
    /// </summary>
    public bool AllowDiscardBackupC
    {
        get
        {
            if (CanDiscardBackupB && CanDiscardBackupA)
                return !DiscardBackupB || !DiscardBackupA;
            if (CanDiscardBackupB)
                return !DiscardBackupB;
            return CanDiscardBackupA && !DiscardBackupA;
        }
    }

    /// <summary>
    /// Set only in OpenPopup: true when at least two backup times exist.
    /// </summary>
    public bool AllowDiscards
    {
        get => _allowDiscards;
        set => SetProperty(ref _allowDiscards, value);
    }

    public string AthleteName
    {
        get => _athleteName;
        set => SetProperty(ref _athleteName, value);
    }

    public string AthleteTeam
    {
        get => _athleteTeam;
        set => SetProperty(ref _athleteTeam, value);
    }

    /// <summary>
    /// True when the lane holds a backup A time. OpenPopup then clears it when fewer than two
    /// backups exist, so the popup never offers to discard a lone backup.
    /// </summary>
    public bool CanDiscardBackupA
    {
        get => _canDiscardBackupA;
        set => SetProperty(ref _canDiscardBackupA, value);
    }

    public bool CanDiscardBackupB
    {
        get => _canDiscardBackupB;
        set => SetProperty(ref _canDiscardBackupB, value);
    }

    public bool CanDiscardBackupC
    {
        get => _canDiscardBackupC;
        set => SetProperty(ref _canDiscardBackupC, value);
    }

    /// <summary>
    /// Gates PromoteBackupTimeCommand. That command observes no properties, so every writer calls
    /// RaiseCanExecuteChanged on it after changing this value.
    /// </summary>
    public bool CanUseCalculatedBackup
    {
        get => _canUseCalculatedBackup;
        set => SetProperty(ref _canUseCalculatedBackup, value);
    }

    public ClientRaceController ClientRaceController => _clientRaceController;

    public int CourseId
    {
        get => _courseId;
        set => SetProperty(ref _courseId, value);
    }

    /// <summary>
    /// Popup checkbox state. OpenPopup copies it from Lane.DiscardBackupATime. It reaches the timer
    /// only when UpdateBackupDiscardsCommand runs, and reaches the Lane only when the resulting
    /// discard event calls SetButtonDiscards.
    /// </summary>
    public bool DiscardBackupA
    {
        get => _discardBackupA;
        set => SetProperty(ref _discardBackupA, value);
    }

    public bool DiscardBackupB
    {
        get => _discardBackupB;
        set => SetProperty(ref _discardBackupB, value);
    }

    public bool DiscardBackupC
    {
        get => _discardBackupC;
        set => SetProperty(ref _discardBackupC, value);
    }

    /// <summary>
    /// When the session's FirstLane setting is anything other than Zero, the shown number is one
    /// less than Lane.LaneNumber; for example, LaneNumber 3 displays as 2. RefreshLaneNumber
    /// re-raises this when the setting changes.
    /// </summary>
    public int DisplayLaneNumber => _clientRaceController.CurrentSession.Settings.FirstLane != FirstLane.Zero ? Lane.LaneNumber - 1 : Lane.LaneNumber;

    public string DqButtonString
    {
        get => _dqButtonString;
        set => SetProperty(ref _dqButtonString, value);
    }

    public string ExhibitionButtonString
    {
        get => _exhibitionButtonString;
        set => SetProperty(ref _exhibitionButtonString, value);
    }

    public bool FarEndButtonAClosed
    {
        get => _farEndButtonAClosed;
        set => SetProperty(ref _farEndButtonAClosed, value);
    }

    public bool FarEndButtonBClosed
    {
        get => _farEndButtonBClosed;
        set => SetProperty(ref _farEndButtonBClosed, value);
    }

    public bool FarEndButtonCClosed
    {
        get => _farEndButtonCClosed;
        set => SetProperty(ref _farEndButtonCClosed, value);
    }

    public bool FarEndPadClosed
    {
        get => _farEndPadClosed;
        set => SetProperty(ref _farEndPadClosed, value);
    }

    public TimingStatus FarEndTimingStatus
    {
        get => _farEndTimingStatus;
        set => SetProperty(ref _farEndTimingStatus, value);
    }

    public bool FinalTimeBackupPopupOpen
    {
        get => _finalTimeBackupPopupOpen;
        set => SetProperty(ref _finalTimeBackupPopupOpen, value);
    }

    /// <summary>
    /// Plain auto-property with no change notification, so bindings do not see updates to it.
    /// </summary>
    public bool IsActive { get; set; }

    public bool IsBackupFlagged
    {
        get => _isBackupFlagged;
        set => SetProperty(ref _isBackupFlagged, value);
    }

    /// <summary>
    /// True when the lane's LengthsRequired differs from the heat's standard Lengths. For example,
    /// a heat of 8 lengths with the lane set to 4 shows a custom distance.
    /// </summary>
    public bool IsCustomDistance
    {
        get => _isCustomDistance;
        set => SetProperty(ref _isCustomDistance, value);
    }

    public bool IsFinishArmMinusTouchPopupOpen
    {
        get => _isFinishArmMinusTouchPopupOpen;
        set => SetProperty(ref _isFinishArmMinusTouchPopupOpen, value);
    }

    public bool IsFinishArmPopupOpen
    {
        get => _isFinishArmPopupOpen;
        set => SetProperty(ref _isFinishArmPopupOpen, value);
    }

    /// <summary>
    /// Changes re-evaluate this lane's commands and the race controller's plus/minus touch commands
    /// through OnPropertyChanged.
    /// </summary>
    public bool IsFinished
    {
        get => _isFinished;
        set => SetProperty(ref _isFinished, value);
    }

    public bool IsMinusTouchPopupOpen
    {
        get => _isMinusTouchPopupOpen;
        set => SetProperty(ref _isMinusTouchPopupOpen, value);
    }

    public bool IsTimeWarning
    {
        get => _isTimeWarning;
        set => SetProperty(ref _isTimeWarning, value);
    }

    public Lane Lane { get; }

    public int LengthsCompleted
    {
        get => _lengthsCompleted;
        set
        {
            // ProgressString is raised only when SetProperty reports an actual change, which
            // avoids redundant text updates on repeated equal values.
            if (!SetProperty(ref _lengthsCompleted, value)) return;

            RaisePropertyChanged(nameof(ProgressString));
        }
    }

    public bool NearEndButtonAClosed
    {
        get => _nearEndButtonAClosed;
        set => SetProperty(ref _nearEndButtonAClosed, value);
    }

    public bool NearEndButtonBClosed
    {
        get => _nearEndButtonBClosed;
        set => SetProperty(ref _nearEndButtonBClosed, value);
    }

    public bool NearEndButtonCClosed
    {
        get => _nearEndButtonCClosed;
        set => SetProperty(ref _nearEndButtonCClosed, value);
    }

    public bool NearEndPadClosed
    {
        get => _nearEndPadClosed;
        set => SetProperty(ref _nearEndPadClosed, value);
    }

    public TimingStatus NearEndTimingStatus
    {
        get => _nearEndTimingStatus;
        set => SetProperty(ref _nearEndTimingStatus, value);
    }

    public string NoShowButtonString
    {
        get => _noShowButtonString;
        set => SetProperty(ref _noShowButtonString, value);
    }

    /// <summary>
    /// True on the last two lengths. For example, with 8 lengths required it becomes true once 6
    /// are completed; CanSplitArm uses it to refuse split arming there.
    /// </summary>
    private bool OnFinishLap => LengthsCompleted >= Lane.LengthsRequired - 2;

    /// <summary>
    /// Invariant culture keeps the text as completed/required, for example "3/8", regardless of UI
    /// culture.
    /// </summary>
    public string ProgressString =>
        Lane == null ? string.Empty : string.Format(CultureInfo.InvariantCulture, "{0}/{1}", LengthsCompleted, Lane.LengthsRequired);

    public bool SomethingChanged
    {
        get => _somethingChanged;
        set => SetProperty(ref _somethingChanged, value);
    }

    public bool SomethingChangedWhileOff
    {
        get => _somethingChangedWhileOff;
        set => SetProperty(ref _somethingChangedWhileOff, value);
    }

    /// <summary>
    /// Replaced wholesale rather than edited, so SetProperty raises a change and the view rebinds
    /// to the new collection.
    /// </summary>
    public ObservableCollection<SplitTime> SplitTimesWrapper
    {
        get => _splitTimesWrapper;
        set => SetProperty(ref _splitTimesWrapper, value);
    }

    /// <summary>
    /// Looked up on every access, so each request goes to whichever connection the manager
    /// currently reports.
    /// </summary>
    private ISwimmingTimerClient TimerClient => _timerClientManager.GetCurrentConnection<ISwimmingTimerClient>();

    public string WhatChanged
    {
        get => _whatChanged;
        set => SetProperty(ref _whatChanged, value);
    }

    /// <summary>
    /// Merges one split into the list by its Index, which is treated as its list position. A
    /// matching Index is replaced, a lower Index than the last is inserted in order, and anything
    /// else is appended. Callers pass Lane.SplitTimes while holding _laneSplitTimesLock.
    /// SplitsUpdatedEvent is published after the merge has been handed to the UI thread.
    /// </summary>
    private void AddOrUpdateSplit(IList<SplitTime> times, SplitTime newSplit, bool isButtonFinish)
    {
        // The edit runs through OnUIThread because Lane.SplitTimes raises CollectionChanged, which
        // rebuilds the bound wrapper.
        _execute.OnUIThread(() =>
        {
            // If a record with the same length exists, update it
            SplitTime? recordToUpdate = times.FirstOrDefault(s => s.Index == newSplit.Index);
            // Replace path. It needs a record with the same Index and an Index within the current
            // list bounds. A button finish may also replace a record whose Index lies beyond the
            // list, which happens when the finish split's Index is LengthsRequired - 1 and earlier
            // lengths are missing.
            if (recordToUpdate != null && newSplit.Index != null &&
                (newSplit.Index is >= 0 && newSplit.Index < times.Count || isButtonFinish))
            {
                // Remember the previous split
                newSplit.PreviousSplit = recordToUpdate.PreviousSplit;

                // Replace the outdated record
                times.Remove(recordToUpdate);
                // After the removal the list is one shorter. For example, with indices 0,1,2, a
                // new Index 1 is inserted back at position 1, while a new Index 2 fails 2 < 2 and
                // is appended at the end.
                if (newSplit.Index != null && newSplit.Index >= 0 &&
                    newSplit.Index < times.Count)
                    times.Insert(newSplit.Index.Value, newSplit);
                else
                    times.Add(newSplit);
            }
            // If a record with a larger value exists, add it to the right place
            else if (newSplit.Index < (times.LastOrDefault()?.Index ?? -1))
            {
                // Find the previous record
                var index = newSplit.Index;
                // Out-of-order arrival: with indices 0,1,3 in the list and a new Index 2, the
                // count 3 exceeds 2, so the split links to Index 1 and goes into position 2,
                // giving 0,1,2,3.
                if (index is >= 0 && times.Count > index)
                {
                    SplitTime? previousRecord = times.FirstOrDefault(s => s.Index == newSplit.Index - 1);
                    newSplit.PreviousSplit = previousRecord;

                    // Insert the record
                    times.Insert(newSplit.Index.Value, newSplit);
                }
                else if (newSplit.Index != null)
                    // Otherwise, just add it to the end
                    times.Add(newSplit);
                else
                    _logger.LogWarning("newsplit.index is null");
            }
            else
            {
                // Newest record, just add it to the end
                newSplit.PreviousSplit = times.LastOrDefault();
                // A null Index fails both earlier comparisons, so it lands here and is appended
                // with the current last split as its predecessor.
                times.Add(newSplit);
            }
        });
        // Lets other views know the lane's splits changed; it is published even when the merge
        // only replaced an existing record.
        _eventAggregator.GetEvent<SplitsUpdatedEvent>().Publish(new SplitsUpdatedInfo());
    }

    private bool CanDisqualify() => true;

    private bool CanExhibition() => true;

    /// <summary>
    /// Finish arming needs the lane to be on and the race not reset; unlike split arming, it is
    /// still allowed after the lane has finished.
    /// </summary>
    private bool CanFinishArm() => !Lane.IsTurnedOff && !_clientRaceController.IsReset;

    /// <summary>
    /// The bool? argument only matches the generic command's signature and does not affect the
    /// result. Minus touch needs at least one completed length and an unfinished lane.
    /// </summary>
    internal bool CanMinusTouch(bool? withSplitArm) => !Lane.IsTurnedOff && !_clientRaceController.IsReset && LengthsCompleted > 0 && !IsFinished;

    private bool CanNoShow() => true;

    private bool CanOpenFinishArmPopup() => !Lane.IsTurnedOff && !_clientRaceController.IsReset;

    private bool CanOpenMinusTouchPopup() => !Lane.IsTurnedOff && !_clientRaceController.IsReset && LengthsCompleted > 0;

    /// <summary>
    /// The upper limit depends on the heat. With no current heat, or with the Bracelet6 option set,
    /// a plus touch is allowed while LengthsCompleted is below LengthsRequired - 1. Otherwise the
    /// limit is LengthsRequired - 2. For 8 lengths, that allows plus touches up to 7 completed in
    /// the first case and up to 6 in the second.
    /// </summary>
    internal bool CanPlusTouch() =>
        !Lane.IsTurnedOff && !_clientRaceController.IsReset &&
        ((_clientRaceController.CurrentHeat == null || _clientRaceController.CurrentHeat.RaceOptions.HasFlag(RaceOptions.Bracelet6))
            ? LengthsCompleted < Lane.LengthsRequired - 1 : LengthsCompleted < Lane.LengthsRequired - 2);

    private bool CanPromoteBackupTime()  => CanUseCalculatedBackup;
    private bool CanSetLaneRaceDistance() => true;

    /// <summary>
    /// Split arming is refused on the last two lengths (OnFinishLap), after finishing, and while
    /// either end reports Blocked.
    /// </summary>
    private bool CanSplitArm() => !Lane.IsTurnedOff && !IsFinished && !_clientRaceController.IsReset && !OnFinishLap &&
                                  NearEndTimingStatus != TimingStatus.Blocked && FarEndTimingStatus != TimingStatus.Blocked;

    /// <summary>
    /// Flags a backup time that disagrees with the official finish by at least the session's
    /// BackupComparisonInterval, in either direction. For example, official 62.50 s, backup 62.20 s
    /// and an interval of 0.30 s gives a difference of 0.30, which is flagged. A backup time with
    /// no official finish time is also flagged.
    /// </summary>
    private bool CheckForBackupDiscrepancy()
    {
        if (Lane.OfficialFinishTime != null && Lane.CalculatedBackupTime != null &&
            (Lane.OfficialFinishTime.Value - Lane.CalculatedBackupTime.Value).Duration() >=
            _clientRaceController.CurrentSession.Settings.BackupComparisonInterval)
        {
            return true;
        }

        // No backup time means nothing to compare, so the result is false whether or not an
        // official time exists.
        if (Lane.CalculatedBackupTime != null && Lane.OfficialFinishTime == null)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The list is cleared inside the lock but directly, not through OnUIThread, so this must be
    /// called on the UI thread for the wrapper rebuild to be safe for bindings. Clearing
    /// OfficialFinishTime also re-runs the backup discrepancy check through LaneOnPropertyChanged.
    /// </summary>
    public void ClearSplits()
    {
        lock (_laneSplitTimesLock)
            Lane.SplitTimes.Clear();

        Lane.BackupATime           = null;
        Lane.BackupBTime           = null;
        Lane.BackupCTime           = null;
        Lane.PlaceInHeatNumber     = null;
        Lane.OfficialFinishTime = null;
    }

    /// <summary>
    /// Only IsReset is relevant, because most command predicates in this class read it and need to
    /// be re-queried when it flips.
    /// </summary>
    private void ClientRaceControllerOnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        switch (e.PropertyName)
        {
            case "IsReset":
                UpdateCommands();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Sends the toggled flag (the opposite of Lane.IsDisqualified) to the timer. The lane's own
    /// flag and button text change only when the resulting LanePlaceAdjustmentEvent reaches
    /// SetDisqualify. As an async void method, the try/catch is the only place a failure is
    /// observed.
    /// </summary>
    private async void Disqualify()
    {
        try
        {
            var getPlaceAdjustments = new LanePlaceAdjustmentEventInfo(CourseId, Lane.LaneNumber, PlaceAdjustmentFlags.Disqualified, !Lane.IsDisqualified);
            await TimerClient.SetLanePlaceAdjustmentFlagAsync(getPlaceAdjustments).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            _logger.LogErrorWithCallerName(ex);
        }
    }

    /// <summary>
    /// Editing is refused with a warning until the lane has finished, since the dialog edits
    /// Lane.OfficialFinishTime.
    /// </summary>
    private void EditFinishTime()
    {
        if (!IsFinished)
        {
            _dialogService.ShowWarning(Common.Properties.Resources.CannotEditUntilFinish);
            return; 
        }

        var viewModel = _containerProvider.Resolve<IEditSplitTimeViewModel>();

        viewModel.Title = $"{Common.Properties.Resources.Edit} {Common.Properties.Resources.FinalTime}";
        viewModel.Lane = Lane;
        // The null-forgiving operator assumes a current heat exists; a finished lane implies an
        // active heat here.
        viewModel.TimingResolution = _clientRaceController.CurrentHeat!.TimingResolution;
        viewModel.TypeToEdit = TimingEventType.Finish;
        viewModel.TimeToEdit = Lane.OfficialFinishTime;
        // The backup popup is closed first so it does not stay open behind the edit dialog.
        FinalTimeBackupPopupOpen = false;
        _dialogService.ShowDialogFromViewModel(viewModel, EditTimeCallback);
    }

    private async void EditTimeCallback(IEditSplitTimeViewModel obj)
    {
        try
        {
            // A request is sent only when the dialog was confirmed for a finish time and the value
            // actually changed; cancelling or saving an unchanged time does nothing.
            if (obj.Confirmed && obj.TypeToEdit == TimingEventType.Finish && obj.TimeToEdit != obj.Lane.OfficialFinishTime)
                await _clientRaceController.EditFinishTime(obj.Lane.LaneNumber, obj.TimeToEdit).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            _logger.LogErrorWithCallerName(ex);
        }
    }

    private async void Exhibition()
    {
        try
        {
            var getPlaceAdjustments = new LanePlaceAdjustmentEventInfo(CourseId, Lane.LaneNumber, PlaceAdjustmentFlags.Exhibition, !Lane.IsExhibition);
            await TimerClient.SetLanePlaceAdjustmentFlagAsync(getPlaceAdjustments).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            _logger.LogErrorWithCallerName(ex);
        }
    }

    /// <summary>
    /// Asks the timer to re-arm this lane's finish. The local reset of splits, backups and
    /// IsFinished happens later in SetFinishArm when the LaneFinishArmEvent arrives.
    /// </summary>
    private async void FinishArm()
    {
        try
        {
            var eventData = new SetLaneFinishArmInfo(CourseId, Lane.LaneNumber);
            await TimerClient.SetLaneFinishArmAsync(eventData).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            _logger.LogErrorWithCallerName(ex);
        }
        // Both confirmation popups close whether the request succeeded or failed, because this
        // line runs after the try/catch.
        IsFinishArmPopupOpen = IsFinishArmMinusTouchPopupOpen = false;
    }

    /// <summary>
    /// Returns a copy taken under the lock, so callers can enumerate it while the live collection
    /// keeps changing.
    /// </summary>
    public IList<SplitTime> GetSplitTimesList()
    {
        lock (_laneSplitTimesLock)
            return Lane.SplitTimes.ToList();
    }

    private void LaneOnPropertyChanged(object sender, PropertyChangedEventArgs args)
    {
        switch (args.PropertyName)
        {
            case nameof(Lane.LengthsRequired):
                RaisePropertyChanged(nameof(ProgressString));
                _clientRaceController.UpdatePlusMinusTouchCommands();
                // Compares against the heat's default Lengths. Without a current heat, the
                // distance is never reported as custom.
                IsCustomDistance = Lane != null && _clientRaceController?.CurrentHeat != null &&
                                   Lane.LengthsRequired != _clientRaceController.CurrentHeat.Lengths;
                UpdateCommands();
                break;
            case nameof(Lane.IsTurnedOff):
                UpdateCommands();
                _clientRaceController.UpdatePlusMinusTouchCommands();
                break;
            case nameof(Lane.OfficialFinishTime):
            case nameof(Lane.CalculatedBackupTime):
                // Either time changing can change the discrepancy result, so both cases recompute
                // IsBackupFlagged.
                IsBackupFlagged = CheckForBackupDiscrepancy();
                break;
            case nameof(Lane.LaneNumber):
                RaisePropertyChanged(nameof(DisplayLaneNumber));
                break;
        }
    }

    /// <summary>
    /// Runs on every change to Lane.SplitTimes and once from the constructor. It ignores the change
    /// details and copies the whole list.
    /// </summary>
    private void LaneSplitsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        SplitTimesWrapper = new ObservableCollection<SplitTime>(Lane.SplitTimes);
        // The extra entry with Length int.MaxValue is always last, so the bound list shows one
        // more row than the lane has splits.
        SplitTimesWrapper.Add(new SplitTime { Length = int.MaxValue, Lane = Lane });
    }

     /// <summary>
     /// Sends a minus touch and, when asked, follows it with a split arm request. The split arm is
     /// attempted only after the minus touch call has completed without throwing.
     /// </summary>
     private async void MinusTouch(bool? withSplitArm)
    {
        try
        {
            var eventData = new SetLaneMinusTouchInfo(CourseId, Lane.LaneNumber);
            await TimerClient.SetLaneMinusTouchAsync(eventData).ConfigureAwait(false);
            // SplitArm returns early if either end is Acquired, so the combined action may send
            // only the minus touch.
            if (withSplitArm == true) SplitArm();
        }
        catch (Exception ex)
        {
            _logger.LogErrorWithCallerName(ex);
        }

        // Closes the popup after the try/catch, so it closes on failure too.
        IsMinusTouchPopupOpen = false;
    }

    private async void NoShow()
    {
        try
        {
            var getPlaceAdjustments = new LanePlaceAdjustmentEventInfo(CourseId, Lane.LaneNumber, PlaceAdjustmentFlags.NoShow, !Lane.IsNoShow);
            await TimerClient.SetLanePlaceAdjustmentFlagAsync(getPlaceAdjustments).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            _logger.LogErrorWithCallerName(ex);
        }
    }

    private void OnLaneBackupEvent(LaneBackupButtonEventInfo info)
    {
        _logger.LogTrace($"Lane {info.LaneNumber}: Backup Button Event.");
        SetBackupTime(info);
    }

    private void OnLaneDiscardBackupEvent(SetLaneDiscardBackupEventInfo info)
    {
        _logger.LogTrace($"Lane {info.LaneNumber}: Discard Backup Button Event.");
        SetButtonDiscards(info.ShouldDiscardA, info.ShouldDiscardB, info.ShouldDiscardC);
    }

    private void OnLaneFinishArmEvent(LaneFinishArmEventInfo info)
    {
        _logger.LogTrace($"Lane {info.LaneNumber}: Finish Arm Event.");
        SetFinishArm(info.LengthsCompleted);
    }

    private void OnLaneFinishEvent(LaneFinishEventInfo info)
    {
        _logger.LogTrace($"Lane {info.Lane.LaneNumber}: Finish Event.");
        SetFinishTime(info);
        _clientRaceController.InvokeNewSplitArrived();
    }

    private void OnLaneOnOffEvent(LaneOnOffEventInfo info)
    {
        _logger.LogTrace($"Lane {info.LaneNumber}: Lane On/Off Event.");
        SetOnOff(info.IsOn);
    }

    /// <summary>
    /// Routes a returned place adjustment to the matching setter. None, BypassPieTime and Override
    /// are accepted but change nothing in this controller.
    /// </summary>
    private void OnLanePlaceAdjustmentEvent(LanePlaceAdjustmentEventInfo info)
    {
        switch (info.PlaceAdjustment)
        {
            case PlaceAdjustmentFlags.Disqualified:
                SetDisqualify(info.IsSet);
                break;
            case PlaceAdjustmentFlags.Exhibition:
                SetExhibition(info.IsSet);
                break;
            case PlaceAdjustmentFlags.NoShow:
                SetNoShow(info.IsSet);
                break;
            case PlaceAdjustmentFlags.None:
            case PlaceAdjustmentFlags.BypassPieTime:
            case PlaceAdjustmentFlags.Override:
                break;
            default:
                // Any flag value outside the listed cases throws inside the UI-thread event
                // handler.
                throw new ArgumentOutOfRangeException(nameof(info));
        }
    }

    private void OnLaneRaceDistanceChanged(LaneRaceDistanceChangedEventInfo obj)
    {
        // Converts the new distance into lengths using the heat's pool length, for example 100
        // over a pool length of 25 gives 4. The change is skipped when there is no current heat.
        if (_clientRaceController?.CurrentHeat != null)
            Lane.LengthsRequired = obj.Distance / _clientRaceController.CurrentHeat.PoolLength;
    }

    private void OnLaneSplitArmEvent(LaneSplitArmEventInfo info)
    {
        _logger.LogTrace($"Lane {info.LaneNumber}: Lane Split Arm Event.");
        SetSplitArm();
    }

    private void OnLaneSplitEvent(LaneSplitEventInfo info)
    {
        _logger.LogTrace($"Lane {info.Lane.LaneNumber}: Lane Split Event.");
        // Live split events keep their relay time, so includeRelay is true here.
        SetSplitTime(info, true);
        _clientRaceController.InvokeNewSplitArrived();
    }

    private void OnLaneStartReactionEvent(LaneStartReactionEventInfo eventData)
    {
        SetStartReaction(eventData.StartReactionTime);
    }

    private void OnLaneStatusChangedEvent(LaneStatusChangedEventInfo info)
    {
        _logger.LogTrace($"Lane {info.LaneNumber}: Lane Status ({info.Status}) Changed Event");
        SetLaneStatus(info.End, info.Status);
    }

    private void OnLaneTimeWarning(LaneTimeWarningEventInfo info)
    {
        _logger.LogTrace($"Lane {info.LaneNumber}: Lane Time Warning Changed to {info.IsSet}");
        SetTimeWarning(info.IsSet);
    }

    private void OnLaneTouchEvent(LaneTouchEventInfo info)
    {
        _logger.LogTrace($"Lane {info.LaneNumber}: Lane Touch Event: Type {info.TouchType}");
        switch (info.TouchType)
        {
            case LaneTouchType.Plus:
                SetPlusTouch(info.LengthsCompleted);
                break;
            case LaneTouchType.Minus:
                SetMinusTouch(info.LengthsCompleted);
                break;
            case LaneTouchType.None:
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(info));
        }
    }

    /// <summary>
    /// Re-fetches the full lane from the timer and refreshes existing splits. Because of
    /// ConfigureAwait(false), the continuation may run off the UI thread, which is why UpdateSplits
    /// is dispatched through OnUIThread.
    /// </summary>
    private async void OnLaneUpdateSplitsEvent(LaneUpdateSplitsEventInfo info)
    {
        Common.DatabaseModels.Lane laneData;
        _logger.LogTrace($"Lane {info.LaneNumber}: Lane Splits updated");
        try
        {
            laneData = await TimerClient.GetCurrentLaneDataAsync(new GetCurrentLaneDataInfo(CourseId, info.LaneNumber)).ConfigureAwait(false);

            _execute.OnUIThread(() => { UpdateSplits(laneData); });
        }
        catch (Exception ex)
        {
            _logger.LogErrorWithCallerName(ex);
        }
    }

    /// <summary>
    /// Handles this controller's own notifications. The two pulse flags are reset 100 ms after they
    /// change, on a thread-pool thread because of ConfigureAwait(false). Each discard or
    /// availability change refreshes the other two AllowDiscardBackup* getters, because each getter
    /// reads the other two letters.
    /// </summary>
    private async void OnPropertyChanged(object sender, PropertyChangedEventArgs args)
    {
        switch (args.PropertyName)
        {
            case nameof(SomethingChanged):
                // Only the true-to-false transition matters to bindings. A further false
                // assignment is an unchanged value.
                await Task.Delay(100).ConfigureAwait(false);
                SomethingChanged = false;
                break;
            case nameof(SomethingChangedWhileOff):
                await Task.Delay(100).ConfigureAwait(false);
                SomethingChangedWhileOff = false;
                break;
            case nameof(DiscardBackupA):
            case nameof(CanDiscardBackupA):
                RaisePropertyChanged(nameof(AllowDiscardBackupB));
                RaisePropertyChanged(nameof(AllowDiscardBackupC));
                break;
            case nameof(DiscardBackupB):
            case nameof(CanDiscardBackupB):
                RaisePropertyChanged(nameof(AllowDiscardBackupA));
                RaisePropertyChanged(nameof(AllowDiscardBackupC));
                break;
            case nameof(DiscardBackupC):
            case nameof(CanDiscardBackupC):
                RaisePropertyChanged(nameof(AllowDiscardBackupA));
                RaisePropertyChanged(nameof(AllowDiscardBackupB));
                break;
            // Finishing or re-arming changes the limits in CanMinusTouch, CanPlusTouch and
            // CanSplitArm, so both this lane's and the race-wide touch commands are re-queried.
            case nameof(IsFinished):
                UpdateCommands();
                _clientRaceController.UpdatePlusMinusTouchCommands();
                break;
            case nameof(LengthsCompleted):
                _clientRaceController.UpdatePlusMinusTouchCommands();
                UpdateCommands();
                break;
        }
    }

    private void OnUpdateLanePlacesEvent(UpdateLanePlaceEventInfo info)
    {
        var updateInfo = info.LanePlaces.FirstOrDefault(l => l.Lane == Lane.LaneNumber);
        if (updateInfo == null)
            return;

        // A place is kept only when the entry reports completed lengths; an entry with zero
        // lengths clears the lane's place.
        Lane.PlaceInHeatNumber = updateInfo.Lengths != 0 ? updateInfo.Place : null;
    }

   /// <summary>
   /// A finished lane asks for confirmation before re-arming the finish; an unfinished lane arms at
   /// once without a popup.
   /// </summary>
   private void OpenFinishArmPopup()
   {
       if (IsFinished)
           IsFinishArmPopupOpen = true;
       else
           FinishArm();
   }

   /// <summary>
   /// Finished lanes get the popup variant that combines finish re-arming with the minus touch;
   /// unfinished lanes get the plain minus touch popup.
   /// </summary>
   private void OpenMinusTouchPopup()
   {
       if (IsFinished)
           IsFinishArmMinusTouchPopupOpen = true;
       else
           IsMinusTouchPopupOpen = true;
   }

    /// <summary>
    /// Opens the final-time/backup popup after preparing its checkboxes. It does nothing while the
    /// race is reset or the popup is already open.
    /// </summary>
    private void OpenPopup()
    {
        if (_clientRaceController.IsReset || FinalTimeBackupPopupOpen)
            return;

        CanDiscardBackupA = Lane.BackupATime != null;
        CanDiscardBackupB = Lane.BackupBTime != null;
        CanDiscardBackupC = Lane.BackupCTime != null;
        // Computed before the masking below, so a single backup time can still be promoted even
        // though it cannot be discarded.
        CanUseCalculatedBackup = CanDiscardBackupA || CanDiscardBackupB || CanDiscardBackupC;

        // The popup opens only when the lane has finished or at least one backup time exists.
        if (IsFinished || CanUseCalculatedBackup)
        {
            var numTime = (CanDiscardBackupA ? 1 : 0) +
                          (CanDiscardBackupB ? 1 : 0) + (CanDiscardBackupC ? 1 : 0);

            // Discards need at least two backup times. For example, A and C present gives 2, so
            // discards are allowed and B stays disabled; only A present gives 1, so A's checkbox
            // is disabled too.
            AllowDiscards = numTime >= 2;

            CanDiscardBackupA &= AllowDiscards;
            CanDiscardBackupB &= AllowDiscards;
            CanDiscardBackupC &= AllowDiscards;

            // Checkboxes start from the lane's stored discard flags, so unsent edits from an
            // earlier opening are dropped.
            DiscardBackupA = Lane.DiscardBackupATime;
            DiscardBackupB = Lane.DiscardBackupBTime;
            DiscardBackupC = Lane.DiscardBackupCTime;
            PromoteBackupTimeCommand.RaiseCanExecuteChanged();
            FinalTimeBackupPopupOpen = true;
        }
    }

    private async void PlusTouch()
    {
        try
        {
            var eventData = new SetLanePlusTouchInfo(CourseId, Lane.LaneNumber);
            await TimerClient.SetLanePlusTouchAsync(eventData).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            _logger.LogErrorWithCallerName(ex);
        }
    }

    /// <summary>
    /// Awaited without ConfigureAwait, so the popup close resumes on the captured context; the
    /// popup stays open if the promotion throws.
    /// </summary>
    private async void PromoteBackupTime()
    {
        try
        {
            await _clientRaceController.PromoteBackupTime(Lane.LaneNumber);
            FinalTimeBackupPopupOpen = false;
        }
        catch (Exception ex)
        {
            _logger.LogErrorWithCallerName(ex);
        }
    }

    public void RefreshLaneNumber()
    {
        RaisePropertyChanged(nameof(DisplayLaneNumber));
    }

    private async void RestorePadTime()
    {
        try
        {
            await _clientRaceController.RestorePadTime(Lane.LaneNumber);
            FinalTimeBackupPopupOpen = false;
        }
        catch (Exception ex)
        {
            _logger.LogErrorWithCallerName(ex);
        }
    }

    /// <summary>
    /// A calculated time goes to CalculatedBackupTime, and the Lane change then re-runs the
    /// discrepancy check. Otherwise the time is stored by backup letter, and unlisted event types
    /// store nothing.
    /// </summary>
    public void SetBackupTime(LaneBackupButtonEventInfo info)
    {
        if (info.IsCalculatedTime)
            Lane.CalculatedBackupTime = info.Time;
        else if (info.TimingEventType == TimingEventType.BackupA)
            Lane.BackupATime = info.Time;
        else if (info.TimingEventType == TimingEventType.BackupB)
            Lane.BackupBTime = info.Time;
        else if (info.TimingEventType == TimingEventType.BackupC)
            Lane.BackupCTime = info.Time;

        // Discard and promotion availability is recomputed after every backup event, even one that
        // stored nothing.
        CanDiscardBackupA      = Lane.BackupATime != null;
        CanDiscardBackupB      = Lane.BackupBTime != null;
        CanDiscardBackupC      = Lane.BackupCTime != null;
        CanUseCalculatedBackup = CanDiscardBackupA || CanDiscardBackupB || CanDiscardBackupC;
        PromoteBackupTimeCommand.RaiseCanExecuteChanged();
    }

    /// <summary>
    /// Updates only the Lane. The popup checkboxes (DiscardBackupA–C) pick these values up the next
    /// time OpenPopup runs.
    /// </summary>
    public void SetButtonDiscards(bool discardButtonA, bool discardButtonB, bool discardButtonC)
    {
        Lane.DiscardBackupATime = discardButtonA;
        Lane.DiscardBackupBTime = discardButtonB;
        Lane.DiscardBackupCTime = discardButtonC;
    }

    /// <summary>
    /// Applies the confirmed disqualification, switches the button between DQ and Remove DQ, and
    /// pulses SomethingChanged with a matching message.
    /// </summary>
    public void SetDisqualify(bool isDisqualified)
    {
        Lane.IsDisqualified = isDisqualified;
        DqButtonString = Lane.IsDisqualified ? Common.Properties.Resources.RemoveDQ : Common.Properties.Resources.DQ;
        WhatChanged = Lane.IsDisqualified ? Common.Properties.Resources.Disqualification : string.Format(Common.Properties.Resources.BlankRemoved, Common.Properties.Resources.DQ);
        SomethingChanged = true;
    }

    public void SetExhibition(bool isExhibition)
    {
        Lane.IsExhibition = isExhibition;
        ExhibitionButtonString = Lane.IsExhibition ? Common.Properties.Resources.RemoveExhibition : Common.Properties.Resources.Exhibition;
        WhatChanged = Lane.IsExhibition ? Common.Properties.Resources.Exhibition : string.Format(Common.Properties.Resources.BlankRemoved, Common.Properties.Resources.ExhibitionAbbrev);
        SomethingChanged = true;
    }

    /// <summary>
    /// Applies a finish re-arm. It drops the official time, any splits beyond the new length count
    /// and all backup data, then marks the lane unfinished at that length count and notifies
    /// listeners.
    /// </summary>
    public void SetFinishArm(int newLengthsCompleted)
    {
        if (Lane.OfficialFinishTime != null)
            Lane.OfficialFinishTime = null;
        lock (_laneSplitTimesLock)
        {
            // Walks back from the last split and stops at the first split whose Length does not
            // exceed the new count, so it relies on splits being ordered by Length. For example,
            // lengths 1–8 with 6 completed removes 8 and then 7.
            if (Lane.SplitTimes.Any())
            {
                var lastTime = Lane.SplitTimes.Last();
                while (lastTime != null && lastTime.Length > newLengthsCompleted)
                {
                    var time = lastTime;
                    _execute.OnUIThread(() => { Lane.SplitTimes.Remove(time); });
                    lastTime = Lane.SplitTimes.Any() ? Lane.SplitTimes.Last() : null;
                }
            }
        }

        // CalculatedBackupTime is cleared before the discrepancy check below, so IsBackupFlagged
        // always ends false here.
        CanUseCalculatedBackup              = false;
        Lane.BackupATime           = null;
        Lane.BackupBTime           = null;
        Lane.BackupCTime           = null;
        Lane.CalculatedBackupTime  = null;
        LengthsCompleted           = newLengthsCompleted;
        IsFinished                 = false;
        Lane.PlaceInHeatNumber     = null;
        IsBackupFlagged            = CheckForBackupDiscrepancy();
        WhatChanged                = Common.Properties.Resources.FinishArmed;
        SomethingChanged           = true;

        _eventAggregator.GetEvent<SplitsUpdatedEvent>().Publish(new SplitsUpdatedInfo());
    }

    /// <summary>
    /// Applies a finish event. It first copies the timer's lane data, then, if the lane is now
    /// finished, pins progress to the full distance and merges the finish split.
    /// </summary>
    private void SetFinishTime(ISplitInfo eventData)
    {
        // This method is reached only from OnLaneFinishEvent, so the cast yields the finish
        // payload used for SubtractiveTime, End and IsButtonFinish.
        var eventInfo = eventData as LaneFinishEventInfo;

        // UpdateLaneData replays every split through SetSplitTime, which sets LengthsCompleted to
        // the last split's Length; the lines below then override that value.
        UpdateLaneData(eventData.Lane);

        if (IsFinished)
        {
            // Both ends are marked Acquired, which also makes SplitArm return early for a finished
            // lane.
            LengthsCompleted              = Lane.LengthsRequired;
            NearEndTimingStatus           = TimingStatus.Acquired;
            FarEndTimingStatus            = TimingStatus.Acquired;
            // The finish split sits at Index LengthsRequired - 1 with Length LengthsRequired; for
            // example, 8 lengths gives Index 7 and Length 8.
            lock (_laneSplitTimesLock)
                AddOrUpdateSplit(Lane.SplitTimes, new SplitTime
                {
                    Index         = Lane.LengthsRequired - 1, Length = Lane.LengthsRequired,
                    SubtractiveTime = eventInfo.SubtractiveTime, PadTime = eventData.Lane.OfficialFinishTime, End = eventInfo.End
                }, eventInfo.IsButtonFinish);
        }
        else
        {
            // An unfinished lane reports the length of its last split, or 0 when there are none.
            LengthsCompleted = Lane.LastSplit?.Length ?? 0;
        }

        CanDiscardBackupA      = Lane.BackupATime != null;
        CanDiscardBackupB      = Lane.BackupBTime != null;
        CanDiscardBackupC      = Lane.BackupCTime != null;
        CanUseCalculatedBackup = CanDiscardBackupA || CanDiscardBackupB || CanDiscardBackupC;
        PromoteBackupTimeCommand.RaiseCanExecuteChanged();
    }

    /// <summary>
    /// Sends the distance picked in the dialog. The lane's LengthsRequired changes only when the
    /// resulting LaneRaceDistanceChangedEvent arrives.
    /// </summary>
    private async void SetLaneRacDistanceCallback(IChangeLaneRaceDistanceViewModel vm)
    {
        try
        {
            var laneDistanceChangedEventInfo = new LaneRaceDistanceChangedEventInfo(CourseId, Lane.LaneNumber, vm.Distance);
            await TimerClient.SetLaneRaceDistance(laneDistanceChangedEventInfo).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            _logger.LogErrorWithCallerName(ex);
        }
    }

    /// <summary>
    /// Opens the distance dialog pre-filled from the current heat, which must exist since
    /// CurrentHeat is dereferenced directly.
    /// </summary>
    private void SetLaneRaceDistance()
    {
        var viewModel = _containerProvider.Resolve<IChangeLaneRaceDistanceViewModel>();
        viewModel.Lane             = Lane;
        viewModel.PoolUnit         = _clientRaceController.CurrentHeat.PoolUnit;
        viewModel.PoolLength       = _clientRaceController.CurrentHeat.PoolLength;
        viewModel.OriginalDistance = _clientRaceController.CurrentHeat.Distance;
        // The starting distance is the lane's own length count times the pool length, for example
        // 4 × 25 = 100, so a custom distance is shown rather than the heat default.
        viewModel.Distance         = Lane.LengthsRequired * viewModel.PoolLength;
        viewModel.UpdateAvailableDistances();
        _dialogService.ShowDialogFromViewModel(viewModel, SetLaneRacDistanceCallback);
    }

    /// <summary>
    /// Only NearEnd and FarEnd are stored; any other end value is ignored.
    /// </summary>
    public void SetLaneStatus(TimingEventEnd end, TimingStatus timingStatus)
    {
        if (end == TimingEventEnd.NearEnd)
            NearEndTimingStatus = timingStatus;
        else if (end == TimingEventEnd.FarEnd)
            FarEndTimingStatus = timingStatus;
    }

    /// <summary>
    /// Applies a confirmed minus touch by lowering the length count and removing every split whose
    /// Length exceeds it.
    /// </summary>
    public void SetMinusTouch(int newLengthsCompleted)
    {
        WhatChanged      = Common.Properties.Resources.MinusTouch;
        SomethingChanged = true;
        LengthsCompleted = newLengthsCompleted;

        lock (_laneSplitTimesLock)
        {
            // The split list is filtered into a separate list first, so the removal never edits
            // the collection it enumerates, and no ordering of splits is assumed.
            var splitToRemove = Lane.SplitTimes.Where(split => split.Length > newLengthsCompleted).ToList();
            _execute.OnUIThread(() => { splitToRemove.ForEach(s => Lane.SplitTimes.Remove(s)); });
        }

        _eventAggregator.GetEvent<SplitsUpdatedEvent>().Publish(new SplitsUpdatedInfo());
    }

    internal void SetNoShow(bool isNoShow)
    {
        Lane.IsNoShow = isNoShow;
        NoShowButtonString = Lane.IsNoShow ? Common.Properties.Resources.RemoveNoShow : Common.Properties.Resources.NoShow;
        WhatChanged = Lane.IsNoShow ? Common.Properties.Resources.NoShow : string.Format(Common.Properties.Resources.BlankRemoved, Common.Properties.Resources.NoShowAbbrev);
        SomethingChanged = true;
    }

    /// <summary>
    /// The event reports on/off, while the Lane stores off, so the value is inverted; the Lane
    /// change then refreshes commands through LaneOnPropertyChanged.
    /// </summary>
    internal void SetOnOff(bool isOn)
    {
        Lane.IsTurnedOff = !isOn;
    }

    internal void SetPlusTouch(int newLengthsCompleted)
    {
        WhatChanged      = Common.Properties.Resources.PlusTouch;
        SomethingChanged = true;
        LengthsCompleted = newLengthsCompleted;
    }

    /// <summary>
    /// Sets the relay exchange time on the split matched by Length; an exchange for a length with
    /// no split is dropped.
    /// </summary>
    internal void SetRelayExchange(RelayExchangeEventInfo eventData)
    {
        lock (_laneSplitTimesLock)
        {
            var splitToUpdate = Lane.SplitTimes.FirstOrDefault(s => s.Length == eventData.Lengths);
            if (splitToUpdate != null)
            {
                splitToUpdate.RelayTime = eventData.Time;
            }
        }
    }

    internal void SetSplitArm()
    {
        WhatChanged      = Common.Properties.Resources.SplitArm;
        SomethingChanged = true;
    }

    /// <summary>
    /// Builds a split from the event and merges it by Index, then sets LengthsCompleted from the
    /// list's last split. A late split inserted before the end therefore leaves progress unchanged;
    /// for example, splits up to 5 plus a late 3 still report 5.
    /// </summary>
    internal void SetSplitTime(LaneSplitEventInfo eventData, bool includeRelay)
    {
        SplitTime splitTime = new ()
        {
            PadTime = eventData.Time,
            Length = eventData.Lengths,
            SubtractiveTime = eventData.SubtractiveTime,
            IsDummy = eventData.IsDummy,
            Index = eventData.Index,
            Lane = Lane
        };

        if (includeRelay) splitTime.RelayTime = eventData.RelayTime;

        // Dummy splits never keep a pad time, even if the event carried one.
        if (splitTime.IsDummy)  splitTime.PadTime = null;

        var length = 0;
        lock (_laneSplitTimesLock)
        {
            AddOrUpdateSplit(Lane.SplitTimes, splitTime, false);
            length = Lane.SplitTimes.Last().Length;
        }

        LengthsCompleted = length;
        // Also called while replaying splits in UpdateLaneData, so a resync of a lane that is
        // turned off raises the touch-while-off pulse as well.
        SetTouchReceivedWhileOff();
    }

    internal void SetStartReaction(TimeSpan? startReactionTime)
    {
        Lane.StartReaction = startReactionTime;
    }

    /// <summary>
    /// The message is always updated, but SomethingChanged pulses only when the warning turns on,
    /// so clearing a warning is silent.
    /// </summary>
    internal void SetTimeWarning(bool value)
    {
        WhatChanged      = Common.Properties.Resources.LaneTimeWarning;
        IsTimeWarning    = value;
        SomethingChanged = IsTimeWarning;
    }
    /// <summary>
    /// Uses its own pulse flag, so a touch on a lane that is turned off is signalled separately
    /// from ordinary changes; lanes that are on return immediately.
    /// </summary>
    internal void SetTouchReceivedWhileOff()
    {
        if (!Lane.IsTurnedOff)
            return;
        WhatChanged              = Common.Properties.Resources.TouchReceivedWhileOff;
        SomethingChangedWhileOff = true;
    }

    /// <summary>
    /// Does nothing once either end has Acquired; otherwise it asks the timer to arm a split, and
    /// the confirmation arrives as LaneSplitArmEvent.
    /// </summary>
    private async void SplitArm()
    {
        if (NearEndTimingStatus == TimingStatus.Acquired || FarEndTimingStatus == TimingStatus.Acquired)
            return;

        try
        {
            var eventInfo = new SetLaneSplitArmInfo(CourseId, Lane.LaneNumber);
            await TimerClient.SetLaneSplitArmAsync(eventInfo).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            _logger.LogErrorWithCallerName(ex);
        }
    }

    /// <summary>
    /// The end argument does not affect the result. Clearing IsFinished re-queries the commands
    /// through OnPropertyChanged.
    /// </summary>
    internal void Start(TimingEventEnd end)
    {
        IsFinished = false;
    }

    private async void ToggleOnOff()
    {
        try
        {
            // Passes the current IsTurnedOff value, so the flag in the request is true when the
            // lane is off at the time of the click.
            var eventInfo = new SetLaneOnOffInfo(CourseId, Lane.LaneNumber, Lane.IsTurnedOff);
            await TimerClient.SetLaneOnOffAsync(eventInfo).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            _logger.LogErrorWithCallerName(ex);
        }
    }

    /// <summary>
    /// Sends the popup's three discard checkboxes as they stand. The Lane's own discard flags
    /// change only when the resulting discard event calls SetButtonDiscards.
    /// </summary>
    private async void UpdateBackupDiscards()
    {
        try
        {
            await TimerClient.SetLaneDiscardBackupAsync(new SetLaneDiscardBackupEventInfo(CourseId, Lane.LaneNumber,
                DiscardBackupA, DiscardBackupB, DiscardBackupC));
        }
        catch (Exception ex)
        {
            _logger.LogErrorWithCallerName(ex);
        }
    }

    /// <summary>
    /// Re-queries command availability on the UI thread. PromoteBackupTimeCommand and the commands
    /// without predicates are not in this list and are refreshed elsewhere or never need it.
    /// </summary>
    public void UpdateCommands()
    {
        _execute.OnUIThread(() =>
        {
            SplitArmCommand.RaiseCanExecuteChanged();
            FinishArmCommand.RaiseCanExecuteChanged();
            PlusTouchCommand.RaiseCanExecuteChanged();
            MinusTouchCommand.RaiseCanExecuteChanged();
            DqCommand.RaiseCanExecuteChanged();
            ExhibitionCommand.RaiseCanExecuteChanged();
            NoShowCommand.RaiseCanExecuteChanged();
            OpenMinusTouchPopupCommand.RaiseCanExecuteChanged();
            OpenFinishArmPopupCommand.RaiseCanExecuteChanged();
        });
    }

    /// <summary>
    /// Puts the default labels back regardless of the lane's DQ, no-show or exhibition state.
    /// </summary>
    public void UpdateCommandStrings()
    {
        _execute.OnUIThread(() =>
        {
            DqButtonString          = Common.Properties.Resources.DQ;
            NoShowButtonString      = Common.Properties.Resources.NoShow;
            ExhibitionButtonString  = Common.Properties.Resources.Exhibition;
        });
    }

    /// <summary>
    /// Overwrites the Lane's flags, times and length count with the timer's copy, then replays each
    /// incoming split through SetSplitTime. Each Lane assignment can trigger LaneOnPropertyChanged,
    /// so command refreshes and the discrepancy check run along the way.
    /// </summary>
    public void UpdateLaneData(Common.DatabaseModels.Lane laneData)
    {
        Lane.OfficialFinishTime     = laneData.OfficialFinishTime;
        Lane.IsTurnedOff           = laneData.IsTurnedOff;
        Lane.IsDisqualified         = laneData.IsDisqualified;
        Lane.IsExhibition           = laneData.IsExhibition;
        Lane.IsNoShow               = laneData.IsNoShow;
        Lane.BackupATime            = laneData.BackupATime;
        Lane.BackupBTime            = laneData.BackupBTime;
        Lane.BackupCTime            = laneData.BackupCTime;
        Lane.DiscardBackupATime     = laneData.DiscardBackupATime;
        Lane.DiscardBackupBTime     = laneData.DiscardBackupBTime;
        Lane.DiscardBackupCTime     = laneData.DiscardBackupCTime;
        Lane.PlaceInHeatNumber      = laneData.PlaceInHeatNumber;
        Lane.CalculatedBackupTime   = laneData.CalculatedBackupTime;
        Lane.IsPromotedBackupTime   = laneData.IsPromotedBackupTime;
        Lane.IsManaualFinishTime    = laneData.IsManaualFinishTime;
        Lane.OriginalOfficialFinishTime = laneData.OriginalOfficialFinishTime;
        // LengthsRequired is set before IsFinished, so the command refresh triggered by IsFinished
        // already sees the new distance.
        Lane.LengthsRequired        = laneData.LengthsRequired;
        IsFinished                  = laneData.IsFinished;
        List<SplitTime> splits;
        lock (_laneSplitTimesLock)
            splits = laneData.SplitTimes.ToList();
        foreach (var splitTime in splits)
        {
            // Missing values are filled in: a null Index becomes 0 and a null pad time becomes
            // zero. The payload's Lane is replaced with the incoming lane data.
            var info = new LaneSplitEventInfo(ClientRaceController.CourseId, Lane)
            {
                Lane = laneData,
                Index = splitTime.Index ?? 0,
                Time = splitTime.PadTime ?? TimeSpan.Zero,
                RelayTime = splitTime.RelayTime,
                IsDummy = splitTime.IsDummy,
                Lengths = splitTime.Length,
                End = splitTime.End,
                SubtractiveTime = splitTime.SubtractiveTime
            };
            // Replayed splits go through the same merge as live ones, so a split already present
            // with the same Index is replaced rather than duplicated.
            SetSplitTime(info, true);
        }
    }

    private async void UpdatePadDiscards()
    {
        try
        {
            var eventInfo = new SetLaneDiscardBackupEventInfo(CourseId, Lane.LaneNumber, DiscardBackupA, DiscardBackupB, DiscardBackupC);
            await TimerClient.SetLaneDiscardBackupAsync(eventInfo).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            _logger.LogErrorWithCallerName(ex);
        }
    }

    /// <summary>
    /// Refreshes the times of splits that already exist, matched by Length. Incoming splits with no
    /// local match are ignored, so this never adds or removes splits.
    /// </summary>
    internal void UpdateSplits(Common.DatabaseModels.Lane laneData)
    {
        lock (_laneSplitTimesLock)
        {
            foreach (var newSplit in laneData.SplitTimes)
            {
                var split = Lane.SplitTimes.FirstOrDefault(s => s.Length == newSplit.Length);
                if (split != null)
                {
                    split.PadTime           = newSplit.PadTime;
                    split.SubtractiveTime   = newSplit.SubtractiveTime;
                    split.BackupATime       = newSplit.BackupATime;
                    split.BackupBTime       = newSplit.BackupBTime;
                    split.BackupCTime       = newSplit.BackupCTime;
                    split.RelayTime         = newSplit.RelayTime;
                    split.IsManualPadTime   = newSplit.IsManualPadTime;
                    split.UpdateTimes();
                }
            }
        }
    }
}
