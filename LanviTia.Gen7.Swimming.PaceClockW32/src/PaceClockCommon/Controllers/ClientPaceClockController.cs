using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Extensions;
using LanviTia.Gen7.Swimming.Common.PubSubEvents;
using LanviTia.Gen7.Swimming.WpfCommon.Interfaces;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;

namespace LanviTia.Gen7.Swimming.PaceClockCommon.Controllers;

/// <summary>
/// The pace clock program's side of the server's pace clock controller. It holds the current
/// workout, sends every change of workouts, groups and sets to the server through the connected
/// timer client, and keeps the groups' running state from the server's pace clock notifications
/// (which the client functions handler publishes as events).
/// </summary>
public class ClientPaceClockController : BindableBase
{
    private readonly IEventAggregator _eventAggregator;
    private readonly ILogger<ClientPaceClockController> _logger;
    private readonly ITimerClientManager _timerClientManager;
    private PaceClockWorkout _currentWorkout;
    private SubscriptionToken _groupStatusChangedToken;
    private SubscriptionToken _newDataLoadedToken;
    private DelegateCommand _startAllGroupsCommand;
    private DelegateCommand _stopAllGroupsCommand;
    private SubscriptionToken _workoutStatusChangedToken;

    public ClientPaceClockController(ITimerClientManager timerClientManager, IEventAggregator eventAggregator,
        ILogger<ClientPaceClockController> logger)
    {
        _timerClientManager = timerClientManager;
        _eventAggregator = eventAggregator;
        _logger = logger;
    }

    /// <summary>
    /// Raised with the workout id after the running state of the current workout's groups changed.
    /// </summary>
    public event EventHandler<int> CurrentWorkoutUpdated;

    /// <summary>
    /// The workout on the pace clocks, as last read from the server; null until one is set.
    /// </summary>
    public PaceClockWorkout CurrentWorkout
    {
        get => _currentWorkout;
        private set
        {
            if (SetProperty(ref _currentWorkout, value))
            {
                StartAllGroupsCommand.RaiseCanExecuteChanged();
                StopAllGroupsCommand.RaiseCanExecuteChanged();
            }
        }
    }

    public DelegateCommand StartAllGroupsCommand => _startAllGroupsCommand ??= new DelegateCommand(StartAllGroups, HasGroups);

    public DelegateCommand StopAllGroupsCommand => _stopAllGroupsCommand ??= new DelegateCommand(StopAllGroups, HasGroups);

    private IPaceClockTimerClient PaceClockTimerClient => _timerClientManager.GetCurrentConnection<IPaceClockTimerClient>();

    /// <summary>
    /// Adds the group to the current workout on the server and reads the workout back.
    /// </summary>
    /// <returns>The id the server gave the group.</returns>
    public async Task<int> AddGroup(PaceClockWorkoutGroup group)
    {
        int groupId = await PaceClockTimerClient.PaceClockAddGroupAsync(new PaceClockAddGroupRequest(CurrentWorkout.Id, group));
        await RefreshCurrentWorkout();
        return groupId;
    }

    /// <summary>
    /// Creates a workout on the server; it does not become the current one.
    /// </summary>
    /// <returns>The id of the new workout.</returns>
    public Task<int> AddWorkout(string description, DateTime workoutDate)
    {
        return PaceClockTimerClient.PaceClockCreateNewWorkoutAsync(new PaceClockCreateNewWorkoutRequest(description, workoutDate));
    }

    public async void AdvanceGroupSet(PaceClockWorkoutGroup group)
    {
        try
        {
            await PaceClockTimerClient.PaceClockAdvanceSetAsync(new PaceClockAdvanceSetRequest(group.Id));
        }
        catch (Exception e)
        {
            _logger.LogErrorWithCallerName(e);
        }
    }

    public async void DeleteGroup(PaceClockWorkoutGroup group)
    {
        try
        {
            await PaceClockTimerClient.PaceClockDeleteGroupAsync(new PaceClockDeleteGroupRequest(group.Id));
            await RefreshCurrentWorkout();
        }
        catch (Exception e)
        {
            _logger.LogErrorWithCallerName(e);
        }
    }

