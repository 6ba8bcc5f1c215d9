/*
 * Coordinates the lane controllers of a race timing client and tracks the current session, event,
 * heat and race state for the screen that binds to it. The constructor subscribes to the
 * aggregated race, session, settings, start-list and connection events, each delivered on the UI
 * thread. It then builds one lane controller per lane from 1 to the maximum lane count, plus one
 * extra, always-active lane numbered -1. Lane-level commands take a Lane, find the matching lane
 * controller and defer to that controller's own command. Event and heat changes go through
 * ChangeCurrentEventHeat, which either starts a new race or switches to the requested event and
 * heat, and then raises EventHeatChanged on the UI thread.
 */
using LanviTia.Gen7.Swimming.ClientShared;
using LanviTia.Gen7.Swimming.ClientShared.Helpers;
using LanviTia.Gen7.Swimming.ClientShared.PubSubEvents;
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Extensions;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.PubSubEvents;
using LanviTia.Gen7.Swimming.Common.Settings;
using LanviTia.Gen7.Swimming.WpfCommon.Helpers;
using LanviTia.Gen7.Swimming.WpfCommon.Interfaces;
using LanviTia.Gen7.Swimming.WpfCommon.Models;
using LanviTia.Gen7.Swimming.WpfCommon.PubSubEvents;
using LanviTia.WpfHelpers;
using LanviTia.WpfHelpers.Data;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using System.Collections.ObjectModel;
using System.Linq;

namespace LanviTia.Gen7.Swimming.WpfCommon.Controllers;

public sealed partial class ClientRaceController : ModelBase
{
    #region Fields
    private readonly IContainerProvider _containerProvider;
    private readonly IDialogService _dialogService;
    private readonly IEventAggregator _eventAggregator;
    private readonly IExecute _execute;
    private readonly ILogger<ClientRaceController> _logger;
    private readonly ITimerClientManager _timerClientManager;
    private List<Athlete>? _athletes;
    private Dictionary<int, Athlete>? _athletesDictionary;
    private bool _backupsAreFlagged;
    private bool _canChangeEventOrHeat;
    private bool _canFinishArmAll;
    private bool _canSplitArmAll;
    private SwimEvent? _currentEvent;
    private SwimHeat? _currentHeat;
    private Session? _currentSession;
    private DelegateCommand<Lane>? _disqualifyCommand;
    private bool _eventHeatChangeEnabled;
    private int _eventNumber;
    private DelegateCommand<Lane>? _finishArmCommand;
    private int _heatNumber;
    private bool _isFinished;
    private bool _isReset;
    private ObservableCollection<ClientLaneController>? _laneControllers;
    private DelegateCommand<Lane>? _minusTouchCommand;
    private LaneMapping _onScreenLaneMapping;
    private DelegateCommand<Lane>? _plusTouchCommand;
    private SwimEvent? _selectedEvent;
    private string? _selectedEventTitle;
    private DelegateCommand<Lane>? _splitArmCommand;
    private IEnumerable<Team>? _teams;
    private Dictionary<int, Team>? _teamsDictionary;
    private DelegateCommand<Lane>? _toggleLaneCommand;
    /// <summary>
    /// Allows one holder at a time; in ChangeCurrentEventHeat it is held only while
    /// CanChangeEventOrHeat is being set.
    /// </summary>
    private readonly SemaphoreSlim _eventHeatSemaphore = new SemaphoreSlim(1, 1);
    /// <summary>
    /// Course ids are 1-based: AdjustLanesAfterSettingsChange reads PerCourseLaneMappings[CourseId
    /// - 1], so course 1 uses entry 0.
    /// </summary>
    private int _courseId = 1;
    #endregion Fields

