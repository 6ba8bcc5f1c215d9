/*
 * Runs the screen for a live diving event. It holds the current meet, event, diver and dive, the
 * last and on-deck entries, the leaderboard placings, and the judge, referee and scoreboard state,
 * and exposes all of it to the view through bindable properties and commands. The constructor
 * stores the injected services and sets some defaults before it attaches its own PropertyChanged
 * handler, so those defaults stay silent. It also fills the clear drop-down from the clear
 * commands, creates the judges-scan and backlight timers, and hooks up the scroll timer. Most
 * commands are built on first read with ??= and then cached, so every binding and drop-down entry
 * shares one instance. CurrentDive and CurrentEvent move their change handlers to each newly
 * assigned object, so only the current dive and event feed their handlers.
 */
using LanviTia.CommonData.Helpers;
using LanviTia.Gen7.Diving.Common;
using LanviTia.Gen7.Diving.Common.BaseClasses;
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Interfaces;
using LanviTia.Gen7.Diving.Common.Models;
using LanviTia.Gen7.Diving.Common.Properties;
using LanviTia.Gen7.Diving.WpfCommon;
using LanviTia.Gen7.Diving.WpfCommon.Interfaces;
using LanviTia.Gen7.Diving.WpfCommon.Models;
using LanviTia.JudgesControlData;
using LanviTia.WpfHelpers;
using LanviTia.WpfHelpers.Data;
using LanviTia.WpfHelpers.Data.Commands;
using LanviTia.WpfHelpOverlay;
using MoreLinq;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Regions;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Timers;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.Extensions.Logging;
using Timer = System.Timers.Timer;

namespace LanviTia.Gen7.Diving.RunEventModule.ViewModels;