    public async void DeleteWorkout(PaceClockWorkout workout)
    {
        try
        {
            await PaceClockTimerClient.PaceClockDeleteWorkoutAsync(new PaceClockDeleteWorkoutRequest(workout.Id));
        }
        catch (Exception e)
        {
            _logger.LogErrorWithCallerName(e);
        }
    }

    /// <summary>
    /// The id of the workout the server has loaded, -1 when it has none.
    /// </summary>
    public Task<int> GetCurrentWorkout()
    {
        return PaceClockTimerClient.PaceClockGetCurrentWorkoutIdAsync();
    }

    /// <summary>
    /// Listens to the server's pace clock notifications and turns the server's pace clock on, so
    /// that it reports the groups' running state. A second call only turns it on again.
    /// </summary>
    public async Task LinkToServer()
    {
        if (_workoutStatusChangedToken is null)
        {
            _workoutStatusChangedToken = _eventAggregator.GetEvent<PaceClockWorkoutStatusChangedEvent>()
                .Subscribe(OnWorkoutStatusChanged, ThreadOption.UIThread, true);
            _groupStatusChangedToken = _eventAggregator.GetEvent<PaceClockGroupStatusChangedEvent>()
                .Subscribe(OnGroupStatusChanged, ThreadOption.UIThread, true);
            _newDataLoadedToken = _eventAggregator.GetEvent<PaceClockNewDataLoadedEvent>()
                .Subscribe(OnNewDataLoaded, ThreadOption.UIThread, true);
        }

        await PaceClockTimerClient.PaceClockEnableDisableAsync(new PaceClockEnableDisableRequest(true));
    }

    public async void ReverseGroupSet(PaceClockWorkoutGroup group)
    {
        try
        {
            await PaceClockTimerClient.PaceClockReverseSetAsync(new PaceClockReverseSetRequest(group.Id));
        }
        catch (Exception e)
        {
            _logger.LogErrorWithCallerName(e);
        }
    }

    /// <summary>
    /// Makes the workout the current one. With loadWorkout the server loads it onto the pace
    /// clocks first, clearing the workout they held; without, the server already has it loaded
    /// (as after connecting) and it is only read.
    /// </summary>
    public async Task SetCurrentWorkout(int workoutId, bool loadWorkout)
    {
        if (loadWorkout)
        {
            await PaceClockTimerClient.PaceClockLoadWorkoutAsync(new PaceClockLoadWorkoutRequest(workoutId, true));
        }

        CurrentWorkout = await PaceClockTimerClient.PaceClockGetWorkoutAsync(new PaceClockGetWorkoutRequest(workoutId));
    }

    /// <summary>
    /// Stops a running group, starts any other.
    /// </summary>
    public async void StartStopGroup(PaceClockWorkoutGroup group)
    {
        try
        {
            List<int> groupIds = [group.Id];
            if (group.WorkoutGroupState == PaceClockWorkoutGroupState.Running)
            {
                await PaceClockTimerClient.PaceClockStopGroupsAsync(new PaceClockStopGroupsRequest(groupIds));
            }
            else
            {
                await PaceClockTimerClient.PaceClockStartGroupsAsync(new PaceClockStartGroupsRequest(groupIds));
            }
        }
        catch (Exception e)
        {
            _logger.LogErrorWithCallerName(e);
        }
    }

    /// <summary>
    /// Stops listening to the server and turns its pace clock off (when still connected).
    /// </summary>
    public async Task UnlinkFromServer()
    {
        _eventAggregator.GetEvent<PaceClockWorkoutStatusChangedEvent>().Unsubscribe(_workoutStatusChangedToken);
        _eventAggregator.GetEvent<PaceClockGroupStatusChangedEvent>().Unsubscribe(_groupStatusChangedToken);
        _eventAggregator.GetEvent<PaceClockNewDataLoadedEvent>().Unsubscribe(_newDataLoadedToken);
        _workoutStatusChangedToken = null;
        _groupStatusChangedToken = null;
        _newDataLoadedToken = null;

        IPaceClockTimerClient client = PaceClockTimerClient;
        if (client is { IsConnected: true })
        {
            await client.PaceClockEnableDisableAsync(new PaceClockEnableDisableRequest(false));
        }
    }

