/*
 * Drives the main pace clock screen by wrapping a ClientPaceClockController: commands open group
 * and workout dialogs through the dialog service, and confirmed results are sent to the
 * controller. When the controller reports a new CurrentWorkout, the grid size is recalculated, the
 * workout's description and date are copied into editable shadow properties, and the per-group
 * commands re-check whether they can run. After a connection, DoPostConnectionActions links to the
 * server and then either loads the saved current workout or opens a workout chooser that cannot be
 * dismissed. Handlers are registered with shared CommandService commands in the constructor, and
 * text size and popups are wired on navigation. Most failures go through the LogException filter,
 * which logs them and swallows them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Threading.Tasks;
using System.Windows;
using MahApps.Metro.Controls.Dialogs;
using Microsoft.Extensions.Logging;
using Microsoft.Win32;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using LanviTia.Gen7.Swimming.ClientShared.AsyncCommand;
using LanviTia.Gen7.Swimming.WpfCommon.Interfaces;
using LanviTia.Gen7.Swimming.ClientShared.PubSubEvents;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Extensions;
using LanviTia.Gen7.Swimming.Common.Interfaces;
using LanviTia.Gen7.Swimming.PaceClockCommon.Controllers;
using LanviTia.Gen7.Swimming.PaceClockW32.Services;
using LanviTia.Gen7.Swimming.WpfCommon.BaseClasses;
using LanviTia.Gen7.Swimming.WpfCommon.Models;
using LanviTia.Gen7.Swimming.WpfCommon.PubSubEvents;
using LanviTia.Gen7.Swimming.WpfCommon.ViewModels;
using LanviTia.WpfHelpers.Data;
using LanviTia.WpfHelpers.Extensions;
using ClientSettings = LanviTia.Gen7.Swimming.WpfCommon.Models.ClientSettings;
using LanviTia.Gen7.Swimming.ClientShared.Helpers;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.Properties;
using LanviTia.WpfHelpers;

namespace LanviTia.Gen7.Swimming.PaceClockW32.MainModule.ViewModels
{
    /// <summary>
    /// Sealed main-screen view model. The base class receives the same timer client manager,
    /// dialog, event and command services, and this class keeps its own references to them.
    /// </summary>
    public sealed class MainViewModel : MainViewModelBase
    {
        private readonly CommandService _commandService;
        private readonly IDialogService _dialogService;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Used only to run UpdateSetControlCommands on the UI thread when the controller raises
        /// CurrentWorkoutUpdated.
        /// </summary>
        private readonly IExecute _execute;
        private readonly ILogger<MainViewModelBase> _logger;
        private readonly ITimerClientManager _timerClientManager;
        private DelegateCommand _addGroupCommand;
        private ClientPaceClockController _clientPaceClockController;
        private DelegateCommand<PaceClockWorkoutGroup> _copyGroupCommand;
        private DelegateCommand<PaceClockWorkoutGroup> _deleteGroupCommand;
        private DelegateCommand<bool?> _doneEditingWorkoutCommand;
        private DelegateCommand<PaceClockWorkoutGroup> _editGroupCommand;
        private DelegateCommand _editWorkoutCommand;
        private int _gridColumns;
        private int _gridRows;
        private DelegateCommand<PaceClockWorkoutGroup> _groupSetAdvanceCommand;
        private DelegateCommand<PaceClockWorkoutGroup> _groupSetReverseCommand;
        private bool _isEditingWorkout;
        /// <summary>
        /// The shadow date and description are editable copies of the current workout's fields.
        /// They are written back only when DoneEditingWorkout receives true, so cancelling an edit
        /// leaves the controller's workout unchanged.
        /// </summary>
        private DateTime? _shadowCurrentDate;
        private string _shadowCurrentDescription;
        private DelegateCommand _showLaneCommand;
        private DelegateCommand<PaceClockWorkoutGroup> _startStopGoupCommand;

        public MainViewModel(ClientPaceClockController clientPaceClockController, ITimerClientManager timerClientManager,
            IFirmwareUpdateService firmwareUpdateService, IEventAggregator eventAggregator, ILogger<MainViewModelBase> logger, IDialogService dialogService, CommandService commandService, IExecute execute) :
            base(timerClientManager, firmwareUpdateService, eventAggregator, logger, dialogService, commandService)
        {
            _eventAggregator = eventAggregator;
            _commandService = commandService;
            _execute = execute;
            ClientPaceClockController = clientPaceClockController;
            _timerClientManager = timerClientManager;
            _logger = logger;
            _dialogService = dialogService;

            // The events are attached to the controller instance passed to the constructor.
            // Assigning a different controller later through the property setter does not move
            // these subscriptions.
            ClientPaceClockController.PropertyChanged += ClientPaceClockControllerOnPropertyChanged;
            ClientPaceClockController.CurrentWorkoutUpdated += CurrentWorkoutUpdated;

            // The parameterless overload calls ChangeWorkout(false), so a workout change started
            // from this shared command can be escaped.
            _commandService.ChangeWorkoutCommand.RegisterCommand(new DelegateCommand(ChangeWorkout));
            _commandService.StartAllGroupsCommand.RegisterCommand(ClientPaceClockController.StartAllGroupsCommand);
            _commandService.StopAllGroupsCommand.RegisterCommand(ClientPaceClockController.StopAllGroupsCommand);
            // Wrapped in AsyncCommand so that unlinking from the server during shutdown can be
            // awaited.
            _commandService.ExecuteShutdownOperationsCommand.RegisterCommand(
                new AsyncCommand(ExecuteShutdownOperations, null));
        }

        /// <summary>
        /// Each command is built on first access and cached in its backing field. Later reads
        /// return the same instance, which is what lets UpdateSetControlCommands raise
        /// CanExecuteChanged on the object the view is bound to.
        /// </summary>
        public DelegateCommand AddGroupCommand =>
            _addGroupCommand ?? (_addGroupCommand = new DelegateCommand(AddGroup, CanAddGroup));

        public DelegateCommand<PaceClockWorkoutGroup> CopyGroupCommand =>
            _copyGroupCommand ??
            (_copyGroupCommand = new DelegateCommand<PaceClockWorkoutGroup>(CopyGroup, CanCopyGroup));

        public DelegateCommand<PaceClockWorkoutGroup> DeleteGroupCommand =>
            _deleteGroupCommand ??
            (_deleteGroupCommand = new DelegateCommand<PaceClockWorkoutGroup>(DeleteGroup, CanDeleteGroup));

        public DelegateCommand<bool?> DoneEditingWorkoutCommand =>
            _doneEditingWorkoutCommand ?? (_doneEditingWorkoutCommand =
                new DelegateCommand<bool?>(DoneEditingWorkout));

        public DelegateCommand<PaceClockWorkoutGroup> EditGroupCommand =>
            _editGroupCommand ??
            (_editGroupCommand = new DelegateCommand<PaceClockWorkoutGroup>(EditGroup, CanEditGroup));

        public DelegateCommand EditWorkoutCommand =>
            _editWorkoutCommand ?? (_editWorkoutCommand = new DelegateCommand(EditWorkout));

        public DelegateCommand<PaceClockWorkoutGroup> GroupSetAdvanceCommand =>
            _groupSetAdvanceCommand ?? (_groupSetAdvanceCommand =
                new DelegateCommand<PaceClockWorkoutGroup>(AdvanceGroupSet, CanAdvanceGroupSet));

        public DelegateCommand<PaceClockWorkoutGroup> GroupSetReverseCommand =>
            _groupSetReverseCommand ?? (_groupSetReverseCommand =
                new DelegateCommand<PaceClockWorkoutGroup>(ReverseGroupSet, CanReverseGroupSet));

        /// <summary>
        /// Unlike the other commands, this one is not built lazily. It stays null until something
        /// assigns it through the setter.
        /// </summary>
        public DelegateCommand ShowLaneCommand
        {
            get => _showLaneCommand;
            set => SetProperty(ref _showLaneCommand, value);
        }

        public DelegateCommand<PaceClockWorkoutGroup> StartStopGroupCommand =>
            _startStopGoupCommand ??
            (_startStopGoupCommand = new DelegateCommand<PaceClockWorkoutGroup>(StartStopGroup, CanStartStopGroup));

        public ClientPaceClockController ClientPaceClockController
        {
            get => _clientPaceClockController;
            set => SetProperty(ref _clientPaceClockController, value);
        }

        public int GridColumns
        {
            get => _gridColumns;
            set => SetProperty(ref _gridColumns, value);
        }

        public int GridRows
        {
            get => _gridRows;
            set => SetProperty(ref _gridRows, value);
        }

        public bool IsEditingWorkout
        {
            get => _isEditingWorkout;
            set => SetProperty(ref _isEditingWorkout, value);
        }

        /// <summary>
        /// Looked up from the timer client manager on every access, so it always reflects the
        /// connection that is current at the moment of the read.
        /// </summary>
        private IPaceClockTimerClient PaceClockTimerClient =>
            _timerClientManager.GetCurrentConnection<IPaceClockTimerClient>();

        public DateTime? ShadowCurrentDate
        {
            get => _shadowCurrentDate;
            set => SetProperty(ref _shadowCurrentDate, value);
        }

        public string ShadowCurrentDescription
        {
            get => _shadowCurrentDescription;
            set => SetProperty(ref _shadowCurrentDescription, value);
        }

        /// <summary>
        /// Starts from an empty group, which CreateEditGroupDataViewModel gives one blank set so
        /// the editor has a row. After the dialog is confirmed, sets without a SetTime are removed
        /// before the group is added.
        /// </summary>
        private async void AddGroup()
        {
            PaceClockWorkoutGroup newGroup = new PaceClockWorkoutGroup();
            EditGroupDataViewModel vm = CreateEditGroupDataViewModel(true, newGroup);
            EditGroupDataViewModel result = await _dialogService.ShowDialogFromViewModelAsync(vm);

            try
            {
                if (!result.Confirmed)
                {
                    return;
                }

                await ClientPaceClockController.AddGroup(RemoveEmptySets(result.GroupData));
            }
            catch (Exception e) when (LogException(e, true))
            {
            }
        }

        /// <summary>
        /// Any exception from the controller is logged with this method's name and then swallowed.
        /// </summary>
        private void AdvanceGroupSet(PaceClockWorkoutGroup obj)
        {
            try
            {
                ClientPaceClockController.AdvanceGroupSet(obj);
            }
            catch (Exception e) when (LogException(e, true))
            {
            }
        }

        private bool CanAddGroup()
        {
            return !IsEditingWorkout;
        }

        /// <summary>
        /// Allowed only when the group is not running and a later set exists. With 3 sets and the
        /// current one at index 1, 1+1 = 2 &lt; 3 is true; at index 2, 3 &lt; 3 is false. If
        /// CurrentSet is not in Sets, IndexOf returns -1 and the check becomes 0 &lt; Count.
        /// </summary>
        private bool CanAdvanceGroupSet(PaceClockWorkoutGroup arg)
        {
            return arg.WorkoutGroupState != PaceClockWorkoutGroupState.Running &&
                   arg.Sets.Any() &&
                   arg.Sets.IndexOf(arg.CurrentSet) + 1 < arg.Sets.Count;
        }

        private bool CanCopyGroup(PaceClockWorkoutGroup parameter)
        {
            return true;
        }

        private bool CanDeleteGroup(PaceClockWorkoutGroup arg)
        {
            return true;
        }

        private bool CanEditGroup(PaceClockWorkoutGroup arg)
        {
            return true;
        }

        /// <summary>
        /// Allowed only when the group is not running and the current set's index is above 0. Index
        /// 0, or -1 when CurrentSet is not in the list, blocks it.
        /// </summary>
        private bool CanReverseGroupSet(PaceClockWorkoutGroup arg)
        {
            return arg.WorkoutGroupState != PaceClockWorkoutGroupState.Running &&
                   arg.Sets.Any() &&
                   arg.Sets.IndexOf(arg.CurrentSet) > 0;
        }

        /// <summary>
        /// Only requires the group to have sets. Running state is not checked because the same
        /// command both starts and stops a group.
        /// </summary>
        private bool CanStartStopGroup(PaceClockWorkoutGroup arg)
        {
            return arg.Sets.Any();
        }

        /// <summary>
        /// Overridden as a no-op, so a text-size change does nothing on this screen, even though
        /// OnNavigatedTo registers the command.
        /// </summary>
        protected override void ChangeTextSize(int? obj)
        {
        }

        private void ChangeWorkout()
        {
            ChangeWorkout(false);
        }

        /// <summary>
        /// firstTime is true only when DoPostConnectionActions finds no current workout. CanEscape
        /// is then false, so the user must choose or create a workout.
        /// </summary>
        private async void ChangeWorkout(bool firstTime)
        {
            try
            {
                ChangeWorkoutViewModel vm = new ChangeWorkoutViewModel(_dialogService, _eventAggregator,
                    PaceClockTimerClient, ClientPaceClockController);
                // The MinValue to MaxValue range requests every workout; the result is sorted by
                // WorkoutDate, oldest first.
                PaceClockGetWorkoutsRequest paceClockGetWorkouts =
                    new PaceClockGetWorkoutsRequest(DateTime.MinValue, DateTime.MaxValue);
                vm.Workouts = (await PaceClockTimerClient.PaceClockGetWorkoutsAsync(paceClockGetWorkouts))
                    .OrderBy(w => w.WorkoutDate)
                    .ToObservableCollection();
                // With no existing workouts, the dialog is switched to create-new mode, because
                // there is nothing to select.
                if (!vm.Workouts.Any())
                {
                    vm.CreateNewWorkout = true;
                    vm.UseExistingWorkout = false;
                }

                vm.CanEscape = !firstTime;
                // The dialog result is handled in ChangeWorkoutCallback, and this method returns
                // as soon as the dialog is shown.
                _dialogService.ShowDialogFromViewModel(vm, ChangeWorkoutCallback);
            }
            catch (Exception e) when (LogException(e, true))
            {
            }
        }

        /// <summary>
        /// On confirmation, either a new workout is created and made current, or the selected
        /// existing one is made current; both paths pass true to SetCurrentWorkout. The
        /// null-forgiving operators rely on the dialog having supplied a start time or a selection
        /// whenever that mode is confirmed.
        /// </summary>
        private async void ChangeWorkoutCallback(ChangeWorkoutViewModel vm)
        {
            if (!vm.Confirmed)
            {
                return;
            }

            try
            {
                if (vm.CreateNewWorkout)
                {
                    int newWorkoutId =
                        await ClientPaceClockController.AddWorkout(vm.NewWorkoutDescription, vm.NewWorkoutStartTime!.Value);
                    await ClientPaceClockController.SetCurrentWorkout(newWorkoutId, true);
                }
                else if (vm.UseExistingWorkout)
                {
                    await ClientPaceClockController.SetCurrentWorkout(vm.SelectedWorkout!.Id, true);
                }
            }
            catch (Exception e) when (LogException(e, true))
            {
            }
        }

        /// <summary>
        /// Reacts only to CurrentWorkout changes, and reads CurrentWorkout's fields without a null
        /// check. Grid layout, shadow fields and command states are all refreshed from the new
        /// workout.
        /// </summary>
        private void ClientPaceClockControllerOnPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == nameof(ClientPaceClockController.CurrentWorkout))
            {
                SetGridProperties();
                ShadowCurrentDescription = ClientPaceClockController.CurrentWorkout.Description;
                ShadowCurrentDate = ClientPaceClockController.CurrentWorkout.WorkoutDate;
                UpdateSetControlCommands();
            }
        }

        private void ClosePopups()
        {
        }

        /// <summary>
        /// Copies the description and lane numbers into a new group and clones each set. Each
        /// cloned set's Id is reset to 0, so no copy carries the source set's Id.
        /// </summary>
        private void CopyGroup(PaceClockWorkoutGroup obj)
        {
            PaceClockWorkoutGroup newGroup = new PaceClockWorkoutGroup
            {
                Description = obj.Description,
                LaneNumbers = obj.LaneNumbers,
            };

            foreach (PaceClockSet set in obj.Sets)
            {
                PaceClockSet newSet = set.Clone();
                newSet.Id = 0;
                newGroup.Sets.Add(newSet);
            }

            // Built the same way CreateEditGroupDataViewModel(false, ...) would build it,
            // including adding one blank set when the source group had none.
            EditGroupDataViewModel vm = new EditGroupDataViewModel(false)
            {
                GroupData = newGroup,
                IsEditing = true
            };

            if (!vm.GroupData.Sets.Any())
            {
                vm.GroupData.Sets.Add(new PaceClockSet());
            }

            _dialogService.ShowDialogFromViewModel(vm, CopyGroupCallback);
        }

        /// <summary>
        /// Sends the copied group as it comes back from the dialog; unlike the add and edit paths,
        /// RemoveEmptySets is not applied here.
        /// </summary>
        private async void CopyGroupCallback(EditGroupDataViewModel obj)
        {
            try
            {
                if (!obj.Confirmed)
                {
                    return;
                }

                await ClientPaceClockController.AddGroup(obj.GroupData);
            }
            catch (Exception e) when (LogException(e, true))
            {
            }
        }

        /// <summary>
        /// Editing mode is switched on, and a group with no sets gets one empty PaceClockSet so the
        /// editor always shows at least one row.
        /// </summary>
        private EditGroupDataViewModel CreateEditGroupDataViewModel(bool isAddingGroup,
            PaceClockWorkoutGroup group)
        {
            EditGroupDataViewModel vm = new EditGroupDataViewModel(isAddingGroup)
            {
                GroupData = group,
                IsEditing = true
            };

            if (!vm.GroupData.Sets.Any())
            {
                vm.GroupData.Sets.Add(new PaceClockSet());
            }

            return vm;
        }

        /// <summary>
        /// Raising CanExecuteChanged updates bound WPF controls, so the work is posted to the UI
        /// thread through IExecute.
        /// </summary>
        private void CurrentWorkoutUpdated(object sender, int i)
        {
            _execute.OnUIThread(UpdateSetControlCommands);
        }

        /// <summary>
        /// The group is deleted only when the user answers yes; any exception from the controller
        /// is then logged and swallowed.
        /// </summary>
        private async void DeleteGroup(PaceClockWorkoutGroup obj)
        {
            if (await _dialogService.ShowYesNoQuestionAsync(
                $"Really delete group \"{obj.Description}\""))
            {
                try
                {
                    ClientPaceClockController.DeleteGroup(obj);
                }
                catch (Exception e) when (LogException(e, true))
                {
                }
            }
        }

        /// <summary>
        /// Only obj == true together with a date saves; null or false discards the shadow edits. If
        /// UpdateCurrentWorkout throws, the catch skips the line that clears IsEditingWorkout, so
        /// editing mode stays on.
        /// </summary>
        private void DoneEditingWorkout(bool? obj)
        {
            try
            {
                if (obj == true && ShadowCurrentDate.HasValue)
                {
                    ClientPaceClockController.UpdateCurrentWorkout(ShadowCurrentDescription, ShadowCurrentDate.Value);
                }

                IsEditingWorkout = false;
            }
            catch (Exception e) when (LogException(e, true))
            {
            }
        }

        /// <summary>
        /// Steps run in order. Outside demo mode, a version mismatch shows an error and exits the
        /// process. Otherwise the controller links to the server, the blocking message is hidden,
        /// and the current workout id is fetched. Any exception is logged and the method returns
        /// false.
        /// </summary>
        protected override async Task<bool> DoPostConnectionActions(bool isReconnect)
        {
            try
            {
                if (!ClientSettings.Instance.IsDemo)
                {
                    if (BaseTimerClient.VersionMismatches.Any())
                    {
                        await _dialogService.ShowErrorAsync(LanviTia.Gen7.Swimming.Common.Properties.Resources.VersionMismatchPaceClock);
                        _commandService.HideBlockingMessage.Execute(null);
                        // The process ends here, so none of the linking steps below run after a
                        // version mismatch.
                        Environment.Exit(0);
                    }
                }

                await ClientPaceClockController.LinkToServer();
                _commandService.HideBlockingMessage.Execute(null);
                int currentWorkout = await ClientPaceClockController.GetCurrentWorkout();
                // -1 means no current workout. ChangeWorkout(true) is async void and is not
                // awaited, so this method returns true while the chooser is still open.
                if (currentWorkout == -1)
                {
                    ChangeWorkout(true);
                }
                else
                {
                    // For a saved workout, SetCurrentWorkout is called with false, whereas the
                    // dialog paths pass true.
                    await ClientPaceClockController.SetCurrentWorkout(currentWorkout, false);
                }

                return true;
            }
            catch (Exception e)
            {
                _logger.LogErrorWithCallerName(e);
                return false;
            }
        }

        /// <summary>
        /// The dialog edits a deep clone, so cancelling leaves the original group as it was. On
        /// confirmation, the clone, with blank sets removed, is handed to UpdateGroup.
        /// </summary>
        private void EditGroup(PaceClockWorkoutGroup obj)
        {
            PaceClockWorkoutGroup newGroup = obj.DeepClone();
            EditGroupDataViewModel vm = CreateEditGroupDataViewModel(false, newGroup);
            _dialogService.ShowDialogFromViewModel(vm, EditGroupCallback);
        }

        private void EditGroupCallback(EditGroupDataViewModel obj)
        {
            if (!obj.Confirmed)
            {
                return;
            }

            try
            {
                ClientPaceClockController.UpdateGroup(RemoveEmptySets(obj.GroupData));
            }
            catch (Exception e) when (LogException(e, true))
            {
            }
        }

        private void EditWorkout()
        {
            IsEditingWorkout = true;
        }

        /// <summary>
        /// Unlink failures are logged and swallowed, so the shutdown command always completes.
        /// </summary>
        private async Task ExecuteShutdownOperations()
        {
            try
            {
                await ClientPaceClockController.UnlinkFromServer();
            }
            catch (Exception e) when (LogException(e, true))
            {
            }
        }

        /// <summary>
        /// Returning true makes the region navigation reuse this instance instead of creating a new
        /// view model.
        /// </summary>
        public override bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        /// <summary>
        /// Used as an exception filter: the exception is logged in the filter with the calling
        /// member's name, and shouldCatch decides whether the catch block runs. With the default of
        /// false, the exception keeps propagating after it has been logged.
        /// </summary>
        private bool LogException(Exception e, bool shouldCatch = false, [CallerMemberName] string memberName = null)
        {
            _logger.LogErrorWithCallerName(e, "{0}", memberName);
            return shouldCatch;
        }

        /// <summary>
        /// Merges the main module and settings module help XAML from the Gen7PaceClock assembly
        /// into one dictionary.
        /// </summary>
        protected override ResourceDictionary MergeHelpResources()
        {
            return new ResourceDictionary
            {
                MergedDictionaries =
                {
                    new ResourceDictionary
                    {
                        Source = new Uri("/Gen7PaceClock;component/Resources/MainModuleHelp.xaml",
                            UriKind.RelativeOrAbsolute)
                    },
                    new ResourceDictionary
                    {
                        Source = new Uri("/Gen7PaceClock;component/Resources/SettingsModuleHelp.xaml",
                            UriKind.RelativeOrAbsolute)
                    }
                }
            };
        }

        /// <summary>
        /// Undoes the popup subscription and text-size registration made in OnNavigatedTo, and
        /// publishes false to withdraw this screen's help context.
        /// </summary>
        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            _eventAggregator.GetEvent<ClosePopupsEvent>().Unsubscribe(ClosePopupsEventSubscriptionToken);
            _commandService.ChangeTextSizeCommand.UnregisterCommand(ChangeTextSizeCommand);
            _eventAggregator.GetEvent<HelpContextChangedEvent>().Publish(
                new HelpContextChangedEventArgs(false, HelpDictionary, nameof(MainViewModel)));
        }

        /// <summary>
        /// Fills the toolbar and quick options regions, registers text size, publishes the help
        /// context and subscribes to popup closing.
        /// </summary>
        [SupportedOSPlatform("windows7.0")]
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            IRegionManager regionManager = ContainerLocator.Current.Resolve<IRegionManager>();
            regionManager.RequestNavigate("ToolBarRegion", new Uri("MainToolBar", UriKind.Relative));
            regionManager.RequestNavigate("QuickOptionsRegion",
                new Uri("MainQuickOptionsView", UriKind.Relative));
            _commandService.ChangeTextSizeCommand.RegisterCommand(ChangeTextSizeCommand);
            _eventAggregator.GetEvent<HelpContextChangedEvent>().Publish(
                new HelpContextChangedEventArgs(true, HelpDictionary, nameof(MainViewModel)));
            ClosePopupsEventSubscriptionToken =
                _eventAggregator.GetEvent<ClosePopupsEvent>().Subscribe(ClosePopups);
            // If the EULA was already accepted, EulaCallback is called directly with a confirmed
            // model. Otherwise the EULA dialog is shown, without the privacy policy.
            if (ClientAskedQuestions.Instance.AcceptedEula)
            {
                EulaCallback(new EulaViewModel { Confirmed = true });
            }
            else
            {
                DialogService.ShowDialogFromViewModel(new EulaViewModel { ShowPrivacyPolicy = false }, EulaCallback, true);
            }
        }

        /// <summary>
        /// Changes the passed group in place and returns the same object. The filtered sets are
        /// first copied with ToList, because removing items from Sets while enumerating the Where
        /// over it would throw. For example, sets with times 1:30, none and 1:45 leave two sets.
        /// </summary>
        private static PaceClockWorkoutGroup RemoveEmptySets(PaceClockWorkoutGroup obj)
        {
            foreach (PaceClockSet set in obj.Sets.Where(s => !s.SetTime.HasValue).ToList())
            {
                obj.Sets.Remove(set);
            }

            return obj;
        }

        private void ReverseGroupSet(PaceClockWorkoutGroup obj)
        {
            ClientPaceClockController.ReverseGroupSet(obj);
        }

        /// <summary>
        /// Maps the group count to a grid that fits them all. For example, 5 groups give 2 rows by
        /// 3 columns with one empty cell, and 7 give 2 by 4. A count of 0, more than 10, or null
        /// anywhere along the chain falls to the default of 1 by 1.
        /// </summary>
        private void SetGridProperties()
        {
            switch (ClientPaceClockController?.CurrentWorkout?.Groups?.Count)
            {
                case 1:
                {
                    GridRows = 1;
                    GridColumns = 1;
                }
                    break;
                case 2:
                {
                    GridRows = 1;
                    GridColumns = 2;
                }
                    break;
                case 3:
                {
                    GridRows = 1;
                    GridColumns = 3;
                }
                    break;
                case 4:
                {
                    GridRows = 2;
                    GridColumns = 2;
                }
                    break;
                case 5:
                {
                    GridRows = 2;
                    GridColumns = 3;
                }
                    break;
                case 6:
                {
                    GridRows = 2;
                    GridColumns = 3;
                }
                    break;
                case 7:
                {
                    GridRows = 2;
                    GridColumns = 4;
                }
                    break;
                case 8:
                {
                    GridRows = 2;
                    GridColumns = 4;
                }
                    break;
                case 9:
                {
                    GridRows = 3;
                    GridColumns = 3;
                }
                    break;
                case 10:
                {
                    GridRows = 3;
                    GridColumns = 4;
                }
                    break;
                default:
                {
                    GridRows = 1;
                    GridColumns = 1;
                }
                    break;
            }
        }

        /// <summary>
        /// Starting or stopping is delegated to the controller; exceptions are logged and
        /// swallowed.
        /// </summary>
        private void StartStopGroup(PaceClockWorkoutGroup obj)
        {
            try
            {
                ClientPaceClockController.StartStopGroup(obj);
            }
            catch (Exception e) when (LogException(e, true))
            {
            }
        }

        /// <summary>
        /// Re-evaluates only the per-group commands whose state depends on the workout's groups.
        /// AddGroupCommand and CopyGroupCommand are not refreshed here.
        /// </summary>
        private void UpdateSetControlCommands()
        {
            StartStopGroupCommand.RaiseCanExecuteChanged();
            GroupSetAdvanceCommand.RaiseCanExecuteChanged();
            GroupSetReverseCommand.RaiseCanExecuteChanged();
            EditGroupCommand.RaiseCanExecuteChanged();
            DeleteGroupCommand.RaiseCanExecuteChanged();
        }
    }
}