public partial class RunEventViewModel : ModelBase, INavigationAware, INavigationDepth
{
    private DebouncedDelegateCommand _cutDiverCommand;
    /// <summary>
    /// Built in the constructor with a five-second interval on the constructing thread's
    /// dispatcher; each tick calls BacklightUpdateCallback at Background priority.
    /// </summary>
    private readonly DispatcherTimer _backlightUpdateTimer;
    private readonly ICommandService _commandService;
    private readonly IContainerProvider _containerProvider;
    private readonly EnumToString _enumConverter = new EnumToString();
    private readonly IDialogService _dialogService;
    private readonly IDivingMeetManagement _divingMeetManagement;
    private readonly IEventAggregator _eventAggregator;
    private readonly IExecute _execute;
    private readonly IFeatureToggle _featureToggle;
    private readonly IJudgesControl _judgesControl;
    /// <summary>
    /// A System.Timers timer with a two-second interval, so its Elapsed handler runs on a
    /// thread-pool thread rather than the UI thread; it is created disabled.
    /// </summary>
    private readonly Timer _judgesScanTimer;
    private readonly ILogger<RunEventViewModel> _logger;
    private readonly IPopupService _popupService;
    private readonly Random _random;
    /// <summary>
    /// A one-second System.Timers timer, created disabled by this initializer; the constructor only
    /// attaches ScrollScrollTimerElapsed to it, and that handler also runs off the UI thread.
    /// </summary>
    private readonly Timer _scrollTimer = new Timer(1000);
    private bool _autoAdvance;
    private TimeSpan? _averageTimePerDive;
    private string _averageTimePerDiveString;
    private string _awardFormat;
    private bool _backlightEnabled;
    private bool _backlightState;
    private DebouncedDelegateCommand _balkCommand;
    /// <summary>
    /// Starts as the localized Balk text from Resources; the label can be replaced later through
    /// BalkLabel, which notifies the view.
    /// </summary>
    private string _balkLabel = Resources.Balk;
    private DebouncedDelegateCommand<int?> _clearJudgeByNumberCommand;
    private DebouncedDelegateCommand<JudgesAward> _clearJudgeCommand;
    private DebouncedDelegateCommand _clearLeaderboardCommand;
    private DebouncedDelegateCommand _clearScoreboardAndLeaderboardCommand;
    private DebouncedDelegateCommand _clearScoreboardCommand;
    private Dive _currentDive;
    private Diver _currentDiver;
    private DivingEvent _currentEvent;
    private DivingMeet _currentMeet;
    private string _divesRemaining;
    private Stopwatch _diveTimeStopwatch;
    private DebouncedDelegateCommand _editDiveCommand;
    /// <summary>
    /// Backing list for ClearButtonEntries, created on first read of that property, which the
    /// constructor does before adding its three entries.
    /// </summary>
    private ObservableCollection<DropDownButtonEntry> _exportTypes;
    private DebouncedDelegateCommand _failCommand;
    private string _failLabel = Resources.Fail;
    private ICollectionView _filteredJudges;
    private string _firstPlaceAward;
    private string _firstPlacePoints;
    private decimal? _firstPlaceTotal;
    private bool _firstTimeUnlocked;
    private bool _fromKeyboardOrMouse;
    private DebouncedDelegateCommand _fullResultsCommand;
    private DebouncedDelegateCommand _goBackCommand;
    private DebouncedDelegateCommand _goToFirstUncompletedDiveCommand;
    private DebouncedDelegateCommand _goToLastSkippedDiveCommand;
    private DebouncedDelegateCommand _goToNextDiveCommand;
    private DebouncedDelegateCommand _goToPreviousDiveCommand;
    private HelpDictionary _helpDictionary;
    private bool _inDemoMode;
    private bool _inEditMode;
    private bool _inEditOvertakeMode;
    private bool _inHoldMode;
    private DelegateCommand<decimal?> _insertAwardCommand;
    private bool _isBingo;
    private bool _isDemoModeEnabled;
    private bool _isThereANextDiver;
    private bool _isThereAPreviousDiver;
    private bool _judgeControlInitialized;
    private JudgesNotifyingObservableCollection _judges;
    private DebouncedDelegateCommand _judgesCallCommand;
    private DebouncedDelegateCommand _judgesDemoModeCommand;
    private JudgesDisplayMode _judgesDisplayMode;
    private bool _judgesEnabled;
    private DebouncedDelegateCommand _judgesJudgingCommand;
    private SubscriptionToken _judgesPresenceChangedEventToken;
    private DebouncedDelegateCommand _judgesWaitingModeCommand;
    private DebouncedDelegateCommand _jumpCommand;
    private Dive _lastDive;
    private Diver _lastDiver;
    private DebouncedDelegateCommand _lastDiverGoToLastCompletedDiveCommand;
    private DebouncedDelegateCommand _lastDiverGoToNextDiveCommand;
    private DebouncedDelegateCommand _lastDiverGoToPreviousDiveCommand;
    private int _lastDiverPointer;
    private ObservableCollection<LeaderboardInfo> _leaderBoard;
    private ListCollectionView _leaderboardView;
    private IRegionNavigationService _navigationService;
    private int _newOvertakeB;
    private int _newOvertakeC;
    private Dive _onDeckDive;
    private Diver _onDeckDiver;
    private DiverSortOrder _onScreenLeaderboardSortOrder;
    private int _overtakeBPlace;
    private int _overtakeCPlace;
    private DebouncedDelegateCommand<object> _penaltyCommand;
    private ObservableCollection<PenaltyTypeEntry> _penaltyTypes;
    private DebouncedDelegateCommand<KeyEventArgs> _previewKeyDownCommand;
    private DateTime? _projectedCompletion;
    private bool _refereeEnabled;
    private RefStatus _refStatus;
    private DebouncedDelegateCommand<MouseButtonEventArgs> _requestJudgeCommand;
    private DebouncedDelegateCommand _resetJudgesCommand;
    private DebouncedDelegateCommand _restartOutputsCommand;
    private DebouncedDelegateCommand _resultsCommand;
    private ObservableCollection<IScoreboardOutput> _scoreboards;
    private bool _scoresSent;
    private string _secondPlaceAward;
    private string _secondPlacePoints;
    private decimal? _secondPlaceTotal;
    private JudgesAward _selectedJudge;
    private bool _sendBacklightCommandsEnabled;
    private bool _sendingScan;
    private DebouncedDelegateCommand _sendScoresCommand;
    private DebouncedDelegateCommand _sendStartlistCommand;
    /// <summary>
    /// Prism SubscriptionToken values identify event aggregator subscriptions and are what
    /// Unsubscribe takes to remove a specific handler.
    /// </summary>
    private SubscriptionToken _settingsChangedSubscriptionToken;
    private bool _showDiveDdOnTerminals;
    private bool _showDiverNameOnTerminals;
    private bool _showDiverTeamOnTerminals;
    private bool _showJudgesAwardsOnTerminals;
    private DelegateCommand _showKeyboardHelpCommand;
    private bool _showOverTake;
    private DebouncedDelegateCommand _showReportChooserCommand;
    private DebouncedDelegateCommand _skipDiveCommand;
    private DebouncedDelegateCommand _stopOutputsCommand;
    private string _thirdPlaceAward;
    private string _thirdPlacePoints;
    private decimal? _thirdPlaceTotal;
    private string _timeRemaining;
    private SubscriptionToken _toggleAutoAdvanceSubscriptionToken;
    private SubscriptionToken _toggleDemoModeSubcriptionToken;
    private DebouncedDelegateCommand _toggleOvertakeEditModeCommand;
    private SubscriptionToken _toggleShowOvertakeSubscriptionToken;

