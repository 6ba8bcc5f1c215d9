/*
 * Keeps the client-side state of one lane in a race and passes the operator's lane actions to the
 * timer. Lane events from the Prism aggregator are filtered by lane number and reach the On...
 * handlers. Those handlers update the shared Lane model and the bindable flags here: lengths
 * completed, end statuses, backup choices and popup states. The Lane's own change notifications
 * and this object's PropertyChanged then refresh derived properties and whether each command can
 * run. Operator commands go out through the current ISwimmingTimerClient or through
 * ClientRaceController. The toggles such as DQ, no-show and on/off change nothing locally; the
 * matching event that comes back does that. Writers of Lane.SplitTimes take _laneSplitTimesLock,
 * and several collection and command updates are marshalled with IExecute.OnUIThread.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.ClientShared;
using LanviTia.Gen7.Swimming.ClientShared.PubSubEvents;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Extensions;
using LanviTia.Gen7.Swimming.Common.Interfaces;
using LanviTia.Gen7.Swimming.Common.PubSubEvents;
using LanviTia.Gen7.Swimming.WpfCommon.Interfaces;
using LanviTia.Gen7.Swimming.WpfCommon.PubSubEvents;
using LanviTia.WpfHelpers.Data;
using LanviTia.WpfHelpers.Data.Commands;
using Microsoft.Extensions.Logging;
using MoreLinq;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;

namespace LanviTia.Gen7.Swimming.WpfCommon.Controllers
{
    /// <summary>
    /// Every settable property goes through ModelBase.SetProperty, and this class subscribes to its
    /// own PropertyChanged to chain follow-up work. An example is the 100 ms reset of
    /// SomethingChanged, or re-raising the AllowDiscardBackup properties.
    /// </summary>
    public sealed class ClientLaneController : ModelBase
    {
        /// <summary>
        /// Owning race controller. It supplies CurrentHeat, CurrentSession settings and IsReset,
        /// and it carries out finish-time edits, backup promotion, pad restore and RJP removal for
        /// this lane.
        /// </summary>
        private readonly ClientRaceController _clientRaceController;
        private readonly IContainerProvider _containerProvider;
        private readonly IDialogService _dialogService;
        private readonly IEventAggregator _eventAggregator;
        private readonly IExecute _execute;
        private readonly ILogger<ClientLaneController> _logger;
        private readonly ITimerClientManager _timerClientManager;

        /// <summary>
        /// Set by OpenPopup when at least two backup buttons hold times; with fewer, no individual
        /// discard is offered.
        /// </summary>
        private bool _allowDiscards;
        private string _athleteName;
        private string _athleteTeam;
        private bool _canDiscardBackupA;
        private bool _canDiscardBackupB;
        private bool _canDiscardBackupC;
        private bool _canUseCalculatedBackup;
        private Prism.Commands.DelegateCommand _closePopupCommand;
        private int _courseId;
        private bool _discardBackupA;
        private bool _discardBackupB;
        private bool _discardBackupC;
        private string _dqButtonString;
        private Prism.Commands.DelegateCommand _dqCommand;
        private Prism.Commands.DelegateCommand _editFinishTimeCommand;
        private string _exhibitionButtonString;
        private Prism.Commands.DelegateCommand _exhibitionCommand;
        private bool _farEndButtonAClosed;
        private bool _farEndButtonBClosed;
        private bool _farEndButtonCClosed;
        private bool _farEndPadClosed;
        private TimingStatus _farEndTimingStatus;
        private bool _finalTimeBackupPopupOpen;
        private DebouncedDelegateCommand _finishArmCommand;
        private bool _isBackupFlagged;
        private bool _isCustomDistance;
        private bool _isFinishArmMinusTouchPopupOpen;
        private bool _isFinishArmPopupOpen;
        private bool _isFinished;
        private bool _isMinusTouchPopupOpen;
        private bool _isTimeWarning;
        private int _lengthsCompleted;
        private DebouncedDelegateCommand<bool?> _minusTouchCommand;
        private bool _nearEndButtonAClosed;
        private bool _nearEndButtonBClosed;
        private bool _nearEndButtonCClosed;
        private bool _nearEndPadClosed;
        private TimingStatus _nearEndTimingStatus;
        private string _noShowButtonString;
        private Prism.Commands.DelegateCommand _noShowCommand;
        private Prism.Commands.DelegateCommand _openFinishArmPopupCommand;
        private Prism.Commands.DelegateCommand _openMinusTouchPopupCommand;
        private Prism.Commands.DelegateCommand _openPopupCommand;
        private DebouncedDelegateCommand _plusTouchCommand;
        private Prism.Commands.DelegateCommand _promoteBackupTimeCommand;
        private DelegateCommand<int?> _removeRjpTimeCommand;
        private DelegateCommand _restorePadTimeCommand;
        private Prism.Commands.DelegateCommand _setLaneRaceDistanceCommand;
        private DelegateCommand<TimeSpan?> _setSplitFinishTimeCommand;
        /// <summary>
        /// Guards reads and bulk writes of Lane.SplitTimes in ClearSplits, GetSplitTimesList,
        /// SetFinishArm, SetMinusTouch and UpdateSplits.
        /// </summary>
        private object _laneSplitTimesLock = new object();
        /// <summary>
        /// Pulse flag for the highlight. It is set true by state changes, and OnPropertyChanged
        /// clears it about 100 ms later.
        /// </summary>
        private bool _somethingChanged;
        /// <summary>
        /// Same pulse pattern as _somethingChanged, but raised only when a split arrives while the
        /// lane is turned off.
        /// </summary>
        private bool _somethingChangedWhileOff;
        private DebouncedDelegateCommand _splitArmCommand;
        private ObservableCollection<SplitTime> _splitTimesWrapper;
        private Prism.Commands.DelegateCommand _toggleOnOffCommand;
        private Prism.Commands.DelegateCommand _updateBackupDiscardsCommand;
        private string _whatChanged;

        public ClientLaneController(ClientRaceController clientRaceController,
            IContainerProvider containerProvider, ITimerClientManager timerClientManager,
            IEventAggregator eventAggregator, IExecute execute, IDialogService dialogService,
            Lane lane, int courseId, ILogger<ClientLaneController> logger)
        {
            _clientRaceController = clientRaceController;
            _containerProvider = containerProvider;
            _timerClientManager = timerClientManager;
            _eventAggregator = eventAggregator;
            _execute = execute;
            CourseId = courseId;
            _dialogService = dialogService;
            _logger = logger;
            Lane = lane;
            // The Lane model is shared state. Its property changes drive the progress text,
            // custom-distance flag, backup discrepancy flag and command refresh in
            // LaneOnPropertyChanged.
            Lane.PropertyChanged += LaneOnPropertyChanged;
            // Any change to the split collection rebuilds SplitTimesWrapper, which is what the
            // view binds to.
            Lane.SplitTimes.CollectionChanged += LaneSplitsCollectionChanged;

            // Each subscription runs its handler on the publisher's thread and passes
            // keepSubscriberReferenceAlive false, so Prism holds the handler weakly. The filter
            // drops events for other lane numbers before the handler runs.
            _eventAggregator.GetEvent<LanePlaceAdjustmentEvent>()
                .Subscribe(OnLanePlaceAdjustmentEvent,
                    ThreadOption.PublisherThread,
                    false,
                    info => info.LaneNumber == Lane.LaneNumber);

            _eventAggregator.GetEvent<LaneBackupButtonEvent>()
                .Subscribe(OnLaneBackupEvent,
                    ThreadOption.PublisherThread,
                    false,
                    info => info.LaneNumber == Lane.LaneNumber);

            _eventAggregator.GetEvent<LaneStatusChangedEvent>()
                .Subscribe(OnLaneStatusChangedEvent,
                    ThreadOption.PublisherThread,
                    false,
                    info => info.LaneNumber == Lane.LaneNumber);

            _eventAggregator.GetEvent<LaneOnOffEvent>()
                .Subscribe(OnLaneOnOffEvent,
                    ThreadOption.PublisherThread,
                    false,
                    info => info.LaneNumber == Lane.LaneNumber);

            _eventAggregator.GetEvent<LaneTouchEvent>()
                .Subscribe(OnLaneTouchEvent,
                    ThreadOption.PublisherThread,
                    false,
                    info => info.LaneNumber == Lane.LaneNumber);

            _eventAggregator.GetEvent<LaneSplitArmEvent>()
                .Subscribe(OnLaneSplitArmEvent,
                    ThreadOption.PublisherThread,
                    false,
                    info => info.LaneNumber == Lane.LaneNumber);

            _eventAggregator.GetEvent<LaneFinishArmEvent>()
                .Subscribe(OnLaneFinishArmEvent,
                    ThreadOption.PublisherThread,
                    false,
                    info => info.LaneNumber == Lane.LaneNumber);

            _eventAggregator.GetEvent<LaneDiscardBackupEvent>()
                .Subscribe(OnLaneDiscardBackupEvent,
                    ThreadOption.PublisherThread,
                    false,
                    info => info.LaneNumber == Lane.LaneNumber);

            _eventAggregator.GetEvent<LaneUpdateSplitsEvent>()
                .Subscribe(OnLaneUpdateSplitsEvent,
                    ThreadOption.PublisherThread,
                    false,
                    info => info.LaneNumber == Lane.LaneNumber);

            _eventAggregator.GetEvent<LaneTimeWarningEvent>()
                .Subscribe(OnLaneTimeWarning,
                    ThreadOption.PublisherThread,
                    false,
                    info => info.LaneNumber == Lane.LaneNumber);

            _eventAggregator.GetEvent<LaneRaceDistanceChangedEvent>()
                .Subscribe(OnLaneRaceDistanceChanged,
                    ThreadOption.PublisherThread,
                    false,
                    info => info.LaneNumber == Lane.LaneNumber);

            // A places update carries many lanes. This filter only checks that this lane is among
            // them, and OnUpdateLanePlacesEvent then picks out its own entry.
            _eventAggregator.GetEvent<UpdateLanePlacesEvent>()
                .Subscribe(OnUpdateLanePlacesEvent,
                    ThreadOption.PublisherThread,
                    false,
                    info => info.LanePlaces.Any(lp => lp.Lane == Lane.LaneNumber));

            // This filter compares the lane number inside the event's Lane payload rather than a
            // top-level LaneNumber field, because this event carries a whole Lane.
            _eventAggregator.GetEvent<LaneDataChangedEvent>()
                .Subscribe(OnLaneDataChangedEvent,
                    ThreadOption.PublisherThread,
                    false,
                    info => info.Lane.LaneNumber == Lane.LaneNumber);

            // Starting labels for the three place-adjustment buttons. SetDisqualify, SetExhibition
            // and SetNoShow swap them to their "Remove" forms when the flag is set.
            DqButtonString = Common.Properties.Resources.DQ;
            NoShowButtonString = Common.Properties.Resources.NoShow;
            ExhibitionButtonString = Common.Properties.Resources.Exhibition;
            // Self-subscription. OnPropertyChanged resets the highlight pulses and re-raises
            // dependent properties when this object's own properties change.
            PropertyChanged += OnPropertyChanged;

            // Only IsReset is watched here. When a race resets or leaves reset, every command's
            // CanExecute must be re-evaluated because most of them check IsReset.
            _clientRaceController.PropertyChanged += ClientRaceControllerOnPropertyChanged;

            // Builds the first SplitTimesWrapper by simulating a Reset notification, because the
            // Lane passed in may already hold splits.
            LaneSplitsCollectionChanged(Lane.SplitTimes,
                new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Handles a full lane snapshot pushed by the timer. All fields are copied first, and then
        /// the Split or Finish flag decides which highlight, counter and notification follow. Any
        /// other flag value only copies the data.
        /// </summary>
        private void OnLaneDataChangedEvent(LaneDataChangedEventInfo obj)
        {
            // Must run before the switch: SetFinishTime reads IsFinished and Lane.LastSplit, and
            // the Split case reads Lane.SplitTimes, all of which this call replaces.
            UpdateLaneData(obj.Lane);
            switch (obj.Flag)
            {
                case LaneDataChangeFlag.Split:
                    _logger.LogTrace($"Lane {obj.Lane.LaneNumber}: Lane Split Event.");
                    _clientRaceController.InvokeNewSplitArrived();
                    // Only raises the off-lane highlight if the lane is currently turned off, as
                    // IsTurnedOff was just copied from the snapshot.
                    SetTouchReceivedWhileOff();
                    // Expects the snapshot to hold at least one split for a Split event; the
                    // newest split's Length becomes the progress count, for example 3 of 8.
                    LengthsCompleted = Lane.SplitTimes.Last().Length;
                    _eventAggregator.GetEvent<SplitsUpdatedEvent>().Publish(new SplitsUpdatedInfo());
                    break;
                case LaneDataChangeFlag.Finish:
                    _logger.LogTrace($"Lane {obj.Lane.LaneNumber}: Finish Event.");
                    SetFinishTime();
                    // A promoted backup time takes priority over the late-pad message when both
                    // apply, so only one text is shown per finish.
                    if (obj.Lane.IsPromotedBackupTime)
                    {
                        WhatChanged = "Backup Accepted";
                        SomethingChanged = true;
                    }
                    else if (obj.LatePad)
                    {
                        WhatChanged = "Late Pad?";
                        SomethingChanged = true;
                    }

                    _clientRaceController.InvokeNewSplitArrived();
                    _eventAggregator.GetEvent<SplitsUpdatedEvent>().Publish(new SplitsUpdatedInfo());
                    break;
            }
        }

        /// <summary>
        /// A backup can be discarded only while at least one other available backup stays kept.
        /// Example: B and C both present and B already discarded gives true for A through the first
        /// branch, because C is still kept. Only B present and discarded gives false. Neither B nor
        /// C present gives false.
        /// </summary>
        public bool AllowDiscardBackupA
        {
            get
            {
                // Hide if none can be discarded.
                if (CanDiscardBackupB && CanDiscardBackupC)
                {
                    return !DiscardBackupB || !DiscardBackupC;
                }

                if (CanDiscardBackupB)
                {
                    return !DiscardBackupB;
                }

                return CanDiscardBackupC && !DiscardBackupC;
            }
        }

        /// <summary>
        /// Same rule as AllowDiscardBackupA with A and C as the other two backups. Discarding B is
        /// offered only while one of them remains present and not discarded.
        /// </summary>
        public bool AllowDiscardBackupB
        {
            get
            {
                // Hide if none can be discarded.
                if (CanDiscardBackupA && CanDiscardBackupC)
                {
                    return !DiscardBackupA || !DiscardBackupC;
                }

                if (CanDiscardBackupA)
                {
                    return !DiscardBackupA;
                }

                return CanDiscardBackupC && !DiscardBackupC;
            }
        }

        /// <summary>
        /// Same rule with A and B as the other two backups. OnPropertyChanged re-raises this
        /// whenever A's or B's Can/Discard flags change.
        /// </summary>
        public bool AllowDiscardBackupC
        {
            get
            {
                // Hide if none can be discarded.
                if (CanDiscardBackupB && CanDiscardBackupA)
                {
                    return !DiscardBackupB || !DiscardBackupA;
                }

                if (CanDiscardBackupB)
                {
                    return !DiscardBackupB;
                }

                return CanDiscardBackupA && !DiscardBackupA;
            }
        }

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

        public bool CanUseCalculatedBackup
        {
            get => _canUseCalculatedBackup;
            set => SetProperty(ref _canUseCalculatedBackup, value);
        }

        public ClientRaceController ClientRaceController => _clientRaceController;

        /// <summary>
        /// Only closes the final-time/backup popup; any discard checkbox changes made in it are
        /// sent separately by UpdateBackupDiscardsCommand.
        /// </summary>
        public DelegateCommand ClosePopupCommand
        {
            get
            {
                return _closePopupCommand ?? (_closePopupCommand = new DelegateCommand(
                           () =>
                           {
                               FinalTimeBackupPopupOpen = false;
                           }));
            }
        }

        public int CourseId
        {
            get => _courseId;
            set => SetProperty(ref _courseId, value);
        }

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
        /// Converts the internal lane number to the number shown for the session's first-lane
        /// setting. Example: internal lane 1 shows as 1 with FirstLane.LaneOne, and as 0 otherwise.
        /// </summary>
        public int DisplayLaneNumber
        {
            get => _clientRaceController.CurrentSession.Settings.FirstLane == FirstLane.LaneOne
                ? Lane.LaneNumber
                : Lane.LaneNumber - 1;
        }

        public string DqButtonString
        {
            get => _dqButtonString;
            set => SetProperty(ref _dqButtonString, value);
        }

        /// <summary>
        /// Commands are created on first access and cached, so the instance bound by the view is
        /// the same one UpdateCommands later calls RaiseCanExecuteChanged on.
        /// </summary>
        public DelegateCommand DqCommand
        {
            get { return _dqCommand ?? (_dqCommand = new DelegateCommand(Disqualify, CanDisqualify)); }
        }

        public DelegateCommand EditFinishTimeCommand
        {
            get
            {
                return _editFinishTimeCommand ??
                    (_editFinishTimeCommand = new DelegateCommand(EditFinishTime));
            }
        }

        public string ExhibitionButtonString
        {
            get => _exhibitionButtonString;
            set => SetProperty(ref _exhibitionButtonString, value);
        }

        public DelegateCommand ExhibitionCommand =>
            _exhibitionCommand ?? (_exhibitionCommand = new DelegateCommand(Exhibition, CanExhibition));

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
        /// CanFinishArm only checks lane-off and race reset, so a finished lane can still be
        /// re-armed; OpenFinishArmPopup asks for confirmation in that case.
        /// </summary>
        public DebouncedDelegateCommand FinishArmCommand
        {
            get
            {
                return _finishArmCommand ??
                    (_finishArmCommand = new DebouncedDelegateCommand(FinishArm, CanFinishArm));
            }
        }

        public bool IsActive { get; set; }

        public bool IsBackupFlagged
        {
            get => _isBackupFlagged;
            set => SetProperty(ref _isBackupFlagged, value);
        }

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

        /// <summary>
        /// Only a real change re-raises ProgressString, since SetProperty's result gates it.
        /// OnPropertyChanged then refreshes the touch and arm commands that compare against this
        /// count.
        /// </summary>
        public int LengthsCompleted
        {
            get => _lengthsCompleted;
            set
            {
                if (SetProperty(ref _lengthsCompleted, value))
                {
                    RaisePropertyChanged(nameof(ProgressString));
                }
            }
        }

        public DebouncedDelegateCommand<bool?> MinusTouchCommand
        {
            get
            {
                return _minusTouchCommand ??
                    (_minusTouchCommand =
                        new DebouncedDelegateCommand<bool?>(MinusTouch, CanMinusTouch));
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

        public DelegateCommand NoShowCommand
        {
            get { return _noShowCommand ?? (_noShowCommand = new DelegateCommand(NoShow, CanNoShow)); }
        }

        /// <summary>
        /// True from two lengths before the required count. Example: with 8 required, 6 or 7
        /// completed blocks split arming in CanSplitArm.
        /// </summary>
        private bool OnFinishLap => LengthsCompleted >= Lane.LengthsRequired - 2;

        public DelegateCommand OpenFinishArmPopupCommand
        {
            get
            {
                return _openFinishArmPopupCommand ?? (_openFinishArmPopupCommand =
                           new DelegateCommand(OpenFinishArmPopup, CanOpenFinishArmPopup));
            }
        }

        public DelegateCommand OpenMinusTouchPopupCommand
        {
            get
            {
                return _openMinusTouchPopupCommand ?? (_openMinusTouchPopupCommand =
                           new DelegateCommand(OpenMinusTouchPopup, CanOpenMinusTouchPopup));
            }
        }

        public DelegateCommand OpenPopupCommand
        {
            get { return _openPopupCommand ?? (_openPopupCommand = new DelegateCommand(OpenPopup)); }
        }

        public DebouncedDelegateCommand PlusTouchCommand
        {
            get
            {
                return _plusTouchCommand ??
                    (_plusTouchCommand = new DebouncedDelegateCommand(PlusTouch, CanPlusTouch));
            }
        }

        /// <summary>
        /// Formats completed over required with the invariant culture, for example "3/8". The Lane
        /// null check protects bindings that read this before Lane is set.
        /// </summary>
        public string ProgressString
        {

            get
            {
                if (Lane == null)
                {
                    return string.Empty;
                }

                return string.Format(CultureInfo.InvariantCulture, "{0}/{1}",
                    LengthsCompleted, Lane.LengthsRequired);
            }
        }

        /// <summary>
        /// CanExecute mirrors CanUseCalculatedBackup. That is recomputed in SetBackupTime,
        /// SetFinishTime and OpenPopup, and each of them then calls RaiseCanExecuteChanged on this
        /// command explicitly.
        /// </summary>
        public DelegateCommand PromoteBackupTimeCommand
        {
            get
            {
                return _promoteBackupTimeCommand ??
                    (_promoteBackupTimeCommand = new DelegateCommand(PromoteBackupTime, CanPromoteBackupTime));
            }
        }

        public DelegateCommand<int?> RemoveRjpTimeCommand
        {
            get { return _removeRjpTimeCommand = new DelegateCommand<int?>(RemoveRjpTime); }
        }

        public DelegateCommand RestorePadTimeCommand
        {
            get
            {
                return _restorePadTimeCommand ?? (_restorePadTimeCommand = new DelegateCommand(RestorePadTime));
            }
        }

        public DelegateCommand SetLaneRaceDistanceCommand
        {
            get
            {
                return _setLaneRaceDistanceCommand ??
                    (_setLaneRaceDistanceCommand =
                        new DelegateCommand(SetLaneRaceDistance, CanSetLaneRaceDistance));
            }
        }

        public DelegateCommand<TimeSpan?> SetSplitFinishTimeCommand
        {
            get { return _setSplitFinishTimeCommand = new DelegateCommand<TimeSpan?>(SetSplitFinishTime); }
        }

        /// <summary>
        /// Sometimes we get late splits that change something about the timing.
        /// We use this property here so that we can notify (flash highlight) the ClientLaneControl
        /// so that staff can see that it changed something.
        /// </summary>
        public bool SomethingChanged
        {
            get => _somethingChanged;
            set => SetProperty(ref _somethingChanged, value);
        }

        /// <summary>
        /// Set only by SetTouchReceivedWhileOff and cleared again about 100 ms later in
        /// OnPropertyChanged.
        /// </summary>
        public bool SomethingChangedWhileOff
        {
            get => _somethingChangedWhileOff;
            set => SetProperty(ref _somethingChangedWhileOff, value);
        }

        public DebouncedDelegateCommand SplitArmCommand
        {
            get
            {
                // Besides UpdateCommands, this command re-checks CanSplitArm whenever either end's
                // timing status changes, because both statuses take part in the check.
                return _splitArmCommand ?? (_splitArmCommand = new DebouncedDelegateCommand(SplitArm, CanSplitArm)
                           .ObservesProperty(() => NearEndTimingStatus)
                           .ObservesProperty(() => FarEndTimingStatus));
            }
        }

        /// <summary>
        /// A separate copy of Lane.SplitTimes plus one trailing entry. It is rebuilt on every
        /// collection change by LaneSplitsCollectionChanged, so edits to the wrapper never reach
        /// the Lane.
        /// </summary>
        public ObservableCollection<SplitTime> SplitTimesWrapper
        {
            get => _splitTimesWrapper;
            set => SetProperty(ref _splitTimesWrapper, value);
        }

        /// <summary>
        /// Fetched from the manager on every use, so each command goes to whichever timer
        /// connection is current at that moment.
        /// </summary>
        private ISwimmingTimerClient TimerClient => _timerClientManager.GetCurrentConnection<ISwimmingTimerClient>();

        public DelegateCommand ToggleOnOffCommand
        {
            get
            {
                return _toggleOnOffCommand ?? (_toggleOnOffCommand = new DelegateCommand(ToggleOnOff));
            }
        }

        public DelegateCommand UpdateBackupDiscardsCommand
        {
            get
            {
                return _updateBackupDiscardsCommand ??
                    (_updateBackupDiscardsCommand = new DelegateCommand(UpdateBackupDiscards));
            }
        }

        public string WhatChanged
        {
            get => _whatChanged;
            set => SetProperty(ref _whatChanged, value);
        }

        private async void AddOrUpdateSplit(IList<SplitTime> times, SplitTime newSplit, bool isButtonFinish)
        {
            _execute.OnUIThread(() =>
            {
                var alreadyExists = times.FirstOrDefault(s => s.Index == newSplit.Index);

                if (alreadyExists != null && newSplit.Index != null)
                {
                    if (newSplit.Index >= 0 && newSplit.Index < times.Count || isButtonFinish)
                    {
                        // Replace the split and perpetuate its previous split.
                        newSplit.PreviousSplit = alreadyExists.PreviousSplit;
                        times.Remove(alreadyExists);
                        if (newSplit.Index >= 0 && newSplit.Index < times.Count)
                        {
                            times.Insert(newSplit.Index.Value, newSplit);
                        }
                        else
                        {
                            times.Add(newSplit);
                        }

                        return;
                    }
                }

                if (!(newSplit.Index < (times.LastOrDefault()?.Index ?? -1)))
                {
                    newSplit.PreviousSplit = times.LastOrDefault();
                    times.Add(newSplit);
                    return;
                }

                if (newSplit.Index >= 0 && newSplit.Index < times.Count)
                {
                    var previous = times.FirstOrDefault(s => s.Index == newSplit.Index - 1);
                    newSplit.PreviousSplit = previous;
                    times.Insert(newSplit.Index.Value, newSplit);
                    return;
                }

                if (newSplit.Index != null)
                {
                    times.Add(newSplit);
                }
                else
                {
                    _logger.LogWarning("newsplit.index is null");
                }
            });

            _eventAggregator.GetEvent<SplitsUpdatedEvent>().Publish(new SplitsUpdatedInfo());
        }

        private bool CanDisqualify() => true;

        private bool CanExhibition()
        {
            return true;
        }

        private bool CanFinishArm()
        {
            return !Lane.IsTurnedOff && !_clientRaceController.IsReset;
        }

        /// <summary>
        /// Requires at least one completed length and an unfinished lane. Example: 0 lengths
        /// completed, or IsFinished true, disables the minus touch even if the lane is on.
        /// </summary>
        internal bool CanMinusTouch(bool? withSplitArm) =>
            !Lane.IsTurnedOff &&
            (!_clientRaceController.IsReset && LengthsCompleted > 0 && IsFinished == false);

        private bool CanNoShow()
        {
            return true;
        }

        private bool CanOpenFinishArmPopup()
        {
            return !Lane.IsTurnedOff && !_clientRaceController.IsReset;
        }

        private bool CanOpenMinusTouchPopup()
        {
            return !Lane.IsTurnedOff && !_clientRaceController.IsReset && LengthsCompleted > 0;
        }

        internal bool CanPlusTouch()
        {
            var hasMinusTouch = (_clientRaceController.CurrentHeat?.RaceOptions ?? RaceOptions.None).HasFlag(RaceOptions.AllowMinusTouch);
            // Without the minus-touch race option a plus touch stays allowed until one length
            // before the end. With the option, plus touch is blocked from two short of the
            // end. Example: with 8 required and minus touch off, 6 completed gives onFinalLap
            // false.
            var onFinalLap = !hasMinusTouch &&
                             LengthsCompleted >= Lane.LengthsRequired - 1 ||
                             hasMinusTouch && LengthsCompleted >= Lane.LengthsRequired - 2;
            // With the minus-touch option on and 8 required, 6 completed already sets onFinalLap
            // and disables plus touch; with the option off it takes 7.
            return !Lane.IsTurnedOff && !_clientRaceController.IsReset && !onFinalLap;
        }

        private bool CanPromoteBackupTime()
        {
            return CanUseCalculatedBackup;
        }

        private bool CanSetLaneRaceDistance()
        {
            return true;
        }

        /// <summary>
        /// Splits cannot be armed once either end reports Finished or the lane is on its last two
        /// lengths. Example: 8 required with 6 completed makes OnFinishLap true.
        /// </summary>
        private bool CanSplitArm()
        {
            return !Lane.IsTurnedOff && !IsFinished && !_clientRaceController.IsReset && !OnFinishLap &&
                   NearEndTimingStatus != TimingStatus.Finished &&
                   FarEndTimingStatus != TimingStatus.Finished;
        }

        /// <summary>
        /// Flags the lane when the official time and the calculated backup disagree by at least the
        /// session's BackupComparisonInterval, in either direction. Example: official 60.00 s,
        /// backup 60.35 s and an interval of 0.30 s gives a gap of 0.35 s, which is flagged.
        /// </summary>
        private bool CheckForBackupDiscrepancy()
        {
            if (Lane.OfficialFinishTime != null && Lane.CalculatedBackupTime != null &&
                (Lane.OfficialFinishTime.Value - Lane.CalculatedBackupTime.Value).Duration() >=
                _clientRaceController.CurrentSession.Settings.BackupComparisonInterval)
            {
                return true;
            }

            // A backup time with no official finish is also flagged, since there is nothing to
            // compare it against.
            if (Lane.CalculatedBackupTime != null && Lane.OfficialFinishTime == null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Empties the splits under the lock, then clears the three button times, the place and the
        /// official finish time on the shared Lane.
        /// </summary>
        public void ClearSplits()
        {
            lock (_laneSplitTimesLock)
            {
                Lane.SplitTimes.Clear();
            }

            Lane.BackupATime = null;
            Lane.BackupBTime = null;
            Lane.BackupCTime = null;
            Lane.PlaceInHeatNumber = null;
            Lane.OfficialFinishTime = null;
        }

        private void ClientRaceControllerOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other race-controller property changes are ignored here.
            if (e.PropertyName == nameof(ClientRaceController.IsReset))
            {
                UpdateCommands();
            }
        }

        /// <summary>
        /// Asks the timer to flip the DQ flag by sending the opposite of the current value.
        /// Lane.IsDisqualified and the button text change only when the LanePlaceAdjustmentEvent
        /// comes back and reaches SetDisqualify.
        /// </summary>
        private async void Disqualify()
        {
            try
            {
                var dqInfo = new LanePlaceAdjustmentEventInfo(CourseId, Lane.LaneNumber,
                    PlaceAdjustmentFlags.Disqualified, !Lane.IsDisqualified);

                await TimerClient.SetLanePlaceAdjustmentFlagAsync(dqInfo).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                // The catch keeps a failed timer call from escaping this async void method; the
                // error is only logged.
                _logger.LogErrorWithCallerName(e);
            }
        }

        /// <summary>
        /// Final times can be edited only after the lane has finished; otherwise the operator gets
        /// a warning and no dialog opens.
        /// </summary>
        private void EditFinishTime()
        {
            if (!IsFinished)
            {
                _dialogService.ShowWarning(Common.Properties.Resources.CannotEditUntilFinish);
                return;
            }

            // The dialog's view model is resolved from the container and filled with the lane, the
            // heat's timing resolution and the current official time. EditTimeCallback applies the
            // result.
            var vm = _containerProvider.Resolve<IEditSplitTimeViewModel>();
            vm.Title = Common.Properties.Resources.Edit + " " + Common.Properties.Resources.FinalTime;
            vm.Lane = Lane;
            vm.TimingResolution = _clientRaceController.CurrentHeat.TimingResolution;
            vm.TypeToEdit = TimingEventType.Finish;
            vm.TimeToEdit = Lane.OfficialFinishTime;
            // Closes the backup popup first so it does not stay open behind the edit dialog.
            FinalTimeBackupPopupOpen = false;
            _dialogService.ShowDialogFromViewModel(vm, EditTimeCallback);
        }

        /// <summary>
        /// Sends an edit only when the dialog was confirmed, the edit is a finish time and the new
        /// time differs from the lane's official time. Cancelling or leaving the time unchanged
        /// sends nothing.
        /// </summary>
        private async void EditTimeCallback(IEditSplitTimeViewModel obj)
        {
            try
            {
                if (obj.Confirmed && obj.TypeToEdit == TimingEventType.Finish && obj.TimeToEdit !=
                    obj.Lane.OfficialFinishTime)
                {
                    await _clientRaceController.EditFinishTime(obj.Lane.LaneNumber, obj.TimeToEdit)
                        .ConfigureAwait(false);
                }
            }
            catch (Exception e)
            {
                _logger.LogErrorWithCallerName(e);
            }
        }

        /// <summary>
        /// Same round trip as Disqualify, for the exhibition flag: the new state arrives back
        /// through SetExhibition.
        /// </summary>
        private async void Exhibition()
        {
            try
            {
                var exInfo = new LanePlaceAdjustmentEventInfo(CourseId, Lane.LaneNumber,
                    PlaceAdjustmentFlags.Exhibition, !Lane.IsExhibition);

                await TimerClient.SetLanePlaceAdjustmentFlagAsync(exInfo).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logger.LogErrorWithCallerName(e);
            }
        }

        /// <summary>
        /// Asks the timer to arm the finish. The lane's reset to an armed state happens when the
        /// LaneFinishArmEvent comes back to SetFinishArm.
        /// </summary>
        private async void FinishArm()
        {
            try
            {
                await TimerClient
                    .SetLaneFinishArmAsync(new SetLaneFinishArmInfo(CourseId, Lane.LaneNumber))
                    .ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logger.LogErrorWithCallerName(e);
            }

            // Both confirmation popups are closed whether or not the timer call succeeded.
            IsFinishArmPopupOpen = IsFinishArmMinusTouchPopupOpen = false;
        }

        /// <summary>
        /// Returns a snapshot copied under the lock, so callers can enumerate it while timer events
        /// keep changing Lane.SplitTimes.
        /// </summary>
        public IList<SplitTime> GetSplitTimesList()
        {
            lock (_laneSplitTimesLock)
            {
                return Lane.SplitTimes.ToList();
            }
        }

        /// <summary>
        /// Reacts to changes on the shared Lane model, including those made by UpdateLaneData and
        /// by the Set... methods in this class.
        /// </summary>
        private void LaneOnPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            switch (args.PropertyName)
            {
                case nameof(Lane.LengthsRequired):
                    RaisePropertyChanged(nameof(ProgressString));
                    _clientRaceController.UpdatePlusMinusTouchCommands();
                    // A custom distance means this lane's required lengths differ from the heat's.
                    // Example: the heat needs 8 lengths and the lane 4, so IsCustomDistance is
                    // true. With no current heat it is false.
                    if (Lane != null && _clientRaceController?.CurrentHeat != null)
                    {
                        IsCustomDistance = Lane.LengthsRequired != _clientRaceController.CurrentHeat.Lengths;
                    }
                    else
                    {
                        IsCustomDistance = false;
                    }

                    UpdateCommands();
                    break;

                // Turning a lane off or on changes every command's availability, and the race
                // controller's shared plus/minus touch commands too.
                case nameof(Lane.IsTurnedOff):
                    UpdateCommands();
                    _clientRaceController.UpdatePlusMinusTouchCommands();
                    break;

                case nameof(Lane.LaneNumber):
                    RaisePropertyChanged(nameof(DisplayLaneNumber));
                    break;

                case nameof(Lane.OfficialFinishTime):
                case nameof(Lane.CalculatedBackupTime):
                    // Either side of the backup comparison changing re-evaluates the discrepancy
                    // flag.
                    IsBackupFlagged = CheckForBackupDiscrepancy();
                    break;
            }
        }

        /// <summary>
        /// The wrapper gets one extra SplitTime with Length int.MaxValue after the real splits. It
        /// is a new collection each time, so it reflects Lane.SplitTimes as of this notification.
        /// </summary>
        private void LaneSplitsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            SplitTimesWrapper = new ObservableCollection<SplitTime>(Lane.SplitTimes);
            SplitTimesWrapper.Add(new SplitTime { Length = int.MaxValue, Lane = Lane });
        }

        /// <summary>
        /// Sends a minus touch and, when the caller passes true, then arms a split as a second
        /// step. A failure of the minus touch skips the split arm.
        /// </summary>
        private async void MinusTouch(bool? withSplitArm)
        {
            try
            {
                await TimerClient
                    .SetLaneMinusTouchAsync(new SetLaneMinusTouchInfo(CourseId, Lane.LaneNumber))
                    .ConfigureAwait(false);
                if (withSplitArm == true)
                {
                    // Called directly rather than through SplitArmCommand, so CanExecute is not
                    // consulted; SplitArm's own finished-status guard still applies.
                    SplitArm();
                }
            }
            catch (Exception e)
            {
                _logger.LogErrorWithCallerName(e);
            }

            // The minus-touch popup closes whether or not the calls succeeded.
            IsMinusTouchPopupOpen = false;
        }

        /// <summary>
        /// Same round trip as Disqualify for the no-show flag; SetNoShow applies the confirmed
        /// value.
        /// </summary>
        private async void NoShow()
        {
            try
            {
                var noShowInfo = new LanePlaceAdjustmentEventInfo(CourseId, Lane.LaneNumber,
                    PlaceAdjustmentFlags.NoShow, !Lane.IsNoShow);

                await TimerClient.SetLanePlaceAdjustmentFlagAsync(noShowInfo).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logger.LogErrorWithCallerName(e);
            }
        }

        private void OnLaneBackupEvent(LaneBackupButtonEventInfo info)
        {
            _logger.LogTrace($"Lane {info.LaneNumber}: Backup Button Event.");
            SetBackupTime(info);
        }

        /// <summary>
        /// Stores the discard choices confirmed by the timer on the Lane. The popup's checkboxes
        /// reload them from there the next time OpenPopup runs.
        /// </summary>
        private void OnLaneDiscardBackupEvent(SetLaneDiscardBackupEventInfo info)
        {
            _logger.LogTrace($"Lane {info.LaneNumber}: Discard Backup Button Event.");
            SetButtonDiscards(info.ShouldDiscardA, info.ShouldDiscardB,
                info.ShouldDiscardC);
        }

        private void OnLaneFinishArmEvent(LaneFinishArmEventInfo info)
        {
            _logger.LogTrace($"Lane {info.LaneNumber}: Finish Arm Event.");
            SetFinishArm(info.LengthsCompleted);
        }

        private void OnLaneOnOffEvent(LaneOnOffEventInfo info)
        {
            _logger.LogTrace($"Lane {info.LaneNumber}: Lane On/Off Event.");
            SetOnOff(info.IsOn);
        }

        /// <summary>
        /// Routes a confirmed place adjustment to the matching setter. None, Paid and Penalty are
        /// accepted and ignored. Any other flag throws on the publisher's thread.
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
                case PlaceAdjustmentFlags.Paid:
                case PlaceAdjustmentFlags.Penalty:
                    break;

                default:
                    throw new ArgumentOutOfRangeException(nameof(info));
            }
        }

        /// <summary>
        /// Converts a distance into required lengths using the heat's pool length. Example: 200
        /// with a 25 pool length gives 8. Without a current heat the event is ignored.
        /// </summary>
        private void OnLaneRaceDistanceChanged(LaneRaceDistanceChangedEventInfo obj)
        {
            if (_clientRaceController?.CurrentHeat != null)
            {
                Lane.LengthsRequired = obj.Distance / _clientRaceController.CurrentHeat.PoolLength;
            }
        }

        private void OnLaneSplitArmEvent(LaneSplitArmEventInfo info)
        {
            _logger.LogTrace($"Lane {info.LaneNumber}: Lane Split Arm Event.");
            SetSplitArm();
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

        /// <summary>
        /// Plus and minus touches carry the timer's new completed-length count. None is ignored and
        /// an unknown touch type throws.
        /// </summary>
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
        /// The event carries no splits, so the whole lane is fetched from the timer. The splits are
        /// then replaced on the UI thread, because the await resumes off it.
        /// </summary>
        private async void OnLaneUpdateSplitsEvent(LaneUpdateSplitsEventInfo info)
        {
            _logger.LogTrace($"Lane {info.LaneNumber}: Lane Splits updated");

            try
            {
                var laneData =
                    await TimerClient.GetCurrentLaneDataAsync(new GetCurrentLaneDataInfo(CourseId, info.LaneNumber))
                        .ConfigureAwait(false);

                _execute.OnUIThread(() => { UpdateSplits(laneData); });
            }
            catch (Exception e)
            {
                _logger.LogErrorWithCallerName(e);
            }
        }

        /// <summary>
        /// Follow-up work for this object's own property changes. It is async void so the highlight
        /// flags can be reset after a delay without blocking the setter.
        /// </summary>
        private async void OnPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            switch (args.PropertyName)
            {
                case nameof(SomethingChanged):
                    // Lets the view see the true value briefly, then clears it;
                    // ConfigureAwait(false) means the reset may be raised from a thread-pool
                    // thread.
                    await Task.Delay(100).ConfigureAwait(false);
                    SomethingChanged = false;
                    break;

                case nameof(SomethingChangedWhileOff):
                    await Task.Delay(100).ConfigureAwait(false);
                    SomethingChangedWhileOff = false;
                    break;

                // Each backup's flags feed the other two AllowDiscardBackup getters, so a change
                // to A re-raises B and C, and so on.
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

                // Finishing or un-finishing changes split arm and minus touch availability here
                // and in the race controller.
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

        /// <summary>
        /// A lane with 0 lengths gets no place, so swimmers who have not completed a length show no
        /// ranking.
        /// </summary>
        private void OnUpdateLanePlacesEvent(UpdateLanePlaceEventInfo info)
        {
            var lanePlaceInfo = info.LanePlaces.FirstOrDefault(l => l.Lane == Lane.LaneNumber);
            if (lanePlaceInfo == null) return;
            Lane.PlaceInHeatNumber = lanePlaceInfo.Lengths != 0 ? lanePlaceInfo.Place : null;
        }

        /// <summary>
        /// Re-arming a finished lane needs confirmation through the popup; an unfinished lane is
        /// armed at once.
        /// </summary>
        private void OpenFinishArmPopup()
        {
            if (IsFinished)
            {
                IsFinishArmPopupOpen = true;
            }
            else
            {
                FinishArm();
            }
        }

        /// <summary>
        /// Picks between two popups: a finished lane gets the variant that also offers re-arming
        /// the finish, and an unfinished one the plain minus-touch popup.
        /// </summary>
        private void OpenMinusTouchPopup()
        {
            if (IsFinished)
            {
                IsFinishArmMinusTouchPopupOpen = true;
            }
            else
            {
                IsMinusTouchPopupOpen = true;
            }
        }

        /// <summary>
        /// Prepares and opens the final-time/backup popup. Nothing opens during a race reset, while
        /// the popup is already open, or for an unfinished lane with no backup times.
        /// </summary>
        private void OpenPopup()
        {
            if (_clientRaceController.IsReset)
            {
                return;
            }

            // Returning here keeps a second click from overwriting choices already made in the
            // open popup.
            if (FinalTimeBackupPopupOpen)
            {
                return;
            }

            CanDiscardBackupA = Lane.BackupATime != null;
            CanDiscardBackupB = Lane.BackupBTime != null;
            CanDiscardBackupC = Lane.BackupCTime != null;
            CanUseCalculatedBackup = CanDiscardBackupA || CanDiscardBackupB || CanDiscardBackupC;
            if (IsFinished || CanUseCalculatedBackup)
            {
                // Per-button discarding needs at least two backups. Example: only A present gives
                // a count of 1, so AllowDiscards is false and CanDiscardBackupA is turned off; A
                // and C present gives 2, and both stay discardable.
                var numberToDiscard = (CanDiscardBackupA ? 1 : 0) + (CanDiscardBackupB ? 1 : 0) +
                                      (CanDiscardBackupC ? 1 : 0);
                AllowDiscards = numberToDiscard >= 2;
                CanDiscardBackupA = CanDiscardBackupA && AllowDiscards;
                CanDiscardBackupB = CanDiscardBackupB && AllowDiscards;
                CanDiscardBackupC = CanDiscardBackupC && AllowDiscards;

                // The checkboxes start from the discard state last stored on the Lane, not from
                // earlier unsaved popup choices.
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
                var plusTouchInfo = new SetLanePlusTouchInfo(CourseId, Lane.LaneNumber);
                await TimerClient.SetLanePlusTouchAsync(plusTouchInfo).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logger.LogErrorWithCallerName(e);
            }
        }

        /// <summary>
        /// The popup closes only if the promotion succeeded; on failure it stays open and the error
        /// is logged.
        /// </summary>
        private async void PromoteBackupTime()
        {
            try
            {
                await _clientRaceController.PromoteBackupTime(Lane.LaneNumber);
                FinalTimeBackupPopupOpen = false;
            }
            catch (Exception e)
            {
                _logger.LogErrorWithCallerName(e);
            }
        }

        /// <summary>
        /// Lets callers re-raise DisplayLaneNumber after the session's first-lane setting changes,
        /// because that setting raises no notification here.
        /// </summary>
        public void RefreshLaneNumber()
        {
            RaisePropertyChanged(nameof(DisplayLaneNumber));
        }

        private async void RemoveRjpTime(int? splitIndex)
        {
            try
            {
                await _clientRaceController.RemoveRjpTime(Lane.LaneNumber, splitIndex);
            }
            catch (Exception e)
            {
                _logger.LogErrorWithCallerName(e);
            }
        }

        /// <summary>
        /// Same pattern as PromoteBackupTime: the popup closes only after a successful restore.
        /// </summary>
        private async void RestorePadTime()
        {
            try
            {
                await _clientRaceController.RestorePadTime(Lane.LaneNumber);
                FinalTimeBackupPopupOpen = false;
            }
            catch (Exception e)
            {
                _logger.LogErrorWithCallerName(e);
            }
        }

        /// <summary>
        /// A calculated backup goes to CalculatedBackupTime. Button times go to the matching A, B
        /// or C slot, and other timing event types set nothing.
        /// </summary>
        public void SetBackupTime(LaneBackupButtonEventInfo info)
        {
            if (info.IsCalculatedTime)
            {
                Lane.CalculatedBackupTime = info.Time;
            }
            else
            {
                switch (info.TimingEventType)
                {
                    case TimingEventType.ButtonA:
                        Lane.BackupATime = info.Time;
                        break;

                    case TimingEventType.ButtonB:
                        Lane.BackupBTime = info.Time;
                        break;

                    case TimingEventType.ButtonC:
                        Lane.BackupCTime = info.Time;
                        break;
                }
            }

            // Availability is recomputed from all three slots after every update, so a null time
            // clears its discard option as well.
            CanDiscardBackupA = Lane.BackupATime != null;
            CanDiscardBackupB = Lane.BackupBTime != null;
            CanDiscardBackupC = Lane.BackupCTime != null;
            CanUseCalculatedBackup = CanDiscardBackupA || CanDiscardBackupB || CanDiscardBackupC;
            PromoteBackupTimeCommand.RaiseCanExecuteChanged();
        }

        public void SetButtonDiscards(bool discardButtonA, bool discardButtonB, bool discardButtonC)
        {
            Lane.DiscardBackupATime = discardButtonA;
            Lane.DiscardBackupBTime = discardButtonB;
            Lane.DiscardBackupCTime = discardButtonC;
        }

        /// <summary>
        /// Applies a confirmed DQ state, swaps the button between DQ and Remove DQ, and pulses the
        /// highlight with a matching message.
        /// </summary>
        public void SetDisqualify(bool isDisqualified)
        {
            Lane.IsDisqualified = isDisqualified;
            DqButtonString = Lane.IsDisqualified
                ? Common.Properties.Resources.RemoveDQ
                : Common.Properties.Resources.DQ;
            WhatChanged = Lane.IsDisqualified
                ? Common.Properties.Resources.Disqualification
                : string.Format(Common.Properties.Resources.BlankRemoved, Common.Properties.Resources.DQ);
            SomethingChanged = true;
        }

        public void SetExhibition(bool isExhibition)
        {
            Lane.IsExhibition = isExhibition;
            ExhibitionButtonString = Lane.IsExhibition
                ? Common.Properties.Resources.RemoveExhibition
                : Common.Properties.Resources.Exhibition;
            WhatChanged = Lane.IsExhibition
                ? Common.Properties.Resources.Exhibition
                : string.Format(Common.Properties.Resources.BlankRemoved,
                    Common.Properties.Resources.ExhibitionAbbrev);
            SomethingChanged = true;
        }

        /// <summary>
        /// Puts the lane back into an armed state after the timer confirms a finish arm. It clears
        /// the official finish, splits beyond the new count, all backup times and the place, and
        /// resets IsFinished.
        /// </summary>
        public void SetFinishArm(int newLengthsCompleted)
        {
            if (Lane.OfficialFinishTime != null)
            {
                Lane.OfficialFinishTime = null;
            }

            lock (_laneSplitTimesLock)
            {
                var lastSplitTime = Lane.SplitTimes.LastOrDefault();
                while (lastSplitTime != null && lastSplitTime.Length > newLengthsCompleted)
                {
                    var time = lastSplitTime;
                    _execute.OnUIThread(() => { Lane.SplitTimes.Remove(time); });
                    lastSplitTime = Lane.SplitTimes.Any() ? Lane.SplitTimes.Last() : null;
                }
            }

            // Backup times belong to the finish that was just undone, so all of them, and
            // promotion of the calculated time, are dropped.
            CanUseCalculatedBackup = false;
            Lane.BackupATime = null;
            Lane.BackupBTime = null;
            Lane.BackupCTime = null;
            Lane.CalculatedBackupTime = null;
            LengthsCompleted = newLengthsCompleted;
            IsFinished = false;
            Lane.PlaceInHeatNumber = null;
            // With both the official and calculated times now null, this evaluates to false.
            IsBackupFlagged = CheckForBackupDiscrepancy();
            WhatChanged = Common.Properties.Resources.FinishArmed;
            SomethingChanged = true;
            _eventAggregator.GetEvent<SplitsUpdatedEvent>().Publish(new SplitsUpdatedInfo());
        }

        /// <summary>
        /// A finished lane shows all lengths done and both ends Finished. Otherwise progress
        /// follows the last split, or 0 with none. Example: IsFinished false and the last split at
        /// length 5 gives 5.
        /// </summary>
        private void SetFinishTime()
        {
            if (IsFinished)
            {
                LengthsCompleted = Lane.LengthsRequired;
                NearEndTimingStatus = TimingStatus.Finished;
                FarEndTimingStatus = TimingStatus.Finished;
            }
            else
            {
                LengthsCompleted = Lane.LastSplit?.Length ?? 0;
            }

            // Backups may have come in with the finish snapshot, so their discard and promote
            // availability is refreshed here.
            CanDiscardBackupA = Lane.BackupATime != null;
            CanDiscardBackupB = Lane.BackupBTime != null;
            CanDiscardBackupC = Lane.BackupCTime != null;
            CanUseCalculatedBackup = CanDiscardBackupA || CanDiscardBackupB || CanDiscardBackupC;
            PromoteBackupTimeCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Sends the distance chosen in the dialog to the timer. LengthsRequired changes only when
        /// LaneRaceDistanceChangedEvent comes back.
        /// </summary>
        private async void SetLaneRacDistanceCallback(IChangeLaneRaceDistanceViewModel vm)
        {
            try
            {
                var courseEventInfo = new LaneRaceDistanceChangedEventInfo(CourseId, Lane.LaneNumber,
                    vm.Distance);
                await TimerClient.SetLaneRaceDistance(courseEventInfo).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logger.LogErrorWithCallerName(e);
            }
        }

        /// <summary>
        /// The dialog starts from the lane's current distance, computed as lengths times pool
        /// length. Example: 8 lengths in a 25 pool gives 200, alongside the heat's own distance.
        /// </summary>
        private void SetLaneRaceDistance()
        {
            var vm = _containerProvider.Resolve<IChangeLaneRaceDistanceViewModel>();
            vm.Lane = Lane;
            vm.PoolUnit = _clientRaceController.CurrentHeat.PoolUnit;
            vm.PoolLength = _clientRaceController.CurrentHeat.PoolLength;
            vm.OriginalDistance = _clientRaceController.CurrentHeat.Distance;
            vm.Distance = Lane.LengthsRequired * vm.PoolLength;
            vm.UpdateAvailableDistances();
            _dialogService.ShowDialogFromViewModel(vm, SetLaneRacDistanceCallback);
        }

        /// <summary>
        /// Only the Near and Far ends are stored; any other end value is ignored.
        /// </summary>
        public void SetLaneStatus(TimingEventEnd end, TimingStatus timingStatus)
        {
            switch (end)
            {
                case TimingEventEnd.Near:
                    NearEndTimingStatus = timingStatus;
                    break;
                case TimingEventEnd.Far:
                    FarEndTimingStatus = timingStatus;
                    break;
            }
        }

        /// <summary>
        /// Removes every split beyond the new count. Example: splits at lengths 1 to 4 and a new
        /// count of 3 removes only the length-4 split.
        /// </summary>
        public void SetMinusTouch(int newLengthsCompleted)
        {
            WhatChanged = Common.Properties.Resources.MinusTouch;
            SomethingChanged = true;
            LengthsCompleted = newLengthsCompleted;
            lock (_laneSplitTimesLock)
            {
                // The list is taken under the lock before marshalling, so the removal set is fixed
                // even if more splits arrive before the UI thread runs it.
                var splitToRemove = Lane.SplitTimes.Where(split => split.Length > newLengthsCompleted).ToList();
                _execute.OnUIThread(() => { splitToRemove.ForEach(s => Lane.SplitTimes.Remove(s)); });
            }

            _eventAggregator.GetEvent<SplitsUpdatedEvent>().Publish(new SplitsUpdatedInfo());
        }

        internal void SetNoShow(bool isNoShow)
        {
            Lane.IsNoShow = isNoShow;
            NoShowButtonString = Lane.IsNoShow
                ? Common.Properties.Resources.RemoveNoShow
                : Common.Properties.Resources.NoShow;
            WhatChanged = Lane.IsNoShow
                ? Common.Properties.Resources.NoShow
                : string.Format(Common.Properties.Resources.BlankRemoved,
                    Common.Properties.Resources.NoShowAbbrev);
            SomethingChanged = true;
        }

        /// <summary>
        /// The event reports "on", while Lane stores "turned off", so the value is inverted.
        /// </summary>
        internal void SetOnOff(bool isOn)
        {
            Lane.IsTurnedOff = !isOn;
        }

        /// <summary>
        /// Takes the timer's count as is; plus touches remove no splits.
        /// </summary>
        internal void SetPlusTouch(int newLengthsCompleted)
        {
            WhatChanged = Common.Properties.Resources.PlusTouch;
            SomethingChanged = true;
            LengthsCompleted = newLengthsCompleted;
        }

        internal void SetSplitArm()
        {
            WhatChanged = Common.Properties.Resources.SplitArm;
            SomethingChanged = true;
        }

        /// <summary>
        /// Sends an explicit finish time, which may be null, for this lane to the timer.
        /// </summary>
        private async void SetSplitFinishTime(TimeSpan? splitTime)
        {
            try
            {
                var finishTimeInfo = new SetLaneFinishTimeInfo(CourseId, Lane.LaneNumber, splitTime);

                await TimerClient
                    .SetLaneFinishTimeAsync(finishTimeInfo)
                    .ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logger.LogErrorWithCallerName(e);
            }
        }

        internal void SetStartReaction(TimeSpan? startReactionTime)
        {
            Lane.StartReaction = startReactionTime;
        }

        /// <summary>
        /// The highlight is pulsed only when a warning is set; clearing a warning updates the text
        /// but does not flash.
        /// </summary>
        internal void SetTimeWarning(bool value)
        {
            WhatChanged = Common.Properties.Resources.LaneTimeWarning;
            IsTimeWarning = value;
            SomethingChanged = IsTimeWarning;
        }

        /// <summary>
        /// Only off lanes are marked, so touches on lanes in use raise no extra highlight.
        /// </summary>
        internal void SetTouchReceivedWhileOff()
        {
            if (!Lane.IsTurnedOff) return;

            WhatChanged = Common.Properties.Resources.TouchReceivedWhileOff;
            SomethingChangedWhileOff = true;
        }

        /// <summary>
        /// Refuses once either end has finished, which also covers direct calls from MinusTouch
        /// that skip CanSplitArm.
        /// </summary>
        private async void SplitArm()
        {
            if (NearEndTimingStatus == TimingStatus.Finished ||
                FarEndTimingStatus == TimingStatus.Finished)
            {
                return;
            }

            try
            {
                var splitArmInfo = new SetLaneSplitArmInfo(CourseId, Lane.LaneNumber);

                await TimerClient
                    .SetLaneSplitArmAsync(splitArmInfo)
                    .ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logger.LogErrorWithCallerName(e);
            }
        }

        /// <summary>
        /// Only clears IsFinished; the end argument is not read here.
        /// </summary>
        internal void Start(TimingEventEnd end)
        {
            IsFinished = false;
        }

        /// <summary>
        /// Sends the current off state as the new on value, so an off lane is asked to turn on and
        /// vice versa. SetOnOff applies the confirmed result.
        /// </summary>
        private async void ToggleOnOff()
        {
            try
            {
                var onOffInfo = new SetLaneOnOffInfo(CourseId, Lane.LaneNumber,
                    Lane.IsTurnedOff);

                await TimerClient.SetLaneOnOffAsync(onOffInfo).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logger.LogErrorWithCallerName(e);
            }
        }

        /// <summary>
        /// Sends the popup's checkbox values. The Lane's stored discard flags change when the timer
        /// echoes them back through LaneDiscardBackupEvent.
        /// </summary>
        private async void UpdateBackupDiscards()
        {
            try
            {
                await TimerClient.SetLaneDiscardBackupAsync(new SetLaneDiscardBackupEventInfo(CourseId,
                    Lane.LaneNumber,
                    DiscardBackupA, DiscardBackupB, DiscardBackupC));
            }
            catch (Exception e)
            {
                _logger.LogErrorWithCallerName(e);
            }
        }

        /// <summary>
        /// CanExecute refreshes are marshalled to the UI thread, because callers include timer
        /// event handlers on other threads.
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
        /// Resets all three labels to their plain forms on the UI thread, whatever the lane's
        /// current flags are.
        /// </summary>
        public void UpdateCommandStrings()
        {
            _execute.OnUIThread(() =>
            {
                DqButtonString = Common.Properties.Resources.DQ;
                NoShowButtonString = Common.Properties.Resources.NoShow;
                ExhibitionButtonString = Common.Properties.Resources.Exhibition;
            });
        }

        /// <summary>
        /// Copies a timer snapshot onto the shared Lane field by field, so existing bindings to
        /// this Lane instance stay valid. Each setter can fire LaneOnPropertyChanged handlers.
        /// </summary>
        public void UpdateLaneData(Lane laneData)
        {
            Lane.StartReaction = laneData.StartReaction;
            Lane.OfficialFinishTime = laneData.OfficialFinishTime;
            Lane.IsTurnedOff = laneData.IsTurnedOff;
            Lane.IsDisqualified = laneData.IsDisqualified;
            Lane.IsExhibition = laneData.IsExhibition;
            Lane.IsNoShow = laneData.IsNoShow;
            Lane.BackupATime = laneData.BackupATime;
            Lane.BackupBTime = laneData.BackupBTime;
            Lane.BackupCTime = laneData.BackupCTime;
            Lane.DiscardBackupATime = laneData.DiscardBackupATime;
            Lane.DiscardBackupBTime = laneData.DiscardBackupBTime;
            Lane.DiscardBackupCTime = laneData.DiscardBackupCTime;
            Lane.PlaceInHeatNumber = laneData.PlaceInHeatNumber;
            Lane.CalculatedBackupTime = laneData.CalculatedBackupTime;
            Lane.IsPromotedBackupTime = laneData.IsPromotedBackupTime;
            Lane.IsManaualFinishTime = laneData.IsManaualFinishTime;
            Lane.OriginalOfficialFinishTime = laneData.OriginalOfficialFinishTime;
            // Setting LengthsRequired re-raises progress and recomputes IsCustomDistance against
            // the current heat.
            Lane.LengthsRequired = laneData.LengthsRequired;

            // IsFinished is set before the splits are replaced, and callers such as SetFinishTime
            // rely on both being current.
            IsFinished = laneData.IsFinished;
            UpdateSplits(laneData);
        }

        private async void UpdatePadDiscards()
        {
            try
            {
                var laneDiscardEventInfo =
                    new SetLaneDiscardBackupEventInfo(CourseId, Lane.LaneNumber,
                        DiscardBackupA, DiscardBackupB, DiscardBackupC);

                await TimerClient.SetLaneDiscardBackupAsync(laneDiscardEventInfo).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logger.LogErrorWithCallerName(e);
            }
        }

        /// <summary>
        /// Replaces all splits with the snapshot's list under the lock. The Clear raises a Reset,
        /// which rebuilds SplitTimesWrapper.
        /// </summary>
        internal void UpdateSplits(Lane laneData)
        {
            lock (_laneSplitTimesLock)
            {
                Lane.SplitTimes.Clear();
                Lane.SplitTimes.AddRange(laneData.SplitTimes);
                // Snapshot splits are re-pointed at this controller's Lane, so each split refers
                // to the instance the view is bound to.
                Lane.SplitTimes.ForEach(s => s.Lane = Lane);
            }
        }
    }
}
