/*
 * Lists the events of the meet whose id is held in DataAccessHelpers.CurrentMeetId and lets the
 * user add, import, copy, edit, delete and pick one to run. OnNavigatedTo loads the meet, rebuilds
 * the list, clears the current event, subscribes to incoming-data events and registers
 * GoBackCommand; OnNavigatedFrom undoes the subscriptions and the registration. Each command opens
 * a dialog whose callback writes through a repository resolved from the container for that one
 * operation, then calls RefreshEventList. Choosing an event stores its id in the shared
 * DataAccessHelpers.CurrentEventId, publishes ChangeEventEvent and navigates MainRegion to the
 * operations view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using LanviTia.CommonData.BaseClasses;
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Diving.Common.BaseClasses;
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Events;
using LanviTia.Gen7.Diving.Common.Helpers;
using LanviTia.Gen7.Diving.Common.Interfaces;
using LanviTia.Gen7.Diving.Common.Models;
using LanviTia.Gen7.Diving.Common.Properties;
using LanviTia.Gen7.Diving.DataAccess.Helpers;
using LanviTia.Gen7.Diving.WpfCommon.Helpers;
using LanviTia.Gen7.Diving.WpfCommon.Interfaces;
using LanviTia.Gen7.Diving.WpfCommon.PubSubEvents;
using LanviTia.Gen7.Diving.WpfCommon.ViewModels;
using LanviTia.WpfHelpers.BaseClasses;
using LanviTia.WpfHelpers.Data;
using LanviTia.WpfHelpers.Data.Commands;
using LanviTia.WpfHelpOverlay;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Data;

namespace LanviTia.Gen7.Diving.EventsModule.ViewModels;

/// <summary>
/// SelectedEvent drives the enabled state of the edit, delete and judge commands, and Events and
/// EventsView are replaced as whole objects on every refresh rather than edited in place.
/// </summary>
public class EventsViewModel : ModelBase, INavigationAware, INavigationDepth
{
	private readonly ICommandService _commandService;
	private readonly IContainerProvider _containerProvider;
	private readonly IDialogService _dialogService;
	private readonly IEventAggregator _eventAggregator;
	private readonly ILogger<EventsViewModel> _logger;
	private readonly IPopupService _popupService;
	private readonly IDivingMeetManagement _divingMeetManagement;
	private readonly IFileDialogService _fileDialogService;
	private readonly IRegionManager _regionManager;
	private DebouncedDelegateCommand? _addNewEventCommand;
	private DebouncedDelegateCommand? _importEventCommand;
	private DebouncedDelegateCommand? _copyEventsCommand;
	private DivingMeet _currentMeet;
	private DebouncedDelegateCommand? _deleteEventCommand;
	private DebouncedDelegateCommand? _editEventCommand;
	private DebouncedDelegateCommand? _editJudgesCommand;
	private NotifyingObservableCollection<DivingEvent> _events;
	private ICollectionView _eventsView;
	private DebouncedDelegateCommand? _goBackCommand;
	private HelpDictionary _helpDictionary;
	private bool _incomingData;
	/// <summary>
	/// Both tokens are set in OnNavigatedTo and used in OnNavigatedFrom to unsubscribe, so handlers
	/// do not keep firing while another view is shown.
	/// </summary>
	private SubscriptionToken? _incomingDataStartedToken;
	private IRegionNavigationService _navigationService;
	private SubscriptionToken? _newEventSubToken;
	private DebouncedDelegateCommand? _refreshEventListCommand;
	private DivingEvent? _selectedEvent;
	private DebouncedDelegateCommand? _useSelectedEventCommand;

	public EventsViewModel(IRegionManager regionManager, IContainerProvider containerProvider,
		IEventAggregator eventAggregator, ILogger<EventsViewModel> logger, IDialogService dialogService,
		ICommandService commandService, IPopupService popupService, IDivingMeetManagement divingMeetManagement,
		IFileDialogService fileDialogService)
	{
		_regionManager = regionManager;
		_containerProvider = containerProvider;
		_eventAggregator = eventAggregator;
		_logger = logger;
		_dialogService = dialogService;
		_commandService = commandService;
		_popupService = popupService;
		_divingMeetManagement = divingMeetManagement;
		_fileDialogService = fileDialogService;
		HelpDictionary = new HelpDictionary();
		// Hooked here so a change of SelectedEvent re-queries the can-execute state of the
		// commands that need a selection.
		PropertyChanged += EventsViewModelPropertyChanged;
	}
	#region Properties

	public DebouncedDelegateCommand? AddNewEventCommand
	{
		get { return _addNewEventCommand ??= new DebouncedDelegateCommand(AddNewEvent); }
	}

	public DebouncedDelegateCommand? ImportEventCommand
	{
		get { return _importEventCommand ??= new DebouncedDelegateCommand(ImportEvent); }
	}

	private void ImportEvent()
	{
		// The filter offers .txt and .dat files, and the dialog opens on the user's desktop.
		var type = new FileType("Data File", ".txt;*.dat");
		var result =
			_fileDialogService.ShowOpenFileDialog(types: new List<FileType> { type }, selectedType: type,
				initialDirectory: Environment.GetFolderPath(Environment.SpecialFolder.Desktop));

		// A cancelled dialog gives an invalid result, so nothing is read or processed.
		if (result.IsValid)
		{
			// The whole file is read as raw bytes and handed to the meet management service
			// without parsing here.
			var fileData = File.ReadAllBytes(result.FileName);

			_divingMeetManagement.ProcessMeetManagementData(fileData);
		}
	}

	public DebouncedDelegateCommand? CopyEventsCommand
	{
		get { return _copyEventsCommand ??= new DebouncedDelegateCommand(CopyEvents); }
	}

	public DivingMeet CurrentMeet
	{
		get => _currentMeet;
		set => SetProperty(ref _currentMeet, value);
	}

	/// <summary>
	/// Always collapsed, so anything bound to it stays hidden.
	/// </summary>
	public Visibility DebugVisibility => Visibility.Collapsed;

	public DebouncedDelegateCommand? DeleteEventCommand
	{
		get
		{
			// Delete, edit and judge editing all share IsEventSelected, so they stay disabled
			// until a row is selected.
			return _deleteEventCommand ??=
				new DebouncedDelegateCommand(DeleteEvent, IsEventSelected);
		}
	}

	public DebouncedDelegateCommand? EditEventCommand
	{
		get { return _editEventCommand ??= new DebouncedDelegateCommand(EditEvent, IsEventSelected); }
	}

	public DebouncedDelegateCommand? EditJudgesCommand
	{
		get
		{
			return _editJudgesCommand ??= new DebouncedDelegateCommand(EditJudges, IsEventSelected);
		}
	}

	public NotifyingObservableCollection<DivingEvent> Events
	{
		get => _events;

		set => SetProperty(ref _events, value);
	}

	public ICollectionView EventsView
	{
		get => _eventsView;

		set => SetProperty(ref _eventsView, value);
	}

	public DebouncedDelegateCommand? GoBackCommand
	{
		// Created once and cached, so the same instance is registered in OnNavigatedTo and
		// unregistered in OnNavigatedFrom; a new instance would not match.
		get { return _goBackCommand ??= new DebouncedDelegateCommand(GoBack); }
	}

	public HelpDictionary HelpDictionary
	{
		get => _helpDictionary;

		set => SetProperty(ref _helpDictionary, value);
	}

	/// <summary>
	/// Set true by IncomingDataStarted and back to false by NewEventReceived, whether the import
	/// worked or failed.
	/// </summary>
	public bool IncomingData

	{
		get => _incomingData;
		set => SetProperty(ref _incomingData, value);
	}

	public DebouncedDelegateCommand? RefreshEventListCommand
	{
		get
		{
			return _refreshEventListCommand ??=
				new DebouncedDelegateCommand(RefreshEventList);
		}
	}

	public DivingEvent? SelectedEvent
	{
		get => _selectedEvent;

		set => SetProperty(ref _selectedEvent, value);
	}

	public DebouncedDelegateCommand? UseSelectedEventCommand
	{
		get
		{
			// Built without a can-execute predicate, so UseSelectedEvent checks for a null
			// selection itself.
			return _useSelectedEventCommand ??=
				new DebouncedDelegateCommand(UseSelectedEvent);
		}
	}
	#endregion
	#region Methods
	/// <summary>
	/// Returning true lets Prism reuse this instance whenever this view is navigated to.
	/// </summary>
	public bool IsNavigationTarget(NavigationContext navigationContext)
	{
		return true;
	}

	public void OnNavigatedFrom(NavigationContext navigationContext)
	{
		// The false flag tells help listeners that this view's help context is leaving.
		_eventAggregator.GetEvent<HelpContextChangedEvent>()
			.Publish(new HelpContextChangedEventArgs(false, HelpDictionary, "EventsViewModel"));

		if (_newEventSubToken is not null)
		{
			_eventAggregator.GetEvent<NewEventReceivedEvent>().Unsubscribe(_newEventSubToken);
		}

		if (_incomingDataStartedToken is not null)
		{
			_eventAggregator.GetEvent<IncomingDataStartedEvent>().Unsubscribe(_incomingDataStartedToken);
		}

		_commandService.GoBackCommand.UnregisterCommand(GoBackCommand);
	}

	public void OnNavigatedTo(NavigationContext navigationContext)
	{
		// Kept so GoBack can use this region's journal; GoBack relies on this having run first.
		_navigationService = navigationContext.NavigationService;

		using (var services = _containerProvider.Resolve<IGenericRepository<DataAccess.DivingContext>>())
		{
			// The "EventsDb" include loads the meet together with its events.
			CurrentMeet = services.GetSingle<DivingMeet>(m => m.Id == DataAccessHelpers.CurrentMeetId, "EventsDb");
		}

		RefreshEventList();
		// Entering the list means no event is active, so the shared id is cleared and null is
		// published to ChangeEventEvent subscribers.
		DataAccessHelpers.CurrentEventId = null;
		_eventAggregator.GetEvent<ChangeEventEvent>().Publish(null);
		// UIThread delivery lets the handlers set bound properties and show popups directly.
		_newEventSubToken =
			_eventAggregator.GetEvent<NewEventReceivedEvent>().Subscribe(NewEventReceived,
				ThreadOption.UIThread);
		_incomingDataStartedToken =
			_eventAggregator.GetEvent<IncomingDataStartedEvent>().Subscribe(IncomingDataStarted, ThreadOption.UIThread);
		_eventAggregator.GetEvent<HelpContextChangedEvent>()
			.Publish(new HelpContextChangedEventArgs(true, HelpDictionary, "EventsViewModel"));
		_commandService.GoBackCommand.RegisterCommand(GoBackCommand);
	}

	public int NavigationDepth => 2;

	/// <summary>
	/// Runs when the add dialog closes; the dialog view model is disposed whether or not the user
	/// confirmed.
	/// </summary>
	private void AddEventCallback(AddEditEventViewModel viewModel)
	{
		if (viewModel.Confirmed)
		{
			// The event and its judge pattern are shallow-copied, so the stored entity is a
			// separate object from the one the dialog edited.
			var divingEvent = viewModel.DivingEvent.ShallowCopyEntity();
			divingEvent.JudgePattern = viewModel.DivingEvent.JudgePattern.ShallowCopyEntity();
			// Without an age group both bounds are cleared, even if the user typed values before
			// unticking the option.
			if (!viewModel.UseAgeGroup)
			{
				divingEvent.LowerAge = null;
				divingEvent.UpperAge = null;
			}

			// Castouts follow the judge count: 5 judges give 1 with high castouts or 0 without; 7
			// judges give 2 or 1; any other count gives 0. A default new event has 7 judges with
			// high castouts on, so it is saved with 2.
			switch (divingEvent.JudgePattern.NumberOfJudges)
			{
				case 5:
					divingEvent.JudgePattern.NumberOfScoresCastOut = viewModel.UseHighCastouts == true ? 1 : 0;
					break;
				case 7:
					divingEvent.JudgePattern.NumberOfScoresCastOut = viewModel.UseHighCastouts ? 2 : 1;
					break;
				default:
					divingEvent.JudgePattern.NumberOfScoresCastOut = 0;
					break;
			}

			// Each judge number gets one A and one B entry, so 5 judges produce 10 panel judges,
			// A1 to A5 and B1 to B5.
			for (int i = 0; i < divingEvent.JudgePattern.NumberOfJudges; i++)
			{
				divingEvent.PanelJudges.Add(new Judge { Number = i + 1, Panel = "A" });
				divingEvent.PanelJudges.Add(new Judge { Number = i + 1, Panel = "B" });
			}

			divingEvent.Referee = new Judge();
			divingEvent.AsstReferee = new Judge();

			divingEvent.JudgePattern.SetJudgeTypes(divingEvent.IsSynchro);

			using (var services = _containerProvider.Resolve<IGenericRepository<DataAccess.DivingContext>>())
			{
				// The meet is loaded through the same repository that adds the event, and both
				// sides of the link are set before the event is added and a backup is written.
				var meet = services.GetSingle<DivingMeet>(m => m.Id == CurrentMeet.Id, "EventsDb");
				meet.Events.Add(divingEvent);
				divingEvent.DivingMeet = meet;
				services.Add(divingEvent);
				services.Backup(DataAccessHelpers.BackupLocation);
			}

			RefreshEventList();
			// A "New" parameter opens another blank add dialog right away; otherwise the new event
			// is selected and used, which navigates to the operations view.
			if (viewModel.Parameter as string == "New")
			{
				AddNewEvent();
			}
			else
			{
				SelectedEvent = divingEvent;
				UseSelectedEvent();
			}
		}

		viewModel.Dispose();
	}

	private void AddNewEvent()
	{
		// The next number is one more than the highest existing number, with null numbers counted
		// as 0: events 1, 3 and null give 4, and an empty list gives 1.
		var newEventNumber = _events.Any() ? _events.Max(e => e.EventNumber ?? 0) + 1 : 1;
		var newEvent = new DivingEvent
		{
			EventGender = Gender.None,
			EventNumber = newEventNumber,
			EventRound = EventRound.Prelims,
			NumberOfRounds = 6,
			DivingBoard = DivingBoard.OneMeter,
			JudgePattern = new JudgePattern(),
			EventType = Common.Enums.EventType.OneMeter,
			UseHighSchoolDDs = DataAccessHelpers.GetDivingSettings(_containerProvider).UseHighSchoolDDsByDefault
		};
		// The pattern starts with 7 judges and no castouts; the castout count is set again in
		// AddEventCallback from the dialog's UseHighCastouts.
		newEvent.JudgePattern.Initialize();
		newEvent.JudgePattern.NumberOfJudges = 7;
		newEvent.JudgePattern.NumberOfScoresCastOut = 0;
		newEvent.JudgePattern.SetJudgeTypes(newEvent.IsSynchro);
		AddEditEventViewModel vm =
			new AddEditEventViewModel(newEvent, true, DataAccessHelpers.GetDivingSettings(_containerProvider), _dialogService)
			{
				UseHighCastouts = true,
				MeetStartDate = CurrentMeet.StartDate,
				MeetEndDate = CurrentMeet.EndDate ?? CurrentMeet.StartDate,
				CanEditCombinedEvents = true
			};
		_dialogService.ShowDialogFromViewModel(vm, AddEventCallback);
	}

	private void CopyEvents()
	{
		List<DivingMeet> meets;
		using (var services = _containerProvider.Resolve<IGenericRepository<DataAccess.DivingContext>>())
		{
			// Every meet except the current one is offered as a copy source.
			meets = services.FindBy<DivingMeet>(m => m.Id != CurrentMeet.Id, "EventsDb").ToList();
		}

		var vm = new ListMeetsViewModel { Meets = meets };
		_dialogService.ShowDialogFromViewModel(vm, CopyEventsCallback);
	}

	/// <summary>
	/// Copies the structure of the chosen meet's events into the current meet, optionally removing
	/// the current meet's events first and saving before the copy.
	/// </summary>
	private void CopyEventsCallback(ListMeetsViewModel obj)
	{
		if (obj.Confirmed)
		{
			using (var services = _containerProvider.Resolve<IGenericRepository<DataAccess.DivingContext>>())
			{
				if (obj.DeleteEventsInMeetFirst)
				{
					var eventsToDelete = services.FindBy<DivingEvent>(d => d.DivingMeetId == CurrentMeet.Id).ToList();
					foreach (var evts in eventsToDelete)
					{
						services.Remove(evts);
					}

					services.Save();
				}

				var events = services.FindBy<DivingEvent>(d => d.DivingMeetId == obj.SelectedMeet.Id, "JudgePattern", "PanelJudges").ToList();
				// Numbering continues after the highest number among the source meet's events:
				// source events 1 to 4 are copied as 5 to 8.
				var newEventNumber = events.Any() ? events.Max(e => e.EventNumber ?? 0) + 1 : 1;
				var meetToAdd = services.GetSingle<DivingMeet>(m => m.Id == CurrentMeet.Id, "EventsDb");
				foreach (var evt in events)
				{
					// Only round, board, age bounds, gender, synchro, round count and judge
					// settings are copied; panel judges and referees are created blank, not taken
					// from the source.
					var newEvent = new DivingEvent
					{
						EventRound = evt.EventRound,
						DivingBoard = evt.DivingBoard,
						LowerAge = evt.LowerAge,
						UpperAge = evt.UpperAge,
						EventGender = evt.EventGender,
						IsSynchro = evt.IsSynchro,
						NumberOfRounds = evt.NumberOfRounds,
						JudgePattern = new JudgePattern(),
						EventNumber = newEventNumber++
					};
					newEvent.JudgePattern.Initialize();
					newEvent.JudgePattern.NumberOfJudges = evt.JudgePattern.NumberOfJudges;
					newEvent.JudgePattern.NumberOfScoresCastOut = evt.JudgePattern.NumberOfScoresCastOut;

					for (int i = 0; i < newEvent.JudgePattern.NumberOfJudges; i++)
					{
						newEvent.PanelJudges.Add(new Judge { Number = i + 1, Panel = "A" });
						newEvent.PanelJudges.Add(new Judge { Number = i + 1, Panel = "B" });
					}

					newEvent.Referee = new Judge();
					newEvent.AsstReferee = new Judge();

					newEvent.JudgePattern.SetJudgeTypes(newEvent.IsSynchro);

					meetToAdd.Events.Add(newEvent);
					services.Add(newEvent);
					// A backup is written after each copied event and again after the final save.
					services.Backup(DataAccessHelpers.BackupLocation);
				}

				services.Save();
				// The meet is reloaded after saving so CurrentMeet holds its new event list, and
				// the shared meet id is set from it.
				meetToAdd = services.GetSingle<DivingMeet>(m => m.Id == CurrentMeet.Id, "EventsDb");
				CurrentMeet = meetToAdd;
				DataAccessHelpers.CurrentMeetId = CurrentMeet.Id;
				services.Backup(DataAccessHelpers.BackupLocation);
			}

			RefreshEventList();
		}
	}

	private void DeleteEvent()
	{
		// The selection is assumed non-null, which the command's IsEventSelected predicate
		// ensures.
		_dialogService.ShowYesNoQuestionWithCallback(
			string.Format(Resources.ConfirmEventDelete, SelectedEvent!.Title),
			DeleteEventCallback);
	}

	private void DeleteEventCallback(bool confirmed)
	{
		if (confirmed)
		{
			// If the event being deleted is the active one, the shared current-event id is cleared
			// so nothing still points at it.
			if (DataAccessHelpers.CurrentEventId == Convert.ToInt32(SelectedEvent!.Id))
			{
				DataAccessHelpers.CurrentEventId = null;
			}

			using (var services = _containerProvider.Resolve<IGenericRepository<DataAccess.DivingContext>>())
			{
				// The entity is fetched again by id inside this repository before removal, not
				// taken from the displayed list.
				var toRemove = services.GetSingle<DivingEvent>(d =>
					d.Id == SelectedEvent!.Id);
				services.Remove(toRemove);
			}

			RefreshEventList();
		}
	}

	private void EditEvent()
	{
		// The dialog edits a copy from CloneForEditing, so the listed entity is not the object
		// bound in the dialog.
		var copy = SelectedEvent!.CloneForEditing();
		// An age group is in use if either bound is set.
		var useAgeGroup = copy.LowerAge is not null || copy.UpperAge is not null;
		bool hasScoreCastouts;
		// This reverses the castout table in AddEventCallback: 5 judges with 1 castout or 7 judges
		// with 2 mean high castouts are on; 7 judges with 1 means off.
		switch (copy.JudgePattern.NumberOfJudges)
		{
			case 5:
				hasScoreCastouts = copy.JudgePattern.NumberOfScoresCastOut == 1;
				break;
			case 7:
				hasScoreCastouts = copy.JudgePattern.NumberOfScoresCastOut == 2;
				break;
			default:
				hasScoreCastouts = false;
				break;
		}

		// Any dive with a status other than NotScored counts as scored, and a scored event is passed
		// false so it opens with limited editing.
		bool hasScores = SelectedEvent.Divers.Any(diver => diver.Dives.Any(d => d.DiveStatus != DiveStatus.NotScored));

		AddEditEventViewModel vm = new AddEditEventViewModel(copy, !hasScores,
				DataAccessHelpers.GetDivingSettings(_containerProvider), _dialogService)
		{
			UseAgeGroup = useAgeGroup,
			UseCustomAgeGroup = !string.IsNullOrWhiteSpace(copy.CustomAgeGroupString),
			UseHighCastouts = hasScoreCastouts,
			EditMode = true,
			MeetStartDate = CurrentMeet.StartDate,
			MeetEndDate = CurrentMeet.EndDate ?? CurrentMeet.StartDate,
			CanEditCombinedEvents = SelectedEvent.EventType != Common.Enums.EventType.Combined ||
			                        !SelectedEvent.Divers.Any()
		};
		_dialogService.ShowDialogFromViewModel(vm, EditEventCallback);
	}

	private void EditEventCallback(AddEditEventViewModel vm)
	{
		if (!vm.Confirmed)
		{
			return;
		}

		// The update is written by id of the current selection, so SelectedEvent must still be the
		// event that was edited.
		DatabaseUpdateHelpers.EditEventCallback(vm, _containerProvider, SelectedEvent!.Id);

		RefreshEventList();
	}

	private void EditJudges()
	{
		List<Judge> possibleJudges = null!;
		using (var services = _containerProvider.Resolve<IGenericRepository<DataAccess.DivingContext>>())
		{
			// Every stored judge is offered, by object and by name, as a choice in the dialog.
			possibleJudges = services.GetAll<Judge>().ToList();
		}

		// The dialog gets new JudgeViewModel copies of the panels and referees, so edits only
		// reach the stored event through EditJudgesCallback.
		var vm = new EditJudgesViewModel
		{
			PanelAJudges =
				new NotifyingObservableCollection<JudgeViewModel>(SelectedEvent.PanelAJudges.Select(judge =>
					new JudgeViewModel { Name = judge.Name, Number = judge.Number, Team = judge.Team })),
			PanelBJudges =
				new NotifyingObservableCollection<JudgeViewModel>(SelectedEvent.PanelBJudges.Select(judge =>
					new JudgeViewModel { Name = judge.Name, Number = judge.Number, Team = judge.Team })),
			Referee = new JudgeViewModel
			{
				Name = SelectedEvent.Referee?.Name,
				Team = SelectedEvent.Referee?.Team
			},
			AsstReferee = new JudgeViewModel
			{
				Name = SelectedEvent.AsstReferee?.Name,
				Team = SelectedEvent.AsstReferee?.Team
			},
			DivingEvents = Events.ToList(),
			PossibleJudges = possibleJudges,
			PossibleJudgeNames = possibleJudges.Select(j => j.Name).ToList(),
			PanelARoundsString = SelectedEvent.PanelARoundsString,
			PanelBRoundsString = SelectedEvent.PanelBRoundsString
		};
		_dialogService.ShowDialogFromViewModel(vm, EditJudgesCallback, true);
	}

	private void EditJudgesCallback(EditJudgesViewModel obj)
	{
		if (!obj.Confirmed)
		{
			return;
		}

		// As with EditEventCallback, the write targets whichever event is selected when the dialog
		// closes.
		DatabaseUpdateHelpers.EditJudgesCallback(obj, _containerProvider, SelectedEvent!.Id);

		RefreshEventList();
	}

	private void EventsViewModelPropertyChanged(object? sender, PropertyChangedEventArgs e)
	{
		if (e.PropertyName == nameof(SelectedEvent))
		{
			// The command getters create the commands if needed, so this is safe before the view
			// has bound to them.
			EditEventCommand.RaiseCanExecuteChanged();
			DeleteEventCommand.RaiseCanExecuteChanged();
			UseSelectedEventCommand.RaiseCanExecuteChanged();
			EditJudgesCommand.RaiseCanExecuteChanged();
		}
	}

	private void GoBack()
	{
		_navigationService.Journal.GoBack();
	}

	private void IncomingDataStarted()
	{
		IncomingData = true;
	}

	private bool IsEventSelected()
	{
		return (SelectedEvent is not null);
	}

	private void NavigationCallback(NavigationResult navigationResult)
	{
	}

	/// <summary>
	/// The tuple carries either an imported event or, when it is null, the reason the import
	/// failed.
	/// </summary>
	private void NewEventReceived((DivingEvent? divingEvent, IncomingDataFailure failureReason, bool
		namesNotMatched, int meetMgmtVersion) args)
	{
		if (args.divingEvent is not null)
		{
			IncomingData = false;
			_popupService.ShowPopup(
				args.meetMgmtVersion == 1 || args.meetMgmtVersion == 2
					? Resources.OldMeetMgmtGuidance
					: Resources.NewEventFromMM, args.divingEvent.Title);

			RefreshEventList();
			// The event is kept and listed even when names did not match; the user is only warned.
			if (args.namesNotMatched)
			{
				_dialogService.ShowErrorAsync(Resources.MeetMgmtNamesWrong);
			}
		}
		else
		{
			IncomingData = false;
			// Only checksum and timeout failures show a popup; any other reason only clears
			// IncomingData.
			switch (args.failureReason)
			{
				case IncomingDataFailure.ChecksumFailure:
					_popupService.ShowPopup(Resources.IncomingDataError, Resources.ChecksumFailure);
					break;
				case IncomingDataFailure.Timeout:
					_popupService.ShowPopup(Resources.IncomingDataError, Resources.Timeout);
					break;
			}
		}
	}

	/// <summary>
	/// Rebuilds Events and EventsView from the database for the current meet and tries to reselect
	/// the previously selected event by id.
	/// </summary>
	private void RefreshEventList()
	{
		// -1 means nothing was selected, and the later check for a positive id then leaves the
		// selection alone.
		int selectedEventId = -1;
		if (SelectedEvent is not null)
		{
			selectedEventId = SelectedEvent.Id;
		}

		using (var services = _containerProvider.Resolve<IGenericRepository<DataAccess.DivingContext>>())
		{
			// Divers with their dives, judges, referees and sub-events are all loaded so the list
			// and dialogs can use them without further queries.
			Events = new NotifyingObservableCollection<DivingEvent>(services.FindBy<DivingEvent>(
				d => d.DivingMeetId == DataAccessHelpers.CurrentMeetId, "JudgePattern", "PanelJudges",
				"DiversDb", "DiversDb.DivesDb", "Referee", "AsstReferee", "SubEvents"));

			//Have to set up the types here because we are selecting via DivingEvent rather than JudgePattern
			foreach (var evt in Events)
			{
				evt.JudgePattern.JudgeTypes = new
					ObservableCollection<JudgeNumberAndType>(services.FindBy<JudgeNumberAndType>(jn =>
						jn.JudgePatternId == evt.JudgePattern.Id));
			}
		}

		// A fresh view is built over the new collection each time, sorted by event number
		// ascending.
		EventsView = new ListCollectionView(Events);
		EventsView.SortDescriptions.Add(new SortDescription(nameof(DivingEvent.EventNumber), ListSortDirection.Ascending));
		if (selectedEventId > 0)
		{
			// If the selected event no longer exists, such as after a delete, FirstOrDefault
			// returns null and the selection commands are disabled.
			SelectedEvent = Events.FirstOrDefault(m => m.Id == selectedEventId);
		}
	}

	private void UseSelectedEvent()
	{
		if (SelectedEvent is not null)
		{
			// The shared id is set before publishing, so subscribers that read
			// DataAccessHelpers.CurrentEventId see the new event.
			DataAccessHelpers.CurrentEventId = SelectedEvent.Id;
			_eventAggregator.GetEvent<ChangeEventEvent>().Publish(SelectedEvent);
			// NavigationCallback ignores the result, so a failed navigation is not reported here.
			_regionManager.RequestNavigate("MainRegion", nameof(ViewNames.OperationsView),
				NavigationCallback);
		}
	}
	#endregion
}