    #region Constructor
    public ClientRaceController(ITimerClientManager timerClientManager, IContainerProvider containerProvider, IEventAggregator eventAggregator, IExecute execute,
        IDialogService dialogService, ILogger<ClientRaceController> logger)
    {
        _dialogService = dialogService;
        _timerClientManager = timerClientManager;
        _containerProvider = containerProvider;
        _eventAggregator = eventAggregator;

        _execute = execute;

        _logger = logger;

        // Every subscription passes ThreadOption.UIThread, so the handlers may update bound
        // properties directly.
        _eventAggregator.GetEvent<SplitsUpdatedEvent>().Subscribe(OnUpdateLaneSplits, ThreadOption.UIThread);
        _eventAggregator.GetEvent<ManualStartEvent>().Subscribe(ManualStart, ThreadOption.UIThread);
        // Prism's filter argument splits one event into two handlers: only Reconnected states
        // reach OnReconnectedEvent, and only Connected states reach OnConnectedEvent. The false
        // argument asks Prism to hold the subscriber by weak reference.
        _eventAggregator.GetEvent<ConnectionStateChangedEvent>().Subscribe(OnReconnectedEvent, ThreadOption.UIThread, false,
            info => info.CommState == ServerCommState.Reconnected);
        _eventAggregator.GetEvent<ConnectionStateChangedEvent>().Subscribe(OnConnectedEvent, ThreadOption.UIThread, false,
            info => info.CommState == ServerCommState.Connected);
        _eventAggregator.GetEvent<RaceStartedEvent>().Subscribe(OnRaceStartedEvent, ThreadOption.UIThread);
        _eventAggregator.GetEvent<RaceFinishedEvent>().Subscribe(OnRaceFinishedEvent, ThreadOption.UIThread);
        _eventAggregator.GetEvent<RaceResetEvent>().Subscribe(OnResetEvent, ThreadOption.UIThread);
        _eventAggregator.GetEvent<CurrentRaceDistanceChangedEvent>().Subscribe(OnCurrentRaceDistanceChangedEvent, ThreadOption.UIThread);
        _eventAggregator.GetEvent<CurrentSessionChangedEvent>().Subscribe(OnCurrentSessionChangedEvent, ThreadOption.UIThread);
        _eventAggregator.GetEvent<CurrentEventHeatChangedEvent>().Subscribe(OnCurrentEventHeatChangedEvent, ThreadOption.UIThread);
        _eventAggregator.GetEvent<CurrentRaceOptionsChangedEvent>().Subscribe(CurrentRaceOptionsChangedEvent, ThreadOption.UIThread);
        _eventAggregator.GetEvent<MeetPropertiesChangedEvent>().Subscribe(OnMeetPropertiesUpdatedEvent, ThreadOption.UIThread);
        _eventAggregator.GetEvent<SessionPropertiesChangedEvent>().Subscribe(OnSessionPropertiesChangedEvent, ThreadOption.UIThread);
        _eventAggregator.GetEvent<StartListUpdatedEvent>().Subscribe(OnStartListUpdatedEvent, ThreadOption.UIThread);
        _eventAggregator.GetEvent<SessionSettingsChangedEvent>().Subscribe(OnSessionSettingsChangedEvent, ThreadOption.UIThread);
        _eventAggregator.GetEvent<EventSequenceUpdatedEvent>().Subscribe(OnEventSequenceUpdatedEvent, ThreadOption.UIThread);
        _eventAggregator.GetEvent<StartWithoutResetEvent>().Subscribe(OnStartWithoutResetEvent, ThreadOption.UIThread);
        _eventAggregator.GetEvent<StartFromWrongEndEvent>().Subscribe(OnStartFromWrongEndEvent, ThreadOption.UIThread);

        // The controller starts out reset and finished, with event and heat changes allowed,
        // before any race has run.
        IsReset = true;
        IsFinished = true;
        CanChangeEventOrHeat = true;

        // All of these handlers are attached to the same multicast event, so each of them runs, in
        // this order, for every property change raised through SetProperty.
        PropertyChanged += OnPropertyChanged;
        PropertyChanged += OnEventNumberPropertyChanged;
        PropertyChanged += OnHeatNumberPropertyChanged;
        PropertyChanged += OnSelectedEventPropertyChanged;
        PropertyChanged += OnSelectedEventTitlePropertyChanged;

        // CourseId must be set before the lane controllers are built, because each one receives
        // the value at construction. The same value is mirrored into
        // ClientConstants.CurrentCourseId.
        CourseId = 1;
        ClientConstants.CurrentCourseId = 1;
        // One logger is resolved once and shared by every lane controller, including the extra
        // lane.
        var laneLogger = _containerProvider.Resolve<ILogger<ClientLaneController>>();
        // Creates lanes 1 to MaxLanes; for example, a MaxLanes of 10 gives lanes 1 through 10.
        // Each starts inactive until AdjustLanesAfterSettingsChange activates those within the
        // pool's lane count.
        LaneControllers = Enumerable.Range(1, SwimmingSettings.MaxLanes).Select(laneNumber =>
        {
            var lane = new Lane(laneNumber);
            var laneController = new ClientLaneController(this, _containerProvider, _timerClientManager, _eventAggregator, _execute, _dialogService, lane, CourseId, laneLogger)
            {
                IsActive = false
            };
            // Property changes from the numbered lanes are routed to
            // LaneControllerOnPropertyChanged. The extra lane built below gets no such handler.
            laneController.PropertyChanged += LaneControllerOnPropertyChanged;
            return laneController;
        }).ToObservableCollection();

        // Nothing in the constructor assigns CurrentHeat before this point, so SwimHeat is null
        // here.
        var alwaysOffLaneForAllSessionController = new Lane
        {
            SwimHeat = CurrentHeat,
            IsActive = true,
            LaneNumber = -1
        };
        // The lane numbered -1 is active from the start and is appended after all numbered lanes.
        // It stays active in AdjustLanesAfterSettingsChange because -1 <= LanesInPool holds for
        // any lane count of zero or more.
        var alwaysOnLaneController = new ClientLaneController(this, _containerProvider, _timerClientManager, _eventAggregator, _execute, _dialogService, alwaysOffLaneForAllSessionController, CourseId, laneLogger)
        {
            IsActive = true
        };
        LaneControllers.Add(alwaysOnLaneController);
    }
    #endregion Constructors