    /// <summary>
    /// Order matters here: values that should not reach RunEventViewModelPropertyChanged are
    /// assigned before that handler is attached at the end, and the services are stored first so
    /// later steps can use them.
    /// </summary>
    public RunEventViewModel(IContainerProvider containerProvider, ILogger<RunEventViewModel> logger, IJudgesControl judgesControl, IExecute execute, IDivingMeetManagement divingMeetManagement, IEventAggregator eventAggregator, ICommandService commandService, IDialogService dialogService, IFeatureToggle featureToggle, IPopupService popupService)
    {
        _containerProvider = containerProvider;
        _logger = logger;
        _judgesControl = judgesControl;
        _execute = execute;
        _divingMeetManagement = divingMeetManagement;
        _eventAggregator = eventAggregator;
        _commandService = commandService;
        _dialogService = dialogService;
        _featureToggle = featureToggle;
        _popupService = popupService;

        // Set before PropertyChanged is subscribed below, so RunEventViewModelPropertyChanged does
        // not see it.
        ShowOverTake = true;

        // Assigned through the property while nothing is yet listening to PropertyChanged inside
        // this class.
        HelpDictionary = new HelpDictionary();

        // Reading each command property creates and caches the command, so each drop-down entry
        // and any view binding to the same property hold one shared instance. The entries appear
        // in this order: scoreboard, leaderboard, then both.
        ClearButtonEntries.Add(new DropDownButtonEntry(Resources.ClearScoreboard, ClearScoreboardCommand));
        ClearButtonEntries.Add(new DropDownButtonEntry(Resources.ClearLeaderboard, ClearLeaderboardCommand));
        ClearButtonEntries.Add(new DropDownButtonEntry(Resources.ClearScoreboardAndLeaderboard, ClearScoreboardAndLeaderboardCommand));

        _random = new Random();

        // Interval in milliseconds. The timer stays disabled until something starts it, and each
        // Elapsed call goes to JudgesScanTimerElapsed on a pool thread.
        _judgesScanTimer = new Timer(2000);
        _judgesScanTimer.Elapsed += JudgesScanTimerElapsed;

        // Dispatcher.CurrentDispatcher belongs to the thread running this constructor, so the view
        // model has to be built on the UI thread for BacklightUpdateCallback to run there. This
        // DispatcherTimer overload starts the timer at once.
        _backlightUpdateTimer = new DispatcherTimer(
                                                    TimeSpan.FromSeconds(5),
                                                    DispatcherPriority.Background,
                                                    BacklightUpdateCallback,
                                                    Dispatcher.CurrentDispatcher);

        // Set before the PropertyChanged subscription below, so its handler (which needs
        // LeaderboardView) does not run for this default.
        OnScreenLeaderboardSortOrder = DiverSortOrder.PreviousRoundPlacement;

        // Attached last; from this point every property set that raises PropertyChanged also runs
        // RunEventViewModelPropertyChanged, including the sets made by the timers and commands.
        PropertyChanged += RunEventViewModelPropertyChanged;
        // Only wires the handler; the scroll timer keeps its one-second interval and stays
        // disabled until started.
        _scrollTimer.Elapsed += ScrollScrollTimerElapsed;
    }


    public bool AutoAdvance
    {
        get => _autoAdvance;
        set
        {
            SetProperty(ref _autoAdvance, value);
        }
    }