    /// <summary>
    /// Saves the current workout's description and date on the server.
    /// </summary>
    public async void UpdateCurrentWorkout(string description, DateTime workoutDate)
    {
        try
        {
            await PaceClockTimerClient.PaceClockUpdateWorkoutAsync(
                new PaceClockUpdateWorkoutRequest(CurrentWorkout.Id, description, workoutDate));
            CurrentWorkout.Description = description;
            CurrentWorkout.WorkoutDate = workoutDate;
        }
        catch (Exception e)
        {
            _logger.LogErrorWithCallerName(e);
        }
    }

    /// <summary>
    /// Saves the group (its description, lanes and sets) in the current workout on the server and
    /// reads the workout back.
    /// </summary>
    public async void UpdateGroup(PaceClockWorkoutGroup group)
    {
        try
        {
            if (!await PaceClockTimerClient.PaceClockUpdateGroupAsync(new PaceClockUpdateGroupRequest(CurrentWorkout.Id, group)))
            {
                _logger.LogWarning("The server did not update group {GroupId}", group.Id);
            }

            await RefreshCurrentWorkout();
        }
        catch (Exception e)
        {
            _logger.LogErrorWithCallerName(e);
        }
    }

    /// <summary>
    /// Puts a group's running state on the group of the current workout with that id.
    /// </summary>
    /// <returns>False when the current workout has no such group.</returns>
    private bool ApplyGroupStatus(PaceClockGroupStatus status)
    {
        PaceClockWorkoutGroup group = CurrentWorkout.Groups.FirstOrDefault(g => g.Id == status.GroupId);
        if (group is null)
        {
            return false;
        }

        group.CurrentSetId = status.CurrentSetId;
        group.CurrentRepCount = status.CurrentRepCount;
        group.CurrentSetTime = status.CurrentSetTime ?? TimeSpan.Zero;
        group.WorkoutGroupState = status.WorkoutGroupState;
        group.CurrentSet = group.Sets.FirstOrDefault(s => s.Id == status.CurrentSetId);
        return true;
    }

    private bool HasGroups()
    {
        return CurrentWorkout?.Groups.Any() == true;
    }

    private void OnGroupStatusChanged(PaceClockGroupStatus status)
    {
        if (CurrentWorkout is not null && ApplyGroupStatus(status))
        {
            CurrentWorkoutUpdated?.Invoke(this, CurrentWorkout.Id);
        }
    }

    /// <summary>
    /// New data for the current workout (as from a computer upload) is read again.
    /// </summary>
    private async void OnNewDataLoaded(PaceClockNewDataInfo info)
    {
        if (CurrentWorkout is null || info.WorkoutId != CurrentWorkout.Id)
        {
            return;
        }

        try
        {
            await RefreshCurrentWorkout();
        }
        catch (Exception e)
        {
            _logger.LogErrorWithCallerName(e);
        }
    }

    private void OnWorkoutStatusChanged(PaceClockWorkoutStatus status)
    {
        if (CurrentWorkout is null || status.CurrentWorkoutId != CurrentWorkout.Id)
        {
            return;
        }

        foreach (PaceClockGroupStatus groupStatus in status.GroupStatus)
        {
            ApplyGroupStatus(groupStatus);
        }

        CurrentWorkoutUpdated?.Invoke(this, status.CurrentWorkoutId);
    }

    private async Task RefreshCurrentWorkout()
    {
        CurrentWorkout = await PaceClockTimerClient.PaceClockGetWorkoutAsync(new PaceClockGetWorkoutRequest(CurrentWorkout.Id));
    }

    private async void StartAllGroups()
    {
        try
        {
            await PaceClockTimerClient.PaceClockStartGroupsAsync(
                new PaceClockStartGroupsRequest(CurrentWorkout.Groups.Select(g => g.Id).ToList()));
        }
        catch (Exception e)
        {
            _logger.LogErrorWithCallerName(e);
        }
    }

    private async void StopAllGroups()
    {
        try
        {
            await PaceClockTimerClient.PaceClockStopGroupsAsync(
                new PaceClockStopGroupsRequest(CurrentWorkout.Groups.Select(g => g.Id).ToList()));
        }
        catch (Exception e)
        {
            _logger.LogErrorWithCallerName(e);
        }
    }
}
