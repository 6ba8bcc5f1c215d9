/*
 * Backs the screen where an operator manages one diving event's entry list before running it.
 * OnNavigatedTo loads the current meet, then calls RefreshDiversList, which reloads CurrentEvent
 * and rebuilds a sorted, grouped view of divers. Setting SelectedDiver rebuilds a filtered view of
 * that diver's dives. Most commands open a dialog through the dialog service. Their callbacks
 * write changes through a short-lived repository, back up the database and call RefreshDiversList
 * again, which reloads the event and restores the selection by Id. The class also drives the
 * judges' control hardware, exports and imports entry and result files, advances top divers into a
 * later finals event and navigates to the run view.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using LanviTia.CommonData.BaseClasses;
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Diving.Common;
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
using LanviTia.Gen7.Diving.OperationsModule.Helpers;
using LanviTia.Gen7.Diving.WpfCommon;
using LanviTia.Gen7.Diving.WpfCommon.Helpers;
using LanviTia.Gen7.Diving.WpfCommon.Models;
using LanviTia.Gen7.Diving.WpfCommon.ViewModels;
using LanviTia.JudgesControlData;
using LanviTia.WpfHelpers.BaseClasses;
using LanviTia.WpfHelpers.Data;
using LanviTia.WpfHelpers.Data.Commands;
using LanviTia.WpfHelpOverlay;
using CsvHelper;
using CsvHelper.Configuration;
using GongSolutions.Wpf.DragDrop;
using Microsoft.Extensions.Logging;
using Microsoft.Win32;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Syroot.Windows.IO;

#endregion

namespace LanviTia.Gen7.Diving.OperationsModule.ViewModels
{
    /// <summary>
    /// Prism calls IsNavigationTarget, OnNavigatedTo and OnNavigatedFrom on this view model. The
    /// event subscriptions, the help context and the go-back registration are set up on arrival and
    /// undone on leaving, so they hold only while the view is shown.
    /// </summary>
    [SuppressMessage("ReSharper", "ExplicitCallerInfoArgument")]
    public class OperationsViewModel : ModelBase, INavigationAware, WpfCommon.Interfaces.INavigationDepth
    {
        #region Constants

        /// <summary>
        /// ChangeSortKey counts _sortKeyValue upward and wraps to 0 when it reaches this value.
        /// That gives four sort modes, numbered 0 to 3.
        /// </summary>
        private const int MaxSortKey = 4;

        #endregion

        #region Member Variables

        private readonly ICommandService _commandService;
        private readonly IContainerProvider _containerProvider;
        private readonly IDialogService _dialogService;
        private readonly IDivingMeetManagement _divingMeetManagement; // may be null
        private readonly IEventAggregator _eventAggregator;
        private readonly IExecute _execute;
        private readonly IFeatureToggle _featureToggle;
        private readonly IFileDialogService _fileDialogService;
        private readonly ILogger<OperationsViewModel> _logger;
        private readonly IRegionManager _regionManager;
        /// <summary>
        /// Each command field is filled lazily by its property with ??=. Every read of a command
        /// property therefore returns the same instance. RaiseCanExecuteChanged calls made here
        /// reach the command the view bound to.
        /// </summary>
        private DebouncedDelegateCommand _addDiverCommand;
        private DebouncedDelegateCommand _advanceCommand;
        /// <summary>
        /// Holds a composite format string for awards. It is rebuilt whenever CurrentEvent changes:
        /// two decimals normally, three when the judge pattern has exactly two judges.
        /// </summary>
        private string _awardFormat;
        /// <summary>
        /// Within this class it is written only by ChangeSortKey, which sets it to false on every
        /// sort change.
        /// </summary>
        private bool _canReorderDivers;
        private DebouncedDelegateCommand _changeSortKeyCommand;
        /// <summary>
        /// Replaced on every RefreshCurrentEvent. The CurrentEvent setter moves the Divers
        /// CollectionChanged handler from the old instance to the new one.
        /// </summary>
        private DivingEvent _currentEvent;
        private DivingMeet _currentMeet;
        private DebouncedDelegateCommand _cutDiverCommand;
        /// <summary>
        /// Created in the constructor as a DiversDropTarget. Its DropComplete event persists a
        /// drag-and-drop reordering through ReorderDropComplete.
        /// </summary>
        private IDropTarget _diversDropTarget;
        /// <summary>
        /// Rebuilt from CurrentEvent.Divers on each RefreshDiversList. ChangeSortKey later swaps
        /// its sort descriptions without rebuilding it.
        /// </summary>
        private ICollectionView _diversView;
        /// <summary>
        /// Rebuilt each time SelectedDiver changes. When no diver is selected it holds a view over
        /// an empty list, so bindings never see a view over a stale diver.
        /// </summary>
        private ICollectionView _divesView;
        private DebouncedDelegateCommand<Diver> _editDiverCommand;
        private DebouncedDelegateCommand _editEventCommand;
        private DebouncedDelegateCommand _editJudgesCommand;
        private DebouncedDelegateCommand _exportCSVNamesCommand;
        private DebouncedDelegateCommand _exportDisplayLinkNamesCommand;
        private DebouncedDelegateCommand _exportEventCommand;
        private DebouncedDelegateCommand _exportMyIhsaaCommand;
        private ObservableCollection<DropDownButtonEntry> _exportTypes;
        private DebouncedDelegateCommand _goBackCommand;
        private HelpDictionary _helpDictionary;
        private DebouncedDelegateCommand _importEventCommand;
        /// <summary>
        /// Copied from _judgesControl.IsInitialized on navigation and on each hardware-presence
        /// change. The event configuration is sent to the judges' control only while this is true.
        /// </summary>
        private bool _judgeControlInitialized;
        private DebouncedDelegateCommand _judgesCallCommand;
        /// <summary>
        /// Assigned only in the constructor. CanEnterJudgesCall and CanEnterJudgesWaiting still
        /// check it for null before use.
        /// </summary>
        private IJudgesControl _judgesControl;
        /// <summary>
        /// Mirrors the mode last sent to the judges' displays: Waiting from JudgesWaiting, Scores
        /// after a judges call is posted.
        /// </summary>
        private JudgesDisplayMode _judgesDisplayMode;
        /// <summary>
        /// Kept so OnNavigatedFrom can unsubscribe the presence handler. A new token is stored on
        /// every OnNavigatedTo.
        /// </summary>
        private SubscriptionToken _judgesPresenceChangedEventToken;
        private DebouncedDelegateCommand _judgesWaitingModeCommand;
        /// <summary>
        /// Captured from the navigation context in OnNavigatedTo. GoBack uses its journal, so it is
        /// null until the first navigation to this view.
        /// </summary>
        private IRegionNavigationService _navigationService;
        private DebouncedDelegateCommand _removeDiverFromEventCommand;
        private DebouncedDelegateCommand _resetEventCommand;
        private DebouncedDelegateCommand _runEventCommand;
        /// <summary>
        /// SelectedDiver's setter keeps this field's Dives ItemChanged subscription in step with
        /// the selection.
        /// </summary>
        private Diver _selectedDiver;
        private DebouncedDelegateCommand _sendMeetMgmtTestCommand;
        private DebouncedDelegateCommand _setDiverOrderCommand;
        /// <summary>
        /// Token for the SettingsChanged subscription, stored and released in the same way as the
        /// judges-presence token.
        /// </summary>
        private SubscriptionToken _settingsChangedEvent;
        private DebouncedDelegateCommand _showReportChooserCommand;
        /// <summary>
        /// Label text naming the active diver sort. RefreshDiversList resets it to the dive-order
        /// label; ChangeSortKey sets it to match _sortKeyValue.
        /// </summary>
        private string _sortKey;

        #endregion

        #region Public Properties

        public DebouncedDelegateCommand AddDiverCommand =>
            _addDiverCommand ??= new DebouncedDelegateCommand(AddDiver);

        /// <summary>
        /// CanAdvanceDivers reads CurrentEvent. Its can-execute state is raised once in
        /// OnNavigatedTo, after the event has been loaded.
        /// </summary>
        public DebouncedDelegateCommand AdvanceCommand =>
            _advanceCommand ??= new DebouncedDelegateCommand(AdvanceDivers, CanAdvanceDivers);

        public string AwardFormat
        {
            get => _awardFormat;
            set => SetProperty(ref _awardFormat, value);
        }

        public bool CanReorderDivers
        {
            get => _canReorderDivers;
            set => SetProperty(ref _canReorderDivers, value);
        }

        public DebouncedDelegateCommand ChangeSortKeyCommand =>
            _changeSortKeyCommand ??= new DebouncedDelegateCommand(ChangeSortKey);

        /// <summary>
        /// Comparison is by reference. A reloaded event therefore replaces the old one whenever the
        /// repository hands back a different object.
        /// </summary>
        public DivingEvent CurrentEvent
        {
            get => _currentEvent;
            set
            {
                if (_currentEvent != value)
                {
                    // Unhooks the old event's Divers before switching. Without this, a replaced
                    // event would keep calling DiversChanged and hold this view model alive.
                    if (_currentEvent != null)
                    {
                        _currentEvent.Divers.CollectionChanged -= DiversChanged;
                    }

                    _currentEvent = value;

                    if (_currentEvent != null)
                    {
                        _currentEvent.Divers.CollectionChanged += DiversChanged;
                    }

                    // Raising this runs the CurrentEvent case of
                    // OperationsViewModelPropertyChanged, which recomputes AwardFormat and
                    // ShowVoluntaryMarks.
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
        /// Starts as the cut label. CutDiver and the SelectedDiver change handler switch it to the
        /// uncut label when the selected diver is cut or disqualified.
        /// </summary>
        private string _cutLabel = Resources.CutDiver;

        /// <summary>
        /// CanCutDiver only requires a selection. Its state is re-raised from the SelectedDiver
        /// case of OperationsViewModelPropertyChanged.
        /// </summary>
        public DebouncedDelegateCommand CutDiverCommand =>
            _cutDiverCommand ??= new DebouncedDelegateCommand(CutDiver, CanCutDiver);

        public string CutLabel
        {
            get => _cutLabel;
            set => SetProperty(ref _cutLabel, value);
        }

        /// <summary>
        /// Fixed at Collapsed, so any view element bound to it stays hidden.
        /// </summary>
        public Visibility DebugVisibility => Visibility.Collapsed;

        public IDropTarget DiversDropTarget
        {
            get => _diversDropTarget;
            set => SetProperty(ref _diversDropTarget, value);
        }

        public ICollectionView DiversView
        {
            get => _diversView;
            set => SetProperty(ref _diversView, value);
        }

        public ICollectionView DivesView
        {
            get => _divesView;
            set => SetProperty(ref _divesView, value);
        }

        /// <summary>
        /// The command takes a Diver argument. EditDiver and CanEditDiver both work from
        /// SelectedDiver instead of that argument.
        /// </summary>
        public DebouncedDelegateCommand<Diver> EditDiverCommand =>
            _editDiverCommand ??= new DebouncedDelegateCommand<Diver>(EditDiver, CanEditDiver);

        public DebouncedDelegateCommand EditEventCommand =>
            _editEventCommand ??= new DebouncedDelegateCommand(EditEvent);

        public DebouncedDelegateCommand EditJudgesCommand =>
            _editJudgesCommand ??= new DebouncedDelegateCommand(EditJudges);

        public DebouncedDelegateCommand ExportCSVNamesCommand =>
            _exportCSVNamesCommand ??= new DebouncedDelegateCommand(ExportCsvNames);

        public DebouncedDelegateCommand ExportDisplayLinkNamesCommand =>
            _exportDisplayLinkNamesCommand ??= new DebouncedDelegateCommand(ExportDisplayLinkNames);

        public DebouncedDelegateCommand ExportEventCommand =>
            _exportEventCommand ??= new DebouncedDelegateCommand(ExportEvent);

        public DebouncedDelegateCommand ExportMyIhsaaCommand =>
            _exportMyIhsaaCommand ??= new DebouncedDelegateCommand(ExportMyIhsaa);

        /// <summary>
        /// Created on first read, so the constructor can Add the three export entries before any
        /// setter runs.
        /// </summary>
        public ObservableCollection<DropDownButtonEntry> ExportTypes
        {
            get => _exportTypes ??= new ObservableCollection<DropDownButtonEntry>();
            set => SetProperty(ref _exportTypes, value);
        }

        public DebouncedDelegateCommand GoBackCommand =>
            _goBackCommand ??= new DebouncedDelegateCommand(GoBack);

        public HelpDictionary HelpDictionary
        {
            get => _helpDictionary;
            set => SetProperty(ref _helpDictionary, value);
        }

        public DebouncedDelegateCommand ImportEventCommand =>
            _importEventCommand ??= new DebouncedDelegateCommand(ImportEvent);

        public bool JudgeControlInitialized
        {
            get => _judgeControlInitialized;
            set => SetProperty(ref _judgeControlInitialized, value);
        }

        /// <summary>
        /// The two judges' control commands are enabled only while the hardware reports itself
        /// initialized. RaiseJudgesControlCommandsChanged re-raises their state on the UI thread.
        /// </summary>
        public DebouncedDelegateCommand JudgesCallCommand =>
            _judgesCallCommand ??= new DebouncedDelegateCommand(JudgesCall, CanEnterJudgesCall);

        public JudgesDisplayMode JudgesDisplayMode
        {
            get => _judgesDisplayMode;
            set => SetProperty(ref _judgesDisplayMode, value);
        }

        public DebouncedDelegateCommand JudgesWaitingModeCommand =>
            _judgesWaitingModeCommand ??= new DebouncedDelegateCommand(JudgesWaiting, CanEnterJudgesWaiting);

        public DebouncedDelegateCommand RemoveDiverFromEventCommand =>
            _removeDiverFromEventCommand ??= new DebouncedDelegateCommand(RemoveDiver, CanRemoveDiver);

        public DebouncedDelegateCommand ResetEventCommand =>
            _resetEventCommand ??= new DebouncedDelegateCommand(ResetEvent);

        public DebouncedDelegateCommand RunEventCommand =>
            _runEventCommand ??= new DebouncedDelegateCommand(RunEvent, CanRunEvent);

        /// <summary>
        /// Moving the ItemChanged handler makes DD recalculation follow the selection: only the
        /// selected diver's dive edits reach DivesOnItemChanged. Raising PropertyChanged makes
        /// OperationsViewModelPropertyChanged rebuild DivesView and the cut label.
        /// </summary>
        public Diver SelectedDiver
        {
            get => _selectedDiver;
            set
            {
                if (_selectedDiver != value)
                {
                    if (_selectedDiver != null)
                    {
                        _selectedDiver.Dives.ItemChanged -= DivesOnItemChanged;
                    }

                    _selectedDiver = value;

                    if (_selectedDiver != null)
                    {
                        _selectedDiver.Dives.ItemChanged += DivesOnItemChanged;
                    }

                    RaisePropertyChanged();
                }
            }
        }

        public DebouncedDelegateCommand SendMeetMgmtTestCommand =>
            _sendMeetMgmtTestCommand ??= new DebouncedDelegateCommand(SendMeetMgmtTest);

        /// <summary>
        /// ObservesProperty re-evaluates CanSetDiverOrder whenever CurrentEvent is replaced.
        /// DiversChanged covers additions and removals within the same event.
        /// </summary>
        public DebouncedDelegateCommand SetDiverOrderCommand =>
            _setDiverOrderCommand ??= new DebouncedDelegateCommand(SetDiverOrder, CanSetDiverOrder)
                .ObservesProperty(() => CurrentEvent);

        public DebouncedDelegateCommand ShowReportChooserCommand =>
            _showReportChooserCommand ??= new DebouncedDelegateCommand(ShowReportChooser);

        /// <summary>
        /// Dereferences CurrentEvent without a null check, so it must only be read after an event
        /// has loaded. Example: in a Combined event, a diver whose sub-event is NfhsElevenDive gets
        /// true. A diver with no sub-event falls through to the switch, where Combined gives false.
        /// </summary>
        public bool ShowVoluntaryMarks
        {
            get
            {
                // For combined events the selected diver's sub-event type decides first. Otherwise
                // only NFHS six- and eleven-dive events show voluntary marks.
                if (CurrentEvent.EventType == EventType.Combined && SelectedDiver?.SubEvent?.EventType is EventType.NfhsSixDive or EventType.NfhsElevenDive)
                {
                    return true;
                }

                switch (CurrentEvent.EventType)
                {
                    case EventType.NfhsSixDive:
                    case EventType.NfhsElevenDive:
                        return true;
                }

                return false;
            }
        }

        public string SortKey
        {
            get => _sortKey;
            set => SetProperty(ref _sortKey, value);
        }

        /// <summary>
        /// Starts at 2, the dive-order mode that RefreshDiversList applies. ChangeSortKey
        /// increments before switching, so the first press moves to 3 (total score), then 0 (name),
        /// 1 (team), and back to 2.
        /// </summary>
        private int _sortKeyValue = 2;

        #endregion

        #region Constructor

        /// <summary>
        /// Stores the injected services, fills the export drop-down and wires the drop target. The
        /// last step subscribes to its own PropertyChanged, which is how SelectedDiver and
        /// CurrentEvent changes fan out to views, labels and command states.
        /// </summary>
        public OperationsViewModel(
            IRegionManager regionManager,
            IContainerProvider containerProvider,
            ILogger<OperationsViewModel> logger,
            IEventAggregator eventAggregator,
            IDialogService dialogService,
            IFeatureToggle featureToggle,
            ICommandService commandService,
            IFileDialogService fileDialogService,
            IJudgesControl judgesControl,
            IExecute execute,
            IDivingMeetManagement divingMeetManagement)
        {
            _regionManager = regionManager;
            _containerProvider = containerProvider;
            _logger = logger;
            _eventAggregator = eventAggregator;
            _dialogService = dialogService;
            _featureToggle = featureToggle;
            _commandService = commandService;
            _judgesControl = judgesControl;
            _execute = execute;
            _divingMeetManagement = divingMeetManagement;
            HelpDictionary = new HelpDictionary();
            _fileDialogService = fileDialogService;

            // Each drop-down entry pairs a resource label with the export command it runs.
            ExportTypes.Add(new DropDownButtonEntry(Resources.XmlNames, ExportDisplayLinkNamesCommand));
            ExportTypes.Add(new DropDownButtonEntry(Resources.CsvNames, ExportCSVNamesCommand));
            ExportTypes.Add(new DropDownButtonEntry(Resources.MyIHSAA, ExportMyIhsaaCommand));

            // The property is typed IDropTarget, so the pattern match recovers the concrete type
            // to reach its DropComplete event.
            DiversDropTarget = new DiversDropTarget();
            if (DiversDropTarget is DiversDropTarget diversDropTarget)
            {
                diversDropTarget.DropComplete += ReorderDropComplete;
            }

            // Self-subscription. OperationsViewModelPropertyChanged reacts to SelectedDiver and
            // CurrentEvent here rather than inside their setters.
            PropertyChanged += OperationsViewModelPropertyChanged;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returning true makes Prism reuse this instance for every navigation to the view.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext) =>
            true;

        /// <summary>
        /// Undoes what OnNavigatedTo set up. Clearing SelectedDiver first goes through the setter,
        /// so the dive ItemChanged handler is detached and DivesView becomes empty before the rest
        /// of the teardown.
        /// </summary>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            SelectedDiver = null;
            // Blanks both event titles on the judges' control so it doesn't show this event after
            // the view is left.
            _judgesControl.SetEventString(string.Empty);
            _judgesControl.SetEventStringShort(string.Empty);
            // Unsubscribes with the tokens saved on arrival. Without this, settings and hardware
            // events would keep refreshing a view that is no longer shown.
            _eventAggregator.GetEvent<JudgesPresenceChangedEvent>().Unsubscribe(_judgesPresenceChangedEventToken);
            _eventAggregator.GetEvent<SettingsChangedEvent>().Unsubscribe(_settingsChangedEvent);
            // Publishing false withdraws this view's help dictionary from the help overlay;
            // OnNavigatedTo publishes true with the same dictionary.
            _eventAggregator
                .GetEvent<WpfCommon.PubSubEvents.HelpContextChangedEvent>()
                .Publish(new WpfCommon.PubSubEvents.HelpContextChangedEventArgs(false, HelpDictionary, nameof(OperationsViewModel)));
            if (_selectedDiver?.Dives != null)
            {
                _selectedDiver.Dives.ItemChanged -= DivesOnItemChanged;
            }

            // Removes GoBackCommand from the shared composite command, so a global back action no
            // longer reaches this view's journal.
            _commandService.GoBackCommand.UnregisterCommand(GoBackCommand);
        }

        /// <summary>
        /// Order matters here. The meet loads first; RefreshDiversList then loads CurrentEvent by
        /// DataAccessHelpers.CurrentEventId. Only after that can the Divers-based selection,
        /// command states and judges' control configuration run. A final step starts
        /// CheckForBadStartScores on a background task and does not await it.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            _navigationService = navigationContext.NavigationService;

            // The repository is disposable and resolved per use. The strings name the navigation
            // paths the query loads together with the meet.
            using (var rep = _containerProvider.Resolve<IGenericRepository<DivingContext>>())
            {
                CurrentMeet = rep.GetSingle<DivingMeet>(
                    m => m.Id == DataAccessHelpers.CurrentMeetId,
                    "EventsDb", "EventsDb.PanelJudges", "EventsDb.Referee", "EventsDb.AsstReferee",
                    "EventsDb.JudgePattern.JudgeTypes"
                );
            }

            RefreshDiversList();

            // RunEvent's can-execute depends on the diver count, which is only known once
            // RefreshDiversList has loaded the event.
            RunEventCommand.RaiseCanExecuteChanged();

            // Prefers the diver with Order 1; when none has it, picks the earliest entered. An
            // event with no divers leaves the selection null.
            var diver = CurrentEvent.Divers.FirstOrDefault(d => d.Order == 1)
                ?? CurrentEvent.Divers.OrderBy(d => d.TimeEntered).FirstOrDefault();
            SelectedDiver = diver;

            _eventAggregator.GetEvent<WpfCommon.PubSubEvents.HelpContextChangedEvent>()
                .Publish(new WpfCommon.PubSubEvents.HelpContextChangedEventArgs(true, HelpDictionary, nameof(OperationsViewModel)));

            // Any settings change triggers a full RefreshDiversList.
            _settingsChangedEvent = _eventAggregator.GetEvent<SettingsChangedEvent>().Subscribe(SettingsChanged);

            _commandService.GoBackCommand.RegisterCommand(GoBackCommand);

            // The control may not be ready yet. In that case configuration waits until
            // JudgesControlOnJudgesHardwarePresenceChanged reports full hardware and finds the
            // control initialized.
            JudgeControlInitialized = _judgesControl.IsInitialized;
            _judgesPresenceChangedEventToken = _eventAggregator.GetEvent<JudgesPresenceChangedEvent>().Subscribe(JudgesControlOnJudgesHardwarePresenceChanged);

            var divingSettings = _containerProvider.GetDivingSettings();
            if (JudgeControlInitialized)
            {
                ConfigureJudgesControlForEvent(divingSettings);
            }

            // Re-evaluated here because CanAdvanceDivers needs the freshly loaded event's status
            // and round.
            AdvanceCommand.RaiseCanExecuteChanged();

            RaiseJudgesControlCommandsChanged();

            // do not await
            Task.Run(CheckForBadStartScores);
        }

        /// <summary>
        /// Fixed depth value reported through INavigationDepth.
        /// </summary>
        public int NavigationDepth => 3;

        #endregion

        #region Internal Methods

        /// <summary>
        /// A DQ outranks a scratch, and a scratch outranks the dive's own status. Any status other
        /// than Balked, Failed or Complete gives an empty string.
        /// </summary>
        internal static string GetStatus(Diver diver, Dive dive)
        {
            if (diver.IsDisqualified)
            {
                return "DQ";
            }

            // A null CutAfterRound makes the lifted comparison false, so no SCR is reported.
            // Example: a diver cut after round 3 reports SCR for dive 4 onward; dive 3 falls
            // through to its own status.
            if (diver.IsCut && dive.Order > diver.CutAfterRound)
            {
                return "SCR";
            }

            if (dive.DiveStatus == DiveStatus.Balked)
            {
                return "BALK";
            }

            if (dive.DiveStatus == DiveStatus.Failed)
            {
                return "FAIL";
            }

            if (dive.DiveStatus == DiveStatus.Complete)
            {
                return "OK";
            }

            return string.Empty;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// async void, started by AddDiverCommand. A Combined event needs at least one sub-event,
        /// so the NumberOfDives lookup on the first sub-event below always finds one. The dialog's
        /// result is handled in AddDiverCallback.
        /// </summary>
        private async void AddDiver()
        {
            if (CurrentEvent.EventType == EventType.Combined &&
                !CurrentEvent.SubEvents.Any())
            {
                await _dialogService.ShowErrorAsync(Resources.NoCombinedEvents);

                return;
            }

            List<Athlete> athletes;
            List<SubEvent> subEvents;

            using (var repo = _containerProvider.Resolve<IGenericRepository<DivingContext>>())
            {
                // Collects every athlete of every team in the current meet as the dialog's pick
                // list. The include is a one-element array holding "AthletesDb".
                athletes = repo.FindBy<Team>(
                        a => a.DivingMeetId == CurrentMeet.Id,
                        "AthletesDb".Split(','))
                    .ToList()
                    .SelectMany(x => x.Athletes)
                    .ToList();

                // Sub-events are read without change tracking; they only fill the dialog's
                // choices.
                subEvents = repo.FindByReadOnly<SubEvent>(s => s.DivingEventId == CurrentEvent.Id).ToList();
            }

            var vm = new AddEditDiverViewModel(CurrentEvent)
            {
                IsSynchro = CurrentEvent.IsSynchro,
                PossibleDivers = athletes,
                PossibleDiversNames = athletes.Select(a => a.GetNameForScreen()).ToList(),
                NumberOfDives = CurrentEvent.EventType == EventType.Combined
                    ? CurrentEvent.SubEvents.FirstOrDefault().NumberOfRounds
                    : CurrentEvent.NumberOfRounds,
                ShowTowerLevel = CurrentEvent.DivingBoard == DivingBoard.Platform,
                ShowSpringboardLevel = CurrentEvent.DivingBoard == DivingBoard.ComboSpringboard,
                ShowVolCheckbox = CurrentEvent.EventType is EventType.NfhsSixDive or EventType.NfhsElevenDive,
                PossibleSubEvents = subEvents,
                IsHighSchool = CurrentEvent.EventType is EventType.NfhsSixDive or EventType.NfhsElevenDive,
                SchoolYear = "FR"
            };
            // Preselects the first sub-event, or null when the event has none.
            vm.SelectedSubEvent = vm.PossibleSubEvents.FirstOrDefault();

            // In an NFHS six-dive event the first dive starts marked voluntary.
            if (CurrentEvent.EventType == EventType.NfhsSixDive)
            {
                // Only a dive with order 1 is marked; with no such dive in the dialog, nothing
                // changes.
                var firstDive = vm.Dives.FirstOrDefault(dv => dv.Order == 1);
                if (firstDive != null)
                {
                    firstDive.IsVoluntary = true;
                }
            }

            _dialogService.ShowDialogFromViewModel(vm, AddDiverCallback, true);
        }

        /// <summary>
        /// Runs when the add dialog closes. A confirmed dialog resolves or creates the team and
        /// athlete, plus a synchro partner where one applies. It then builds the Diver with its
        /// order, scores and dives, saves and backs up in one repository scope, and refreshes the
        /// list.
        /// </summary>
        private void AddDiverCallback(AddEditDiverViewModel vm)
        {
            if (vm.Confirmed)
            {
                Diver diver;

                using (var repo = _containerProvider.Resolve<IGenericRepository<DivingContext>>())
                {
                    var currentMeet = repo.GetSingle<DivingMeet>(m => m.Id == CurrentMeet.Id, nameof(DivingMeet.Teams));
                    var current = repo.GetSingle<DivingEvent>(e => e.Id == CurrentEvent.Id, $"{nameof(DivingEvent.DiversDb)}");

                    // A blank team name is stored as the "Unattached" team, so every diver ends up
                    // with a team.
                    if (string.IsNullOrWhiteSpace(vm.Team))
                    {
                        vm.Team = "Unattached";
                    }

                    // Teams are matched by name, ignoring accents, within this meet; a missing
                    // team is created and added.
                    var team = repo.GetSingleLocal<Team>(t => t.Name.EqualsIgnoringAccents(vm.Team) && t.DivingMeetId == currentMeet.Id);
                    if (team == null)
                    {
                        team = new Team
                        {
                            Name = vm.Team,
                            DivingMeet = currentMeet
                        };
                        repo.Add(team);
                    }

                    // An existing athlete is reused only when both the accent-insensitive screen
                    // name and the team match. Otherwise a new athlete is added with the dialog's
                    // school year.
                    var athlete = repo.GetSingleLocal<Athlete>(
                        a => a.GetNameForScreen().EqualsIgnoringAccents(vm.Athlete) &&
                             a.Team?.Id == team.Id);
                    if (athlete == null)
                    {
                        athlete = new Athlete
                        {
                            Name = vm.Athlete,
                            Team = team,
                            SchoolYear = vm.SchoolYear
                        };
                        repo.Add(athlete);
                    }

                    Athlete synchroAthlete = null;

                    // A partner is only resolved for synchro events with a non-blank partner name.
                    // Without a partner team name, the partner is looked up in the diver's own
                    // team.
                    if (CurrentEvent.IsSynchro && !string.IsNullOrWhiteSpace(vm.SynchroPartner))
                    {
                        var synchroTeam = team;
                        if (!string.IsNullOrWhiteSpace(vm.SynchroPartnerTeam))
                        {
                            synchroTeam = repo.GetSingleLocal<Team>(t => t.Name == vm.SynchroPartnerTeam);
                            if (synchroTeam == null)
                            {
                                synchroTeam = new Team
                                {
                                    Name = vm.SynchroPartnerTeam,
                                    DivingMeet = currentMeet
                                };
                                repo.Add(synchroTeam);
                            }
                        }

                        synchroAthlete = repo.GetSingleLocal<Athlete>(a =>
                            a.GetNameForScreen().EqualsIgnoringAccents(vm.SynchroPartner) &&
                            a.Team?.Id == synchroTeam.Id);
                        if (synchroAthlete == null)
                        {
                            synchroAthlete = new Athlete
                            {
                                Name = vm.SynchroPartner,
                                Team = synchroTeam
                            };
                            repo.Add(synchroAthlete);
                        }
                    }

                    diver = new Diver
                    {
                        Athlete = athlete,
                        AthleteId = athlete.Id,
                        TimeEntered = DateTime.Now,
                        SubEvent = vm.SelectedSubEvent,
                        IsAlternate = vm.IsAlternate
                    };

                    if (CurrentEvent.IsSynchro && synchroAthlete != null)
                    {
                        diver.SynchroAthlete = synchroAthlete;
                        diver.SynchroAthleteId = synchroAthlete.Id;
                    }

                    if (vm.DiveOrder != null)
                    {
                        diver.Order = vm.DiveOrder.Value;
                    }
                    else
                    {
                        // Order is nullable. Max skips nulls and returns null when no diver has an
                        // order, and null + 1 stays null, so ?? gives 1. Example: orders 1, 2 and
                        // 5 give 6; no ordered divers give 1.
                        diver.Order = current.Divers.Max(d => d.Order) + 1 ?? 1;
                    }

                    // TotalScore starts equal to the starting score, which may be null.
                    diver.StartingScore = vm.StartingScore;
                    diver.TotalScore = diver.StartingScore;

                    // For Combined events the count comes from the selected sub-event, so that
                    // event type needs a sub-event selected here.
                    var numberDives =
                        CurrentEvent.EventType == EventType.Combined
                            ? vm.SelectedSubEvent.NumberOfRounds
                            : CurrentEvent.NumberOfRounds;
                    // Copies only dives whose order falls in 1..numberDives. Extra dialog dives
                    // are dropped and missing orders leave gaps.
                    for (var i = 1; i <= numberDives; i++)
                    {
                        var dive = vm.Dives.FirstOrDefault(d => d.Order == i);
                        if (dive != null)
                        {
                            diver.Dives.Add(dive);
                        }
                    }

                    // The diver is added to the freshly loaded event, not to CurrentEvent; the
                    // saved state reaches the screen through RefreshDiversList below.
                    current.Divers.Add(diver);
                    repo.Update(current);
                    repo.Backup(DataAccessHelpers.BackupLocation);
                }

                // RefreshDiversList restores the previous selection first. The next assignment
                // then selects the Diver object just saved.
                RefreshDiversList();
                SelectedDiver = diver;

                // The dialog's "New" parameter chains straight into another add dialog for quick
                // entry of several divers.
                if ((string) vm.Parameter == "New")
                {
                    AddDiver();
                }
            }
        }

        /// <summary>
        /// Asks for a count and copies the top divers' dive lists into the next finals event. A
        /// non-integer answer cancels the whole step.
        /// </summary>
        private async void AdvanceDivers()
        {
            var input = await _dialogService.ShowInputQuestionAsync("Advance", "How many divers?");
            if (!int.TryParse(input, out var diversToAdvance))
            {
                return;
            }

            using (var repo = _containerProvider.Resolve<IGenericRepository<DivingContext>>())
            {
                // The target is a Finals event in the same meet with the same board and gender and
                // a higher event number. If none matches, the user is told and nothing changes.
                var dbEventAfter = repo.GetSingle<DivingEvent>(
                    evt => evt.DivingBoard == CurrentEvent.DivingBoard &&
                           evt.EventGender == CurrentEvent.EventGender &&
                           evt.EventRound == EventRound.Finals &&
                           evt.DivingMeetId == CurrentEvent.DivingMeetId &&
                           evt.EventNumber > CurrentEvent.EventNumber,
                    $"{nameof(DivingEvent.DiversDb)}.{nameof(Diver.DivesDb)}.{nameof(Dive.AwardsDb)}", $"{nameof(DivingEvent.DiversDb)}.{nameof(Diver.Athlete)}.{nameof(Athlete.Team)}",
                    $"{nameof(DivingEvent.DiversDb)}.{nameof(Diver.SynchroAthlete)}.{nameof(Athlete.Team)}", nameof(DivingEvent.Referee), nameof(DivingEvent.AsstReferee),
                    $"{nameof(DivingEvent.JudgePattern)}.{nameof(JudgePattern.JudgeTypes)}");
                if (dbEventAfter == null)
                {
                    await _dialogService.ShowMessageAsync("Could not find next event");
                    return;
                }

                // Null totals sort last in descending order, so unscored divers are taken only
                // after all scored ones. A count of zero or less takes nobody.
                var divers = CurrentEvent.Divers.OrderByDescending(d => d.TotalScore).Take(diversToAdvance);

                var order = 1;
                // Orders ascending by score, so the lowest-scoring qualifier dives first. Example:
                // totals 300, 280 and 250 with a count of 2 take 300 and 280, giving 280 order 1
                // and 300 order 2.
                foreach (var diver in divers.OrderBy(t => t.TotalScore))
                {
                    var advancedDiver = new Diver
                    {
                        AthleteId = diver.AthleteId,
                        Order = order++,
                        TimeEntered = DateTime.Now,
                        AthleteStatus = AthleteStatus.Normal
                    };
                    // Only the dive list is carried over: number, DD, tower level and round order.
                    // Every copied dive starts NotScored, with no awards or score.
                    foreach (var dive in diver.Dives)
                    {
                        advancedDiver.Dives.Add(new Dive
                        {
                            Order = dive.Order,
                            DiveNumber = dive.DiveNumber,
                            DegreeOfDifficulty = dive.DegreeOfDifficulty,
                            DiveStatus = DiveStatus.NotScored,
                            TowerLevel = dive.TowerLevel
                        });
                    }

                    // The new diver joins the target event's collection and is added to the
                    // repository; a single Save after the loop writes them all.
                    dbEventAfter.Divers.Add(advancedDiver);
                    repo.Add(advancedDiver);
                }

                repo.Save();
            }
        }

        /// <summary>
        /// Advancing is offered only for a completed event whose round is neither Finals nor None.
        /// </summary>
        private bool CanAdvanceDivers()
        {
            return CurrentEvent.DivingEventStatus == DivingEventStatus.Completed &&
                   CurrentEvent.EventRound != EventRound.Finals && CurrentEvent.EventRound != EventRound.None;
        }

        private bool CanCutDiver()
        {
            return _selectedDiver != null;
        }

        private bool CanEditDiver(Diver d)
        {
            return _selectedDiver != null;
        }

        private bool CanEnterJudgesCall()
        {
            return _judgesControl != null && _judgesControl.IsInitialized;
        }

        private bool CanEnterJudgesWaiting()
        {
            return _judgesControl != null && _judgesControl.IsInitialized;
        }

        private bool CanRemoveDiver()
        {
            return _selectedDiver != null;
        }

        /// <summary>
        /// The lifted comparison gives false while CurrentEvent or its Divers is null, so the
        /// command stays disabled until an event with divers is loaded.
        /// </summary>
        private bool CanRunEvent()
        {
            return CurrentEvent?.Divers?.Count > 0;
        }

        private bool CanSetDiverOrder()
        {
            return CurrentEvent?.Divers?.Count > 0;
        }

        /// <summary>
        /// Cycles through the four sort modes in place on DiversView; grouping is left untouched.
        /// </summary>
        private void ChangeSortKey()
        {
            _sortKeyValue++;
            if (_sortKeyValue == MaxSortKey)
            {
                _sortKeyValue = 0;
            }

            // The dive-order-based reordering flag is cleared whenever the sort changes.
            CanReorderDivers = false;
            DiversView.SortDescriptions.Clear();
            // nameof gives only the member name, so this path string is "SubEvent.Order". Divers
            // are first ordered by sub-event and then by the chosen key.
            DiversView.SortDescriptions.Add(new SortDescription($"{nameof(Diver.SubEvent)}.{nameof(Diver.Order)}", ListSortDirection.Ascending));
            switch (_sortKeyValue)
            {
                case 0:
                    DiversView.SortDescriptions.Add(new SortDescription($"{nameof(Diver.Athlete)}.{nameof(Athlete.FamilyName)}", ListSortDirection.Ascending));
                    SortKey = Resources.Name;
                    break;
                case 1:
                    // Likewise, this path reads as "Athlete.Team.Name".
                    DiversView.SortDescriptions.Add(new SortDescription($"{nameof(Diver.Athlete)}.{nameof(Athlete.Team)}.{nameof(Athlete.Team.Name)}", ListSortDirection.Ascending));
                    SortKey = Resources.Team;
                    break;
                case 2:
                    DiversView.SortDescriptions.Add(new SortDescription(nameof(Diver.OrderNumber), ListSortDirection.Ascending));
                    SortKey = Resources.DiveOrder;
                    break;
                case 3:
                    DiversView.SortDescriptions.Add(new SortDescription(nameof(Diver.TotalScore), ListSortDirection.Descending));
                    SortKey = Resources.TotalScore;
                    break;
                default:
                    DiversView.SortDescriptions.Add(new SortDescription(nameof(Diver.OrderNumber),
                        ListSortDirection.Ascending));
                    SortKey = Resources.DiveOrder;
                    break;
            }
        }

        /// <summary>
        /// Warns once when the starting scores look inconsistent. Divers without a starting score
        /// count as 0 in the average but are skipped in the check.
        /// </summary>
        private async Task CheckForBadStartScores()
        {
            if (CurrentEvent?.Divers?.Any() != true)
            {
                return;
            }

            // Example: starting scores 100, 100 and 400 average 200, so the threshold is 100. The
            // 100s differ by exactly 100, which does not exceed it; 400 differs by 200, which
            // does, and the message is shown.
            var avg = CurrentEvent.Divers.Average(d => d.StartingScore ?? 0m);

            foreach (var diver in CurrentEvent.Divers)
            {
                if (diver.StartingScore == null)
                {
                    continue;
                }

                // break stops after the first outlier, so the message appears at most once per
                // call.
                if (Math.Abs(avg - diver.StartingScore.Value) > (avg / 2m))
                {
                    await _dialogService.ShowMessageAsync("Please double-check starting scores.\r\nDivers with starting scores greater than 655 will require manual entry of the score after importing the event.");
                    break;
                }
            }
        }

        /// <summary>
        /// Pushes the event setup to the judges' control in sequence: judge count with referee
        /// flags, hub mode, system id and count, multi-system mode, then waiting mode and both
        /// event titles. The short title goes through ExactPad(22).
        /// </summary>
        private void ConfigureJudgesControlForEvent(DivingSettings settings)
        {
            _judgesControl.SetJudgeCount(CurrentEvent.JudgePattern.NumberOfJudges, settings.EnableReferee,
                settings.EnableAsstReferee);
            _judgesControl.SetHubMode(HubMode.Gen7);
            _judgesControl.SetSystemId(settings.CurrentSystemIdNumber, settings.SystemCount);
            _judgesControl.SetMultiSystemMode(settings.SystemCount);
            JudgesWaiting();
            _judgesControl.SetEventString(CurrentEvent.TitleForScoreboard);
            _judgesControl.SetEventStringShort(CurrentEvent.GetCondensedTitle().ExactPad(22));
        }

        /// <summary>
        /// A three-way toggle on the selected diver: clear a DQ, clear a cut, or ask whether to cut
        /// (or scratch) or DQ. Every path that proceeds refreshes the list and resets CutLabel from
        /// the refreshed selection.
        /// </summary>
        private async void CutDiver()
        {
            // Removing a DQ also clears the cut flag and CutAfterRound, because a DQ is stored
            // with IsCut set as well.
            if (SelectedDiver.IsDisqualified)
            {
                if (await _dialogService.ShowYesNoQuestionAsync(
                    string.Format(Resources.ConfirmUnDqDiver, SelectedDiver.GetFormattedNameForScreen())))
                {
                    SelectedDiver.IsCut = false;
                    SelectedDiver.IsDisqualified = false;
                    SelectedDiver.CutAfterRound = null;

                    using (var repo = _containerProvider.Resolve<IGenericRepository<DivingContext>>())
                    {
                        repo.Update(SelectedDiver);
                        repo.Backup(DataAccessHelpers.BackupLocation);
                    }
                }
            }
            else if (SelectedDiver.IsCut)
            {
                // Un-cutting clears CutAfterRound, so GetStatus stops reporting SCR for the later
                // dives.
                if (await _dialogService.ShowYesNoQuestionAsync(
                    string.Format(Resources.ConfirmUncutDiver, SelectedDiver.GetFormattedNameForScreen())))
                {
                    SelectedDiver.IsCut = false;
                    SelectedDiver.CutAfterRound = null;

                    using (var repo = _containerProvider.Resolve<IGenericRepository<DivingContext>>())
                    {
                        repo.Update(SelectedDiver);
                        repo.Backup(DataAccessHelpers.BackupLocation);
                    }
                }
            }
            else
            {
                // A diver with no total score yet is offered "Scratch" instead of "Cut". Both
                // answers store the same cut state.
                var scratch = !SelectedDiver.TotalScore.HasValue;
                var confirmed = await _dialogService.ShowQuestionWithAnswersAsync(
                    string.Format(Resources.ConfirmCutDiver, SelectedDiver.GetFormattedNameForScreen()),
                    scratch ? Resources.Scratch : Resources.Cut,
                    Resources.DQ,
                    Resources.Cancel);
                // The answer is nullable: null means Cancel, true means cut or scratch, false
                // means DQ.
                if (confirmed == null)
                {
                    return;
                }

                // A DQ also sets IsCut, which is why the DQ branch above clears both flags.
                SelectedDiver.IsCut = true;
                SelectedDiver.IsDisqualified = confirmed == false;
                // CutAfterRound is the highest round that already has a score, or 0 when nothing
                // is scored yet. With scored rounds 1–3 it is 3. GetStatus reports "SCR" for any
                // dive whose Order is above this value.
                SelectedDiver.CutAfterRound = SelectedDiver.Dives
                    .Where(dv => dv.Score.HasValue)
                    .DefaultIfEmpty(new Dive {Order = 0}).Max(dv => dv.Order);

                using (var repo = _containerProvider.Resolve<IGenericRepository<DivingContext>>())
                {
                    // Looks for an alternate on the cut diver's team. The swap is offered only for
                    // a cut, never for a DQ.
                    var potentialAlternate = CurrentEvent.Divers.FirstOrDefault(d =>
                        d.Athlete.TeamId == SelectedDiver.Athlete.TeamId && d.IsAlternate);
                    if (!SelectedDiver.IsDisqualified && potentialAlternate != null &&
                        await _dialogService.ShowYesNoQuestionAsync(
                            string.Format(Resources.ReplaceWithAlternate, potentialAlternate.GetFormattedNameForScreen())))
                    {
                        // The alternate takes over the cut diver's Order and the cut diver's Order
                        // is cleared. RunEvent ignores a missing order on a cut diver, so the
                        // event can still start.
                        var dbAlternate = repo.GetSingle<Diver>(d => d.Id == potentialAlternate.Id);
                        dbAlternate.IsAlternate = false;
                        dbAlternate.Order = SelectedDiver.Order;

                        SelectedDiver.Order = null;

                        repo.Update(SelectedDiver);
                        repo.Update(dbAlternate);
                        repo.Backup(DataAccessHelpers.BackupLocation);
                    }
                    else
                    {
                        repo.Update(SelectedDiver);
                        repo.Backup(DataAccessHelpers.BackupLocation);
                    }
                }
            }

            // RefreshDiversList reselects by Id, so SelectedDiver refers to the reloaded diver
            // when CutLabel is computed.
            RefreshDiversList();
            CutLabel = SelectedDiver.IsCut || SelectedDiver.IsDisqualified ? Resources.UncutDiver : Resources.CutDiver;
        }

        /// <summary>
        /// Count changes decide whether running the event and setting the diver order are possible.
        /// </summary>
        private void DiversChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RunEventCommand.RaiseCanExecuteChanged();
            SetDiverOrderCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// When a dive number or tower level changes, the DD is recalculated. A diver with a
        /// sub-event uses that sub-event's board, gender and synchro settings. High-school DDs
        /// apply to NFHS six- or eleven-dive sub-events, or when the event asks for them.
        /// </summary>
        private void DivesOnItemChanged(object sender, ItemChangedEventArgs args)
        {
            if (args.PropertyName == nameof(Dive.DiveNumber) || args.PropertyName == nameof(Dive.TowerLevel))
            {
                // The sender is the selected diver's Dives collection; args.Index picks out the
                // dive whose property changed.
                var dive = ((IList<Dive>)sender)[args.Index];
                // A diver placed in a sub-event uses that sub-event's rules. For instance, a
                // Mixed-gender sub-event passes true for the mixed flag even when the parent event
                // isn't mixed.
                if (dive.Diver.SubEvent != null)
                {
                    dive.UpdateDegreeOfDifficulty(
                        dive.Diver.SubEvent.DivingBoard,
                        dive.Diver.SubEvent.EventGender == Gender.Mixed,
                        dive.Diver.SubEvent.IsSynchro,
                        dive.Diver.SubEvent.EventType is EventType.NfhsSixDive or EventType.NfhsElevenDive
                        || CurrentEvent.UseHighSchoolDDs);
                }
                else
                {
                    dive.UpdateDegreeOfDifficulty(
                        CurrentEvent.DivingBoard,
                        CurrentEvent.EventGender == Gender.Mixed,
                        CurrentEvent.IsSynchro,
                        CurrentEvent.UseHighSchoolDDs);
                }
            }
        }

        /// <summary>
        /// Works from SelectedDiver. It fills the edit dialog with the diver's athlete, team,
        /// order, scores and dives, and hands the result to EditDiverCallback.
        /// </summary>
        private void EditDiver(Diver diver)
        {
            if (SelectedDiver != null)
            {
                List<Athlete> athletes;
                List<SubEvent> subEvents;

                using (var repo = _containerProvider.Resolve<IGenericRepository<DivingContext>>())
                {
                    athletes = repo.FindBy<Team>(
                            a => a.DivingMeetId == CurrentMeet.Id,
                            "AthletesDb".Split(','))
                        .ToList()
                        .SelectMany(team => team.Athletes)
                        .ToList();

                    subEvents = repo.FindByReadOnly<SubEvent>(s => s.DivingEventId == CurrentEvent.Id).ToList();
                }

                // For Combined events the synchro, high-school, dive-count and voluntary settings
                // come from the diver's sub-event, found by SubEventKey. If no sub-event matches,
                // the event's own values are used.
                var vm = new AddEditDiverViewModel(CurrentEvent)
                {
                    EditMode = true,
                    PossibleDivers = athletes,
                    PossibleDiversNames = athletes.Select(a => a.GetNameForScreen()).ToList(),
                    Athlete = SelectedDiver.Athlete?.GetNameForScreen(),
                    Team = SelectedDiver.Athlete?.Team?.Name ?? "UNAT",
                    IsSynchro = CurrentEvent.EventType == EventType.Combined
                        ? CurrentEvent.SubEvents.FirstOrDefault(s => s.Id == SelectedDiver.SubEventKey)?.IsSynchro ?? CurrentEvent.IsSynchro
                        : CurrentEvent.IsSynchro,
                    IsHighSchool = CurrentEvent.EventType == EventType.Combined
                        ? CurrentEvent.SubEvents.FirstOrDefault(s => s.Id == SelectedDiver.SubEventKey)?.EventType is EventType.NfhsSixDive or EventType.NfhsElevenDive
                        : CurrentEvent.EventType is EventType.NfhsSixDive or EventType.NfhsElevenDive,
                    DiveOrder = SelectedDiver.Order,
                    StartingScore = SelectedDiver.StartingScore == 0 ? null : SelectedDiver.StartingScore,
                    NumberOfDives = CurrentEvent.EventType == EventType.Combined
                        ? CurrentEvent.SubEvents.FirstOrDefault(s => s.Id == SelectedDiver.SubEventKey)?.NumberOfRounds ?? CurrentEvent.NumberOfRounds
                        : CurrentEvent.NumberOfRounds,
                    ShowTowerLevel = CurrentEvent.DivingBoard == DivingBoard.Platform,
                    ShowSpringboardLevel = CurrentEvent.DivingBoard == DivingBoard.ComboSpringboard,
                    ShowVolCheckbox = CurrentEvent.EventType == EventType.Combined
                        ? CurrentEvent.SubEvents.FirstOrDefault(s => s.Id == SelectedDiver.SubEventKey)?.EventType is EventType.NfhsSixDive or EventType.NfhsElevenDive
                        : CurrentEvent.EventType is EventType.NfhsSixDive or EventType.NfhsElevenDive,
                    SchoolYear = SelectedDiver.Athlete?.SchoolYear ?? "FR",
                    PossibleSubEvents = subEvents,
                    IsAlternate = SelectedDiver.IsAlternate,
                    SelectedSubEvent = subEvents.FirstOrDefault(s => s.Id == SelectedDiver.SubEventKey)
                };
                // Relies on the partner's Team being loaded, which RefreshCurrentEvent's include
                // of SynchroAthlete.Team provides.
                if (CurrentEvent.IsSynchro && SelectedDiver.SynchroAthlete != null)
                {
                    vm.SynchroPartner = SelectedDiver.SynchroAthlete.GetNameForScreen();
                    vm.SynchroPartnerTeam = SelectedDiver.SynchroAthlete.Team.Name;
                }

                // Copies the stored dives into the dialog's dive models by matching Order. A
                // stored dive with no matching model is not shown.
                foreach (var dive in SelectedDiver.Dives.OrderBy(d => d.Order))
                {
                    var model = vm.Dives.FirstOrDefault(d => d.Order == dive.Order);
                    if (model != null)
                    {
                        model.Order = dive.Order;
                        model.DiveNumber = dive.DiveNumber;
                        model.DegreeOfDifficulty = dive.DegreeOfDifficulty;
                        model.TowerLevel = dive.TowerLevel;
                        model.IsVoluntary = dive.IsVoluntary;
                    }
                }

                // Example: voluntary dives with DD 1.2 and 1.4 give a TotalVolDD of 2.6.
                vm.TotalVolDD = vm.Dives.Where(d => d.IsVoluntary).Sum(d => d.DegreeOfDifficulty);

                _dialogService.ShowDialogFromViewModel(vm, EditDiverCallback, true);
            }
        }

        /// <summary>
        /// Mirrors AddDiverCallback's team and athlete resolution, then updates the stored diver in
        /// place. It also recomputes the total, syncs the dive list with the dialog, and saves and
        /// backs up.
        /// </summary>
        private void EditDiverCallback(AddEditDiverViewModel vm)
        {
            if (vm.Confirmed)
            {
                using (var repo = _containerProvider.Resolve<IGenericRepository<DivingContext>>())
                {
                    var currentMeet = repo.GetSingle<DivingMeet>(m => m.Id == CurrentMeet.Id, nameof(DivingMeet.Teams));
                    var current = repo.GetSingle<DivingEvent>(e => e.Id == CurrentEvent.Id, nameof(DivingEvent.DiversDb));

                    if (string.IsNullOrWhiteSpace(vm.Team))
                    {
                        vm.Team = "Unattached";
                    }

                    var team = repo.GetSingleLocal<Team>(t =>
                        t.Name.EqualsIgnoringAccents(vm.Team) && t.DivingMeetId == currentMeet.Id);
                    if (team == null)
                    {
                        team = new Team
                        {
                            Name = vm.Team,
                            DivingMeet = currentMeet
                        };
                        repo.Add(team);
                    }

                    var athlete = repo.GetSingleLocal<Athlete>(
                        a => a.GetNameForScreen().EqualsIgnoringAccents(vm.Athlete) &&
                             a.Team?.Id == team.Id);
                    if (athlete == null)
                    {
                        athlete = new Athlete
                        {
                            Name = vm.Athlete,
                            Team = team,
                            SchoolYear = vm.SchoolYear
                        };
                        repo.Add(athlete);
                    }

                    Athlete synchroAthlete = null;

                    // Here the partner's team lookup is also limited to this meet, and a missing
                    // team is created.
                    if (CurrentEvent.IsSynchro && !string.IsNullOrWhiteSpace(vm.SynchroPartner))
                    {
                        var synchroTeam = team;
                        if (!string.IsNullOrWhiteSpace(vm.SynchroPartnerTeam))
                        {
                            synchroTeam = repo.GetSingle<Team>(t =>
                                t.Name.EqualsIgnoringAccents(vm.SynchroPartnerTeam) &&
                                t.DivingMeetId == currentMeet.Id);

                            if (synchroTeam == null)
                            {
                                synchroTeam = new Team
                                {
                                    Name = vm.SynchroPartnerTeam,
                                    DivingMeet = currentMeet
                                };
                                repo.Add(synchroTeam);
                            }
                        }

                        synchroAthlete = repo.GetSingleLocal<Athlete>(a =>
                            a.GetNameForScreen().EqualsIgnoringAccents(vm.SynchroPartner) &&
                            a.Team?.Id == synchroTeam.Id);
                        if (synchroAthlete == null)
                        {
                            synchroAthlete = new Athlete
                            {
                                Name = vm.SynchroPartner,
                                Team = synchroTeam
                            };
                            repo.Add(synchroAthlete);
                        }
                    }

                    // The diver is reloaded with its dives so the dive list can be changed and
                    // saved in this scope.
                    var diverToUpdate = repo.GetSingle<Diver>(d => d.Id == SelectedDiver.Id, $"{nameof(Diver.DivesDb)}");
                    diverToUpdate.Athlete = athlete;
                    // In a synchro event the partner is always replaced. A blank partner name
                    // leaves synchroAthlete null and clears the pairing.
                    if (CurrentEvent.IsSynchro)
                    {
                        diverToUpdate.SynchroAthlete = synchroAthlete;
                    }

                    // A cleared order in the dialog stores a null order; RunEvent later blocks
                    // such a diver unless it is cut.
                    if (vm.DiveOrder != null)
                    {
                        diverToUpdate.Order = vm.DiveOrder.Value;
                    }
                    else
                    {
                        diverToUpdate.Order = null;
                    }

                    // With no sub-event selected the key is stored as 0.
                    diverToUpdate.SubEventKey = vm.SelectedSubEvent?.Id ?? 0;
                    diverToUpdate.StartingScore = vm.StartingScore;
                    diverToUpdate.IsAlternate = vm.IsAlternate;

                    // update total score
                    decimal? newTotalScore;
                    // Sum over nullable scores skips unscored dives. Example: scores 30 and 25.5
                    // with a starting score of 100 give 155.5. No scores with a starting score of
                    // 100 give 100; no scores and no starting score give null.
                    if (diverToUpdate.Dives.Any(d => d.Score.HasValue))
                    {
                        newTotalScore = diverToUpdate.Dives.Sum(d => d.Score);
                    }
                    else
                    {
                        newTotalScore = null;
                    }

                    diverToUpdate.TotalScore = newTotalScore;
                    if (diverToUpdate.StartingScore != null && diverToUpdate.TotalScore != null)
                    {
                        diverToUpdate.TotalScore += diverToUpdate.StartingScore;
                    }
                    else if (diverToUpdate.StartingScore != null && diverToUpdate.TotalScore == null)
                    {
                        diverToUpdate.TotalScore = diverToUpdate.StartingScore;
                    }

                    // update dives
                    foreach (var dive in diverToUpdate.Dives.OrderBy(d => d.Order))
                    {
                        // Existing dives take number, DD, tower level and voluntary flag from the
                        // dialog model with the same Order; scores and awards are kept.
                        var model = vm.Dives.FirstOrDefault(d => d.Order == dive.Order);
                        if (model != null)
                        {
                            dive.DiveNumber = model.DiveNumber;
                            dive.DegreeOfDifficulty = model.DegreeOfDifficulty;
                            dive.TowerLevel = model.TowerLevel;
                            dive.IsVoluntary = model.IsVoluntary;
                        }
                    }

                    // Example: a diver stored with dives 1–6 edited to eleven dives gets the
                    // dialog's dives 7–11 appended.
                    if (vm.Dives.Count > diverToUpdate.Dives.Count)
                    {
                        var newDives = vm.Dives.Where(d => d.Order > diverToUpdate.Dives.Max(x => x.Order));
                        diverToUpdate.Dives.AddRange(newDives);
                    }
                    else if (vm.Dives.Count < diverToUpdate.Dives.Count)
                    {
                        // When the count shrinks, dives above the dialog's highest order are
                        // removed. A scored dive is kept: going from 11 to 6 with round 8 scored
                        // removes 7, 9, 10 and 11.
                        var divesToBeRemoved = diverToUpdate.Dives.Where(d => d.Order > vm.Dives.Max(x => x.Order)).ToList();
                        foreach (var dive in divesToBeRemoved)
                        {
                            if (dive.Score == null)
                            {
                                diverToUpdate.Dives.Remove(dive);
                                repo.Remove(dive);
                            }
                        }
                    }

                    repo.Update(diverToUpdate);
                    repo.Backup(DataAccessHelpers.BackupLocation);
                }

                RefreshDiversList();
            }
        }

        /// <summary>
        /// Opens the event editor on CurrentEvent.CloneForEditing() and works out the dialog's
        /// initial flags from the event's judge pattern and dive progress.
        /// </summary>
        private void EditEvent()
        {
            var dbEvent = CurrentEvent.CloneForEditing();

            // Either age bound being set counts as using an age group.
            var useAgeGroup = dbEvent.LowerAge != null || dbEvent.UpperAge != null;
            bool useHighCastouts;

            // High castouts means one cast-out score with 5 judges or two with 7. Any other judge
            // count gives false.
            if (dbEvent.JudgePattern.NumberOfJudges == 5)
            {
                useHighCastouts = dbEvent.JudgePattern.NumberOfScoresCastOut == 1;
            }
            else if (dbEvent.JudgePattern.NumberOfJudges == 7)
            {
                useHighCastouts = dbEvent.JudgePattern.NumberOfScoresCastOut == 2;
            }
            else
            {
                useHighCastouts = false;
            }

            // The event's checkbox options stay editable only while every dive of every diver is
            // still NotScored.
            var canEditCheckBoxes = !CurrentEvent.Divers.Any(diver => diver.Dives.Any(d => d.DiveStatus != DiveStatus.NotScored));

            // MeetEndDate falls back to the start date for a meet without an end date.
            var vm = new AddEditEventViewModel(dbEvent, canEditCheckBoxes, _containerProvider.GetDivingSettings(), _dialogService)
            {
                UseAgeGroup = useAgeGroup,
                UseCustomAgeGroup = !string.IsNullOrWhiteSpace(dbEvent.CustomAgeGroupString),
                UseHighCastouts = useHighCastouts,
                EditMode = true,
                MeetStartDate = CurrentMeet.StartDate,
                MeetEndDate = CurrentMeet.EndDate ?? CurrentMeet.StartDate,
                CanEditCombinedEvents = CurrentEvent.EventType != EventType.Combined ||
                                        !CurrentEvent.Divers.Any() // not using sub-event count because it may be 0 if event created but still editing
            };

            _dialogService.ShowDialogFromViewModel(vm, EditEventCallback, false);
        }

        /// <summary>
        /// Saving goes through DatabaseUpdateHelpers. Afterwards the event is reloaded, other
        /// listeners are told of the change, and the current event id is written back.
        /// </summary>
        private void EditEventCallback(AddEditEventViewModel viewModel)
        {
            if (!viewModel.Confirmed)
            {
                return;
            }

            DatabaseUpdateHelpers.EditEventCallback(viewModel, _containerProvider, CurrentEvent.Id);
            RefreshCurrentEvent();
            // Raising SelectedDiver also rebuilds DivesView, whose filter compares dive orders
            // with the event's possibly changed NumberOfRounds.
            RaisePropertyChanged(nameof(SelectedDiver)); // to potentially refresh dive list because of combined event sub-event change
            // Listeners receive the reloaded event instance, not the edited copy.
            _eventAggregator.GetEvent<ChangeEventEvent>().Publish(CurrentEvent);
            DataAccessHelpers.CurrentEventId = CurrentEvent.Id;
        }

        /// <summary>
        /// Offers every judge in the repository as a choice. The current panels and referees are
        /// copied into JudgeViewModel objects, so the dialog edits those copies rather than the
        /// event's judges.
        /// </summary>
        private void EditJudges()
        {
            List<Judge> possibleJudges = null;

            using (var repo = _containerProvider.Resolve<IGenericRepository<DivingContext>>())
            {
                possibleJudges = repo.GetAll<Judge>().ToList();
            }

            _dialogService.ShowDialogFromViewModel(new EditJudgesViewModel
                {
                    PanelAJudges = new NotifyingObservableCollection<JudgeViewModel>(
                        CurrentEvent.PanelAJudges.Select(judge =>
                            new JudgeViewModel {Name = judge.Name, Number = judge.Number, Team = judge.Team})),
                    PanelBJudges = new NotifyingObservableCollection<JudgeViewModel>(
                        CurrentEvent.PanelBJudges.Select(judge =>
                            new JudgeViewModel {Name = judge.Name, Number = judge.Number, Team = judge.Team})),
                    Referee = new JudgeViewModel {Name = CurrentEvent.Referee?.Name, Team = CurrentEvent.Referee?.Team},
                    AsstReferee = new JudgeViewModel {Name = CurrentEvent.AsstReferee?.Name, Team = CurrentEvent.AsstReferee?.Team},
                    DivingEvents = CurrentMeet.Events.ToList(),
                    PossibleJudges = possibleJudges,
                    PossibleJudgeNames = possibleJudges.Select(j => j.Name).ToList(),
                    PanelARoundsString = CurrentEvent.PanelARoundsString,
                    PanelBRoundsString = CurrentEvent.PanelBRoundsString
                },
                EditJudgesCallback,
                true);
        }

        /// <summary>
        /// Changes are saved through DatabaseUpdateHelpers and then shown by reloading through
        /// RefreshDiversList.
        /// </summary>
        private void EditJudgesCallback(EditJudgesViewModel vm)
        {
            if (!vm.Confirmed)
            {
                return;
            }

            DatabaseUpdateHelpers.EditJudgesCallback(vm, _containerProvider, CurrentEvent.Id);

            RefreshDiversList();
        }

        /// <summary>
        /// The three name and event exports share one pattern: a default file on the desktop named
        /// after the event, a save dialog limited to one file type, and a write only when the
        /// dialog result is valid.
        /// </summary>
        private void ExportCsvNames()
        {
            var initialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            // Spaces and apostrophes are removed from the display name. Example: "Girls' 1 Meter"
            // becomes "Girls1Meter.csv".
            var fileName = CurrentEvent.DisplayName.Replace(" ", "").Replace("'", "") + ".csv";
            var csvFileType = new FileType("CSV File", ".csv");
            var result = _fileDialogService.ShowSaveFileDialog(
                null,
                new List<FileType> {csvFileType},
                csvFileType,
                Path.Combine(initialDirectory, fileName));

            if (result.IsValid)
            {
                using (TextWriter writer = new StreamWriter(result.FileName))
                {
                    CurrentEvent.ExportToCsv(writer);
                }
            }
        }

        private void ExportDisplayLinkNames()
        {
            var initialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            var fileName = CurrentEvent.DisplayName.Replace(" ", "").Replace("'", "") + ".xml";
            var xmlFileType = new FileType("XML File", ".xml");
            var result = _fileDialogService.ShowSaveFileDialog(
                null,
                new List<FileType> {xmlFileType},
                xmlFileType,
                Path.Combine(initialDirectory, fileName));

            if (result.IsValid)
            {
                using (TextWriter writer = new StreamWriter(result.FileName))
                {
                    CurrentEvent.ExportToXml(writer);
                }
            }
        }

        private void ExportEvent()
        {
            var initialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            var fileName = CurrentEvent.DisplayName.Replace(" ", "").Replace("'", "") + ".json";
            var jsonFileType = new FileType("JSON File", ".json");
            var result = _fileDialogService.ShowSaveFileDialog(
                null,
                new List<FileType> {jsonFileType},
                jsonFileType,
                Path.Combine(initialDirectory, fileName));

            if (result.IsValid)
            {
                // ReferenceLoopHandling.Ignore tells Json.NET to skip references that loop back
                // into objects already being written, so the event's object graph can be
                // serialized.
                var output = JsonConvert.SerializeObject(CurrentEvent, Formatting.Indented,
                    new JsonSerializerSettings {ReferenceLoopHandling = ReferenceLoopHandling.Ignore});
                File.WriteAllText(result.FileName, output);
            }
        }

        /// <summary>
        /// async void export of results as one CSV row per dive. Events without import metadata
        /// only get a warning and are still exported. With sub-events, the user picks one or 0 for
        /// all.
        /// </summary>
        private async void ExportMyIhsaa()
        {
            if (CurrentEvent.MeetManagementMetadata == null)
            {
                await _dialogService.ShowMessageAsync("This event was not imported from myIHSAA data and will not be accepted by the IHSAA.");
            }

            // -1 marks "no sub-events" and, like 0, exports every diver.
            var selectedSubEventIndex = -1;
            if (CurrentEvent.SubEventCount > 0)
            {
                var subEventText = new StringBuilder();
                subEventText.AppendLine($@"0: {Resources.AllSubEvents}");
                foreach (var se in CurrentEvent.SubEvents)
                {
                    subEventText.AppendLine($@"{se.Order}: {se.GetTitle(true, CultureInfo.CurrentCulture)}");
                }

                var message = "Please select the sub-event into which you wish to export:\r\n" +
                              "(NOTE: if you imported from myIHSAA as separate events (e.g., girls and boys),\r\n" +
                              $"you must export with the same separation.\r\n{subEventText}";

                var response = await _dialogService.ShowInputQuestionAsync("Select Sub-Event", message);
                if (!int.TryParse(response, out selectedSubEventIndex))
                {
                    return;
                }

                // Accepts 0 through SubEventCount; other numbers show an error and stop.
                if (selectedSubEventIndex < 0 || selectedSubEventIndex > CurrentEvent.SubEventCount)
                {
                    await _dialogService.ShowMessageAsync("Invalid sub-event");
                    return;
                }
            }

            // Without metadata, the meet date column stays empty and the host falls back to the
            // event's scoreboard title.
            var meetDate = string.Empty;
            var dateToUse = DateTime.Now;
            var exportDateString = dateToUse.ToString("yy-MMM-dd");
            var meetName = CurrentEvent.TitleForScoreboard;
            // ImportEventMyIhsaa stores the first record's meet date and host joined by "___".
            // Splitting recovers those two parts.
            var metadata = CurrentEvent.MeetManagementMetadata?.Split("___");
            if (metadata != null && metadata.Length > 1)
            {
                meetDate = metadata[0];
                meetName = metadata[1];
                // A date that parses in the current culture renames the file with a
                // four-digit-year date. Otherwise today's date in two-digit-year form is used.
                if (DateTime.TryParse(meetDate, CultureInfo.CurrentCulture, out var importedMeetDate))
                {
                    exportDateString = importedMeetDate.ToString("yyyy-MMM-dd");
                }
            }

            var seText = string.Empty;
            if (selectedSubEventIndex > 0)
            {
                seText =
                    $" {CurrentEvent.SubEvents.FirstOrDefault(s => s.Order == selectedSubEventIndex)?.EventGender}";
            }

            // Trim removes the leading space that seText adds when no date or host precedes it is
            // absent; the suggested name ends in " results.csv".
            var suggestedFileName = $"{meetName} {exportDateString}{seText} results.csv".Trim();
            var svfd = new SaveFileDialog
            {
                Filter = @"CSV File (*.csv)|*.csv",
                Title = @"Save Export File",
                FileName = suggestedFileName,
                DefaultDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop)
            };
            // A closed or cancelled dialog returns null or false, and both end the export.
            if (!(svfd.ShowDialog(Application.Current.MainWindow) ?? false))
            {
                return;
            }

            var divers = new List<ImportDataMyIhsaa>();
            var subEventForExport = CurrentEvent.SubEvents.FirstOrDefault(s => s.Order == selectedSubEventIndex);
            // Any positive index keeps only divers whose SubEventKey matches the chosen
            // sub-event's Id.
            IList<Diver> divesToExport = selectedSubEventIndex switch
            {
                -1 => CurrentEvent.Divers,
                0 => CurrentEvent.Divers,
                _ => CurrentEvent.Divers.Where(d => d.SubEventKey == subEventForExport?.Id).ToList()
            };
            foreach (var diver in divesToExport)
            {
                foreach (var dive in diver.Dives)
                {
                    var importData = new ImportDataMyIhsaa
                    {
                        MeetDate = meetDate,
                        Host = meetName,
                        Diver = diver.DisplayName
                    };
                    importData.Alternate = diver.IsAlternate ? "Y" : "N";
                    importData.School = diver.Athlete.Team.Name;
                    importData.Order = dive.Order.ToString();
                    importData.DiveNumber = dive.DiveNumber;
                    importData.DD = dive.DegreeOfDifficulty.ToString("0.0");
                    importData.DiveID = $"{dive.MeetManagementId}";
                    importData.ScoresCount = $"{CurrentEvent.JudgePattern.NumberOfJudges}";
                    // Judge columns J1–J7 read awards by position 0–6. An award without a value
                    // becomes an empty cell; a value is written with one decimal.
                    importData.J1 = dive.Awards[0].Award?.ToString("0.0") ?? string.Empty;
                    importData.J2 = dive.Awards[1].Award?.ToString("0.0") ?? string.Empty;
                    importData.J3 = dive.Awards[2].Award?.ToString("0.0") ?? string.Empty;
                    importData.J4 = dive.Awards[3].Award?.ToString("0.0") ?? string.Empty;
                    importData.J5 = dive.Awards[4].Award?.ToString("0.0") ?? string.Empty;
                    importData.J6 = dive.Awards[5].Award?.ToString("0.0") ?? string.Empty;
                    importData.J7 = dive.Awards[6].Award?.ToString("0.0") ?? string.Empty;
                    // Status uses GetStatus, so a DQ or scratch overrides the dive's own outcome
                    // in the file.
                    importData.Status = GetStatus(diver, dive);
                    importData.VolOpt = dive.IsVoluntary
                        ? "V"
                        : "O";

                    divers.Add(importData);
                }
            }

            // ImportDataMyIhsaaMap defines the column layout. InvariantCulture fixes number
            // formatting regardless of the machine's locale.
            await using (TextWriter writer = new StreamWriter(svfd.FileName))
            await using (var csv = new CsvWriter(writer, CultureInfo.InvariantCulture, false))
            {
                csv.Context.RegisterClassMap<ImportDataMyIhsaaMap>();
                await csv.WriteRecordsAsync(divers);
            }

            // The writers are disposed by this point, so the file is complete when the message
            // appears.
            await _dialogService.ShowMessageAsync($"Export Complete\nSaved to {svfd.FileName}");
        }

        /// <summary>
        /// GoBackCommand is registered with the shared go-back composite only while this view is
        /// active, so a global back action uses this journal.
        /// </summary>
        private void GoBack()
        {
            _navigationService.Journal.GoBack();
        }

        /// <summary>
        /// Importing goes through the CSV-based importer; the task it returns is discarded here.
        /// </summary>
        private void ImportEvent()
        {
            ImportEventMyIhsaa();
        }

        /// <summary>
        /// Copies awards, status and scores from a JSON file of the same event into the loaded
        /// event. Divers match by Order, dives by Order, and awards by JudgeNumber. Anything
        /// without a match is left as it is.
        /// </summary>
        private void ImportEventJson()
        {
            var initialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            var fileName = CurrentEvent.DisplayName.Replace(" ", "").Replace("'", "") + ".json";
            var jsonFileType = new FileType("JSON File", ".json");
            var result = _fileDialogService.ShowOpenFileDialog(
                null,
                new List<FileType> {jsonFileType},
                jsonFileType,
                initialDirectory);
            if (result.IsValid)
            {
                var json = File.ReadAllText(result.FileName);
                var importedEvent = JsonConvert.DeserializeObject<DivingEvent>(json);

                using (var repo = _containerProvider.Resolve<IGenericRepository<DivingContext>>())
                {
                    foreach (var diver in CurrentEvent.Divers)
                    {
                        var importedDiver = importedEvent.Divers.FirstOrDefault(d => d.Order == diver.Order);
                        if (importedDiver != null)
                        {
                            foreach (var dive in diver.Dives)
                            {
                                var importedDive = importedDiver.Dives.FirstOrDefault(dv => dv.Order == dive.Order);
                                if (importedDive != null)
                                {
                                    foreach (var award in dive.Awards)
                                    {
                                        var importedAward = importedDive.Awards.FirstOrDefault(a =>
                                            a.JudgeNumber == award.JudgeNumber);
                                        if (importedAward != null)
                                        {
                                            award.Award = importedAward.Award;
                                            award.OriginalAward = importedAward.OriginalAward;
                                            award.CastOutStatus = importedAward.CastOutStatus;
                                            award.TakeAverage = importedAward.TakeAverage;
                                            repo.UpdateDeferSave(award);
                                        }
                                    }

                                    dive.DiveStatus = importedDive.DiveStatus;

                                    // CalculateScore runs with IsBeingScored set to true, and the
                                    // flag is cleared again straight after.
                                    dive.IsBeingScored = true;
                                    dive.CalculateScore();
                                    dive.IsBeingScored = false;

                                    // The total here is only the sum of dive scores; the starting
                                    // score is not added.
                                    diver.TotalScore = diver.Dives.Sum(d => d.Score);

                                    repo.UpdateDeferSave(dive);
                                }
                            }

                            repo.UpdateDeferSave(diver);
                        }
                    }

                    // Each change was queued with UpdateDeferSave, and a single Save writes them
                    // together.
                    repo.Save();
                }
            }
        }

        /// <summary>
        /// Imports diver entries from a results-format CSV into an empty event or sub-event. It
        /// runs five steps: confirm, pick a sub-event, choose a file, parse every record, then
        /// create teams, athletes, divers and dives, with one save at the end.
        /// </summary>
        private async Task ImportEventMyIhsaa()
        {
            // Warning about file format
            if (!await _dialogService
                .ShowYesNoQuestionAsync("This import function only support myIHSAA files (.CSV).\n\nDo you wish to proceed?"))
            {
                return;
            }

            // Subevents
            var selectedSubEventIndex = -1;
            // Unlike the export, 0 is not accepted. An import always targets one specific
            // sub-event, numbered from 1.
            if (CurrentEvent.SubEventCount > 0)
            {
                var subEventText = new StringBuilder();
                foreach (var se in CurrentEvent.SubEvents)
                {
                    subEventText.AppendLine($@"{se.Order}: {se.GetTitle(true, CultureInfo.CurrentCulture)}");
                }

                var message = $"Please select the sub-event into which you wish to import:\n\n{subEventText}";

                var response = await _dialogService.ShowInputQuestionAsync("Select Sub-Event", message);
                if (!int.TryParse(response, out selectedSubEventIndex))
                {
                    return;
                }

                if (selectedSubEventIndex <= 0 || selectedSubEventIndex > CurrentEvent.SubEventCount)
                {
                    await _dialogService.ShowMessageAsync("Invalid sub-event");
                    return;
                }

                // The target sub-event must have no divers yet; without sub-events the whole event
                // must be empty.
                var subEventDatabaseId = CurrentEvent.SubEvents.First(se => se.Order == selectedSubEventIndex).Id;
                if (CurrentEvent.Divers.Any(d => d.SubEventKey == subEventDatabaseId))
                {
                    await _dialogService.ShowMessageAsync("You may only import into empty sub-events");
                    return;
                }
            }
            else if (CurrentEvent.Divers.Any())
            {
                await _dialogService.ShowMessageAsync("You may only import into empty events");
                return;
            }

            // File selection
            var ofd = new OpenFileDialog
            {
                Filter = @"CSV File (*.csv)|*.csv",
                Title = @"Select Import File",
                DefaultDirectory = KnownFolders.Downloads.Path
            };
            if (!(ofd.ShowDialog(Application.Current.MainWindow) ?? false))
            {
                return;
            }

            // Import file reading
            using (var reader = new StreamReader(ofd.FileName, new FileStreamOptions
            {
                Access = FileAccess.Read,
                Share = FileShare.ReadWrite,
                Mode = FileMode.Open
            }))
            using (var csv = new CsvReader(reader, CultureInfo.InvariantCulture, false))
            {
                csv.Context.RegisterClassMap<ImportDataMyIhsaaMap>();
                List<ImportDataMyIhsaa> records;
                try
                {
                    // GetRecords is lazy, so ToList is inside the try to catch parsing errors from
                    // any row.
                    records = csv.GetRecords<ImportDataMyIhsaa>().ToList();
                }
                catch (Exception)
                {
                    await _dialogService.ShowMessageAsync("There was an error importing the file.\nPlease confirm that the file was exported directly from myIHSAA.");
                    return;
                }

                if (records.Count == 0)
                {
                    await _dialogService.ShowMessageAsync("Data file was empty");
                    return;
                }

                using (var repo = _containerProvider.Resolve<IGenericRepository<DivingContext>>())
                {
                    // Save things we anticipate needing.
                    var currentMeet = repo.GetSingle<DivingMeet>(m => m.Id == CurrentMeet.Id, nameof(DivingMeet.Teams));
                    var current = repo.GetSingle<DivingEvent>(e => e.Id == CurrentEvent.Id, $"{nameof(DivingEvent.DiversDb)}", $"{nameof(DivingEvent.SubEvents)}",
                        $"{nameof(DivingEvent.JudgePattern)}.{nameof(JudgePattern.JudgeTypes)}");

                    // Initial starting order at position 1.
                    var order = 1;

                    // Save meet date and host to Operations Module Meet Information.
                    var importedEvent = records.First();
                    // Stores the first record's meet date and host, joined by "___", for
                    // ExportMyIhsaa to split later.
                    current.MeetManagementMetadata = importedEvent.MeetDate + "___" + importedEvent.Host;

                    var numberOfScores = 3; // Set a default in the DB as per IHSAA rules.
                    // TryParse writes 0 on failure, so the default has to be reassigned. Example:
                    // "5" gives 5; an empty or non-numeric field gives 3.
                    if (!int.TryParse(importedEvent.ScoresCount, out numberOfScores))
                    {
                        numberOfScores = 3;
                    }

                    DatabaseUpdateHelpers.UpdateJudgePattern(current, numberOfScores, true);

                    repo.Update(current);

                    // Process records
                    foreach (var diverGroup in records.GroupBy(x => x.Diver + "_" + x.School))
                    {
                        // Rows are grouped by diver name plus school, so same-named divers at
                        // different schools become separate entries. The first row of each group
                        // supplies name, school and alternate flag.
                        var importData = diverGroup.First();
                        var team = importData.School;
                        var diver = importData.Diver;

                        #region Name parsing - Handling the first name and last name set up from IHSAA

                        // Example: "Alpha,Beta" becomes "ALPHA, Beta", with the part before the
                        // comma upper-cased.
                        if (diver.Contains(','))
                        {
                            var diverNames = diver.Split(',');
                            diverNames[0] = diverNames[0].ToUpperInvariant();
                            diver = string.Join(", ", diverNames);
                        }
                        else if (diver.Contains(' '))
                        {
                            // Without a comma, every word after the first is upper-cased. Example:
                            // "Beta Van Alpha" becomes "Beta VAN ALPHA".
                            var diverNames = diver.Split(' ');
                            for (var i = 1; i < diverNames.Length; i++)
                            {
                                diverNames[i] = diverNames[i].ToUpperInvariant();
                            }

                            diver = string.Join(" ", diverNames);
                        }

                        if (string.IsNullOrWhiteSpace(diver))
                        {
                            diver = "DIVER, Diver";
                        }

                        #endregion

                        #region Handling School --> Team connection

                        // tempAthlete is only used to read GivenName and FamilyName back from the
                        // Name it was given; it is never added to the repository.
                        var tempAthlete = new Athlete {Name = diver};
                        var matchedTeam = repo.GetSingleLocal<Team>(t =>
                            t.Name.EqualsIgnoringAccents(team) && t.DivingMeetId == CurrentMeet.Id);
                        if (matchedTeam == null)
                        {
                            matchedTeam = new Team
                            {
                                Name = team,
                                DivingMeet =
                                    currentMeet // Account for rare case where School (Team) is not currently in Meet Attached Teams table (yet assure no "Dupe-N-Discord").
                            };
                            repo.Add(matchedTeam);
                        }

                        // An existing athlete is reused only when given name, family name and team
                        // all match, ignoring accents.
                        var athlete = repo.GetSingleLocal<Athlete>(a =>
                            a.GivenName.EqualsIgnoringAccents(tempAthlete.GivenName) &&
                            a.FamilyName.EqualsIgnoringAccents(tempAthlete.FamilyName) && a.Team?.Id == matchedTeam.Id);

                        if (athlete == null)
                        {
                            athlete = new Athlete
                            {
                                GivenName = tempAthlete.GivenName,
                                FamilyName = tempAthlete.FamilyName,
                                Team = matchedTeam
                            };
                            repo.Add(athlete);
                        }

                        #endregion

                        // Order and RecvdOrder get the same value; the post-increment then
                        // advances the counter. The first group gets 1 and 1, the next 2 and 2.
                        var addDiver = new Diver
                        {
                            Athlete = athlete,
                            DivingEvent = current,
                            TimeEntered = DateTime.Now,
                            TotalScore = null,
                            StartingScore = null,
                            AthleteStatus = AthleteStatus.Normal,
                            Order = order,
                            RecvdOrder = order++,
                            IsAlternate = importData.Alternate == "Y"
                        };

                        if (selectedSubEventIndex > 0)
                        {
                            addDiver.SubEvent = current.SubEvents.FirstOrDefault(se => se.Order == selectedSubEventIndex);
                        }

                        // Counts rows in this group and is used as the dive order when a row's
                        // order field doesn't parse.
                        var diveOrder = 1;
                        foreach (var data in diverGroup)
                        {
                            // An unparseable DD falls back to 1.0.
                            if (!decimal.TryParse(data.DD, out var dd))
                            {
                                dd = 1.0m;
                            }

                            if (!int.TryParse(data.Order, out var dOrder))
                            {
                                dOrder = diveOrder;
                            }

                            diveOrder++;

                            // Every imported dive starts NotScored at the one-meter tower level.
                            // Only a "V", in either case, marks it voluntary.
                            addDiver.Dives.Add(new Dive(current.JudgePattern)
                            {
                                DiveNumber = data.DiveNumber,
                                MeetManagementId = data.DiveID,
                                DegreeOfDifficulty = dd,
                                TowerLevel = TowerLevel.OneMeter,
                                Order = dOrder,
                                DiveStatus = DiveStatus.NotScored,
                                IsVoluntary = data.VolOpt.Equals("V", StringComparison.OrdinalIgnoreCase)
                            });
                        }

                        repo.Add(addDiver);
                    }

                    // All new teams, athletes, divers and dives are written in this single save.
                    // RefreshDiversList then shows them and RunEvent's state is re-raised.
                    await repo.SaveAsync();

                    RefreshDiversList();
                    RunEventCommand.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// The dialog's result goes to PostJudgesCallCallback, which sends the call to panel A or
        /// B.
        /// </summary>
        private void JudgesCall()
        {
            _dialogService.ShowDialogFromViewModel(new PostJudgesCallViewModel(), PostJudgesCallCallback, false);
        }

        private void JudgesControlOnJudgesHardwarePresenceChanged(JudgesHardwarePresence presence)
        {
            // Command state is refreshed on every presence change. Configuration is sent only once
            // full hardware is reported and the control says it is initialized.
            RaiseJudgesControlCommandsChanged();

            if (presence == JudgesHardwarePresence.FullHardwareIsPresent)
            {
                var settings = _containerProvider.GetDivingSettings();
                // The flag is refreshed here, as hardware may have come up after navigation.
                JudgeControlInitialized = _judgesControl.IsInitialized;
                if (JudgeControlInitialized)
                {
                    ConfigureJudgesControlForEvent(settings);
                }
            }
        }

        /// <summary>
        /// Puts the default display and displays 99 and 98 into Waiting, then mirrors the mode in
        /// JudgesDisplayMode.
        /// </summary>
        private void JudgesWaiting()
        {
            _judgesControl.SetDisplayMode(JudgesDisplayMode.Waiting);
            _judgesControl.SetDisplayMode(99, JudgesDisplayMode.Waiting);
            _judgesControl.SetDisplayMode(98, JudgesDisplayMode.Waiting);
            JudgesDisplayMode = JudgesDisplayMode.Waiting;
        }

        private void NavigationCallback(NavigationResult obj)
        {
        }

        /// <summary>
        /// Central reaction to SelectedDiver and CurrentEvent changes, raised from their setters
        /// and from the explicit RaisePropertyChanged calls.
        /// </summary>
        private void OperationsViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(SelectedDiver):
                    RemoveDiverFromEventCommand.RaiseCanExecuteChanged();
                    EditDiverCommand.RaiseCanExecuteChanged();
                    CutDiverCommand.RaiseCanExecuteChanged();
                    if (_selectedDiver != null)
                    {
                        // The dive view wraps the selected diver's own Dives collection.
                        DivesView = new ListCollectionView(_selectedDiver.Dives);
                        // The filter reads _currentEvent when it runs. Example: a diver holding 11
                        // dives in a 6-round event shows only dives 1–6.
                        DivesView.Filter = o => ((Dive) o).Order <= _currentEvent.NumberOfRounds;
                        DivesView.SortDescriptions.Clear();
                        DivesView.SortDescriptions.Add(new SortDescription(nameof(Dive.Order), ListSortDirection.Ascending));
                        CutLabel = SelectedDiver.IsCut || SelectedDiver.IsDisqualified
                            ? Resources.UncutDiver
                            : Resources.CutDiver;
                    }
                    else
                    {
                        DivesView = new ListCollectionView(new List<Dive>());
                    }

                    RaisePropertyChanged(nameof(ShowVoluntaryMarks));

                    break;
                case nameof(CurrentEvent):
                    // The doubled braces in the interpolated string give the literal "{0:0.00}".
                    // An award of 7.5 shows as 7.50, or 7.500 in a two-judge pattern.
                    AwardFormat = $@"{{0:0.00}}";
                    if (CurrentEvent != null && CurrentEvent.JudgePattern is {NumberOfJudges: 2})
                    {
                        AwardFormat = $@"{{0:0.000}}";
                    }

                    RaisePropertyChanged(nameof(ShowVoluntaryMarks));
                    break;
            }
        }

        /// <summary>
        /// The judges' call info is built before the background task starts. Inside it, the short
        /// title and the call for panel 'A' or 'B' go out first. After a 250 ms pause all three
        /// displays switch to Scores.
        /// </summary>
        private async void PostJudgesCallCallback(PostJudgesCallViewModel obj)
        {
            if (obj.Confirmed)
            {
                var judgesCallInfo = JudgesControlDataConverters.GetJudgesCallInfo(CurrentEvent, obj.IsPanelB);
                await Task.Run(() =>
                {
                    _judgesControl.SetEventStringShort(CurrentEvent.GetCondensedTitle().ExactPad(22));
                    _judgesControl.PostJudgesCall(judgesCallInfo, obj.IsPanelB ? 'B' : 'A');
                    JudgesDisplayMode = JudgesDisplayMode.Scores;
                    Thread.Sleep(250);
                    _judgesControl.SetDisplayMode(JudgesDisplayMode.Scores);
                    _judgesControl.SetDisplayMode(99, JudgesDisplayMode.Scores);
                    _judgesControl.SetDisplayMode(98, JudgesDisplayMode.Scores);
                });
            }
        }

        /// <summary>
        /// A yes answer reseeds the order by calling SetDiverOrderCallback directly with
        /// UseSeedListAndReseed and Confirmed set, so no dialog is shown.
        /// </summary>
        private void PostRemoveDiverCallback(bool obj)
        {
            if (obj)
            {
                SetDiverOrderCallback(new SetDiverOrderViewModel
                {
                    DiverOrder = DiverOrder.UseSeedListAndReseed,
                    Confirmed = true
                });
            }
        }

        private void RaiseJudgesControlCommandsChanged()
        {
            // The command refresh is sent through _execute.OnUIThread, so it runs on the UI thread
            // whatever thread the presence event arrives on.
            _execute.OnUIThread(() =>
            {
                JudgesCallCommand.RaiseCanExecuteChanged();
                JudgesWaitingModeCommand.RaiseCanExecuteChanged();
            });
        }

        /// <summary>
        /// Reloads the event by DataAccessHelpers.CurrentEventId with its divers, dives, awards,
        /// athletes, teams, judges and sub-events. Assigning it goes through the CurrentEvent
        /// setter, so handlers move and AwardFormat is recomputed. SelectedDiver is left as it was.
        /// </summary>
        private void RefreshCurrentEvent()
        {
            using (var repo = _containerProvider.Resolve<IGenericRepository<DivingContext>>())
            {
                CurrentEvent = repo.GetSingle<DivingEvent>(
                    m => m.Id == DataAccessHelpers.CurrentEventId,
                    nameof(DivingEvent.DivingMeet),
                    nameof(DivingEvent.PanelJudges),
                    $"{nameof(DivingEvent.DiversDb)}.{nameof(Diver.DivesDb)}.{nameof(Dive.AwardsDb)}",
                    $"{nameof(DivingEvent.DiversDb)}.{nameof(Diver.Athlete)}.{nameof(Athlete.Team)}",
                    $"{nameof(DivingEvent.DiversDb)}.{nameof(Diver.SynchroAthlete)}.{nameof(Athlete.Team)}",
                    nameof(DivingEvent.Referee),
                    nameof(DivingEvent.AsstReferee),
                    $"{nameof(DivingEvent.JudgePattern)}.{nameof(JudgePattern.JudgeTypes)}",
                    nameof(DivingEvent.SubEvents)
                );
            }
        }

        /// <summary>
        /// Reloads the event, rebuilds DiversView in dive order and restores the selection. Every
        /// save in this class is followed by a call to this, or by one of its steps, to show the
        /// stored state.
        /// </summary>
        private void RefreshDiversList()
        {
            // -1 marks "nothing selected". After the reload the selection is found again by Id,
            // and becomes null if that diver no longer exists.
            var selectedDiverId = -1;
            if (SelectedDiver != null)
            {
                selectedDiverId = SelectedDiver.Id;
            }

            RefreshCurrentEvent();

            DiversView = new ListCollectionView(CurrentEvent.Divers);
            DiversView.SortDescriptions.Clear();
            DiversView.SortDescriptions.Add(new SortDescription(nameof(Diver.OrderNumber), ListSortDirection.Ascending));
            // Combined events group divers by sub-event and add sub-event order as a second sort
            // key.
            if (CurrentEvent.EventType == EventType.Combined)
            {
                DiversView.GroupDescriptions.Add(new PropertyGroupDescription(nameof(Diver.SubEvent)));
                DiversView.SortDescriptions.Add(new SortDescription($"{nameof(Diver.SubEvent)}.{nameof(Diver.Order)}", ListSortDirection.Ascending));
            }

            // Resets both the label and the counter, so ChangeSortKey starts again from dive order
            // after every refresh.
            SortKey = Resources.DiveOrder;
            _sortKeyValue = 2;

            if (selectedDiverId > 0)
            {
                SelectedDiver = CurrentEvent.Divers.FirstOrDefault(d => d.Id == selectedDiverId);
            }
            else
            {
                var diver = CurrentEvent.Divers.FirstOrDefault(d => d.Order == 1) ??
                            CurrentEvent.Divers.OrderBy(d => d.TimeEntered).FirstOrDefault();
                SelectedDiver = diver;
            }
        }

        private void RemoveDiver()
        {
            _dialogService.ShowYesNoQuestionWithCallback(
                string.Format(Resources.ConfirmRemoveDiver, SelectedDiver.GetFormattedNameForScreen()),
                RemoveDiverCallback);
        }

        /// <summary>
        /// The diver leaves the in-memory collection, which fires DiversChanged, and is removed
        /// from the repository. The selection falls back to order 1 or the earliest entry, and the
        /// user is asked whether to reorder.
        /// </summary>
        private void RemoveDiverCallback(bool confirmed)
        {
            if (confirmed)
            {
                var toRemove = SelectedDiver;
                _currentEvent.Divers.Remove(toRemove);
                using (var repo = _containerProvider.Resolve<IGenericRepository<DivingContext>>())
                {
                    repo.Remove(toRemove);
                }

                var diver = CurrentEvent.Divers.FirstOrDefault(d => d.Order == 1)
                            ?? CurrentEvent.Divers.OrderBy(d => d.TimeEntered).FirstOrDefault();
                SelectedDiver = diver;
                _dialogService.ShowYesNoQuestionWithCallback(Resources.ReorderNow, PostRemoveDiverCallback);

                RefreshDiversList();
            }
        }

        /// <summary>
        /// Copies each in-memory diver's Order onto the stored diver with the same Id. Stored
        /// divers with no match keep their order. After saving, backing up and refreshing, the
        /// dropped diver is selected again by Id.
        /// </summary>
        private void ReorderDropComplete(object sender, EventArgs e)
        {
            using (var repo = _containerProvider.Resolve<IGenericRepository<DivingContext>>())
            {
                var dbEvent = repo.GetSingle<DivingEvent>(d => d.Id == CurrentEvent.Id, nameof(DivingEvent.DiversDb));
                foreach (var dbDiver in dbEvent.DiversDb)
                {
                    var matching = CurrentEvent.Divers.FirstOrDefault(dv => dv.Id == dbDiver.Id);
                    if (matching != null)
                    {
                        dbDiver.Order = matching.Order;
                    }
                }

                repo.Update(dbEvent);
                repo.Backup(DataAccessHelpers.BackupLocation);

                RefreshDiversList();
                SelectedDiver = CurrentEvent.Divers.FirstOrDefault(d =>
                    d.Id == (((e as DropCompleteEventArgs)?.Data as Diver)?.Id));
            }
        }

        /// <summary>
        /// Publishes the chosen report options in a PrintReport event for whichever subscribers
        /// print or export the report.
        /// </summary>
        private void ReportChooserCallback(ReportChooserViewModel obj)
        {
            if (obj.Confirmed)
            {
                var parameters = new PrintReportArgs(obj.IsExport, obj.ReportType, obj.SortByOrder, obj.WithResults);
                _eventAggregator.GetEvent<PrintReport>().Publish(parameters);
            }
        }

        private void ResetEvent()
        {
            _dialogService.ShowYesNoQuestionWithCallback("Really reset event?", ResetEventCallback);
        }

        /// <summary>
        /// For each diver: clears cut and DQ state, resets every dive and recomputes the total. The
        /// event is marked NotStarted, everything is saved in one Save, and then backed up.
        /// </summary>
        private void ResetEventCallback(bool confirmed)
        {
            if (!confirmed)
            {
                return;
            }

            using (var repo = _containerProvider.Resolve<IGenericRepository<DivingContext>>())
            {
                foreach (var diver in CurrentEvent.Divers)
                {
                    diver.IsCut = false;
                    diver.IsDisqualified = false;
                    diver.CutAfterRound = null;
                    foreach (var dive in diver.Dives)
                    {
                        dive.ResetDive();
                    }

                    repo.UpdateAll(diver.Dives);

                    // The total is rebuilt from whatever scores remain after ResetDive, plus the
                    // starting score. If no scores remain and the starting score is 100, the total
                    // is 100.
                    if (!diver.Dives.Any(d => d.Score.HasValue))
                    {
                        diver.TotalScore = null;
                    }
                    else
                    {
                        diver.TotalScore = diver.Dives.Sum(d => d.Score);
                    }

                    if (diver.StartingScore != null && diver.TotalScore != null)
                    {
                        diver.TotalScore += diver.StartingScore;
                    }
                    else if (diver.StartingScore != null && diver.TotalScore == null)
                    {
                        diver.TotalScore = diver.StartingScore;
                    }

                    repo.UpdateDeferSave(diver);
                }

                CurrentEvent.DivingEventStatus = DivingEventStatus.NotStarted;
                repo.UpdateDeferSave(CurrentEvent);

                repo.Save();
                repo.Backup(DataAccessHelpers.BackupLocation);
            }

            RefreshDiversList();
        }

        /// <summary>
        /// async void. Blocks running while any uncut diver has no order, or while the feature
        /// toggle limits events to 8 divers and more are entered. Cut divers count toward that
        /// limit.
        /// </summary>
        private async void RunEvent()
        {
            if (CurrentEvent.Divers.Any(d => d.Order == null && !d.IsCut))
            {
                await _dialogService.ShowErrorAsync(Resources.DiveOrderNotSet);
                return;
            }

            if (!_featureToggle.CanRunFullEvent && CurrentEvent.Divers.Count > 8)
            {
                await _dialogService.ShowErrorAsync(Resources.CannotRunMoreThan8);
                return;
            }

            _logger.RunEvent(CurrentEvent);
            // Switches MainRegion to the run view.
            _regionManager.RequestNavigate("MainRegion", new Uri("RunEventView", UriKind.Relative),
                NavigationCallback);
        }

        /// <summary>
        /// Does nothing when no meet-management service was supplied. Otherwise it sends a fixed
        /// test dive through it.
        /// </summary>
        private void SendMeetMgmtTest()
        {
            if (_divingMeetManagement != null)
            {
                var dive = new Dive {DiveNumber = "101B"};
                _divingMeetManagement.SendDiveResult(dive, true);
            }
        }

        /// <summary>
        /// An event that has already started asks for confirmation before the order dialog opens;
        /// any answer other than yes stops.
        /// </summary>
        private async void SetDiverOrder()
        {
            if (CurrentEvent.DivingEventStatus != DivingEventStatus.NotStarted &&
                await _dialogService.ShowYesNoQuestionAsync(Resources.EventAlreadyStarted) != true)
            {
                return;
            }

            _dialogService.ShowDialogFromViewModel(new SetDiverOrderViewModel(), SetDiverOrderCallback, false);
        }

        /// <summary>
        /// Lets CurrentEvent compute the new order in memory, then copies each diver's Order and
        /// OriginalOrder, and the event's DiverOrderSet flag, onto the stored rows. It backs up and
        /// refreshes afterwards.
        /// </summary>
        private void SetDiverOrderCallback(SetDiverOrderViewModel setDiverOrderViewModel)
        {
            if (setDiverOrderViewModel.Confirmed)
            {
                _currentEvent.SetDiverOrder(setDiverOrderViewModel.DiverOrder);
                using (var repo = _containerProvider.Resolve<IGenericRepository<DivingContext>>())
                {
                    foreach (var diver in _currentEvent.Divers)
                    {
                        var dbDiver = repo.GetSingle<Diver>(d => d.Id == diver.Id);
                        dbDiver.Order = diver.Order;
                        dbDiver.OriginalOrder = diver.OriginalOrder;
                        repo.Update(dbDiver);
                    }

                    var dbEvent = repo.GetSingle<DivingEvent>(d => d.Id == _currentEvent.Id);
                    dbEvent.DiverOrderSet = _currentEvent.DiverOrderSet;
                    repo.Update(dbEvent);

                    repo.Backup(DataAccessHelpers.BackupLocation);
                }

                RefreshDiversList();
            }
        }

        /// <summary>
        /// Any settings change reloads the event and rebuilds the diver list.
        /// </summary>
        private void SettingsChanged(string obj)
        {
            RefreshDiversList();
        }

        private void ShowReportChooser()
        {
            _dialogService.ShowDialogFromViewModel(new ReportChooserViewModel(), ReportChooserCallback, false);
        }

        #endregion
    }
}