    public TimeSpan? AverageTimePerDive
    {
        get => _averageTimePerDive;
        set => SetProperty(ref _averageTimePerDive, value);
    }

    public string AverageTimePerDiveString
    {
        get => _averageTimePerDiveString;
        set => SetProperty(ref _averageTimePerDiveString, value);
    }

    public string AwardFormat
    {
        get => _awardFormat;
        set => SetProperty(ref _awardFormat, value);
    }

    public bool BacklightEnabled
    {
        get => _backlightEnabled;
        set => SetProperty(ref _backlightEnabled, value);
    }

    public bool BacklightState
    {
        get => _backlightState;
        set => SetProperty(ref _backlightState, value);
    }

    /// <summary>
    /// Commands are created on first access and cached in their fields, so later reads return the
    /// same instance. CanBalkCurrentDive supplies the enabled state for the balk button.
    /// </summary>
    public DebouncedDelegateCommand BalkCommand => _balkCommand ??= new DebouncedDelegateCommand(BalkCurrentDive, CanBalkCurrentDive);

    public string BalkLabel
    {
        get => _balkLabel;
        set => SetProperty(ref _balkLabel, value);
    }

    /// <summary>
    /// Lazily creates an empty collection on first read; assigning a new collection replaces it and
    /// notifies the view, dropping the entries the constructor added.
    /// </summary>
    public ObservableCollection<DropDownButtonEntry> ClearButtonEntries
    {
        get => _exportTypes ??= new ObservableCollection<DropDownButtonEntry>();
        set => SetProperty(ref _exportTypes, value);
    }

    /// <summary>
    /// The parameter is nullable so a binding can pass no judge number; both ClearJudgeByNumber and
    /// CanClearJudgeByNumber receive the same value, null included.
    /// </summary>
    public DebouncedDelegateCommand<int?> ClearJudgeByNumberCommand => _clearJudgeByNumberCommand ??= new DebouncedDelegateCommand<int?>(ClearJudgeByNumber, CanClearJudgeByNumber);

    /// <summary>
    /// Takes the JudgesAward row itself as the parameter, unlike ClearJudgeByNumberCommand, which
    /// takes a number.
    /// </summary>
    public DebouncedDelegateCommand<JudgesAward> ClearJudgeCommand => _clearJudgeCommand ??= new DebouncedDelegateCommand<JudgesAward>(ClearJudge, CanClearJudge);

    public DebouncedDelegateCommand ClearLeaderboardCommand => _clearLeaderboardCommand ??= new DebouncedDelegateCommand(ClearLeaderboard);

    public DebouncedDelegateCommand ClearScoreboardAndLeaderboardCommand => _clearScoreboardAndLeaderboardCommand ??= new DebouncedDelegateCommand(ClearScorebaordAndLeaderboard);

    public DebouncedDelegateCommand ClearScoreboardCommand => _clearScoreboardCommand ??= new DebouncedDelegateCommand(ClearScoreboard);

    /// <summary>
    /// A hand-written setter instead of SetProperty, so the dive's own PropertyChanged subscription
    /// can follow the reference.
    /// </summary>
    public Dive CurrentDive
    {
        get => _currentDive;
        set
        {
            // Assigning the same reference again does nothing, so no handler is added twice and no
            // notification is raised.
            if (_currentDive != value)
            {
                // Detaching first stops a replaced dive from still calling
                // CurrentDiveOnPropertyChanged. It also stops that dive from keeping this view
                // model reachable through its event.
                if (_currentDive != null)
                    _currentDive.PropertyChanged -= CurrentDiveOnPropertyChanged;

                _currentDive = value;

                // Null is allowed and simply leaves no dive subscribed; the notification below is
                // still raised.
                if (_currentDive != null)
                    _currentDive.PropertyChanged += CurrentDiveOnPropertyChanged;

                RaisePropertyChanged();
            }
        }
    }

    public Diver CurrentDiver
    {
        get => _currentDiver;
        set => SetProperty(ref _currentDiver, value);
    }

