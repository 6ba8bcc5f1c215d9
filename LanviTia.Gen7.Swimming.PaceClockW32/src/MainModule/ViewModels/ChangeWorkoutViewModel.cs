/*
 * Dialog view model that lets the user either pick an existing pace clock workout or set up a new
 * one, with IsOk tracking whether the current choice is complete. While open it listens for
 * PaceClockNewDataLoadedEvent and replaces the workout list with a fresh, date-sorted copy from
 * the timer client. Property changes flow into OnPropertyChanged, which recomputes IsOk and
 * refreshes command states. Deletion goes through a yes/no dialog, then the controller, then the
 * local list.
 */
using LanviTia.Gen7.Swimming.WpfCommon.Interfaces;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.Interfaces;
using LanviTia.Gen7.Swimming.Common.Properties;
using LanviTia.Gen7.Swimming.Common.PubSubEvents;
using LanviTia.Gen7.Swimming.PaceClockCommon.Controllers;
using LanviTia.Gen7.Swimming.WpfCommon.BaseClasses;
using LanviTia.WpfHelpers.Data;
using MoreLinq;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using static LanviTia.Gen7.Swimming.ClientShared.Helpers.EnumerableExtensions;

namespace LanviTia.Gen7.Swimming.PaceClockW32.MainModule.ViewModels;

public sealed class ChangeWorkoutViewModel : ConfirmationViewModelBindableBase
{
	private readonly ClientPaceClockController _cpcc;
	private readonly IDialogService _dialogService;
	private readonly IEventAggregator _eventAggregator;
	private readonly IPaceClockTimerClient _paceClockTimerClient;
	private bool _createNewWorkout;
	private DelegateCommand _deleteWorkoutCommand;
	private string _newWorkoutDescription;

	private DateTime? _newWorkoutStartTime;

	private PaceClockWorkout _selectedWorkout;
	private bool _useExistingWorkout;

	private DelegateCommand _useSelectedWorkoutCommand;

	private ObservableCollection<PaceClockWorkout> _workouts;

	public ChangeWorkoutViewModel(IDialogService dialogService,
		IEventAggregator eventAggregator,
		IPaceClockTimerClient paceClockTimerClient,
		ClientPaceClockController cpcc)
	{
		_dialogService = dialogService;
		_eventAggregator = eventAggregator;
		_paceClockTimerClient = paceClockTimerClient;
		_cpcc = cpcc;

		Title = Resources.ChangeWorkout;
		
		UseExistingWorkout = true;
		NewWorkoutStartTime = DateTime.Now.NextHour();

		// The handler is attached only after the initial values are set, so those assignments run
		// no validation; IsOk is computed once directly below and starts false, because
		// existing-workout mode is on and nothing is selected yet.
		PropertyChanged += OnPropertyChanged;

		IsOk = ValidateManually();

		_eventAggregator.GetEvent<PaceClockNewDataLoadedEvent>().Subscribe(NewDataLoaded);
	}

	private async void NewDataLoaded(PaceClockNewDataInfo obj)
	{
		// The MinValue to MaxValue range requests every workout, whatever its date.
		var request = new
			PaceClockGetWorkoutsRequest(DateTime.MinValue, DateTime.MaxValue);
		var pcw = await _paceClockTimerClient.PaceClockGetWorkoutsAsync(request);
		// The collection is replaced rather than updated, so the view rebinds to the new list
		// while SelectedWorkout keeps its old reference.
		Workouts = pcw.OrderBy(w => w.WorkoutDate).ToObservableCollection();
	}

	/// <summary>
	/// Created lazily; CanDeleteWorkout is re-queried whenever SelectedWorkout changes, which keeps
	/// DeleteWorkout from running without a selection.
	/// </summary>
	public DelegateCommand DeleteWorkoutCommand => _deleteWorkoutCommand ??=
		new DelegateCommand(DeleteWorkout, CanDeleteWorkout);
	public DelegateCommand UseSelectedWorkoutCommand => _useSelectedWorkoutCommand ??=
		new DelegateCommand(UseSelectedWorkout);

	public bool CreateNewWorkout
	{
		get => _createNewWorkout;
		set => SetProperty(ref _createNewWorkout, value);
	}

	public string NewWorkoutDescription
	{
		get => _newWorkoutDescription;
		set => SetProperty(ref _newWorkoutDescription, value);
	}

	[Required]
	public DateTime? NewWorkoutStartTime
	{
		get => _newWorkoutStartTime;
		set
		{
			// Returning early on an equal value skips both validation and change notification.
			if (value == _newWorkoutStartTime) return;
			ValidateProperty(value);
			SetProperty(ref _newWorkoutStartTime, value);
		}
	}


	public PaceClockWorkout SelectedWorkout
	{
		get => _selectedWorkout;
		set => SetProperty(ref _selectedWorkout, value);
	}

	public bool UseExistingWorkout
	{
		get => _useExistingWorkout;
		set => SetProperty(ref _useExistingWorkout, value);
	}

	public ObservableCollection<PaceClockWorkout> Workouts
	{
		get => _workouts;
		set => SetProperty(ref _workouts, value);
	}

	private bool CanDeleteWorkout()
	{
		return SelectedWorkout is not null;
	}

	private async void DeleteWorkout()
	{
		if (!await _dialogService.ShowYesNoQuestionAsync($"Really delete workout {SelectedWorkout.Description}\r\n from {SelectedWorkout.WorkoutDate:yyyy-MMM-dd HH:mm}"))
			return;

		_cpcc.DeleteWorkout(SelectedWorkout);

		Workouts.Remove(SelectedWorkout);

		// With the last workout gone there is nothing to pick, so the dialog switches to creating
		// a new one; those property changes re-run validation.
		if (!Workouts.Any())
		{
			UseExistingWorkout = false;
			CreateNewWorkout = true;
		}
	}

	private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
	{
		switch (args.PropertyName)
		{
			// The selection also decides whether deleting is possible.
			case nameof(SelectedWorkout):
				DeleteWorkoutCommand.RaiseCanExecuteChanged();
				IsOk = ValidateManually();
				OkCommand.RaiseCanExecuteChanged();
				break;
			// Each of these can change the result of ValidateManually, so IsOk and the OK button
			// state are refreshed.
			case nameof(UseExistingWorkout):
			case nameof(CreateNewWorkout):
			case nameof(NewWorkoutDescription):
			case nameof(NewWorkoutStartTime):
				IsOk = ValidateManually();
				OkCommand.RaiseCanExecuteChanged();
				break;
		}
	}

	private void UseSelectedWorkout()
	{
		// Confirms the dialog with the current selection; without a selection the command does
		// nothing.
		if (SelectedWorkout is not null)
			Ok(null);
	}

	/// <summary>
	/// Existing mode needs a selected workout, new mode only a start time; CreateNewWorkout and the
	/// description are not checked. Example: UseExistingWorkout false with a start time set gives
	/// true even with an empty description.
	/// </summary>
	private bool ValidateManually()
	{
		return UseExistingWorkout ? SelectedWorkout is not null : NewWorkoutStartTime.HasValue;
	}

	protected override void Ok(object obj)
	{
		// Unsubscribing before closing stops later data loads from refreshing a closed dialog.
		_eventAggregator.GetEvent<PaceClockNewDataLoadedEvent>().Unsubscribe(NewDataLoaded);
		base.Ok(obj);
	}

	protected override void Cancel()
	{
		// Same unsubscribe as in Ok, for the cancel path.
		_eventAggregator.GetEvent<PaceClockNewDataLoadedEvent>().Unsubscribe(NewDataLoaded);
		base.Cancel();
	}
}
