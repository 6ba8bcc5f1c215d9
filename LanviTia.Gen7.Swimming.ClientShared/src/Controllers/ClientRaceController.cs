/*
 * Keeps one course's race screen in step with a timing server. It holds the current session, event
 * and heat, one controller per lane plus a dummy lane numbered -1, and the commands and flags the
 * view binds to. User actions such as changing event or heat, arming lanes or resetting are sent
 * to the server through TimerClient. Local state mostly changes when the server's notifications
 * arrive through the Prism event aggregator, whose handlers run on the UI thread. Setting
 * EventNumber, HeatNumber, SelectedEvent or SelectedEventTitle while EventHeatChangeEnabled is
 * true sends a change request to the server, so code that copies server values into them turns
 * that flag off first; CanChangeEventOrHeat is cleared on each request and set again in
 * ChangeCurrentEventHeat, which a SemaphoreSlim holds back during an event-sequence rebuild.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using LanviTia.CommonData.BaseClasses;
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Swimming.ClientShared.Helpers;
using LanviTia.Gen7.Swimming.ClientShared.Interfaces;
using LanviTia.Gen7.Swimming.ClientShared.Models;
using LanviTia.Gen7.Swimming.ClientShared.PubSubEvents;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Extensions;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.Interfaces;
using LanviTia.Gen7.Swimming.Common.PubSubEvents;
using LanviTia.Gen7.Swimming.Common.Settings;
using LanviTia.WpfHelpers.Data;
using Microsoft.Extensions.Logging;
using MoreLinq;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using LanviTia.Gen7.Swimming.Common.Properties;

namespace LanviTia.Gen7.Swimming.ClientShared.Controllers
{
    /// <summary>
    /// Owns the lane controllers and forwards lane commands to them by lane number; every server
    /// call carries CourseId, so the controller drives only its own course.
    /// </summary>
    public sealed class ClientRaceController : ModelBase
    {
        private readonly IContainerProvider _containerProvider;
        private readonly IDialogService _dialogService;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// OnUIThread on this is used wherever collections or lane state change in code that may
        /// have resumed off the UI thread after a ConfigureAwait(false) await.
        /// </summary>
        private readonly IExecute _execute;
        private readonly ILogger<ClientRaceController> _logger;
        private readonly ITimerClientManager _timerClientManager;
        private List<Athlete> _athletes;
        /// <summary>
        /// Athlete lookup by id, used when lanes are filled in NewRace and SetCurrentEventHeat;
        /// every read goes through ?., so while the dictionary is null a lane gets no athlete.
        /// </summary>
        private Dictionary<int, Athlete> _athletesDictionary;
        private bool _backupsAreFlagged;
        private bool _canChangeEventOrHeat;
        private bool _canFinishArmAll;
        private bool _canSplitArmAll;
        private SwimEvent _currentEvent;
        private SwimHeat _currentHeat;
        private Session _currentSession;
        private DelegateCommand<Lane> _disqualifyCommand;
        private bool _eventHeatChangeEnabled;
        private int _eventNumber;
        private DelegateCommand<Lane> _finishArmCommand;
        private int _heatNumber;
        private bool _isFinished;
        private bool _isReset;
        private ObservableCollection<ClientLaneController> _laneControllers;
        private DelegateCommand<Lane> _minusTouchCommand;
        private LaneMapping _onScreenLaneMapping;
        private DelegateCommand<Lane> _plusTouchCommand;
        private SwimEvent _selectedEvent;
        private string _selectedEventTitle;
        private DelegateCommand<Lane> _splitArmCommand;
        private IEnumerable<Team> _teams;
        /// <summary>
        /// Team lookup by TeamId for relay swimmers, read with the same null-tolerant access as the
        /// athlete dictionary.
        /// </summary>
        private Dictionary<int, Team> _teamsDictionary;
        private DelegateCommand<Lane> _toggleLaneCommand;

        /// <summary>
        /// Single-slot lock shared by ChangeCurrentEventHeat and OnEventSequenceUpdatedEvent, so a
        /// server event/heat change cannot re-enable CanChangeEventOrHeat while an event-sequence
        /// update is replacing the session's events.
        /// </summary>
        private readonly SemaphoreSlim _eventHeatSemaphore = new(1, 1);
        /// <summary>
        /// Course this controller drives. It starts at 1 and is sent with every server request,
        /// while PerCourseLaneMappings is indexed with CourseId - 1.
        /// </summary>
        private int _courseId = 1;
        public ClientRaceController(ITimerClientManager timerClientManager,
            IContainerProvider containerProvider,
            IEventAggregator eventAggregator,
            IExecute execute, IDialogService dialogService,
            ILogger<ClientRaceController> logger)
        {
            _dialogService = dialogService;
            _timerClientManager = timerClientManager;
            _containerProvider = containerProvider;
            _eventAggregator = eventAggregator;
            _execute = execute;
            _logger = logger;

            _eventAggregator
                .GetEvent<SplitsUpdatedEvent>()
                .Subscribe(OnUpdateLaneSplits, ThreadOption.UIThread);

            _eventAggregator
                .GetEvent<ManualStartEvent>()
                .Subscribe(ManualStart, ThreadOption.UIThread);

            _eventAggregator.GetEvent<ConnectionStateChangedEvent>()
                .Subscribe(OnReconnectedEvent, ThreadOption.UIThread, false,
                    info => info.CommState == ServerCommState.Reconnected);

            _eventAggregator.GetEvent<ConnectionStateChangedEvent>()
                .Subscribe(OnConnectedEvent, ThreadOption.UIThread, false,
                    info => info.CommState == ServerCommState.Connected);

            _eventAggregator
                .GetEvent<RaceStartedEvent>()
                .Subscribe(OnRaceStartedEvent, ThreadOption.UIThread);

            _eventAggregator
                .GetEvent<RaceFinishedEvent>()
                .Subscribe(OnRaceFinishedEvent, ThreadOption.UIThread);

            _eventAggregator
                .GetEvent<RaceResetEvent>()
                .Subscribe(OnResetEvent, ThreadOption.UIThread);

            _eventAggregator
                .GetEvent<CurrentRaceDistanceChangedEvent>()
                .Subscribe(OnCurrentRaceDistanceChangedEvent, ThreadOption.UIThread);

            _eventAggregator
                .GetEvent<CurrentSessionChangedEvent>()
                .Subscribe(OnCurrentSessionChangedEvent, ThreadOption.UIThread);

            _eventAggregator
                .GetEvent<CurrentEventHeatChangedEvent>()
                .Subscribe(OnCurrentEventHeatChangedEvent, ThreadOption.UIThread);

            _eventAggregator
                .GetEvent<CurrentRaceOptionsChangedEvent>()
                .Subscribe(CurrentRaceOptionsChangedEvent, ThreadOption.UIThread);

            _eventAggregator
                .GetEvent<MeetPropertiesChangedEvent>()
                .Subscribe(OnMeetPropertiesUpdatedEvent, ThreadOption.UIThread);

            _eventAggregator
                .GetEvent<SessionPropertiesChangedEvent>()
                .Subscribe(OnSessionPropertiesChangedEvent, ThreadOption.UIThread);
            _eventAggregator
                .GetEvent<StartListUpdatedEvent>()
                .Subscribe(OnStartListUpdatedEvent, ThreadOption.UIThread);

            _eventAggregator
                .GetEvent<SessionSettingsChangedEvent>()
                .Subscribe(OnSessionSettingsChangedEvent, ThreadOption.UIThread);

            _eventAggregator
                .GetEvent<EventSequenceUpdatedEvent>()
                .Subscribe(OnEventSequenceUpdatedEvent, ThreadOption.UIThread);

            _eventAggregator
                .GetEvent<StartWithoutResetEvent>()
                .Subscribe(OnStartWithoutResetEvent, ThreadOption.UIThread);

            _eventAggregator
                .GetEvent<StartFromWrongEndEvent>()
                .Subscribe(OnStartFromWrongEndEvent, ThreadOption.UIThread);

            // These are set before the PropertyChanged handlers below are attached, so
            // OnPropertyChanged does not run for them, and CanSplitArmAll and CanFinishArmAll keep
            // their default false until IsReset changes again.
            IsReset = true;
            IsFinished = true;
            CanChangeEventOrHeat = true;


            // Each handler receives every property change of this object and filters on its own
            // property name. The four event/heat handlers also return early while
            // EventHeatChangeEnabled is false, and that check runs before their first await, so it
            // sees the flag as it is when the property is set.
            PropertyChanged += OnPropertyChanged;
            PropertyChanged += OnEventNumberPropertyChanged;
            PropertyChanged += OnHeatNumberPropertyChanged;
            PropertyChanged += OnSelectedEventPropertyChanged;
            PropertyChanged += OnSelectedEventTitlePropertyChanged;

            // LaneControllers is still empty here, so the CourseId branch of OnPropertyChanged has
            // nothing to update; each lane controller gets CourseId through its constructor below.
            // The static ClientConstants.CurrentCourseId is what serial course mapping calls and
            // start-list requests use.
            CourseId = 1;
            ClientConstants.CurrentCourseId = 1;

            // One logger instance is shared by every lane controller, the dummy lane's included.
            var laneLogger = _containerProvider.Resolve<ILogger<ClientLaneController>>();


            // Builds controllers for lanes 1 through SwimmingSettings.MaxLanes. All start inactive
            // until a race or a settings change compares their lane numbers with LanesInPool.
            LaneControllers = Enumerable.Range(1, SwimmingSettings.MaxLanes)
                .Select(laneNumber =>
                {
                    var lane = new Lane(laneNumber);
                    var laneController =
                        new ClientLaneController(this, _containerProvider, _timerClientManager, _eventAggregator,
                            _execute, _dialogService, lane, CourseId, laneLogger)
                        { IsActive = false };
                    // Lets LaneControllerOnPropertyChanged recompute BackupsAreFlagged whenever a
                    // real lane's flag changes; the dummy lane's controller is not subscribed.
                    laneController.PropertyChanged += LaneControllerOnPropertyChanged;
                    return laneController;
                })
                .ToObservableCollection();

            // Dummy lane numbered -1, whose split list OnUpdateLaneSplits rebuilds as one empty
            // entry per length seen across the real lanes. CurrentHeat is still null here; NewRace
            // later points this lane at the new heat.
            var dummyLane = new Lane
            {
                SwimHeat = CurrentHeat,
                IsActive = true,
                LaneNumber = -1
            };

            var dummyLaneController =
                new ClientLaneController(this, _containerProvider, _timerClientManager, _eventAggregator, _execute,
                    _dialogService, dummyLane, CourseId, laneLogger) { IsActive = true };
            // Appended after the real lanes. Lookups find it by lane number -1, and FinishArmAll
            // and SplitArmAll exclude it by number because it is active.
            LaneControllers.Add(dummyLaneController);
        }

        /// <summary>
        /// Each Lane command is created on first access and forwards to the matching lane
        /// controller's own command, found by lane number. A null lane or an unknown number makes
        /// CanExecute false and Execute do nothing.
        /// </summary>
        public DelegateCommand<Lane> DisqualifyCommand =>
            _disqualifyCommand ?? (_disqualifyCommand =
                new DelegateCommand<Lane>(Disqualify, CanDisqualify));

        public DelegateCommand<Lane> FinishArmCommand =>
            _finishArmCommand ?? (_finishArmCommand =
                new DelegateCommand<Lane>(FinishArm, CanFinishArm));

        public DelegateCommand<Lane> MinusTouchCommand =>
            _minusTouchCommand ?? (_minusTouchCommand =
                new DelegateCommand<Lane>(MinusTouch, CanMinusTouch));

        public DelegateCommand<Lane> PlusTouchCommand =>
            _plusTouchCommand ?? (_plusTouchCommand =
                new DelegateCommand<Lane>(PlusTouch, CanPlusTouch));

        public DelegateCommand<Lane> SplitArmCommand =>
            _splitArmCommand ?? (_splitArmCommand =
                new DelegateCommand<Lane>(SplitArm, CanSplitArm));

        public DelegateCommand<Lane> ToggleLaneCommand =>
            _toggleLaneCommand ?? (_toggleLaneCommand =
                new DelegateCommand<Lane>(ToggleLane, CanToggleLane));

        /// <summary>
        /// True while any lane controller reports IsBackupFlagged. LaneControllerOnPropertyChanged
        /// recomputes it, and NewRace and OnResetEvent force it to false.
        /// </summary>
        public bool BackupsAreFlagged
        {
            get => _backupsAreFlagged;
            set => SetProperty(ref _backupsAreFlagged, value);
        }

        /// <summary>
        /// Cleared when an event or heat change is requested and set again in
        /// ChangeCurrentEventHeat when the server's change notification is handled, so the view can
        /// block repeated requests while one is in flight.
        /// </summary>
        public bool CanChangeEventOrHeat
        {
            get => _canChangeEventOrHeat;
            set => SetProperty(ref _canChangeEventOrHeat, value);
        }

        /// <summary>
        /// OnPropertyChanged sets both arm-all flags together to the opposite of IsReset, so arming
        /// all lanes is offered only while the race is not reset.
        /// </summary>
        public bool CanFinishArmAll
        {
            get => _canFinishArmAll;
            set => SetProperty(ref _canFinishArmAll, value);
        }

        public bool CanSplitArmAll
        {
            get => _canSplitArmAll;
            set => SetProperty(ref _canSplitArmAll, value);
        }

        public int CourseId
        {
            get => _courseId;
            set => SetProperty(ref _courseId, value);
        }

        public SwimEvent CurrentEvent
        {
            get => _currentEvent;
            set => SetProperty(ref _currentEvent, value);
        }

        /// <summary>
        /// NewRace replaces this with a new SwimHeat, but SetCurrentEventHeat updates it in place,
        /// so lanes whose SwimHeat refers to it see the new values.
        /// </summary>
        public SwimHeat CurrentHeat
        {
            get => _currentHeat;
            set => SetProperty(ref _currentHeat, value);
        }

        public Session CurrentSession
        {
            get => _currentSession;
            set
            {
                // The handler is detached from the old session before the value changes and
                // attached to the current one afterwards, even if the value is unchanged, which
                // keeps one subscription per session.
                if (_currentSession != null)
                {
                    _currentSession.PropertyChanged -= CurrentSessionOnPropertyChanged;
                }

                SetProperty(ref _currentSession, value);

                if (_currentSession != null)
                {
                    _currentSession.PropertyChanged += CurrentSessionOnPropertyChanged;
                }
            }
        }


        /// <summary>
        /// Gate for the four event/heat PropertyChanged handlers. While false, changing
        /// EventNumber, HeatNumber, SelectedEvent or SelectedEventTitle changes only local state;
        /// while true, each change is also sent to the server.
        /// </summary>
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
            get => _isFinished;
            set => SetProperty(ref _isFinished, value);
        }

        public bool IsReset
        {
            get => _isReset;
            set => SetProperty(ref _isReset, value);
        }

        /// <summary>
        /// Never returns null: on first read the getter creates an empty collection if none has
        /// been assigned.
        /// </summary>
        public ObservableCollection<ClientLaneController> LaneControllers
        {
            get => _laneControllers ?? (_laneControllers = new ObservableCollection<ClientLaneController>());
            set => SetProperty(ref _laneControllers, value);
        }


        /// <summary>
        /// OnResetEvent sets this to the heat that was current when a finished race was reset, with
        /// each lane's IsActive copied from its controller.
        /// </summary>
        public SwimHeat LastCompletedHeat { get; set; }

        public LaneMapping OnScreenLaneMapping
        {
            get => _onScreenLaneMapping;
            set => SetProperty(ref _onScreenLaneMapping, value);
        }


        /// <summary>
        /// NextEvent, PreviousEvent and CanPreviousEvent find this in the Order-sorted event list
        /// with IndexOf, so it must equal an element of CurrentSession.Events; otherwise its
        /// position counts as -1.
        /// </summary>
        public SwimEvent SelectedEvent
        {
            get => _selectedEvent;
            set => SetProperty(ref _selectedEvent, value);
        }

        /// <summary>
        /// If this is set, while EventHeatChangeEnabled is true, to text that parses as an integer,
        /// that event number is selected or created; any other text is ignored by its handler.
        /// </summary>
        public string SelectedEventTitle
        {
            get => _selectedEventTitle;
            set => SetProperty(ref _selectedEventTitle, value);
        }

        /// <summary>
        /// Global swimming settings cached from the server. They are refreshed on connect and on
        /// session-settings changes, and CreateNewSession fetches them if they are still null.
        /// </summary>
        public SwimmingSettings Settings { get; set; }

        /// <summary>
        /// Real start time from the last accepted start notification; NewRace copies it into
        /// CurrentHeat.StartTime when it starts lanes.
        /// </summary>
        private DateTime StartTime { get; set; }

        /// <summary>
        /// Asked from the manager on every access, not cached, so it follows the manager's current
        /// connection and may be null where the code checks for that.
        /// </summary>
        private ISwimmingTimerClient TimerClient => _timerClientManager.GetCurrentConnection<ISwimmingTimerClient>();

        public void AcceptAllBackups()
        {
            // The flagged lanes are collected into a list first, so the filter runs once before
            // any promotion changes a lane's flag.
            foreach (var laneController in LaneControllers.Where(l => l.IsBackupFlagged).ToList())
            {
                laneController.PromoteBackupTimeCommand.Execute();
            }
        }


        /// <summary>
        /// Appends one SwimEvent per default sequence item, numbered and ordered from 1 in sequence
        /// order regardless of events already present; three items get EventNumber and Order 1, 2
        /// and 3.
        /// </summary>
        private static void AddDefaultEventsToSession(Session session,
            IEnumerable<DefaultEventSequenceItem> sequenceItems)
        {
            var eventNumber = 1;
            var order = 1;
            foreach (var item in sequenceItems)
            {
                var se = item.AsSwimEvent();
                // Pool unit and length come from the session settings. The start end is
                // EvenLengthRaceStartEnd or OddLengthRaceStartEnd, depending on whether the event
                // has an even number of lengths.
                se.PoolUnit = session.Settings.PoolUnit;
                se.PoolLength = session.Settings.PoolLength;
                se.StartEnd = se.EvenLengthCount
                    ? session.Settings.EvenLengthRaceStartEnd
                    : session.Settings.OddLengthRaceStartEnd;

                se.EventNumber = eventNumber++;
                se.Order = order++;

                session.Events.Add(se);
            }
        }

        /// <summary>
        /// Recomputes which lanes are active and which are turned off from the current session
        /// settings. CurrentSession must have a PerCourseLaneMappings entry at index CourseId - 1.
        /// </summary>
        private void AdjustLanesAfterSettingsChange()
        {
            foreach (var laneController in LaneControllers)
            {
                // A lane is active when its number is at most LanesInPool; with 8 lanes in the
                // pool, lanes 1 to 8 become active and higher ones inactive. The dummy lane's -1
                // passes this test for any non-negative LanesInPool, so it stays active.
                laneController.IsActive =
                    laneController.Lane.LaneNumber <=
                    CurrentSession.Settings.PerCourseLaneMappings[CourseId - 1].LanesInPool;
                // AlwaysOffLanes lists lane numbers switched off for the session; this applies to
                // active and inactive lanes alike.
                laneController.Lane.IsTurnedOff =
                    CurrentSession.Settings.AlwaysOffLanes.Contains(laneController.Lane.LaneNumber);
            }
        }

        private bool CanDisqualify(Lane lane)
        {
            return GetLaneController(lane)?.DqCommand.CanExecute() ?? false;
        }

        private bool CanFinishArm(Lane lane)
        {
            return GetLaneController(lane)?.FinishArmCommand.CanExecute() ?? false;
        }

        /// <summary>
        /// Same lookup as GetLaneController, written out; the lane's MinusTouchCommand is queried
        /// with a null parameter.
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

        /// <summary>
        /// Reports whether a previous event can be reached: the selected event is not first in
        /// Order sequence, or the event number is not 1, in which case PreviousEvent creates event
        /// EventNumber - 1.
        /// </summary>
        public bool CanPreviousEvent()
        {
            if (CurrentSession?.Events == null || !CurrentSession.Events.Any())
            {
                return false;
            }

            var sequenceList = CurrentSession.Events.OrderBy(evt => evt.Order).ToList();

            var positionOfSelectedEvent = SelectedEvent == null ? -1 : sequenceList.IndexOf(SelectedEvent);

            // Example: SelectedEvent at position 0 with EventNumber 3 gives -1 >= 0 false but 3 !=
            // 1, so true; position 0 with EventNumber 1 gives false. A SelectedEvent missing from
            // the list also counts as position -1.
            return positionOfSelectedEvent - 1 >= 0 || EventNumber != 1;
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
        /// Handles the server's event/heat notification. It re-enables CanChangeEventOrHeat, builds
        /// or updates the race for the new event and heat, then raises EventHeatChanged with
        /// alreadyUsed defaulting to false.
        /// </summary>
        private async Task ChangeCurrentEventHeat(int eventNumber, int heatNumber,
            bool? alreadyUsed)
        {
            // Waiting here holds this step back while OnEventSequenceUpdatedEvent owns the
            // semaphore. As a result, CanChangeEventOrHeat is not set true in the middle of a
            // sequence rebuild that turned it off.
            await _eventHeatSemaphore.WaitAsync().ConfigureAwait(true);
            try
            {
                CanChangeEventOrHeat = true;
            }
            finally
            {
                _eventHeatSemaphore.Release();
            }

        
            // Negative numbers leave the race untouched but still re-enable the event/heat
            // controls above; SetSessionFirstTime passes -1 for numbers the server leaves empty.
            if (eventNumber < 0 || heatNumber < 0)
            {
                return;
            }

            try
            {
                // Without a heat object yet, the full race is built from server data; otherwise
                // the existing CurrentHeat is updated in place.
                if (CurrentHeat == null)
                {
                    await NewRace().ConfigureAwait(false);
                }
                else
                {
                    await SetCurrentEventHeat(eventNumber, heatNumber).ConfigureAwait(false);
                }
                
                // Raised through the UI thread because the awaits above use ConfigureAwait(false)
                // and may resume elsewhere.
                _execute.OnUIThread(()=>
                    {
                        EventHeatChanged?.Invoke(this, new GenericEventArgs<int, int, bool>(eventNumber, heatNumber, alreadyUsed ?? false));
                    }
                );
            }
            catch (Exception e)
            {
                _logger.LogErrorWithCallerName(e, "{0}|", nameof(ChangeCurrentEventHeat));
                throw;
            }
        }
        /// <summary>
        /// Loads a session with its events, meet, settings and per-course lane mappings and makes
        /// it current. It then makes sure the server has a current event and heat for this course,
        /// and finally clears lane data on both sides.
        /// </summary>
        private async Task ChangeCurrentSession(int sessionId)
        {
            try
            {
                var session = await TimerClient.GetSessionAsync(sessionId,
                    "Events",
                    SessionNavigationProperties.SwimMeet.ToString(),
                    SessionNavigationProperties.Settings.ToString(),
                    $"{SessionNavigationProperties.Settings.ToString()}.{SessionSettingsNavigationProperties.PerCourseLaneMappings.ToString()}").ConfigureAwait(true);
                // An unknown session id leaves everything as it was.
                if (session == null)
                {
                    return;
                }

                // Turned off so that code reacting to CurrentSessionChanged sends no event or heat
                // changes during the switch; it is turned back on once the server's event and heat
                // are set.
                EventHeatChangeEnabled = false;
                CurrentSession = session;
                CurrentSessionChanged?.Invoke(this,
                    new GenericEventArgs<Session>(session));

                // Asks which event and heat the server has current for this course, so they are
                // kept if the new session has that event.
                var currentServerEvent = await TimerClient.GetCurrentEventHeatAsync(new GetCurrentEventHeatInfo(CourseId));

                // With no server event number, the session's lowest-numbered event is used;
                // otherwise the event with the server's number, if the session has it.
                var matchingEvent = currentServerEvent.EventNumber == null
                        ? CurrentSession.Events.OrderBy(evt => evt.EventNumber).FirstOrDefault()
                        : CurrentSession.Events
                            .FirstOrDefault(e => e.EventNumber == currentServerEvent.EventNumber.Value);

                // A session without a usable event gets one created on the server with event
                // number 1.
                if (matchingEvent == null)
                {
                    matchingEvent = await TimerClient.CreateEventAsync(new CreateEventInfo(CourseId, 1, -1))
                        .ConfigureAwait(true);
                }

                
                // The heat defaults to 1 when the server reports none: server event 4 with no heat
                // selects event 4, heat 1.
                await TimerClient.SetCurrentEventHeatAsync(
                        new SetCurrentEventHeatInfo(CourseId, matchingEvent.Id, currentServerEvent?.HeatNumber ?? 1)).ConfigureAwait(true);

                EventHeatChangeEnabled = true;

                // Lanes are cleared on the server, and splits in every local lane controller, the
                // dummy lane's included.
                await TimerClient.ClearLanesAsync(new ClearLanesInfo(CourseId));
                LaneControllers.ForEach(lc =>
                {
                    lc.ClearSplits();
                });
            }
            catch (Exception e)
            {
                _logger.LogErrorWithCallerName(e, "{0}|", nameof(ChangeCurrentSession));
                throw;
            }
        }
        /// <summary>
        /// Closes the final-time backup popup on every lane.
        /// </summary>
        public void ClosePopups()
        {
            foreach (var laneController in LaneControllers)
            {
                laneController.FinalTimeBackupPopupOpen = false;
            }
        }

        /// <summary>
        /// Builds an unsaved Session from the new-session dialog data, copying the global defaults
        /// into session-specific settings; the caller saves it.
        /// </summary>
        private async Task<Session> CreateNewSession(INewSessionData newSessionViewModel,
            DateTime? startDate)
        {
            // Without an explicit number, the session is numbered one past the highest in the
            // selected meet: sessions 1 to 3 give 4, and no selected meet gives 1.
            var session = new Session
            {
                StartTime = startDate,
                SessionNumber = newSessionViewModel.SessionNumber ?? (newSessionViewModel.SelectedMeet?.Sessions?
                    .Max(s => s.SessionNumber) ?? 0) + 1,
                Tag = newSessionViewModel.SessionTag
            };

            // Records the chosen serial course mapping id for the current course, or 0 when none
            // is chosen; a positive id later decides whether a lane mapping is activated.
            session.SetSerialCourseConfigId(ClientConstants.CurrentCourseId,
                newSessionViewModel.SelectedCourseMapping?.Id ?? 0);

            
            // Settings are fetched only if nothing was cached by a connect or settings-change
            // notification.
            Settings ??= await TimerClient.GetSwimmingSettingsAsync(SwimmingSettingsNavigationProperties.ScoreboardMappings.ToString())
                .ConfigureAwait(false);
            //Now we initialize what we need from the settings to create our Session's settings
            session.Settings = new SessionSpecificSettings
            {
                AlwaysOffLanes = Settings.DefaultAlwaysOffLanes,
                FirstLane = Settings.DefaultFirstLane,
                PoolLength = Settings.DefaultPoolLength,
                PoolUnit = Settings.DefaultPoolUnit,
                TimingResolution = Settings.TimingResolution,
                PadDelayAtStart = Settings.PadDelayAtStart,
                NearEndPadDelay = Settings.NearEndPadDelay,
                FarEndPadDelay = Settings.FarEndPadDelay,
                RelayJudgingInterval = Settings.RelayJudgingInterval,
                BackupComparisonInterval = Settings.BackupComparisonInterval,
                BackupButtonAdjustment = Settings.BackupButtonAdjustment,
                NearEndPrimaryFinish = Settings.NearEndPrimaryFinish,
                FarEndPrimaryFinish = Settings.FarEndPrimaryFinish,
                NearEndRelayJudgingDevice = Settings.NearEndRelayJudgingDevice,
                FarEndRelayJudgingDevice = Settings.FarEndRelayJudgingDevice,
                OddLengthRaceStartEnd = Settings.OddLengthRaceStartEnd,
                EvenLengthRaceStartEnd = Settings.EvenLengthRaceStartEnd,
                RecordBackupSplits = Settings.RecordBackupSplits,
                PromoteInputsFarEnd = Settings.PromoteInputsFarEnd,
                PromoteInputsNearEnd = Settings.PromoteInputsNearEnd,
                SplitDisplayTime1 = Settings.SplitDisplayTime1,
                SplitDisplayTime2 = Settings.SplitDisplayTime2,
                PostIntermediatePlaces = Settings.PostIntermediatePlaces,
                ScoreboardSplits = Settings.ScoreboardSplits,
                ShowStartReactionTimes = Settings.ShowStartReactionTimes,
                AutomaticallyAdjustLaneMalfunction = Settings.AutomaticallyAdjustLaneMalfunction,
                ScoreboardMappings = new NotifyingObservableCollection<SessionSpecificScoreboardMapping>(
                    Settings.ScoreboardMappings.Select(m => m.CloneSessionSpecifc())),
                DisableStartReactionForBackstroke = Settings.DisableStartReactionForBackstroke,
                ClearLanesOnNextRace = Settings.ClearLanesOnNextRace,
                EmulateTenLaneNumber = Settings.EmulateTenLaneNumber,
                LengthsCountDirection = Settings.LengthsCountDirection,
                ModuleOrder = Settings.ModuleOrder,
                ModulesUsed = Settings.ModulesUsed,
                Use24HourClock = Settings.Use24HourClock,
                ShowSecondsOnTimeOfDay = Settings.ShowSecondsOnTimeOfDay,
                NameCasing = Settings.NameCasing,
                NameFormat = Settings.NameFormat,
                RecordFlag = Settings.RecordFlag,
                ScoreboardIntensity = Settings.ScoreboardIntensity,
                ScoreboardPhasingTime = Settings.DefaultScoreboardPhasingTime,
                ScoreboardPhasingEnabled = Settings.DefaultScoreboardPhasingEnabled,
                ScoreboardSingleLineStepTime = Settings.DefaultScoreboardSingleLineStepTime,
                ScoreboardSingleLineIncludePlaceOrder = Settings.DefaultScoreboardSingleLineIncludePlaceOrder,
                ScoreboardSingleLineStepCount = Settings.DefaultScoreboardSingleLineStepCount,
                ScoreboardSingleLineModuleList = Settings.DefaultScoreboardSingleLineModuleList,
                MissedTouchWarning = Settings.MissedTouchWarning,
                OnlyUseBackstrokeStartReactionForBackstrokeEvents = Settings.OnlyUseBackstrokeStartReactionForBackstrokeEvents,
                ScoreboardDisplayForMissedFinish = Settings.ScoreboardDisplayForMissedFinish,
                BlankRunningTime = Settings.BlankRunningTime,
                SkipBlanksWhilePhasing = Settings.DefaultSkipBlanksWhilePhasing,
                KeepTimesOnBoardForOffLanesAfterReset = Settings.KeepTimesOnBoardForOffLanesAfterReset,
                DefaultFarEndOptions = Settings.DefaultFarEndOptions,
                DefaultFarEndRelay = Settings.DefaultFarEndRelay,
                DefaultFarEndMaxRaceDistance = Settings.DefaultFarEndMaxRaceDistance,
                PerCourseLaneMappings = new List<PerCourseLaneMapping>
                        {
                            new PerCourseLaneMapping
                            {
                                // Four mappings, for courses 1 to 4, are created in that order, so
                                // a course's list index is CourseId - 1, as
                                // AdjustLanesAfterSettingsChange and NewRace expect. All four
                                // start with the same defaults.
                                CourseId = 1,
                                LanesInPool = Settings.DefaultLanesInPool,
                                NearEndLaneMapping = Settings.DefaultLaneMapping,
                                FarEndLaneMapping = Settings.DefaultFarEndLaneMapping,
                                NearEndAdvancedLaneMappingString = Settings.NearEndAdvancedLaneMappingString,
                                FarEndAdvancedLaneMappingString = Settings.FarEndAdvancedLaneMappingString
                            },
                            new PerCourseLaneMapping
                            {
                                CourseId = 2,
                                LanesInPool = Settings.DefaultLanesInPool,
                                NearEndLaneMapping = Settings.DefaultLaneMapping,
                                FarEndLaneMapping = Settings.DefaultFarEndLaneMapping,
                                NearEndAdvancedLaneMappingString = Settings.NearEndAdvancedLaneMappingString,
                                FarEndAdvancedLaneMappingString = Settings.FarEndAdvancedLaneMappingString
                            },
                            new PerCourseLaneMapping
                            {
                                CourseId = 3,
                                LanesInPool = Settings.DefaultLanesInPool,
                                NearEndLaneMapping = Settings.DefaultLaneMapping,
                                FarEndLaneMapping = Settings.DefaultFarEndLaneMapping,
                                NearEndAdvancedLaneMappingString = Settings.NearEndAdvancedLaneMappingString,
                                FarEndAdvancedLaneMappingString = Settings.FarEndAdvancedLaneMappingString
                            },
                            new PerCourseLaneMapping
                            {
                                CourseId = 4,
                                LanesInPool = Settings.DefaultLanesInPool,
                                NearEndLaneMapping = Settings.DefaultLaneMapping,
                                FarEndLaneMapping = Settings.DefaultFarEndLaneMapping,
                                NearEndAdvancedLaneMappingString = Settings.NearEndAdvancedLaneMappingString,
                                FarEndAdvancedLaneMappingString = Settings.FarEndAdvancedLaneMappingString
                            }
                        },
                UseChampionshipSeedingForMmData = Settings.UseChampionshipSeedingForMmData
            };

            // When a positive serial course mapping is chosen, the current course's lane count
            // comes from that mapping, or the default if the mapping gives none.
            if (session.GetSerialCourseConfigId(ClientConstants.CurrentCourseId) > 0)
            {
                session.Settings.PerCourseLaneMappings[ClientConstants.CurrentCourseId - 1].LanesInPool = 
                    newSessionViewModel.SelectedCourseMapping?.LaneCount ?? Settings.DefaultLanesInPool;
            }

            // The chosen course overrides the default pool: MetersLong gives 50 meters, YardsLong
            // 25 yards and MetersShort 25 meters; any other value keeps the defaults copied above.
            switch (newSessionViewModel.SelectedLengthAndUnit)
            {
                case AvailableCourse.MetersLong:
                    session.Settings.PoolLength = 50;
                    session.Settings.PoolUnit = PoolUnit.Meters;
                    break;

                case AvailableCourse.YardsLong:
                    session.Settings.PoolLength = 25;
                    session.Settings.PoolUnit = PoolUnit.Yards;
                    break;

                case AvailableCourse.MetersShort:
                    session.Settings.PoolLength = 25;
                    session.Settings.PoolUnit = PoolUnit.Meters;
                    break;
            }

            return session;
        }

        /// <summary>
        /// Applies race options pushed by the server to the current heat; ignored when no heat
        /// exists yet.
        /// </summary>
        public void CurrentRaceOptionsChangedEvent(CurrentRaceOptionsChangedEventInfo info)
        {
            if (CurrentHeat == null)
            {
                return;
            }

            CurrentHeat.RaceOptions = info.RaceOptions;
        }

        public event EventHandler<GenericEventArgs<Session>> CurrentSessionChanged;


        /// <summary>
        /// Other session property changes are ignored; a FirstLane change makes every lane
        /// controller refresh its lane number.
        /// </summary>
        private void CurrentSessionOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == nameof(Session.FirstLane))
            {
                RefreshLaneNumbers();
            }
        }

        private void Disqualify(Lane lane)
        {
            GetLaneController(lane)?.DqCommand.Execute();
        }


        /// <summary>
        /// Sends an edited finish time for one lane of this course to the server. A null time is
        /// passed on as is, and failures are logged and rethrown.
        /// </summary>
        public async Task EditFinishTime(int laneNumber, TimeSpan? time)
        {
            try
            {
                await TimerClient.SetLaneFinishTimeAsync(new SetLaneFinishTimeInfo(CourseId, laneNumber, time))
                    .ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logger.LogErrorWithCallerName(e, "{0}|", nameof(EditFinishTime));
                throw;
            }
        }

        public event EventHandler<GenericEventArgs<int, int, bool>> EventHeatChanged;

        /// <summary>
        /// Turns the far-end pad option on or off for the current race by sending the heat's
        /// options with FarEndPadEnabled set or cleared, other flags unchanged.
        /// </summary>
        public async Task FarEndSplitsChanged(bool farEndPadsOn)
        {
            var options = RaceOptions.Undefined;
            if (CurrentHeat != null)
            {
                // OR adds the flag, and AND with its complement removes only that flag. With no
                // current heat, RaceOptions.Undefined is sent instead.
                options = farEndPadsOn
                    ? CurrentHeat.RaceOptions | RaceOptions.FarEndPadEnabled
                    : CurrentHeat.RaceOptions & ~RaceOptions.FarEndPadEnabled;
            }

            try
            {
                await TimerClient.ChangeCurrentRaceOptionsAsync(
                    new ChangeCurrentRaceOptionsInfo(CourseId, options)).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logger.LogErrorWithCallerName(e, "{0}|", nameof(FarEndSplitsChanged));
                throw;
            }
        }


        private void FinishArm(Lane lane)
        {
            GetLaneController(lane)?.FinishArmCommand.Execute();
        }

        /// <summary>
        /// Arms the finish on every real active lane that has not finished and has no backup time
        /// A, B or C; a lane with any backup time is skipped.
        /// </summary>
        public void FinishArmAll()
        {
            foreach (var laneController in LaneControllers.ToList()
                         .Where(lc => lc.IsActive && lc.Lane.LaneNumber != -1 && !lc.IsFinished && (lc.Lane.BackupATime == null && lc.Lane.BackupBTime == null && lc.Lane.BackupCTime == null)))
            {
                _logger.LogDebug($"Calling {nameof(FinishArmAll)} on Lane {laneController.Lane.LaneNumber}");
                laneController.FinishArmCommand.Execute();
            }
        }

        /// <summary>
        /// Finds a controller by lane number; lane -1 finds the dummy lane, and a null lane returns
        /// null.
        /// </summary>
        private ClientLaneController GetLaneController(Lane lane)
        {
            return lane == null ? null : LaneControllers.FirstOrDefault(lc => lc.Lane.LaneNumber == lane.LaneNumber);
        }

        /// <summary>
        /// Copies near-end and far-end timing status and the turned-off state from the server's
        /// heat status onto the matching lane controllers.
        /// </summary>
        private async Task GetLaneStatusFromServer()
        {
            try
            {
                var statusInfo = new GetCurrentSwimHeatStatusInfo(CourseId);
                var heatStatusList = await TimerClient.GetCurrentSwimHeatStatusAsync(statusInfo).ConfigureAwait(true);
                // An inner join on lane number: controllers without a server entry, and server
                // entries without a controller, are both left out.
                foreach (var (controller, serverLaneStatus) in LaneControllers.ToList().Join(heatStatusList,
                             controller => controller.Lane?.LaneNumber, lane => lane.LaneNumber,
                             (controller, lane) => (controller, lane)))
                {
                    controller.NearEndTimingStatus = serverLaneStatus.NearEndTimingStatus;
                    controller.FarEndTimingStatus = serverLaneStatus.FarEndTimingStatus;
                    controller.Lane.IsTurnedOff = serverLaneStatus.IsTurnedOff;
                }
            }
            catch (Exception e)
            {
                _logger.LogErrorWithCallerName(e, "{0}|", nameof(GetLaneStatusFromServer));
                throw;
            }
        }

        /// <summary>
        /// Registers this client for the course and reports whether the server's current heat is
        /// running.
        /// </summary>
        public async Task<bool> GetRaceRunningStatus()
        {
            try
            {
                await TimerClient.RegisterControlForCourseAsync(new RegisterControlForCourseInfo(CourseId))
                    .ConfigureAwait(true);
                var currentHeatFromServer =
                    await TimerClient.GetCurrentSwimHeatAsync(new GetCurrentSwimHeatInfo(CourseId)).ConfigureAwait(true);
                // No heat from the server counts as not running.
                return currentHeatFromServer?.IsRunning ?? false;
            }
            catch (Exception ex)
            {
                // Any failure is logged as a warning and reported as not running instead of being
                // rethrown.
                _logger.LogWarningWithCallerName(ex.Message, "{0}|{1}", nameof(GetRaceRunningStatus));
                return false;
            }
        }


        /// <summary>
        /// Fetches each lane's start reaction time from the server and hands it to the matching
        /// lane controller; lane numbers without a controller are ignored.
        /// </summary>
        private async Task GetStartReactionsFromServer()
        {
            try
            {
                var current = new GetCurrentStartReactionsInfo(CourseId);
                var startReactions =
                    await TimerClient.GetCurrentStartReactionsAsync(current).ConfigureAwait(true);
                foreach (var (laneNumber, time) in startReactions)
                {
                    var laneController =
                        LaneControllers.FirstOrDefault(lc => lc.Lane.LaneNumber == laneNumber);
                    laneController?.SetStartReaction(time);
                }
            }
            catch (Exception e)
            {
                _logger.LogErrorWithCallerName(e, "{0}|", nameof(GetStartReactionsFromServer));
                throw;
            }
        }


        internal void InvokeNewSplitArrived()
        {
            NewSplitArrived?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Recomputes BackupsAreFlagged from all lanes whenever one lane's IsBackupFlagged changes;
        /// other property changes are ignored.
        /// </summary>
        private void LaneControllerOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(ClientLaneController.IsBackupFlagged))
            {
                return;
            }

            BackupsAreFlagged = LaneControllers?.Any(lc => lc.IsBackupFlagged) ?? false;
        }

        public event EventHandler LanesChanged;

        /// <summary>
        /// Requests a manual start for this course. As an async void event handler, it catches and
        /// logs failures so they do not escape to the calling context.
        /// </summary>
        private async void ManualStart(bool obj)
        {
            if (TimerClient == null)
            {
                return;
            }

            try
            {
                await TimerClient
                    .CurrentManualStartAsync(new CurrentCourseManualStartInfo(CourseId));
            }
            catch (Exception ex)
            {
                _logger.LogErrorWithCallerName(ex, "{0}|", nameof(ManualStart));
            }
        }

        /// <summary>
        /// Asks the user before applying a minus touch, offering minus touch with split arm, minus
        /// touch alone, or cancel.
        /// </summary>
        private async void MinusTouch(Lane lane)
        {
            if (lane == null)
            {
                return;
            }

            var laneController = LaneControllers.FirstOrDefault(lc => lc.Lane.LaneNumber == lane.LaneNumber);
            if (laneController == null)
            {
                return;
            }

            // The lane's own CanExecute is checked first, so no question is shown for a lane that
            // cannot take a minus touch.
            var canMinusTouch = laneController.MinusTouchCommand.CanExecute(null);
            if (!canMinusTouch)
            {
                return;
            }

            var response = await _dialogService
                .ShowQuestionWithAnswersAsync($"{Resources.MinusTouch} {Resources.Lane} {laneController.Lane.LaneNumber}?", $"{Resources.MinusTouch} & {Resources.SplitArm}", $"{Resources.MinusTouch}", Resources.Cancel)
                .ConfigureAwait(true);
            // The dialog's answer, cancel included, is passed unchanged to the lane's command,
            // which decides what to do with it.
            laneController.MinusTouchCommand.Execute(response);
        }

        /// <summary>
        /// Builds a fresh CurrentHeat from the server's current event, heat and lane status and
        /// loads it into the lane controllers. When a start end is given, it also starts each
        /// joined lane.
        /// </summary>
        public async Task NewRace(TimingEventEnd startEnd = TimingEventEnd.Undefined)
        {
            _logger.LogInformation($"Creating race from Server event");
            try
            {
                // The three requests run concurrently; after Task.WhenAll, Result returns without
                // blocking.
                var currentEvenTask = TimerClient.GetCurrentSwimEventAsync(new GetCurrentSwimEventInfo(CourseId));
                var currentHeatTask = TimerClient.GetCurrentSwimHeatAsync(new GetCurrentSwimHeatInfo(CourseId, SwimHeatNavigationProperties.Lanes.ToString()));
                var currentHeatStatusTask = TimerClient.GetCurrentSwimHeatStatusAsync(new GetCurrentSwimHeatStatusInfo(CourseId));

                await Task.WhenAll(currentEvenTask, currentHeatTask, currentHeatStatusTask).ConfigureAwait(false);

                var currentEventFromServer = currentEvenTask.Result;
                var currentHeatFromServer = currentHeatTask.Result;
                var currentHeatStatus = currentHeatStatusTask.Result;

                // All property and collection updates happen on the UI thread, because the await
                // above may have resumed elsewhere.
                _execute.OnUIThread(() =>
                {
                    _logger.LogInformation($"Server Race {currentEventFromServer.Id} {currentEventFromServer.DescriptionString}");
                    CurrentEvent = currentEventFromServer;
                    // The handlers are gated off while EventNumber, HeatNumber, SelectedEvent and
                    // SelectedEventTitle are copied from the server, so these assignments do not
                    // send the same change back.
                    EventHeatChangeEnabled = false;
                    EventNumber = currentEventFromServer.EventNumber;

                    HeatNumber = currentHeatFromServer.HeatNumber;

                    // SelectedEvent is matched by Id to the instance in the session's list, so
                    // position lookups in NextEvent and PreviousEvent work. When the session lacks
                    // the event, the title falls back to the bare number, such as 7.
                    SelectedEvent = CurrentSession.Events?.ToList().FirstOrDefault(e => e.Id == CurrentEvent.Id);
                    SelectedEventTitle = SelectedEvent?.NumberDescriptionAndRound ?? EventNumber.ToString();

                    EventHeatChangeEnabled = true;

                    // Start and finish ends come from the event and everything else from the
                    // server heat; Lanes is filled below.
                    CurrentHeat = new SwimHeat
                    {
                        Distance = currentHeatFromServer.Distance,
                        PoolUnit = currentHeatFromServer.PoolUnit,
                        PoolLength = currentHeatFromServer.PoolLength,
                        TimingResolution = currentHeatFromServer.TimingResolution,
                        FirstLane = currentHeatFromServer.FirstLane,
                        RaceNumber = currentHeatFromServer.RaceNumber,
                        IsRelay = currentHeatFromServer.IsRelay,
                        StartTime = currentHeatFromServer.StartTime,
                        RaceOptions = currentHeatFromServer.RaceOptions,
                        SwimEvent = CurrentEvent,
                        HeatNumber = currentHeatFromServer.HeatNumber,
                        StartEnd = CurrentEvent.StartEnd,
                        FinishEnd = CurrentEvent.FinishEnd,
                        StartType = currentHeatFromServer.StartType
                    };

                    // Joins controllers to server lanes, then to lane statuses, on lane number. A
                    // lane missing from either server list is left untouched, and the dummy lane
                    // takes part only if the server returns lane -1.
                    var laneDetails = LaneControllers.ToList().Join(currentHeatFromServer.Lanes,
                            laneController => laneController.Lane.LaneNumber, lane => lane.LaneNumber,
                            (laneController, lane) => (laneController, lane)).Join(currentHeatStatus, tuple => tuple.laneController.Lane.LaneNumber,
                                                    laneStatus => laneStatus.LaneNumber,
                                                    (tuple, status) => (tuple.laneController, tuple.lane, status)).ToArray();

                    // The dummy lane is pointed at the new heat directly, independent of the join.
                    var dummyController =
                        LaneControllers.FirstOrDefault(lc => lc.Lane.LaneNumber == -1);

                    if (dummyController?.Lane != null)
                    {
                        dummyController.Lane.SwimHeat = CurrentHeat;
                    }

                    foreach (var (laneController, incomingLane, serverLaneStatus) in laneDetails)
                    {
                        // Each lane starts the race with no completed lengths, no time warning and
                        // the new heat's required lengths.
                        laneController.UpdateLaneData(incomingLane);
                        laneController.LengthsCompleted = 0;
                        laneController.IsTimeWarning = false;
                        laneController.Lane.SwimHeat = CurrentHeat;
                        laneController.Lane.LengthsRequired = CurrentHeat.Lengths;
                        laneController.Lane.AthleteId = incomingLane?.AthleteId;
                        laneController.Lane.AthleteStatus = incomingLane?.AthleteStatus ?? AthleteStatus.Undefined;
                        // Relay swimmers are copied into new RelayAthlete objects that point back
                        // to this controller's Lane; their athletes are resolved further down.
                        laneController.Lane.RelayAthletes = incomingLane != null
                            ? incomingLane.RelayAthletes?.Select(r => new RelayAthlete
                            {
                                AthleteId = r.AthleteId,
                                ExchangePosition = r.ExchangePosition,
                                LaneId = r.LaneId,
                                Lane = laneController.Lane
                            }).ToObservableCollection()
                            : laneController.Lane.RelayAthletes;

                        // The controller's own Lane object is added, so the heat and the
                        // controller share one lane instance.
                        CurrentHeat.Lanes.Add(laneController.Lane);

                        // Activity follows the current course's LanesInPool, as in
                        // AdjustLanesAfterSettingsChange.
                        laneController.IsActive = laneController
                            .Lane.LaneNumber <= CurrentSession.Settings.PerCourseLaneMappings[CourseId - 1].LanesInPool;

                        laneController.NearEndTimingStatus = serverLaneStatus?.NearEndTimingStatus ?? TimingStatus.Undefined;
                        laneController.FarEndTimingStatus = serverLaneStatus?.FarEndTimingStatus ?? TimingStatus.Undefined;

                        _execute.OnUIThread(laneController.ClearSplits);

                        // Only for a start notification: the heat takes the real start time
                        // recorded by OnRaceStartedEvent, and the lane is started from the given
                        // end.
                        if (startEnd != TimingEventEnd.Undefined)
                        {
                            CurrentHeat.StartTime = StartTime;
                            laneController.Start(startEnd);
                        }

                        // Inactive lanes get no athlete data.
                        if (!laneController.IsActive)
                            continue;

                        // An individual lane with an athlete id gets that athlete. Relay lanes and
                        // lanes without an id go on to resolve each relay swimmer and that
                        // swimmer's team.
                        if (!CurrentHeat.IsRelay && laneController.Lane.AthleteId != null)
                        {
                            laneController.Lane.Athlete =
                                _athletesDictionary?.GetValue(laneController.Lane.AthleteId.Value);
                            continue;
                        }

                        foreach (var relayAthlete in laneController.Lane.RelayAthletes.ToList())
                        {
                            if (relayAthlete.AthleteId != null)
                            {
                                relayAthlete.Athlete =
                                    _athletesDictionary?.GetValue(relayAthlete.AthleteId.Value);
                            }

                            if (relayAthlete.Athlete != null)
                            {
                                relayAthlete.Athlete.Team = _teamsDictionary?.GetValue(relayAthlete.Athlete.TeamId);
                            }
                        }
                    }

                    // Published after every lane is filled, so subscribers see the complete heat.
                    // The extra PropertyChanged re-notifies bindings because the setter fired
                    // before any lanes were added.
                    _eventAggregator.GetEvent<CurrentRaceChangedEvent>()
                        .Publish(CurrentHeat);
                    RaisePropertyChanged(nameof(CurrentHeat));
                    BackupsAreFlagged = false;
                });
            }
            catch (Exception e)
            {
                _logger.LogErrorWithCallerName(e, "{0}|", nameof(NewRace));
                throw;
            }
        }

        /// <summary>
        /// Creates or selects a meet and session from the new-session dialog, saves what is new to
        /// the server, and makes the session current on the server for this course.
        /// </summary>
        public async Task NewSession(INewSessionData newSessionData)
        {
            try
            {
                Session session = null;
                EventHeatChangeEnabled = false;
                // The data must select one of three cases: a new meet with a new session, a new
                // session in an existing meet, or an existing session. With none of them there is
                // no session for the server calls below.
                if (newSessionData.CreateNewMeet)
                {
                    _logger.LogInformation("Creating New Meet and Session");
                    var meet = new SwimMeet
                    {
                        Title = newSessionData.NewMeetName,
                        StartDate = newSessionData.MeetStartDate,
                        EndDate = newSessionData.MeetEndDate,
                        GoverningBody = newSessionData.GoverningBody
                    };
                    session = await CreateNewSession(newSessionData, newSessionData.SessionStartDateTime);

                    if (newSessionData.IsAddingDefaultEvents)
                    {
                        AddDefaultEventsToSession(session, newSessionData.DefaultEventSequenceItems);
                    }

                    // The meet is saved first, so its Id exists for AddSessionAsync; the session
                    // the server returns replaces the local one, default events included.
                    meet = await TimerClient.AddSwimMeetAsync(meet)
                        .ConfigureAwait(true);
                    meet.Sessions.Add(session);
                    session = await TimerClient.AddSessionAsync(session, meet.Id).ConfigureAwait(true);
                }
                else if (newSessionData.UseExistingMeet)
                {
                    _logger.LogInformation($"Using Existing Meet, Id: {newSessionData.SelectedMeet.Id}");
                    if (newSessionData.CreateNewSession)
                    {
                        _logger.LogInformation("Creating New Session");
                        session = await CreateNewSession(newSessionData, newSessionData.SessionStartDateTime);
                        // The new session is added to the dialog's meet and to a freshly loaded
                        // copy; default events are then appended and the session is saved under
                        // that meet's Id.
                        newSessionData.SelectedMeet.Sessions.Add(session);
                        var meet = await TimerClient
                            .GetSwimMeetAsync(newSessionData.SelectedMeet.Id,
                                SwimMeetNavigationProperties.Sessions.ToString()).ConfigureAwait(true);
                        meet.Sessions.Add(session);
                        if (newSessionData.IsAddingDefaultEvents)
                        {
                            AddDefaultEventsToSession(session, newSessionData.DefaultEventSequenceItems);
                        }

                        session = await TimerClient.AddSessionAsync(session, meet.Id).ConfigureAwait(true);
                    }
                    else if (newSessionData.UseExistingSession)
                    {
                        _logger.LogInformation($"Using Existing Session. Id: {newSessionData.SelectedSession.Id} ");
                        session = await TimerClient.GetSessionAsync(newSessionData.SelectedSession.Id).ConfigureAwait(true);

                        // An existing session is rewritten on the server only if a different
                        // serial course mapping was chosen for the current course.
                        if (newSessionData.SelectedCourseMapping != null && session.GetSerialCourseConfigId(ClientConstants.CurrentCourseId) != newSessionData.SelectedCourseMapping.Id)
                        {
                            session.SetSerialCourseConfigId(ClientConstants.CurrentCourseId,
                                newSessionData.SelectedCourseMapping.Id);
                            
                            session = await TimerClient.UpdateSessionAsync(new UpdateSessionInfo(session))
                                .ConfigureAwait(true);
                        }
                    }
                }

                // Detaches the old session's property handler. In this class CurrentSession is set
                // again only by ChangeCurrentSession, which runs on a CurrentSessionChangedEvent.
                CurrentSession = null;

                await TimerClient.ActivateCourseAsync(new ActivateCourseInfo(CourseId))
                    .ConfigureAwait(true);

                await TimerClient.SetCurrentSessionAsync(
                    new SetCurrentSessionInfo(CourseId, session.Id)).ConfigureAwait(true);

                // On first setup a lane mapping is activated: mapping 0 on a UDP backplane,
                // otherwise the session's serial course mapping when it is positive.
                if (newSessionData.FirstTime)
                {
                    if (TimerClient.ServerInfo.BackplaneType == BackplaneType.Udp)
                    {
                        await TimerClient
                            .ActivateLaneMappingAsync(new ActivateLaneMappingInfo(CourseId, 0))
                            .ConfigureAwait(true);
                    }
                    else
                    {
                        var theSerialConfigId = session.GetSerialCourseConfigId(ClientConstants.CurrentCourseId);
                        if (theSerialConfigId > 0)
                        {
                            _logger.LogInformation($"Setting Serial Course {theSerialConfigId}");
                            await TimerClient
                                .ActivateLaneMappingAsync(new ActivateLaneMappingInfo(CourseId, theSerialConfigId))
                                .ConfigureAwait(true);
                        }
                    }
                }

                EventHeatChangeEnabled = true;
            }
            catch (Exception e)
            {
                _logger.LogErrorWithCallerName(e, "{0}|", nameof(NewSession));
                throw;
            }
        }

        public event EventHandler<GenericEventArgs<bool?>> NewSessionNeeded;

        public event EventHandler NewSplitArrived;

        /// <summary>
        /// Moves to the event after the selected one in Order sequence, creating a new event on the
        /// server when the selection is last. The local event and heat change when
        /// ChangeCurrentEventHeat handles the server's notification.
        /// </summary>
        public async Task NextEvent()
        {
            try
            {
                if (CurrentSession?.Events == null || !CurrentSession.Events.Any())
                {
                    return;
                }

                CanChangeEventOrHeat = false;

                // Sorted by Order, not EventNumber, so the next event is the next one in running
                // order whatever its number.
                var sequenceList = CurrentSession.Events.OrderBy(evt => evt.Order).ToList();

                // With no selection the position is -1, so the first event in sequence is chosen.
                var positionOfSelectedEvent = SelectedEvent == null ? -1 : sequenceList.IndexOf(SelectedEvent);

                var nextEvent = sequenceList.ElementAtOrDefault(positionOfSelectedEvent + 1);
                // Past the end, for example a selection at the last of five positions,
                // ElementAtOrDefault(5) is null, so event EventNumber + 1 is created with
                // int.MaxValue as the third argument.
                nextEvent ??= await TimerClient
                    .CreateEventAsync(new CreateEventInfo(CourseId, EventNumber + 1, int.MaxValue))
                    .ConfigureAwait(true);

                // Heat -1 is passed, the same value every event-only change in this class sends.
                if (nextEvent != null)
                {
                    await TimerClient.SetCurrentEventHeatAsync(
                        new SetCurrentEventHeatInfo(CourseId, nextEvent.Id, -1)).ConfigureAwait(false);
                }
            }
            catch (Exception e)
            {
                _logger.LogErrorWithCallerName(e, "{0}|", nameof(NextEvent));
                throw;
            }
        }

        /// <summary>
        /// Requests heat HeatNumber + 1 of the current event; does nothing without a connection or
        /// an event.
        /// </summary>
        public async Task NextHeat()
        {
            if (TimerClient == null || CurrentEvent == null)
            {
                return;
            }

            try
            {
                CanChangeEventOrHeat = false;
                await TimerClient.SetCurrentEventHeatAsync(
                        new SetCurrentEventHeatInfo(CourseId, CurrentEvent.Id, HeatNumber + 1))
                    .ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logger.LogErrorWithCallerName(e, "{0}|", nameof(NextHeat));
                throw;
            }
        }

        /// <summary>
        /// Requests the heat numbered one above the highest heat the server has for the current
        /// event: heats 1, 2 and 4 give 5, and no heats give 1.
        /// </summary>
        public async Task NextUnusedHeat()
        {
            try
            {
                if (CurrentEvent == null)
                {
                    return;
                }

                var heats = (await TimerClient.GetSwimHeatsForEventAsync(CurrentEvent.Id).ConfigureAwait(false)).ToList();

                var unusedHeatNumber = heats.Any() ? heats.Max(h=>h.HeatNumber) +  1 : 1;

                await TimerClient.SetCurrentEventHeatAsync(
                        new SetCurrentEventHeatInfo(CourseId, CurrentEvent.Id, unusedHeatNumber))
                    .ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logger.LogErrorWithCallerName(e, "{0}|", nameof(NextUnusedHeat));
                throw;
            }
        }

        /// <summary>
        /// Refreshes the cached Settings after a connection is made. It skips this when there is no
        /// client, when the mismatch list is null, or when the list has any entry.
        /// </summary>
        private async void OnConnectedEvent(ConnectionStateInfo d)
        {
            if (TimerClient?.VersionMismatches?.Any() ?? true)
            {
                return;
            }

            try
            {
                var settings = await TimerClient.GetSwimmingSettingsAsync(SwimmingSettingsNavigationProperties.ScoreboardMappings.ToString())
                    .ConfigureAwait(false);
                
                Settings = settings;
            }
            catch (Exception ex)
            {
                _logger.LogErrorWithCallerName(ex, "{0}|", nameof(OnConnectedEvent));
            }
        }


        
        /// <summary>
        /// Server notification that the course's event or heat changed; the third element of the
        /// info is not used.
        /// </summary>
        private async void OnCurrentEventHeatChangedEvent(CurrentEventHeatChangeEventInfo info)
        {
            var (eventNumber, heatNumber, _, alreadyUsed) = info;
            try
            {
                await ChangeCurrentEventHeat(eventNumber, heatNumber, alreadyUsed).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logger.LogErrorWithCallerName(e, "{0}|", nameof(OnCurrentEventHeatChangedEvent));
            }
        }

        /// <summary>
        /// Applies a distance or pool length change from the server to the current heat and
        /// recomputes LengthsRequired on every lane controller, active or not, the dummy lane's
        /// included.
        /// </summary>
        private void OnCurrentRaceDistanceChangedEvent(CurrentRaceDistanceChangedEventInfo info)
        {
            if (CurrentHeat == null)
            {
                return;
            }

            CurrentHeat.Distance = info.Distance;
            CurrentHeat.PoolLength = info.PoolLength;
            foreach (var laneController in LaneControllers)
            {
                laneController.Lane.LengthsRequired = CurrentHeat.Lengths;
            }
        }

        /// <summary>
        /// Switches to the session the server reports as current. Failures are logged here because
        /// an async void handler cannot pass them on.
        /// </summary>
        private async void OnCurrentSessionChangedEvent(CurrentSessionChangeEventInfo info)
        {
            try
            {
                await ChangeCurrentSession(info.SessionId);
            }
            catch (Exception e)
            {
                _logger.LogErrorWithCallerName(e, "{0}|", nameof(OnCurrentSessionChangedEvent));
            }
        }

        /// <summary>
        /// User edit of EventNumber: selects the session's event with that number, or creates it on
        /// the server with the number as both numeric arguments, then asks the server to make it
        /// current.
        /// </summary>
        private async void OnEventNumberPropertyChanged(object sender,
            System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(EventNumber))
            {
                return;
            }

            if (!EventHeatChangeEnabled)
            {
                return;
            }

            try
            {
                CanChangeEventOrHeat = false;

                var foundEvent =
                    CurrentSession.Events.FirstOrDefault(swimEvent => swimEvent.EventNumber == EventNumber) ??
                    await TimerClient
                        .CreateEventAsync(new CreateEventInfo(CourseId, EventNumber, EventNumber)).ConfigureAwait(true);


                await TimerClient.SetCurrentEventHeatAsync(
                        new SetCurrentEventHeatInfo(CourseId, foundEvent.Id, -1)).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                _logger.LogErrorWithCallerName(ex, "{0}|", nameof(OnEventNumberPropertyChanged));
            }
        }


        /// <summary>
        /// Reloads the session's events after the server reports a change in event sequence, and
        /// restores the selection without sending it back to the server.
        /// </summary>
        private async void OnEventSequenceUpdatedEvent(EventSequenceUpdatedEventInfo info)
        {
            _logger.LogInformation("Received EventSequenceUpdated");
            if (CurrentSession == null)
            {
                return;
            }

            // The request starts before the semaphore wait, so the fetch overlaps the wait.
            var incomingSwimEventsTask = TimerClient.GetSwimEventsForSessionAsync(CurrentSession.Id, SwimEventNavigationProperties.RecordTimes.ToString()).ConfigureAwait(true);
            
            // Held for the whole rebuild, so ChangeCurrentEventHeat cannot re-enable the controls
            // until the list and the selection are restored.
            await _eventHeatSemaphore.WaitAsync().ConfigureAwait(true);

            try
            {
                var incomingSwimEvents = await incomingSwimEventsTask;
                EventHeatChangeEnabled = false;
                CanChangeEventOrHeat = false;

                // The selection is cleared while the list is replaced; with EventHeatChangeEnabled
                // off, this sends nothing.
                var oldSelectedEvent = SelectedEvent;
                SelectedEvent = null;

                _execute.OnUIThread(()=>
                {
                    CurrentSession.Events.Clear();
                    CurrentSession.Events.AddRange(incomingSwimEvents);
                });

                SwimEvent selectEvent = null;

                // The new selection is the same event by Id if one was selected, else the current
                // event by number, else the first event by Order. It stays null only if the new
                // list is empty.
                if (oldSelectedEvent != null)
                {
                    selectEvent =
                        CurrentSession.Events.FirstOrDefault(e =>
                            e.Id == oldSelectedEvent.Id);
                }
                else if (CurrentEvent != null)
                {
                    selectEvent =
                        CurrentSession.Events.FirstOrDefault(e =>
                            e.EventNumber == CurrentEvent.EventNumber);
                }

                selectEvent ??= CurrentSession.Events.OrderBy(e => e.Order).FirstOrDefault();


                SelectedEvent = selectEvent;
                EventHeatChangeEnabled = true;
                CanChangeEventOrHeat = true;
            }
            catch (Exception ex)
            {
                _logger.LogErrorWithCallerName(ex, "{0}|", nameof(OnEventSequenceUpdatedEvent));
            }
            finally
            {
                _eventHeatSemaphore.Release();
            }
        }

        /// <summary>
        /// User edit of HeatNumber: asks the server to make that heat of CurrentEvent current.
        /// </summary>
        private async void OnHeatNumberPropertyChanged(object sender,
            System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(HeatNumber))
            {
                return;
            }

            if (!EventHeatChangeEnabled)
            {
                return;
            }

            CanChangeEventOrHeat = false;
            try
            {
                await TimerClient.SetCurrentEventHeatAsync(
                    new SetCurrentEventHeatInfo(CourseId, CurrentEvent.Id, HeatNumber)).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                _logger.LogErrorWithCallerName(ex, "{0}|", nameof(OnHeatNumberPropertyChanged));
            }
        }

        /// <summary>
        /// Refreshes the meet's title, dates and governing body from the server after a meet edit.
        /// </summary>
        private async void OnMeetPropertiesUpdatedEvent(MeetPropertiesChangedEventInfo info)
        {
            _logger.LogDebugWithCallerName("{0}", nameof(OnMeetPropertiesUpdatedEvent));

            // The session id comes from the container's registered current session, not from
            // CurrentSession. Without a registration, or with id 0, nothing is done.
            var sessionId = _containerProvider.IsRegistered<Session>(ClientConstants.CurrentSession)
                ? _containerProvider.Resolve<Session>(ClientConstants.CurrentSession).Id
                : 0;
            if (sessionId == 0)
            {
                return;
            }

            try
            {
                var currentMeet = await TimerClient.GetSessionAsync(sessionId, SessionNavigationProperties.SwimMeet.ToString()).ConfigureAwait(true);

                // Fields are copied into the existing SwimMeet object, which keeps the same
                // instance; PropertyChanged for CurrentSession is then raised for bindings that
                // read through it.
                CurrentSession.SwimMeet.Title = currentMeet.SwimMeet.Title;
                CurrentSession.SwimMeet.StartDate = currentMeet.SwimMeet.StartDate;
                CurrentSession.SwimMeet.EndDate = currentMeet.SwimMeet.EndDate;
                CurrentSession.SwimMeet.GoverningBody = currentMeet.SwimMeet.GoverningBody;

                RaisePropertyChanged(nameof(CurrentSession));
            }
            catch (Exception ex)
            {
                _logger.LogErrorWithCallerName(ex, "{0}|", nameof(OnMeetPropertiesUpdatedEvent));
            }
        }

        /// <summary>
        /// Reacts to this object's own IsReset and CourseId changes.
        /// </summary>
        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            if (args.PropertyName == nameof(IsReset))
            {
                // Arm-all commands are available only while the race is not reset; both become
                // true once OnRaceStartedEvent sets IsReset false. The plus and minus touch
                // commands re-query CanExecute at the same time.
                CanSplitArmAll = CanFinishArmAll = !IsReset;
                UpdatePlusMinusTouchCommands();
            }
            else if (args.PropertyName == nameof(CourseId))
            {
                // Keeps every lane controller on the same course as this controller.
                LaneControllers.ForEach(lc => lc.CourseId = CourseId);
            }
        }

        /// <summary>
        /// Mirrors the server's finished flag; a finished race also raises NewSplitArrived.
        /// </summary>
        private void OnRaceFinishedEvent(RaceFinishedEventInfo info)
        {
            IsFinished = info.IsFinished;
            if (IsFinished)
            {
                InvokeNewSplitArrived();
            }
        }

        /// <summary>
        /// Starts a race locally when a closed start arrives while reset; other start notifications
        /// are ignored.
        /// </summary>
        private async void OnRaceStartedEvent(RaceStartedEventInfo startedInfo)
        {
            if (!startedInfo.IsClosed)
            {
                return;
            }

            if (!IsReset)
            {
                return;
            }

            try
            {
                // StartTime must be set before NewRace, which copies it into
                // CurrentHeat.StartTime. Clearing IsReset first also makes a further start
                // notification fail the check above while this one is handled.
                StartTime = startedInfo.RealStartTime;
                IsReset = false;
                IsFinished = false;

                await NewRace(startedInfo.TimingEventEnd).ConfigureAwait(true);

                await GetStartReactionsFromServer().ConfigureAwait(true);
            }
            catch (Exception e)
            {
                _logger.LogErrorWithCallerName(e, "{0}|", nameof(OnRaceStartedEvent));
            }
        }

        /// <summary>
        /// After a reconnect, re-registers for the course. It then either rebuilds a running race
        /// from the server's data, or sends the current event's session back to the server as
        /// current.
        /// </summary>
        private async void OnReconnectedEvent(ConnectionStateInfo d)
        {
            //trigger events to make sure we are getting event updates
            if (TimerClient?.VersionMismatches.Any() == false)
            {
                try
                {
                    await TimerClient.RegisterControlForCourseAsync(new RegisterControlForCourseInfo(CourseId))
                        .ConfigureAwait(true);

                    var currentEvent = await TimerClient
                        .GetCurrentSwimEventAsync(new GetCurrentSwimEventInfo(CourseId)).ConfigureAwait(true);
                    var currentHeat = await TimerClient
                        .GetCurrentSwimHeatAsync(new GetCurrentSwimHeatInfo(CourseId)).ConfigureAwait(true);
                    // A running heat is rebuilt with its start end, which starts lanes when that
                    // end is defined; its session, lane status, start reactions and splits are
                    // then recovered.
                    if (currentHeat?.IsRunning == true)
                    {
                        await NewRace(currentHeat.StartEnd).ConfigureAwait(true);
                        await RecoverCurrentlyRunningRace().ConfigureAwait(true);
                    }
                    else if (currentEvent != null)
                    {
                        await TimerClient
                            .SetCurrentSessionAsync(
                                new SetCurrentSessionInfo(CourseId, currentEvent.SessionId)).ConfigureAwait(true);
                    }
                }
                catch (Exception e)
                {
                    _logger.LogErrorWithCallerName(e, "{0}|", nameof(OnReconnectedEvent));
                }
            }
        }


        /// <summary>
        /// Handles a race reset: marks the controller reset, clears all backup flags and, for a
        /// finished race, keeps it as LastCompletedHeat.
        /// </summary>
        public async void OnResetEvent(RaceResetEventInfo info)
        {
            IsReset = true;
            BackupsAreFlagged = false;

            // Only a finished race is kept; resetting a race that never finished leaves
            // LastCompletedHeat as it was.
            if (IsFinished && CurrentHeat != null)
            {
                LastCompletedHeat = CurrentHeat;

                var laneDetails = LaneControllers.ToList().Join(LastCompletedHeat.Lanes,
                    laneController => laneController.Lane.LaneNumber, lane => lane.LaneNumber,
                    (laneController, lane) => (laneController, lane));

                foreach (var (laneController, lane) in laneDetails)
                {
                    lane.IsActive = laneController.IsActive;
                }
            }

            // Every lane controller, the dummy lane's included, loses its backup flag and
            // refreshes its command text.
            foreach (var laneController in LaneControllers)
            {
                laneController.IsBackupFlagged = false;
                laneController.UpdateCommandStrings();
            }
        }

        /// <summary>
        /// User choice of SelectedEvent: asks the server to make that event current. A null
        /// selection, as set during sequence updates, is ignored.
        /// </summary>
        private async void OnSelectedEventPropertyChanged(object sender,
            System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(SelectedEvent))
            {
                return;
            }

            if (!EventHeatChangeEnabled || SelectedEvent == null)
            {
                return;
            }

            CanChangeEventOrHeat = false;
            try
            {
                await TimerClient.SetCurrentEventHeatAsync(
                    new SetCurrentEventHeatInfo(CourseId, SelectedEvent.Id, -1)).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                _logger.LogErrorWithCallerName(ex, "{0}|", nameof(OnSelectedEventPropertyChanged));
            }
        }

        /// <summary>
        /// User entry in the event title: a plain integer such as 12 selects or creates event 12,
        /// while descriptive text fails int.TryParse and is ignored.
        /// </summary>
        private async void OnSelectedEventTitlePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(SelectedEventTitle))
            {
                return;
            }


            if (!EventHeatChangeEnabled || !int.TryParse(SelectedEventTitle, out var newEventNumber))
            {
                return;
            }

            _logger.LogDebug($"NewEvent: {newEventNumber}");
            CanChangeEventOrHeat = false;
            try
            {
                var foundEvent =
                    CurrentSession.Events.FirstOrDefault(swimEvent => swimEvent.EventNumber == newEventNumber) ??
                    await TimerClient
                        .CreateEventAsync(new CreateEventInfo(CourseId, newEventNumber, newEventNumber))
                        .ConfigureAwait(true);

                await TimerClient.SetCurrentEventHeatAsync(
                    new SetCurrentEventHeatInfo(CourseId, foundEvent.Id, -1)).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                _logger.LogErrorWithCallerName(ex, "{0}|", nameof(OnSelectedEventTitlePropertyChanged));
            }
        }

        /// <summary>
        /// Copies session number, start time and tag from the server into the existing
        /// CurrentSession after the session's properties change.
        /// </summary>
        private async void OnSessionPropertiesChangedEvent(SessionPropertiesChangedEventInfo info)
        {
            _logger.LogDebugWithCallerName("{0}", nameof(OnSessionPropertiesChangedEvent));

            var sessionId = 0;
            // As in the meet handler, this one first checks that a current session is registered
            // before resolving it.
            if (_containerProvider.IsRegistered<Session>(ClientConstants.CurrentSession))
            {
                sessionId = _containerProvider.Resolve<Session>(ClientConstants.CurrentSession).Id;
            }

            if (sessionId == 0)
            {
                return;
            }

            try
            {
                var currentSession = await TimerClient.GetSessionAsync(sessionId).ConfigureAwait(true);

                CurrentSession.SessionNumber = currentSession.SessionNumber;
                CurrentSession.StartTime = currentSession.StartTime;
                CurrentSession.Tag = currentSession.Tag;

                RaisePropertyChanged(nameof(CurrentSession));
            }
            catch (Exception ex)
            {
                _logger.LogErrorWithCallerName(ex, "{0}|", nameof(OnSessionPropertiesChangedEvent));
            }
        }

        /// <summary>
        /// Refreshes the global settings and the current session's settings, and lays the lanes out
        /// again only while the race is reset.
        /// </summary>
        private async void OnSessionSettingsChangedEvent(SessionSettingsChangedEventInfo info)
        {
            _logger.LogInformationWithCallerName("{0}", nameof(OnSessionSettingsChangedEvent));
            try
            {
                var swimmingSettings = await TimerClient.GetSwimmingSettingsAsync(SwimmingSettingsNavigationProperties.ScoreboardMappings.ToString()).ConfigureAwait(true);
                
                Settings = swimmingSettings;

                var currentSession = await TimerClient.GetSessionAsync(CurrentSession.Id,
                    SessionNavigationProperties.Settings.ToString(),
                    $"{SessionNavigationProperties.Settings.ToString()}.{SessionSettingsNavigationProperties.PerCourseLaneMappings.ToString()}").ConfigureAwait(true);

                CurrentSession.Settings = currentSession.Settings;

                // The container's registered session gets the same settings object, so both copies
                // of the current session agree.
                _containerProvider.Resolve<Session>(ClientConstants.CurrentSession).Settings = currentSession
                    .Settings;

                // A running race keeps its active lanes; LanesChanged is raised only when lanes
                // were adjusted.
                if (!IsReset)
                {
                    return;
                }

                AdjustLanesAfterSettingsChange();
                LanesChanged?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                _logger.LogErrorWithCallerName(ex, "{0}|", nameof(OnSessionSettingsChangedEvent));
            }
        }


        /// <summary>
        /// Republishes a start from the wrong end as an UnexpectedStartEvent; the timing resolution
        /// falls back to tenth of a second when no session settings are loaded.
        /// </summary>
        private void OnStartFromWrongEndEvent(StartFromWrongEndEventInfo info)
        {
            try
            {
                _logger.LogInformation($"Received {nameof(OnStartFromWrongEndEvent)} {info.AbsoluteTimeStamp}");
                var eventAggregator = _eventAggregator.GetEvent<UnexpectedStartEvent>();

                var startInfo = new UnexpectedStartInfo
                {
                    EventEnd = info.EventEnd,
                    StartTime = info.StartTime,
                    AbsoluteTimeStamp = info.AbsoluteTimeStamp,
                    TimingResolution = CurrentSession?.Settings?.TimingResolution ?? TimingResolution.TenthSecond,
                    UnexpectedStartType = UnexpectedStartType.WrongEnd
                };

                eventAggregator.Publish(startInfo);
            }
            catch (Exception e)
            {
                _logger.LogErrorWithCallerName(e, "{0}|", nameof(OnStartFromWrongEndEvent));
            }
        }

        /// <summary>
        /// Reloads lane names when the server changes the start list of the current race. An event
        /// or heat number of 0 counts as a match, so event 0 with heat 0 refreshes whatever race is
        /// current.
        /// </summary>
        private async void OnStartListUpdatedEvent(StartListUpdatedEventInfo info)
        {
            try
            {
                var (sessionId, eventNumber, heatNumber) = info;
                if (CurrentEvent != null && CurrentHeat != null)
                {
                    if (eventNumber == CurrentEvent.EventNumber || eventNumber == 0)
                    {
                        if (heatNumber == CurrentHeat.HeatNumber || heatNumber == 0)
                        {
                            await UpdateStartList(sessionId, CurrentEvent.EventNumber, CurrentHeat.HeatNumber).ConfigureAwait(false);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.LogErrorWithCallerName(e, "{0}|", nameof(OnStartListUpdatedEvent));
            }
        }

        /// <summary>
        /// Republishes a start that arrived without a reset in the same way, using the session's
        /// timing resolution.
        /// </summary>
        private void OnStartWithoutResetEvent(StartWithoutResetEventInfo info)
        {
            try
            {
                _logger.LogInformation($"Received {nameof(OnStartWithoutResetEvent)} {info.AbsoluteTimeStamp}");
                var eventAggregator = _eventAggregator.GetEvent<UnexpectedStartEvent>();

                var startInfo = new UnexpectedStartInfo
                {
                    EventEnd = info.EventEnd,
                    StartTime = info.StartTime,
                    AbsoluteTimeStamp = info.AbsoluteTimeStamp,
                    TimingResolution = CurrentSession.Settings.TimingResolution,
                    UnexpectedStartType = UnexpectedStartType.WithoutReset
                };

                eventAggregator.Publish(startInfo);
            }
            catch (Exception e)
            {
                _logger.LogErrorWithCallerName(e, "{0}|", nameof(OnStartWithoutResetEvent));
            }
        }

        /// <summary>
        /// Rebuilds the dummy lane's split list as one empty SplitTime per distinct length found in
        /// any real lane.
        /// </summary>
        private void OnUpdateLaneSplits(SplitsUpdatedInfo obj)
        {
            try
            {
                var dummyController = LaneControllers.FirstOrDefault(lc => lc.Lane.LaneNumber == -1);
                
                // Example: lane 1 has splits for lengths 1 and 2, and lane 2 for lengths 1, 2 and
                // 3. Grouping keeps one per length, so the dummy lane gets lengths 1, 2 and 3 in
                // that order.
                var firstSplitPerLength = LaneControllers.Where(lc => lc.Lane.LaneNumber != -1)
                    .SelectMany(lc => lc.GetSplitTimesList()).GroupBy(spl=>spl.Length).Select(grp => grp.First()).ToList();

                if (dummyController == null)
                {
                    return;
                }

                var newSplitsToAdd = firstSplitPerLength
                    .Select(s => new SplitTime
                    {
                        Length = s.Length, Lane = dummyController.Lane,
                    }).OrderBy(s => s.Length).ToList();
                
                // Clearing and refilling are dispatched together to the UI thread.
                _execute.OnUIThread(() =>
                {
                    dummyController.Lane.SplitTimes.Clear();
                    dummyController.Lane.SplitTimes.AddRange(newSplitsToAdd);
                });
            }
            catch (ArgumentException ae)
            {
                // Only argument errors are caught and logged here; other exceptions propagate out
                // of this handler.
                _logger.LogError($"{ae}");
            }
        }
        
        /// <summary>
        /// Applies a plus touch directly, without confirmation, when the lane's command allows it.
        /// </summary>
        private void PlusTouch(Lane lane)
        {
            if (lane == null)
            {
                return;
            }

            var laneController = LaneControllers.FirstOrDefault(lc => lc.Lane.LaneNumber == lane.LaneNumber);
            if (laneController?.PlusTouchCommand?.CanExecute() == true)
            {
                laneController.PlusTouchCommand.Execute();
            }
        }

        /// <summary>
        /// Moves to the event before the selected one in Order sequence, creating event EventNumber
        /// - 1 on the server when the selection is first or missing.
        /// </summary>
        public async Task PreviousEvent()
        {
            if (CurrentSession?.Events == null || !CurrentSession.Events.Any())
            {
                return;
            }

            try
            {
                CanChangeEventOrHeat = false;
                var sequenceList = CurrentSession.Events.OrderBy(evt => evt.Order).ToList();

                var positionOfSelectedEvent = SelectedEvent == null ? -1 : sequenceList.IndexOf(SelectedEvent);

                // Position 0 gives index -1 and no selection gives -2, and ElementAtOrDefault
                // returns null for both; so event 5 at the start of the sequence leads to creating
                // event 4.
                var prevEvent = sequenceList.ElementAtOrDefault(positionOfSelectedEvent - 1);
                prevEvent ??= await TimerClient
                    .CreateEventAsync(new CreateEventInfo(CourseId, EventNumber - 1, -1)).ConfigureAwait(true);

                await TimerClient.SetCurrentEventHeatAsync(
                    new SetCurrentEventHeatInfo(CourseId, prevEvent.Id, -1)).ConfigureAwait(true);
            }
            catch (Exception e)
            {
                // On failure, the event/heat controls are re-enabled here, since no change
                // notification follows.
                CanChangeEventOrHeat = true;
                _logger.LogErrorWithCallerName(e, "{0}|", nameof(PreviousEvent));
                throw;
            }
        }

        /// <summary>
        /// Requests the previous heat of the current event.
        /// </summary>
        public async Task PreviousHeat()
        {
            if (TimerClient == null || CurrentEvent == null)
            {
                return;
            }

            try
            {
                // Nothing is sent at heat 1, so the heat never goes below 1. Otherwise
                // CanChangeEventOrHeat stays false until a server notification arrives.
                if (HeatNumber > 1)
                {
                    CanChangeEventOrHeat = false;
                    await TimerClient.SetCurrentEventHeatAsync(
                            new SetCurrentEventHeatInfo(CourseId, CurrentEvent.Id, HeatNumber - 1))
                        .ConfigureAwait(false);
                }
            }
            catch (Exception e)
            {
                CanChangeEventOrHeat = true;
                _logger.LogErrorWithCallerName(e, "{0}|", nameof(PreviousHeat));
                throw;
            }
        }

        /// <summary>
        /// Asks the server to promote the calculated backup time for one lane of this course.
        /// </summary>
        public async Task PromoteBackupTime(int laneNumber)
        {
            try
            {
                await TimerClient.CurrentCoursePromoteLaneCalculatedBackupTimeAsync(
                    new CurrentPromoteLaneCalculatedBackupTimeInfo(CourseId, laneNumber))
                    .ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logger.LogErrorWithCallerName(e, "{0}|", nameof(PromoteBackupTime));
                throw;
            }
        }


        /// <summary>
        /// Restores a race already running on the server: switches to its session, then restores
        /// the started state, lane status, start reactions and lane data with splits. Finally it
        /// publishes the server's finished state.
        /// </summary>
        private async Task RecoverCurrentlyRunningRace()
        {
            try
            {
                var currentSwimEvent = await TimerClient.GetCurrentSwimEventAsync(new GetCurrentSwimEventInfo(CourseId)).ConfigureAwait(true);
                var currentSession = await TimerClient.GetSessionAsync(currentSwimEvent.SessionId).ConfigureAwait(true);
                var currentRace = await TimerClient
                    .GetCurrentSwimHeatAsync(new GetCurrentSwimHeatInfo(CourseId, SwimHeatNavigationProperties.Lanes.ToString(), $"{SwimHeatNavigationProperties.Lanes.ToString()}.{LaneNavigationProperties.SplitTimes}")).ConfigureAwait(true);

                // The heat, with lanes and splits, is fetched before this call, which clears lanes
                // on the server and splits locally; RecoverLaneDataInLaneControllers then restores
                // them from that earlier copy.
                await ChangeCurrentSession(currentSession.Id);

                // Only a heat with a start time restores the started state. It passes the same
                // closed-start and reset checks as a live start, but the race is not rebuilt.
                if (currentRace.StartTime != null)
                {
                    RestartAfterDisconnection(new RaceStartedEventInfo(CourseId, true, false, currentRace.StartTime.Value,
                        DateTime.Now.Ticks, TimingEventEnd.Undefined));
                }

                await GetLaneStatusFromServer().ConfigureAwait(true);
                await GetStartReactionsFromServer().ConfigureAwait(true);
                RecoverLaneDataInLaneControllers(currentRace.Lanes);

                // Published locally, so OnRaceFinishedEvent sets IsFinished from the server's
                // heat.
                _eventAggregator.GetEvent<RaceFinishedEvent>().Publish(new RaceFinishedEventInfo(
                    CourseId, currentRace.IsFinished));
                
            }
            catch (Exception e)
            {
                _logger.LogErrorWithCallerName(e, "{0}|", nameof(RecoverCurrentlyRunningRace));
                throw;
            }
        }

        /// <summary>
        /// Hands each incoming lane to the controller with the same lane number; lanes without a
        /// controller are ignored.
        /// </summary>
        private void RecoverLaneDataInLaneControllers(IEnumerable<Lane> incomingLaneData)
        {
            var joinedLaneData = LaneControllers.ToList().Join(incomingLaneData,
                controller => controller.Lane?.LaneNumber,
                lane => lane.LaneNumber,
                (controller, lane) => (controller, lane));

            foreach (var (laneController, incomingLane) in joinedLaneData)
            {
                laneController.UpdateLaneData(incomingLane);
            }
        }


        private void RefreshLaneNumbers()
        {
            foreach (var laneController in LaneControllers)
            {
                laneController.RefreshLaneNumber();
            }
        }

        /// <summary>
        /// The first half of OnRaceStartedEvent, without NewRace or start reactions, for when the
        /// race objects are restored separately.
        /// </summary>
        private void RestartAfterDisconnection(RaceStartedEventInfo startedInfo)
        {
            if (!startedInfo.IsClosed)
            {
                return;
            }

            if (!IsReset)
            {
                return;
            }

            StartTime = startedInfo.RealStartTime;
            IsReset = false;
            IsFinished = false;
        }


        internal async Task RestorePadTime(int laneNumber)
        {
            try
            {
                await TimerClient.CurrentCourseRestoreLaneOriginalPadTimeAsync(
                    new CurrentCourseRestoreLaneOriginalPadTimeInfo(CourseId, laneNumber))
                    .ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logger.LogErrorWithCallerName(e, "{0}|", nameof(RestorePadTime));
                throw;
            }
        }


        /// <summary>
        /// Only asks the server to reset the course; the local reset state changes in OnResetEvent.
        /// </summary>
        public async Task SendRaceResetToServer()
        {
            try
            {
                await TimerClient.CurrentCourseRequestResetAsync(
                    new CurrentCourseRequestResetInfo(CourseId)).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logger.LogErrorWithCallerName(e, "{0}|", nameof(SendRaceResetToServer));
                throw;
            }
        }

        /// <summary>
        /// Updates the existing race for a new event or heat. It fetches the current event and
        /// copies numbers and selection with the handlers gated off. It then overwrites
        /// CurrentHeat's fields in place and reloads athletes and the start list.
        /// </summary>
        private async Task SetCurrentEventHeat(int eventNumber, int heatNumber)
        {
            try
            {
                // Without ConfigureAwait, the property updates below resume on the context the
                // call started on.
                CurrentEvent = await TimerClient
                    .GetCurrentSwimEventAsync(new GetCurrentSwimEventInfo(CourseId));
                EventHeatChangeEnabled = false;

                EventNumber = eventNumber;
                HeatNumber = heatNumber;
                SelectedEvent =
                    CurrentSession.Events.FirstOrDefault(e => e.Id == CurrentEvent.Id);

                SelectedEventTitle = SelectedEvent?.NumberDescriptionAndRound ?? EventNumber.ToString();
                
                EventHeatChangeEnabled = true;


                var currentHeat = await TimerClient
                    .GetCurrentSwimHeatAsync(new GetCurrentSwimHeatInfo(CourseId, SwimHeatNavigationProperties.Lanes.ToString()))
                    .ConfigureAwait(true);

                // CurrentHeat is changed rather than replaced, so lanes whose SwimHeat refers to
                // it see the new values; HeatNumber comes from the notification, not the fetched
                // heat.
                CurrentHeat.RaceOptions = currentHeat.RaceOptions;
                CurrentHeat.Distance = currentHeat.Distance;
                CurrentHeat.PoolUnit = currentHeat.PoolUnit;
                CurrentHeat.PoolLength = currentHeat.PoolLength;
                CurrentHeat.TimingResolution = currentHeat.TimingResolution;
                CurrentHeat.FirstLane = currentHeat.FirstLane;
                CurrentHeat.RaceNumber = currentHeat.RaceNumber;
                CurrentHeat.IsRelay = currentHeat.IsRelay;
                CurrentHeat.StartTime = currentHeat.StartTime;
                CurrentHeat.StartType = currentHeat.StartType;
                CurrentHeat.RaceOptions = currentHeat.RaceOptions;
                CurrentHeat.HeatNumber = heatNumber;
                CurrentHeat.SwimEvent = CurrentEvent;
                CurrentHeat.StartEnd = CurrentEvent.StartEnd;
                CurrentHeat.FinishEnd = CurrentEvent.FinishEnd;

                //clear our athlete details before starting the next race
                foreach (var laneController in LaneControllers.ToList())
                {
                    laneController.AthleteName = null;
                    laneController.AthleteTeam = null;
                }
                
                // Published after the heat fields change, but before athletes are resolved for the
                // lanes.
                _eventAggregator.GetEvent<CurrentRaceChangedEvent>()
                    .Publish(CurrentHeat);

                // Only active lanes get athletes. Relay lanes clear the individual athlete and
                // re-resolve relay swimmers that already hold an athlete, along with their teams.
                // Individual lanes look up AthleteId; -1 or a missing key gives null through
                // GetValueOrDefault.
                foreach (var laneController in LaneControllers.ToList().Where(lc => lc.IsActive))
                {
                    if (CurrentHeat.IsRelay)
                    {
                        laneController.Lane.Athlete = null;
                        foreach (var relayAthlete in laneController.Lane.RelayAthletes.ToList())
                        {
                            if (relayAthlete.Athlete != null)
                            {
                                relayAthlete.Athlete = _athletesDictionary?.GetValueOrDefault(relayAthlete.AthleteId ?? -1);
                            }

                            if (relayAthlete.Athlete != null)
                            {
                                relayAthlete.Athlete.Team = _teamsDictionary?.GetValueOrDefault(relayAthlete.Athlete.TeamId);
                            }
                        }
                    }
                    else
                    {
                        laneController.Lane.Athlete = laneController.Lane.AthleteId != null ? _athletesDictionary?.GetValueOrDefault(laneController.Lane.AthleteId.Value) : null;
                    }
                }

                RaisePropertyChanged(nameof(CurrentHeat));

                // The lanes' displayed names come from the start list for the given event and heat
                // numbers.
                await UpdateStartList(CurrentSession.Id, eventNumber, heatNumber).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logger.LogErrorWithCallerName(e, "{0}|", nameof(SetCurrentEventHeat));
                throw;
            }
        }

        /// <summary>
        /// Sends a new race distance for this course; the local heat changes when
        /// OnCurrentRaceDistanceChangedEvent runs.
        /// </summary>
        public async Task SetCurrentRaceDistance(int distance)
        {
            try
            {
                await TimerClient
                    .ChangeCurrentRaceDistanceAsync(
                        new ChangeCurrentRaceDistanceInfo(CourseId, distance))
                    .ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logger.LogErrorWithCallerName(e, "{0}|", nameof(SetCurrentRaceDistance));
                throw;
            }
        }

        /// <summary>
        /// Startup path for this course. After registering control, it looks at the server's
        /// current event, heat and running state. It then asks for a new session, recovers or
        /// resets the running race, or offers to keep the server's meet and session.
        /// </summary>
        public async Task SetSessionFirstTime()
        {
            try
            {
                await TimerClient.RegisterControlForCourseAsync(new RegisterControlForCourseInfo(CourseId))
                    .ConfigureAwait(true);

                var currentEventHeat = await TimerClient
                    .GetCurrentEventHeatAsync(new GetCurrentEventHeatInfo(CourseId))
                    .ConfigureAwait(true);
                // A null or non-positive event or heat number (null > 0 is false) means the server
                // has no usable race, so a new session is requested.
                if (!(currentEventHeat.EventNumber > 0 && currentEventHeat.HeatNumber > 0))
                {
                    NewSessionNeeded?.Invoke(this, new GenericEventArgs<bool?>(false));
                    return;
                }

                var currentHeat = await TimerClient
                    .GetCurrentSwimHeatAsync(new GetCurrentSwimHeatInfo(CourseId)).ConfigureAwait(true);

                // With a running race, the user chooses between recovering it and resetting it.
                if (currentHeat.IsRunning)
                {
                    var recover =
                        await _dialogService.ShowYesNoQuestionAsync(
                                "A race is currently running. Would you like to keep running this race?")
                            .ConfigureAwait(true);
                    if (recover)
                    {
                        await RecoverCurrentlyRunningRace().ConfigureAwait(true);
                    }
                    else
                    {
                        // After the reset, the current event, session and event/heat are fetched
                        // again and applied directly. Missing numbers become -1, which
                        // ChangeCurrentEventHeat treats as no race change.
                        await SendRaceResetToServer().ConfigureAwait(true);

                        var currentEvent = await TimerClient
                            .GetCurrentSwimEventAsync(new GetCurrentSwimEventInfo(CourseId))
                            .ConfigureAwait(true);
                        var currentSession = await TimerClient.GetSessionAsync(currentEvent.SessionId)
                            .ConfigureAwait(true);
                        var refreshedEventHeat = await TimerClient
                            .GetCurrentEventHeatAsync(new GetCurrentEventHeatInfo(CourseId))
                            .ConfigureAwait(true);
                        await ChangeCurrentSession(currentSession.Id);
                        await ChangeCurrentEventHeat(refreshedEventHeat.EventNumber ?? -1,
                            refreshedEventHeat.HeatNumber ?? -1, refreshedEventHeat.AlreadyUsed ?? false);
                    }
                }
                else
                {
                    var currentEvent = await TimerClient
                        .GetCurrentSwimEventAsync(new GetCurrentSwimEventInfo(CourseId))
                        .ConfigureAwait(true);
                    var currentSession = await TimerClient.GetSessionAsync(currentEvent.SessionId)
                        .ConfigureAwait(true);
                    var currentMeet = await TimerClient.GetSwimMeetAsync(currentSession.SwimMeetId,
                        SwimMeetNavigationProperties.Sessions.ToString()).ConfigureAwait(true);

                    // Offers to keep the server's current meet and session, both formatted into
                    // the prompt.
                    var changeSession = await _dialogService.ShowQuestionWithAnswersAsync(
                        string.Format(Resources.WouldYouLikeToChangeMeetSession,
                            currentMeet, currentSession), Resources.UseCurrent,
                        Resources.SelectDifferent).ConfigureAwait(true);

                    // A false answer raises NewSessionNeeded. Any other answer re-activates the
                    // course, the session and the lane mapping on the server, as NewSession does
                    // on first setup.
                    if (changeSession == false)
                    {
                        NewSessionNeeded?.Invoke(this, new GenericEventArgs<bool?>(false));
                    }
                    else
                    {
                        await TimerClient.ActivateCourseAsync(new ActivateCourseInfo(CourseId))
                            .ConfigureAwait(true);
                        await TimerClient.SetCurrentSessionAsync(
                                new SetCurrentSessionInfo(CourseId, currentSession.Id))
                            .ConfigureAwait(true);

                        if (TimerClient.ServerInfo.BackplaneType == BackplaneType.Udp)
                        {
                            await TimerClient
                                .ActivateLaneMappingAsync(new ActivateLaneMappingInfo(CourseId, 0))
                                .ConfigureAwait(true);
                        }
                        else if (currentSession.GetSerialCourseConfigId(ClientConstants.CurrentCourseId) > 0)
                        {
                            await TimerClient
                                .ActivateLaneMappingAsync(new ActivateLaneMappingInfo(CourseId, currentSession.GetSerialCourseConfigId(ClientConstants.CurrentCourseId)))
                                .ConfigureAwait(true);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.LogErrorWithCallerName(e, "{0}|", nameof(SetSessionFirstTime));
                throw;
            }
        }

        private void SplitArm(Lane lane)
        {
            GetLaneController(lane)?.SplitArmCommand.Execute();
        }

        /// <summary>
        /// Arms splits on every real active lane that has not finished; unlike FinishArmAll, backup
        /// times do not exclude a lane.
        /// </summary>
        public void SplitArmAll()
        {
            foreach (var laneController in LaneControllers.ToList()
                         .Where(lc => lc.IsActive && lc.Lane.LaneNumber != -1 && !lc.IsFinished))
            {
                laneController.SplitArmCommand.Execute();
            }
        }

        /// <summary>
        /// After a timer firmware update, pushes the last known session, event and heat back to the
        /// server. It needs CurrentEvent and CurrentHeat as well as the checked CurrentSession.
        /// </summary>
        public async Task TimerServerFirmwareUpdated()
        {
            try
            {
                if (CurrentSession == null)
                {
                    return;
                }

                await TimerClient.RegisterControlForCourseAsync(new RegisterControlForCourseInfo(CourseId))
                    .ConfigureAwait(true);
                await TimerClient.SetCurrentSessionAsync(new SetCurrentSessionInfo(CourseId,
                    CurrentSession.Id)).ConfigureAwait(true);
                await TimerClient.SetCurrentEventHeatAsync(new SetCurrentEventHeatInfo(CourseId,
                    CurrentEvent.Id, CurrentHeat.HeatNumber)).ConfigureAwait(true);
                _logger.LogInformation(
                    "Firmware Update Status: Set server to last known M/S/E/H settings");

                // The course is activated again only on a UDP backplane, or when the session has a
                // positive serial course mapping.
                if (await TimerClient.GetBackplaneTypeAsync().ConfigureAwait(true) == BackplaneType.Udp ||
                    CurrentSession?.GetSerialCourseConfigId(ClientConstants.CurrentCourseId)>0)
                {
                    await TimerClient.ActivateCourseAsync(new ActivateCourseInfo(CourseId)).ConfigureAwait(true);
                }
            }
            catch (Exception e)
            {
                _logger.LogErrorWithCallerName(e, "{0}|", nameof(TimerServerFirmwareUpdated));
                throw;
            }
        }

        private void ToggleLane(Lane lane)
        {
            GetLaneController(lane)?.ToggleOnOffCommand.Execute();
        }

        /// <summary>
        /// Makes bound plus and minus touch controls re-query CanExecute, dispatched to the UI
        /// thread.
        /// </summary>
        internal void UpdatePlusMinusTouchCommands()
        {
            _execute.OnUIThread(() =>
            {
                PlusTouchCommand.RaiseCanExecuteChanged();
                MinusTouchCommand.RaiseCanExecuteChanged();
            });
        }

        /// <summary>
        /// Fills each lane controller's displayed athlete name and team from the server's start
        /// list for the given event and heat.
        /// </summary>
        private async Task UpdateStartList(int sessionId, int eventNumber, int heatNumber)
        {
            try
            {
                // Uses the static ClientConstants.CurrentCourseId rather than CourseId.
                var startListInfo = new GetStartListInfo(ClientConstants.CurrentCourseId, sessionId, eventNumber, heatNumber);
                var startList = await TimerClient.GetStartListAsync(startListInfo, $"{StartListNavigationProperties.Lanes.ToString()}").ConfigureAwait(true);
                _logger.LogInformation($"New StartList {startList.EventNumber}/{startList.HeatNumber} {startList.EventTitle}");
                // A start list without lanes leaves the current names in place.
                if (startList.Lanes == null)
                {
                    return;
                }
                
                var joinedData = LaneControllers.ToList().Join(startList.Lanes,
                    controller => controller.Lane?.LaneNumber,
                    lane => lane.LaneNumber,
                    (controller, lane) => (controller, lane)).ToList();

                if (joinedData.Any())
                {
                    foreach (var (controller, startLane) in joinedData)
                    {
                        // Names are formatted with the session's name format and casing.
                        controller.AthleteName =
                            NameFormatHelpers.GetDisplayString(startLane.LastName, startLane.FirstName,
                                CurrentSession.Settings.NameFormat, CurrentSession.Settings.NameCasing);
                        controller.AthleteTeam = startLane.Team;
                    }
                }
                else
                {
                    // When no start-list lane matches any controller, every name and team is
                    // cleared.
                    foreach (var laneCtrl in LaneControllers)
                    {
                        laneCtrl.AthleteName = null;
                        laneCtrl.AthleteTeam = null;
                    }
                }
            }
            catch (Exception e)
            {
                _logger.LogErrorWithCallerName(e, "{0}|", nameof(UpdateStartList));
                throw;
            }
        }

        /// <summary>
        /// Recomputes the event's race options from the session settings before sending it; the
        /// current heat number goes with it, or -1 when there is no heat.
        /// </summary>
        public async Task UpdateSwimEvent(SwimEvent swimEvent)
        {
            swimEvent.RaceOptions = SwimEvent.FarEndSplitOn(swimEvent, CurrentSession.Settings);

            var info = new UpdateSwimEventInfo(CourseId, CurrentHeat?.HeatNumber ?? -1,swimEvent);

            try
            {
                await TimerClient
                    .UpdateSwimEventAsync(info)
                    .ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logger.LogErrorWithCallerName(e, "{0}|", nameof(UpdateSwimEvent));
                throw;
            }
        }
    }
}