    /// <summary>
    /// Mirrors CurrentDive: it detaches CurrentEventOnPropertyChanged from the old event, attaches
    /// it to the new one, and notifies only when the reference changes.
    /// </summary>
    public DivingEvent CurrentEvent
    {
        get => _currentEvent;
        set
        {
            if (_currentEvent != value)
            {
                if (_currentEvent != null)
                    _currentEvent.PropertyChanged -= CurrentEventOnPropertyChanged;

                _currentEvent = value;

                if (_currentEvent != null)
                    _currentEvent.PropertyChanged += CurrentEventOnPropertyChanged;

                RaisePropertyChanged();
            }
        }
    }

    public DivingMeet CurrentMeet
    {
        get => _currentMeet;
        set => SetProperty(ref _currentMeet, value);
    }

    /// <summary>
    /// Enabled according to CanCutDiver; the same cached instance is returned on every read.
    /// </summary>
    public DebouncedDelegateCommand CutDiverCommand => _cutDiverCommand ??= new DebouncedDelegateCommand(CutDiver, CanCutDiver);

    /// <summary>
    /// A fixed value with no setter and no notification, so anything bound to it stays collapsed.
    /// </summary>
    public Visibility DebugVisibility => Visibility.Collapsed;

    public string DivesRemaining
    {
        get => _divesRemaining;
        set => SetProperty(ref _divesRemaining, value);
    }

    /// <summary>
    /// Built with no can-execute method, unlike the navigation commands below.
    /// </summary>
    public DebouncedDelegateCommand EditDiveCommand => _editDiveCommand ??= new DebouncedDelegateCommand(EditDive);

    public DebouncedDelegateCommand FailCommand => _failCommand ??= new DebouncedDelegateCommand(FailCurrentDive, CanFailCurrentDive);

    public string FailLabel
    {
        get => _failLabel;
        set => SetProperty(ref _failLabel, value);
    }

    public ICollectionView FilteredJudges
    {
        get => _filteredJudges;
        set => SetProperty(ref _filteredJudges, value);
    }

    public string FirstPlaceAward
    {
        get => _firstPlaceAward;
        set => SetProperty(ref _firstPlaceAward, value);
    }

    public string FirstPlacePoints
    {
        get => _firstPlacePoints;
        set => SetProperty(ref _firstPlacePoints, value);
    }

    public decimal? FirstPlaceTotal
    {
        get => _firstPlaceTotal;
        set => SetProperty(ref _firstPlaceTotal, value);
    }

    /// <summary>
    /// Unlike the other commands this one is not built lazily. It stays null until a value is
    /// assigned, and assigning it notifies the view so bound buttons pick up the new command.
    /// </summary>
    public DebouncedDelegateCommand FullResultsCommand
    {
        get => _fullResultsCommand;
        set => SetProperty(ref _fullResultsCommand, value);
    }

    public DebouncedDelegateCommand GoBackCommand => _goBackCommand ??= new DebouncedDelegateCommand(GoBack);

    /// <summary>
    /// The four dive navigation commands each pair an action with its own can-execute method, so
    /// the view can disable a direction when there is nowhere to go.
    /// </summary>
    public DebouncedDelegateCommand GoToFirstUncompletedDiveCommand => _goToFirstUncompletedDiveCommand ??= new DebouncedDelegateCommand(GoToFirstUncompletedDive, CanGoToFirstUncompletedDive);

    public DebouncedDelegateCommand GoToLastSkippedDiveCommand => _goToLastSkippedDiveCommand ??= new DebouncedDelegateCommand(GoToLastSkippedDive, CanGoToLastSkippedDive);

    public DebouncedDelegateCommand GoToNextDiveCommand => _goToNextDiveCommand ??= new DebouncedDelegateCommand(GoToNextDive, CanGoToNextDive);

    public DebouncedDelegateCommand GoToPreviousDiveCommand => _goToPreviousDiveCommand ??= new DebouncedDelegateCommand(GoToPreviousDive, CanGoToPreviousDive);

    public HelpDictionary HelpDictionary
    {
        get => _helpDictionary;
        set => SetProperty(ref _helpDictionary, value);
    }

    public bool InEditMode
    {
        get => _inEditMode;
        set => SetProperty(ref _inEditMode, value);
    }

    public bool InEditOvertakeMode
    {
        get => _inEditOvertakeMode;
        set => SetProperty(ref _inEditOvertakeMode, value);
    }