    #region Commands
    /// <summary>
    /// Each command is created on first read and cached. Its execute and can-execute delegates both
    /// resolve the lane controller for the given Lane.
    /// </summary>
    public DelegateCommand<Lane>? DisqualifyCommand
    {
        get { return _disqualifyCommand ??= new DelegateCommand<Lane>(Disqualify, CanDisqualify); }
    }

    public DelegateCommand<Lane>? FinishArmCommand
    {
        get { return _finishArmCommand ??= new DelegateCommand<Lane>(FinishArm, CanFinishArm); }
    }

    public DelegateCommand<Lane>? MinusTouchCommand
    {
        get { return _minusTouchCommand ??= new DelegateCommand<Lane>(MinusTouch, CanMinusTouch); }
    }

    public DelegateCommand<Lane>? PlusTouchCommand
    {
        get { return _plusTouchCommand ??= new DelegateCommand<Lane>(PlusTouch, CanPlusTouch); }
    }

    public DelegateCommand<Lane>? SplitArmCommand
    {
        get { return _splitArmCommand ??= new DelegateCommand<Lane>(SplitArm, CanSplitArm); }
    }

    public DelegateCommand<Lane>? ToggleLaneCommand
    {
        get { return _toggleLaneCommand ??= new DelegateCommand<Lane>(ToggleLane, CanToggleLane); }
    }
    #endregion Commands

    #region Public Properties
    public bool BackupsAreFlagged
    {
        get { return _backupsAreFlagged; }
        set { SetProperty(ref _backupsAreFlagged, value); }
    }

    public bool CanChangeEventOrHeat
    {
        get { return _canChangeEventOrHeat; }
        set { SetProperty(ref _canChangeEventOrHeat, value); }
    }

    public bool CanFinishArmAll
    {
        get { return _canFinishArmAll; }
        set { SetProperty(ref _canFinishArmAll, value); }
    }

    public bool CanSplitArmAll
    {
        get { return _canSplitArmAll; }
        set { SetProperty(ref _canSplitArmAll, value); }
    }

    public int CourseId
    {
        get => _courseId;
        set => SetProperty(ref _courseId, value);
    }

    public SwimEvent? CurrentEvent
    {
        get { return _currentEvent; }
        set { SetProperty(ref _currentEvent, value); }
    }

    public SwimHeat? CurrentHeat
    {
        get { return _currentHeat; }
        set { SetProperty(ref _currentHeat, value); }
    }

    public Session? CurrentSession
    {
        get { return _currentSession; }

        set
        {
            if (_currentSession != null!)
            {
                // Detaches from the previous session first, so a replaced session no longer
                // notifies this controller.
                _currentSession.PropertyChanged -= CurrentSessionOnPropertyChanged;
            }
            // The handler is attached again even if the value is unchanged, since it was just
            // removed above from that same session.
            SetProperty(ref _currentSession, value);
            if (_currentSession != null!)
            {
                _currentSession.PropertyChanged += CurrentSessionOnPropertyChanged;
            }
        }
    }

    public bool EventHeatChangeEnabled
    {
        get => _eventHeatChangeEnabled;
        set => SetProperty(ref _eventHeatChangeEnabled, value);
    }

    public int EventNumber
    {
        get => _eventNumber;
        set => SetProperty(ref _eventNumber, value);
    }

    public int HeatNumber
    {
        get => _heatNumber;
        set => SetProperty(ref _heatNumber, value);
    }

    public bool IsFinished
    {
        get { return _isFinished; }
        set { SetProperty(ref _isFinished, value); }
    }

    public bool IsReset
    {
        get { return _isReset; }
        set { SetProperty(ref _isReset, value); }
    }

    public ObservableCollection<ClientLaneController> LaneControllers
    {
        // The getter creates an empty collection on first read, so callers never receive null from
        // it.
        get => _laneControllers ??= new ObservableCollection<ClientLaneController>();
        set => SetProperty(ref _laneControllers, value);
    }

    /// <summary>
    /// This is a plain auto-property, so assigning it raises no PropertyChanged, unlike the
    /// SetProperty-backed properties.
    /// </summary>
    public SwimHeat? LastCompletedHeat { get; set; }

    public LaneMapping OnScreenLaneMapping
    {
        get => _onScreenLaneMapping;
        set => SetProperty(ref _onScreenLaneMapping, value);
    }

    public SwimEvent? SelectedEvent
    {
        get { return _selectedEvent; }
        set { SetProperty(ref _selectedEvent, value); }
    }

    public string? SelectedEventTitle
    {
        get { return _selectedEventTitle; }
        set { SetProperty(ref _selectedEventTitle, value); }
    }

    public SwimmingSettings? Settings { get; set; }
    #endregion Public Properties

    #region Private Properties
    private DateTime StartTime { get; set; }
    /// <summary>
    /// The connection is fetched anew on every access. The ! only silences the compiler's null
    /// warning; it performs no check.
    /// </summary>
    private ISwimmingTimerClient TimerClient => _timerClientManager.GetCurrentConnection<ISwimmingTimerClient>()!;
    #endregion Private Properties

    #region Public Methods
    public void AcceptAllBackups()
    {
        // Flagged lanes are copied into a list first, so promotion runs over a fixed set even if
        // executing a command changes IsBackupFlagged.
        var backupFlaggedLanes = LaneControllers.Where(l => l.IsBackupFlagged).ToList();
        foreach (var backupFlaggedLane in backupFlaggedLanes)
        {
            backupFlaggedLane.PromoteBackupTimeCommand!.Execute();
        }
    }

    /// <summary>
    /// Returns false when the session has no events. Otherwise, with events ordered by Order, it
    /// returns true if the selected event has an earlier neighbour or if EventNumber is not 1. For
    /// example, selected at index 0 with EventNumber 1 gives false, while index 2 gives true. A
    /// null or unlisted SelectedEvent gives index -1, leaving only the EventNumber test.
    /// </summary>
    public bool CanPreviousEvent()
    {
        if (CurrentSession?.Events == null || !CurrentSession.Events.Any())
        {
            return false;
        }

        var orderedEvents = CurrentSession.Events.OrderBy(evt => evt.Order).ToList();
        var selectedIndex = SelectedEvent == null ? -1 : orderedEvents.IndexOf(SelectedEvent);
        return selectedIndex - 1 >= 0 || EventNumber != 1;
    }
    #endregion Public Methods

    #region Private Methods
    /// <summary>
    /// Numbers the appended events consecutively from 1 for both EventNumber and Order; three items
    /// get 1, 2 and 3. Pool unit and length come from the session settings, and the start end is
    /// taken from the even- or odd-length setting depending on EvenLengthCount.
    /// </summary>
    private static void AddDefaultEventsToSession(Session session, IEnumerable<DefaultEventSequenceItem> sequenceItems)
    {
        var eventNumber = 1;
        var order = 1;
        foreach (var sequenceItem in sequenceItems)
        {
            var swimEvent = sequenceItem.AsSwimEvent();
            swimEvent.PoolUnit = session.Settings.PoolUnit;
            swimEvent.PoolLength = session.Settings.PoolLength;
            swimEvent.StartEnd = swimEvent.EvenLengthCount ? session.Settings.EvenLengthRaceStartEnd : session.Settings.OddLengthRaceStartEnd;
            swimEvent.EventNumber = eventNumber++;
            swimEvent.Order = order++;
            session.Events.Add(swimEvent);
        }
    }