    public bool InHoldMode
    {
        get => _inHoldMode;
        set => SetProperty(ref _inHoldMode, value);
    }

    /// <summary>
    /// A plain Prism DelegateCommand with no can-execute method, so it reports itself as always
    /// executable. The nullable decimal parameter lets a binding pass no award.
    /// </summary>
    public DelegateCommand<decimal?> InsertAwardCommand => _insertAwardCommand ??= new DelegateCommand<decimal?>(InsertAward);

    public bool IsBingo
    {
        get => _isBingo;
        set => SetProperty(ref _isBingo, value);
    }

    public bool IsDemoModeEnabled
    {
        get => _isDemoModeEnabled;
        set => SetProperty(ref _isDemoModeEnabled, value);
    }

    public bool IsThereANextDiver
    {
        get => _isThereANextDiver;
        set => SetProperty(ref _isThereANextDiver, value);
    }

    public bool IsThereAPreviousDiver
    {
        get => _isThereAPreviousDiver;
        set => SetProperty(ref _isThereAPreviousDiver, value);
    }

    public bool JudgeControlInitialized
    {
        get => _judgeControlInitialized;
        set => SetProperty(ref _judgeControlInitialized, value);
    }

    /// <summary>
    /// Created empty on first read, so the view never binds to null. Assigning a new collection
    /// replaces it and notifies the view; a FilteredJudges view built over the old collection is
    /// not rebuilt by this setter.
    /// </summary>
    public JudgesNotifyingObservableCollection Judges
    {
        get => _judges ??= new JudgesNotifyingObservableCollection();
        set => SetProperty(ref _judges, value);
    }

    /// <summary>
    /// The four judges display-mode commands (call, demo, judging, waiting) each have their own
    /// can-enter check, so the view can enable only the modes that CanEnterJudgesCall,
    /// CanEnterJudgesDemo, CanEnterJudgesJudging and CanEnterJudgesWaiting allow.
    /// </summary>
    public DebouncedDelegateCommand JudgesCallCommand => _judgesCallCommand ??= new DebouncedDelegateCommand(JudgesCall, CanEnterJudgesCall);

    public DebouncedDelegateCommand JudgesDemoModeCommand => _judgesDemoModeCommand ??= new DebouncedDelegateCommand(JudgesDemo, CanEnterJudgesDemo);

    public JudgesDisplayMode JudgesDisplayMode
    {
        get => _judgesDisplayMode;
        set => SetProperty(ref _judgesDisplayMode, value);
    }

    public DebouncedDelegateCommand JudgesJudgingCommand => _judgesJudgingCommand ??= new DebouncedDelegateCommand(JudgesJudging, CanEnterJudgesJudging);

    public DebouncedDelegateCommand JudgesWaitingModeCommand => _judgesWaitingModeCommand ??= new DebouncedDelegateCommand(JudgesWaiting, CanEnterJudgesWaiting);

    /// <summary>
    /// Calls JumpToDiver and is built without a can-execute method.
    /// </summary>
    public DebouncedDelegateCommand JumpCommand => _jumpCommand ??= new DebouncedDelegateCommand(JumpToDiver);
    /// <summary>
    /// LastDive and LastDiver are plain notifying properties, separate from the current pair, so
    /// the last diver's entries can be shown alongside the current ones.
    /// </summary>
    public Dive LastDive
    {
        get => _lastDive;
        set => SetProperty(ref _lastDive, value);
    }

    public Diver LastDiver
    {
        get => _lastDiver;
        set => SetProperty(ref _lastDiver, value);
    }

    /// <summary>
    /// The last-diver commands work on their own set of navigation actions, apart from the
    /// current-dive commands above. Each one is gated by its matching can-execute method and cached
    /// on first read.
    /// </summary>
    public DebouncedDelegateCommand LastDiverGoToLastCompletedDiveCommand => _lastDiverGoToLastCompletedDiveCommand ??= new DebouncedDelegateCommand(LastDiverGoToLastCompletedDive, CanLastDiverGoToLastCompletedDive);

    public DebouncedDelegateCommand LastDiverGoToNextDiveCommand => _lastDiverGoToNextDiveCommand ??= new DebouncedDelegateCommand(LastDiverGoToNextDive, CanLastDiverGoToNextDive);
}