    /// <summary>
    /// Requires CurrentSession to be set. With LanesInPool of 8, lanes 1 to 8 become active, higher
    /// lanes inactive, and the -1 lane stays active. Any lane listed in AlwaysOffLanes is also
    /// marked turned off.
    /// </summary>
    private void AdjustLanesAfterSettingsChange()
    {
        foreach (var laneController in LaneControllers)
        {
            laneController.IsActive = laneController.Lane.LaneNumber <= CurrentSession!.Settings.PerCourseLaneMappings[CourseId - 1].LanesInPool;
            laneController.Lane.IsTurnedOff = CurrentSession.Settings.AlwaysOffLanes.Contains(laneController.Lane.LaneNumber);
        }
    }

    private bool CanDisqualify(Lane lane)
    {
        // Returns false when no lane controller is found for the lane.
        return GetLaneController(lane)?.DqCommand.CanExecute() ?? false;
    }

    private bool CanFinishArm(Lane lane)
    {
        return GetLaneController(lane)?.FinishArmCommand.CanExecute() ?? false;
    }

    /// <summary>
    /// Guards against a null lane before matching by lane number, so a Lane whose number is -1
    /// matches the extra always-active lane.
    /// </summary>
    private bool CanMinusTouch(Lane lane)
    {
        if (lane == null)
        {
            return false;
        }

        var laneController = LaneControllers.FirstOrDefault(lc => lc.Lane.LaneNumber == lane.LaneNumber);
        return laneController != null && laneController.MinusTouchCommand.CanExecute(null);
    }

    private bool CanPlusTouch(Lane lane)
    {
        if (lane == null)
        {
            return false;
        }

        var laneController = LaneControllers.FirstOrDefault(lc => lc.Lane.LaneNumber == lane.LaneNumber);
        return laneController != null && laneController.PlusTouchCommand.CanExecute();
    }

    private bool CanSplitArm(Lane lane)
    {
        return GetLaneController(lane)?.SplitArmCommand.CanExecute() ?? false;
    }

    private bool CanToggleLane(Lane lane)
    {
        return GetLaneController(lane)?.ToggleOnOffCommand.CanExecute() ?? false;
    }

    /// <summary>
    /// alreadyUsed is passed on to EventHeatChanged, with null reported as false. Any exception
    /// from the race change is logged and rethrown unchanged by throw.
    /// </summary>
    private async Task ChangeCurrentEventHeat(int eventNumber, int heatNumber, bool? alreadyUsed)
    {
        // ConfigureAwait(true) resumes on the captured context, so CanChangeEventOrHeat is set
        // from the caller's thread.
        await _eventHeatSemaphore.WaitAsync().ConfigureAwait(true);
        try
        {
            CanChangeEventOrHeat = true;
        }
        finally
        {
            _eventHeatSemaphore.Release();
        }

        // A negative event or heat number stops here, after CanChangeEventOrHeat has already been
        // set to true.
        if (eventNumber < 0 || heatNumber < 0)
        {
            return;
        }

        try
        {
            // With no current heat, a new race is started with TimingEventEnd.None, and the
            // requested event and heat numbers are not passed to it.
            if (CurrentHeat == null)
            {
                await NewRace(TimingEventEnd.None).ConfigureAwait(false);
            }
            else
            {
                await SetCurrentEventHeat(eventNumber, heatNumber).ConfigureAwait(false);
            }

            // Earlier awaits use ConfigureAwait(false) and may resume off the UI thread, so the
            // event is raised through _execute.OnUIThread.
            _execute.OnUIThread(() =>
            {
                EventHeatChanged?.Invoke(this, new GenericEventArgs<int, int, bool>(eventNumber, heatNumber, alreadyUsed.GetValueOrDefault()));
            });
        }
        catch (Exception ex)
        {
            _logger.LogErrorWithCallerName(ex, "{0}|", nameof(ChangeCurrentEventHeat));
            throw;
        }
    }
    #endregion Private Methods
}
