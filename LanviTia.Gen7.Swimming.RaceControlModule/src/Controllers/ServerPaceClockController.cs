/*
 * Keeps pace-clock workouts, their groups and their sets in storage through a repository taken
 * from a new DI scope on each call. It also holds one loaded workout in memory and drives the
 * scoreboard's pace clock from it. LoadWorkout fills CurrentWorkout, and PaceClockEnableDisable
 * starts a 250 ms timer that asks the scoreboard for each group's state. Group-status events write
 * live values into CurrentWorkout and republish the workout status, and next-set requests queue
 * the following set. Initialize must run first, because it sets the firmware check and the event
 * subscriptions. Workouts can also be read from, and written to, the fixed ten-group byte layout
 * used by ParseIncomingDataSys6 and GetOutgoingDataSys6.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Prism.Events;
using LanviTia.CommonData.BaseClasses;
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Exceptions;
using LanviTia.Gen7.Swimming.Common.Extensions;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.Interfaces;
using LanviTia.Gen7.Swimming.Common.PubSubEvents;
using LanviTia.Gen7.Swimming.Common.Settings;
using LanviTia.Gen7.Swimming.DataAccess;
using LanviTia.Gen7.Swimming.DataAccess.Interfaces;
using LanviTia.Gen7.Swimming.ServerCommon.Interfaces;
using LanviTia.Gen7.Swimming.ServerCommon.PubSubEvents;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace LanviTia.Gen7.Swimming.RaceControlModule.Controllers;

public class ServerPaceClockController : IServerPaceClockController
{
    /// <summary>
    /// Polling period in milliseconds, used as both the due time and the period when the timer is
    /// started.
    /// </summary>
    private const int UpdateTimePeriod = 250;
    private readonly IEventAggregator _eventAggregator;
    private readonly ILogger<ServerPaceClockController> _logger;
    private readonly IScoreboardControllerInterface _scoreboardController;
    private readonly IServiceScopeFactory _serviceScopeFactory;
    /// <summary>
    /// Created stopped (Timeout.Infinite for both due time and period), so no state is polled until
    /// PaceClockEnableDisable(true) calls Change on it.
    /// </summary>
    private readonly Timer _updateTimer;
    /// <summary>
    /// Compared once against the scoreboard's version in Initialize. StartGroups and StopGroups
    /// throw IncorrectFirmwareException when the reported version is lower.
    /// </summary>
    private static readonly Version MinimumFirmwareVersion = new Version(0, 0, 10, 0);
    /// <summary>
    /// Set by AddGroup and UpdateGroup before they wait, and cleared by OnGroupStatus on any
    /// group-status event, even a short or unmatched one.
    /// </summary>
    private bool _awaitingGroupStatus;
    private bool _incorrectFirmwareVersion;
    /// <summary>
    /// Saved so that Shutdown can unsubscribe the same handler that Initialize added.
    /// </summary>
    private SubscriptionToken _nextSetRequestSubToken;

    public ServerPaceClockController(IEventAggregator eventAggregator,
        IServiceScopeFactory serviceScopeFactory,
        IScoreboardControllerInterface scoreboardController,
        ILogger<ServerPaceClockController> logger)
    {
        _eventAggregator = eventAggregator;
        _serviceScopeFactory = serviceScopeFactory;
        _scoreboardController = scoreboardController;
        _logger = logger;
        _updateTimer = new Timer(UpdateTimerCallback, null, Timeout.Infinite, Timeout.Infinite);
    }

    /// <summary>
    /// The in-memory copy of the loaded workout, with each group's sets sorted by SetNumber.
    /// OnGroupStatus and OnRequestNextSetEvent change its live fields (CurrentSetId, NextSetId,
    /// CurrentSet, times, state), and only LoadWorkout replaces it.
    /// </summary>
    private PaceClockWorkout CurrentWorkout { get; set; }

    public async Task<int> AddGroup(int workoutId, PaceClockWorkoutGroup workoutGroupData)
    {
        _logger.LogInformation($"PC: {nameof(AddGroup)}: {workoutId}");
        using (var scope = _serviceScopeFactory.CreateScope())
        {
            var repo = scope.ServiceProvider.GetRequiredService<IGenericRepository<PaceClockContext>>();

            var foundWorkout = await repo.GetSingleAsync<PaceClockWorkout>(w => w.Id == workoutId,
                "Groups");
            
            if (foundWorkout == null)
            {
                throw new RecordNotFoundException(nameof(PaceClockWorkout));
            }
            
            // The number comes from the stored workout's existing groups before the new one is
            // added, so it is the next free slot for this workout.
            workoutGroupData.CurrentGroupNumber = foundWorkout.GetNextAvailableGroupNumber();
            foundWorkout.Groups.Add(workoutGroupData);
            _logger.LogInformation($"GROUP NUMBER: {workoutGroupData.CurrentGroupNumber}");
            await repo.UpdateAsync(foundWorkout);

            // Scoreboard work happens only when the edited workout is the loaded one. Otherwise
            // the change is saved and not sent.
            if (foundWorkout.Id == CurrentWorkout?.Id)
            {
                // Reload the workout from storage so I have access
                // to all of the ID values
                await LoadWorkout(workoutId, false);

                // Send bytes to load new groups
                _awaitingGroupStatus = true;
                // Polls every 15 ms until some group-status event clears the flag, which gives
                // OnGroupStatus a chance to fill live fields such as CurrentSet on the freshly
                // reloaded groups. If the pace clock is disabled the loop exits at once, and if it
                // is disabled mid-wait the loop ends on the next check.
                while (_awaitingGroupStatus && Enabled)
                {
                    await Task.Delay(15);
                }

                var group = CurrentWorkout.Groups.FirstOrDefault(g => g.Id == workoutGroupData.Id);
                if (group != null)
                {
                    await _scoreboardController.PaceClockSetGroupProperties(group.CurrentGroupNumber, group);
                    // A group with number 0 has no scoreboard slot, and one without a current set
                    // has nothing to resend, so only its properties are sent.
                    if (group.CurrentSet is not null && group.CurrentGroupNumber != 0)
                    {
                        await _scoreboardController.PaceClockLoadNextSet(group.CurrentGroupNumber, group.CurrentSet);
                        await _scoreboardController.PaceClockForceSetChange(group.CurrentGroupNumber);
                    }
                }
            }

            // Returns the id of the group as added to the workout, read after UpdateAsync.
            return workoutGroupData.Id;
        }
    }

    /// <summary>
    ///     Send the next set for the requested group
    /// </summary>
    /// <param name="groupId"></param>
    /// <returns>True: Request handled. False: No group available to change</returns>
    public async Task<bool> AdvanceSet(int groupId)
    {
        _logger.LogInformation("PC: AdvanceSet");

        // Works only on the in-memory workout. A group that is missing, or not yet in a running
        // state on the scoreboard (state None), reports false.
        var group = CurrentWorkout?.Groups?.FirstOrDefault(g => g.Id == groupId);
        if (group is null
            || group.WorkoutGroupState == PaceClockWorkoutGroupState.None)
        {
            return false;
        }

        // The sets are copied into a linked list so the neighbour of CurrentSet can be read. If
        // CurrentSet is null or not in Sets, Find gives null and nothing is sent, but the method
        // still returns true.
        var currentSet = new LinkedList<PaceClockSet>(group.Sets).Find(group.CurrentSet);
        var nextSet = currentSet?.Next?.Value;
        // At the last set there is no Next, so nothing is sent and the call still counts as
        // handled. CurrentWorkout is not changed here, and the new set shows up through later
        // status updates.
        if (nextSet is not null)
        {
            await _scoreboardController.PaceClockLoadNextSet(group.CurrentGroupNumber, nextSet);
            await _scoreboardController.PaceClockForceSetChange(group.CurrentGroupNumber);
        }

        return true;
    }

    public async Task<int> CreateNewWorkout(string description, DateTime workoutDate)
    {
        _logger.LogInformation("PC: CreateNewWorkout");
        using (var scope = _serviceScopeFactory.CreateScope())
        {
            var repo = scope.ServiceProvider.GetRequiredService<IGenericRepository<PaceClockContext>>();

            var workout = new PaceClockWorkout
            {
                Description = description, WorkoutDate = workoutDate
            };
            await repo.AddAsync(workout);

            _logger.LogInformation($"PC: {nameof(CreateNewWorkout)} Done {workout.Id}");

            // The id is read after AddAsync, so it is the value the stored workout ends up with.
            return workout.Id;
        }
    }

    public async Task DeleteGroup(int groupId)
    {
        _logger.LogInformation("PC: DeleteGroup");
        // Captured before the delete, because the group's scoreboard number is needed afterwards
        // to clear its slot.
        var currentGroup = CurrentWorkout?.Groups?.FirstOrDefault(g => g.Id == groupId);
        using (var scope = _serviceScopeFactory.CreateScope())
        {
            var repo = scope.ServiceProvider.GetRequiredService<IGenericRepository<PaceClockContext>>();

            var group = await repo.GetSingleAsync<PaceClockWorkoutGroup>(g => g.Id == groupId);
            _logger.LogInformation($"PC: {nameof(DeleteGroup)}: {group?.WorkoutId}, {group?.Id}");
            if (group == null)
            {
                throw new RecordNotFoundException(nameof(PaceClockWorkoutGroup));
            }
            await repo.RemoveAsync(group);
            // A group outside the loaded workout is only removed from storage.
            if (currentGroup == null)
            {
                return;
            }

            // Reloads without resetting the firmware, then clears just this group's slot on the
            // scoreboard and forces the change so the clock shows it.
            await LoadWorkout(CurrentWorkout.Id, false);
            await _scoreboardController.PaceClockClearGroups(new List<byte> { currentGroup.CurrentGroupNumber });
            await _scoreboardController.PaceClockForceSetChange(currentGroup.CurrentGroupNumber);

        }
    }

    public async Task DeleteWorkout(int workoutId)
    {
        _logger.LogInformation($"PC: {nameof(DeleteWorkout)}: {workoutId}");
        using (var scope = _serviceScopeFactory.CreateScope())
        {
            var repo = scope.ServiceProvider.GetRequiredService<IGenericRepository<PaceClockContext>>();

            // Only the stored record is removed. If this is the loaded workout, CurrentWorkout
            // still holds its in-memory copy.
            var foundWorkout = await repo.GetSingleAsync<PaceClockWorkout>(w => w.Id == workoutId);
            if (foundWorkout == null)
            {
                throw new RecordNotFoundException(nameof(PaceClockWorkout));
            }

            await repo.RemoveAsync(foundWorkout);
        }
    }

    public bool Enabled { get; private set; }

    public Task<int> GetCurrentWorkoutId()
    {
        // Returns -1 when no workout is loaded.
        return Task.FromResult(CurrentWorkout?.Id ?? -1);
    }

    public async Task<PaceClockWorkoutGroup> GetGroup(int workoutId, int groupId)
    {
        _logger.LogInformation($"PC: {nameof(GetGroup)}: {workoutId}, {groupId}");
        using (var scope = _serviceScopeFactory.CreateScope())
        {
            var repo = scope.ServiceProvider.GetRequiredService<IGenericRepository<PaceClockContext>>();

            // The query is limited to the given workout first, so a group id that belongs to
            // another workout gives null.
            var foundGroup = await repo.FindBy<PaceClockWorkoutGroup>(group => group.WorkoutId == workoutId,
                    "Sets")
                .FirstOrDefaultAsync(g => g.Id == groupId);
            if (foundGroup == null)
            {
                return null;
            }

            // Sets are re-sorted by SetNumber so callers get them in set order, not storage order.
            foundGroup.Sets = new ObservableCollection<PaceClockSet>(foundGroup.Sets.OrderBy(o => o.SetNumber));
            return foundGroup;
        }
    }

    public Task<PaceClockWorkout> GetWorkout(int workoutId)
    {
        _logger.LogInformation($"PC: {nameof(GetWorkout)}: {workoutId}");
        return GetWorkoutAsReadOnlyFromStorage(workoutId);
    }

    public async Task<IEnumerable<PaceClockWorkout>> GetWorkouts(DateTime startDate, DateTime endDate)
    {
        _logger.LogInformation($"PC: {nameof(GetWorkouts)}: {startDate}, {endDate}");
        using (var scope = _serviceScopeFactory.CreateScope())
        {
            var repo = scope.ServiceProvider.GetRequiredService<IGenericRepository<PaceClockContext>>();

            // Both bounds are inclusive and the time of day counts, so an endDate at midnight
            // leaves out workouts later that day.
            return await repo.FindByReadOnly<PaceClockWorkout>(w => w.WorkoutDate >= startDate && w.WorkoutDate <= endDate)
                .ToListAsync();
        }
    }

    public void Initialize()
    {
        // The scoreboard version is read only here, so a firmware change later is not seen until
        // Initialize runs again.
        _incorrectFirmwareVersion = _scoreboardController.Version <MinimumFirmwareVersion;
        _nextSetRequestSubToken = _eventAggregator.GetEvent<PaceClockRequestNextSetEvent>().Subscribe(OnRequestNextSetEvent);
        _eventAggregator.GetEvent<PaceClockGroupStatusEvent>().Subscribe(OnGroupStatus);
    }

    /// <summary>
    /// With clearFirmware, groups that lack numbers are numbered in storage first. The workout is
    /// then read, the scoreboard is told a new workout begins, and every group's properties are
    /// sent in parallel. Without it, only CurrentWorkout is replaced, as AddGroup, UpdateGroup and
    /// DeleteGroup do after an edit.
    /// </summary>
    public async Task LoadWorkout(int workoutId, bool clearFirmware)
    {
        _logger.LogInformation($"PC: {nameof(LoadWorkout)}: {workoutId}");
        if (clearFirmware)
        {
            await UpdateGroupNumbers(workoutId);
        }

        var workout = await GetWorkoutAsReadOnlyFromStorage(workoutId);

        if (clearFirmware)
        {
            await _scoreboardController.PaceClockNewWorkout();
        }

        // An unknown id throws here, after any renumbering and after PaceClockNewWorkout has been
        // sent when clearFirmware is true.
        CurrentWorkout = workout ?? throw new RecordNotFoundException("workout");

        if (clearFirmware)
        {
            await Task.WhenAll(CurrentWorkout.Groups.Where(g => g != null)
                .Select(g => _scoreboardController.PaceClockSetGroupProperties(g.CurrentGroupNumber, g)));
        }
    }

    public async Task<bool> PaceClockEnableDisable(bool enabled)
    {
        _logger.LogInformation($"PC: {nameof(PaceClockEnableDisable)}: {enabled}");
        // Set before any scoreboard call, so a wait loop in AddGroup or UpdateGroup stops on its
        // next check when the clock is being disabled.
        Enabled = enabled;

        await _scoreboardController.PaceClockEnableDisable(enabled, 1);
        if (enabled)
        {
            var mappings = new List<SessionSpecificScoreboardMapping>(31);
            // Lane modules map one to one onto consecutive channels: i = 0 gives module 1 on
            // ScbdBaseLaneChannel, i = 1 gives module 2 on the next channel, and so on up to the
            // lane count.
            for (var i = 0; i < ScoreboardDefaults.ScoreboardLaneCount; i++)
            {
                mappings.Add(new SessionSpecificScoreboardMapping
                {
                    MappedModule = i + 1,
                    ChannelNumber = SwimmingConstants.ScbdBaseLaneChannel + i,
                });
            }

            // Map module 22 to channel 23
            mappings.Add(new SessionSpecificScoreboardMapping
            {
                MappedModule = 22,
                ChannelNumber = SwimmingConstants.ScbdTimeOfDay,
            });

            // The scoreboard interface sends every call (there is no force flag) and takes no
            // leading-zero flag; the pace-clock mapping is not kept as the permanent one.
            await _scoreboardController.SetMapping(1, permanent: false, mappings);

            await _scoreboardController.UpdateFormattingOptions(
                1,
                useHexLaneNumbers: false,
                resolution: TimingResolution.Hundredths,
                moduleOrder: ScoreboardModuleOrder.ChannelOrder,
                blankRunningTime: BlankRunningTime.RemoveLeadingZeros,
                keepTimesOnBoardForOffLanesAfterReset: false);

            // Polling starts after the mapping and formatting have been sent.
            _updateTimer.Change(UpdateTimePeriod, UpdateTimePeriod);
        }
        else
        {
            _updateTimer.Change(Timeout.Infinite, Timeout.Infinite);
        }
        
        // Returns the requested state, not a value read back from the scoreboard.
        return enabled;
    }

    /// <summary>
    ///     Send the previous set for the requested group
    /// </summary>
    /// <param name="groupId">Determines which group to update</param>
    /// <returns>True: Request handled. False: No group available to change</returns>
    public async Task<bool> ReverseSet(int groupId)
    {
        _logger.LogInformation("PC: ReverseSet");

        var group = CurrentWorkout?.Groups?.FirstOrDefault(g => g.Id == groupId);
        if (group is null
            || group.WorkoutGroupState == PaceClockWorkoutGroupState.None)
        {
            return false;
        }

        // Same lookup as AdvanceSet. At the first set Previous is null, so nothing is sent and
        // true is still returned.
        var currentSet = new LinkedList<PaceClockSet>(group.Sets).Find(group.CurrentSet);
        var nextSet = currentSet?.Previous?.Value;
        if (nextSet is not null)
        {
            await _scoreboardController.PaceClockLoadNextSet(group.CurrentGroupNumber, nextSet);
            await _scoreboardController.PaceClockForceSetChange(group.CurrentGroupNumber);
        }

        return true;
    }

    public void Shutdown()
    {
        // Must run after Initialize, because it needs the token saved there.
        _eventAggregator.GetEvent<PaceClockRequestNextSetEvent>().Unsubscribe(_nextSetRequestSubToken);
    }

    /// <summary>
    ///     Starts the requested groups, or every group of the workout when none are given
    /// </summary>
    /// <returns></returns>
    public async Task StartGroups(IList<int> groupIds)
    {
        // An empty list means every group of the loaded workout. CurrentWorkout must be loaded for
        // this and for the join below.
        if (!groupIds.Any())
        {
            groupIds = CurrentWorkout.Groups.Select(g => g.Id).ToList();
        }
        
        _logger.LogInformation("PC: StartGroups: " + string.Join(",", groupIds));
        if (_incorrectFirmwareVersion)
        {
            throw new IncorrectFirmwareException($"{nameof(_scoreboardController)}: Current {_scoreboardController.Version} Min {MinimumFirmwareVersion}");
        }

        var groupNumbers = new List<byte>();
        // Joining on the ids drops ids that are not in the loaded workout and groups with no sets.
        // For example, with ids [5, 9] where only group 5 has sets, only group 5's number is
        // started.
        var groups = groupIds.Join(CurrentWorkout.Groups, id => id, group => group.Id, (_, group) => group)
            .Where(group => group != null && group.Sets.Any());

        foreach (var group in groups)
        {
            // When neither a current nor a next set is known, the group's first set is queued
            // before the start. Sets are in SetNumber order after LoadWorkout, so this is the
            // lowest-numbered set.
            if ((group.CurrentSetId is null or 0) && (group.NextSetId is null or 0))
            {
                await _scoreboardController.PaceClockLoadNextSet(group.CurrentGroupNumber, group.Sets.FirstOrDefault());
            }

            groupNumbers.Add(group.CurrentGroupNumber);
        }

        // All chosen groups are started in one scoreboard call.
        await _scoreboardController.PaceClockStartGroups(groupNumbers);
    }

    public Task StopGroups(IList<int> groupIds)
    {
        _logger.LogInformation("PC: StopGroups: " + string.Join(",", groupIds));
        if (_incorrectFirmwareVersion)
        {
            throw new IncorrectFirmwareException($"{nameof(_scoreboardController)}: Current {_scoreboardController.Version} Min {MinimumFirmwareVersion}");
        }

        // Each id is turned into the group's scoreboard number, in the order given. Unlike
        // StartGroups, an empty list is not expanded to every group.
        var groupNumbers = groupIds.Select(groupId =>
                CurrentWorkout.Groups.FirstOrDefault(g => g.Id == groupId))
            .Select(group => group.CurrentGroupNumber).ToList();

        return _scoreboardController.PaceClockStopGroups(groupNumbers);
    }

    public async Task<bool> UpdateGroup(int workoutId, PaceClockWorkoutGroup workoutGroupData)
    {
        _logger.LogInformation($"PC: {nameof(UpdateGroup)}: {workoutId} {workoutGroupData.Id}");
        using (var scope = _serviceScopeFactory.CreateScope())
        {
            var repo = scope.ServiceProvider.GetRequiredService<IGenericRepository<PaceClockContext>>();

            // The group is found by id alone. workoutId is only used below to decide whether the
            // loaded workout needs refreshing.
            var foundGroup = await repo.GetSingleAsync<PaceClockWorkoutGroup>(g => g.Id == workoutGroupData.Id,
                "Sets");
            if (foundGroup == null)
            {
                throw new RecordNotFoundException(nameof(PaceClockWorkoutGroup));
            }

            foundGroup.Description = workoutGroupData.Description;
            foundGroup.LaneNumbersString = workoutGroupData.LaneNumbersString;
            // Stored sets whose ids are missing from the incoming list are removed. They are
            // collected into a list first so the collection is not changed while it is being read.
            foundGroup.Sets.Where(existingSet => workoutGroupData.Sets.All(esi => esi.Id != existingSet.Id))
                .ToList()
                .ForEach(s => foundGroup.Sets.Remove(s));

            foreach (var newSet in workoutGroupData.Sets)
            {
                // SetNumber becomes the set's zero-based position in the incoming list, so the
                // caller's order sets the new order.
                newSet.SetNumber = workoutGroupData.Sets.IndexOf(newSet);
                // Id 0 marks a new set, which is attached as given.
                if (newSet.Id == 0)
                {
                    foundGroup.Sets.Add(newSet);
                    continue;
                }

                var existingSet = foundGroup.Sets.FirstOrDefault(s => s.Id == newSet.Id);
                if (existingSet == null)
                {
                    // An incoming id not found on this group ends the update with false before
                    // UpdateAsync, so nothing from this call is saved.
                    return false;
                }

                existingSet.SetNumber = newSet.SetNumber;
                existingSet.Description = newSet.Description;
                existingSet.IsRestSet = newSet.IsRestSet;
                existingSet.ProgTime = newSet.ProgTime;
                existingSet.SetTime = newSet.SetTime;
                existingSet.RepCount = newSet.RepCount;
                existingSet.RepCountDirection = newSet.RepCountDirection;
                existingSet.TimeCountDirection = newSet.TimeCountDirection;
            }

            // The collection is rebuilt in the new SetNumber order before saving.
            foundGroup.Sets = new ObservableCollection<PaceClockSet>(foundGroup.Sets.OrderBy(o => o.SetNumber));
            await repo.UpdateAsync(foundGroup);

            // Same reload, wait and resend as in AddGroup, so the scoreboard gets the edited
            // group's properties and its current set.
            if (workoutId == CurrentWorkout?.Id)
            {
                // Reload the workout from storage so I have access
                // to all of the ID values
                await LoadWorkout(workoutId, false);

                // Send bytes to load new groups
                _awaitingGroupStatus = true;
                while (_awaitingGroupStatus && Enabled)
                {
                    await Task.Delay(15);
                }

                var group = CurrentWorkout.Groups.FirstOrDefault(g => g.Id == workoutGroupData.Id);
                if (group != null)
                {
                    await _scoreboardController.PaceClockSetGroupProperties(group.CurrentGroupNumber, group);
                    if (group.CurrentSet is not null && group.CurrentGroupNumber != 0)
                    {
                        await _scoreboardController.PaceClockLoadNextSet(group.CurrentGroupNumber, group.CurrentSet);
                        await _scoreboardController.PaceClockForceSetChange(group.CurrentGroupNumber);
                    }
                }
            } 
        }

        return true;
    }

    public async Task UpdateWorkout(int workoutId, string description, DateTime workoutDate)
    {
        _logger.LogInformation($"PC: {nameof(UpdateWorkout)}: {workoutId}");
        using (var scope = _serviceScopeFactory.CreateScope())
        {
            var repo = scope.ServiceProvider.GetRequiredService<IGenericRepository<PaceClockContext>>();

            // Only the description and date change. Groups and sets are left as they are.
            var foundWorkout = await repo.GetSingleAsync<PaceClockWorkout>(w => w.Id == workoutId);
            if (foundWorkout == null)
            {
                throw new RecordNotFoundException(nameof(PaceClockWorkout));
            }

            foundWorkout.Description = description;
            foundWorkout.WorkoutDate = workoutDate;
            await repo.UpdateAsync(foundWorkout);
        }
    }

    public async Task ParseIncomingDataSys6(IReadOnlyList<byte> bytes)
    {
        // Each call creates a new workout. Groups are added to it only when they yield at least
        // one set.
        var workoutId = await CreateNewWorkout("Workout Data from Computer", DateTime.Now);

        // The block holds ten groups of 210 bytes. Inside each, sets 0–63 take three bytes each
        // (offsets 0–191) and the description takes offsets 192–209. For example, group 2's set 5
        // starts at 210*2 + 5*3 = 435 and its description at 612.
        for (var groupIndex = 0; groupIndex < 10; groupIndex++)
        {
            var didScrewUp = false;

            byte[] groupDescription = null;
            try // Not all computers that send this have all of the 10 strings. In that situation, just set to null
            {
                // 64*3=192, 10*18=180, 192+180=372. 0->63=64. 210*groupIndex+192
                // Description takes up 18 bytes for each group, but some computers only give 16. The 17 and 18 byte are new line chars
                groupDescription = bytes.Skip(210 * groupIndex + 192).Take(18).ToArray();
                for (var i = 0; i < groupDescription.Length; i++)
                {
                    // Bytes equal to 255 are zeroed before the ASCII conversion and Trim.
                    if (groupDescription[i] == 255)
                    {
                        groupDescription[i] = 0;
                    }
                }
            }
            catch (Exception)
            {
            }

            var group = new PaceClockWorkoutGroup
            {
                Description = groupDescription?.ByteListToAscii().Trim(),
                LaneNumbers = [groupIndex + 1],
            };

            for (var setIndex = 0; setIndex < 64; setIndex++)
            {
                // 64*3=192, 10*18=180, 192+180=372. 0->63=64. 210*sixSport6GroupIndex+192
                var setOffset = 210 * groupIndex + setIndex * 3;
                // Stops reading sets for this group once a three-byte entry would run past the end
                // of the data, so a short block gives fewer sets.
                if (setOffset + 2 >= bytes.Count)
                {
                    break;
                }

                var repCount = bytes[setOffset]; // First byte is rep count
                var seconds = bytes[setOffset + 1]; // Second byte is seconds
                var minutes = bytes[setOffset + 2]; // Third byte is minutes
                // Both bytes go through BcdToInt before being combined. For example, minutes
                // decoding to 1 and seconds to 30 give 90 seconds.
                var time = TimeSpan.FromSeconds(minutes.BcdToInt() * 60 + seconds.BcdToInt());


                switch (repCount)
                {
                    // Values 0–99 are the rep count itself, with time counting up. Values 100–199
                    // carry the reps plus 100 with time counting down, so 112 means 12 reps. 253
                    // is a rest and 254 a repeat. Any other value (200–252 or 255) adds no set.
                    case < 100:
                    {
                        // Rep count count down, Time count up, do # repetitions
                        var repSet = new PaceClockSet
                        {
                            RepCount = repCount,
                            SetNumber = setIndex + 1,
                            TimeCountDirection = ScoreboardLengthsCountDirection.Up,
                            RepCountDirection = ScoreboardLengthsCountDirection.Down,
                            SetTime = time,
                            WorkoutGroup = group
                        };
                        group.Sets.Add(repSet);
                        // The flag only records that this group got at least one set, which
                        // decides whether it is saved below.
                        didScrewUp = true;
                        break;
                    }
                    case < 200:
                    {
                        // Rep count count down, Time count down, do # repetitions
                        var repSet = new PaceClockSet
                        {
                            RepCount = (byte)(repCount - 100),
                            SetNumber = setIndex + 1,
                            TimeCountDirection = ScoreboardLengthsCountDirection.Down,
                            RepCountDirection = ScoreboardLengthsCountDirection.Down,
                            SetTime = time,
                            WorkoutGroup = group
                        };
                        group.Sets.Add(repSet);
                        didScrewUp = true;
                        break;
                    }
                    case 253:
                    {
                        // Rest
                        var rSet = new PaceClockSet
                        {
                            IsRestSet = true,
                            SetNumber = setIndex + 1,
                            TimeCountDirection = ScoreboardLengthsCountDirection.Down,
                            RepCountDirection = ScoreboardLengthsCountDirection.Down,
                            SetTime = time,
                            WorkoutGroup = group
                        };
                        group.Sets.Add(rSet);
                        didScrewUp = true;
                        break;
                    }
                    case 254:
                    {
                        // Refers back to a set number in the second byte
                        var unnamedSet = group.Sets.FirstOrDefault(s => s.SetNumber == seconds);
                        if (unnamedSet == null)
                        {
                            break;
                        }

                        // There will be a discrepancy between SetNumber and group index
                        var set = new PaceClockSet
                        {
                            RepCount = unnamedSet.RepCount,
                            SetNumber = setIndex + 1,
                            TimeCountDirection = unnamedSet.TimeCountDirection,
                            RepCountDirection = unnamedSet.RepCountDirection,
                            SetTime = unnamedSet.SetTime,
                            WorkoutGroup = group
                        };
                        group.Sets.Add(set);
                        didScrewUp = true;
                        break;
                    }
                }
            }

            if (didScrewUp)
            {
                // Each group goes through AddGroup, so it gets a group number and, if this workout
                // is loaded, is sent to the scoreboard.
                await AddGroup(workoutId, group);
            }
        }

        // Announced once, after all groups are saved.
        _eventAggregator.GetEvent<PaceClockNewDataLoadedEvent>().Publish(new PaceClockNewDataInfo(workoutId));
    }

    /// <summary>
    /// The loaded workout in the layout ParseIncomingDataSys6 reads: ten groups of 210 bytes, each
    /// 64 sets of three bytes (rep count, seconds and minutes in BCD; 100 plus the reps when the
    /// time counts down, 253 for a rest) and an 18-byte description. Unused bytes are 255.
    /// </summary>
    public IList<byte> GetOutgoingDataSys6()
    {
        // Starts with all 2,100 bytes set to 255, so unused sets and description bytes stay 255.
        // Only the first ten non-null groups are written.
        var bytes = Enumerable.Repeat((byte)255, 210 * 10).ToArray();
        var groups = CurrentWorkout?.Groups?.Where(g => g != null).Take(10).ToList() ?? new List<PaceClockWorkoutGroup>();
        for (var groupIndex = 0; groupIndex < groups.Count; groupIndex++)
        {
            // At most 64 sets per group, taken in SetNumber order.
            var sets = groups[groupIndex].Sets.OrderBy(s => s.SetNumber).Take(64).ToList();
            for (var setIndex = 0; setIndex < sets.Count; setIndex++)
            {
                var set = sets[setIndex];
                var time = set.SetTime ?? TimeSpan.Zero;
                var setOffset = 210 * groupIndex + setIndex * 3;
                // Every set is written in full, so no 254 repeat entry is ever produced. The rep
                // count is clamped to 0–99 and 100 is added for a count-down time: 8 reps counting
                // down gives 108, and 150 reps counting up gives 99.
                bytes[setOffset] = set.IsRestSet
                    ? (byte)253
                    : (byte)(Math.Clamp((int)set.RepCount, 0, 99) + (set.TimeCountDirection == ScoreboardLengthsCountDirection.Down ? 100 : 0));
                // Only the seconds part of the time is used here. A missing time counts as zero.
                bytes[setOffset + 1] = time.Seconds.IntToBcd();
                // Whole minutes are capped at 99, so 1:30 gives minutes 1 and seconds 30, and 120
                // minutes gives 99.
                bytes[setOffset + 2] = Math.Min((int)time.TotalMinutes, 99).IntToBcd();
            }

            var description = System.Text.Encoding.ASCII.GetBytes(groups[groupIndex].Description ?? string.Empty);
            // Up to 18 ASCII bytes of the description are copied to offset 192 of the group's
            // block. A shorter description leaves the rest as 255.
            Array.Copy(description, 0, bytes, 210 * groupIndex + 192, Math.Min(description.Length, 18));
        }

        return bytes;
    }

    /// <summary>
    /// Reads the workout with its groups and sets as a read-only query, and returns null for a
    /// missing id or an unknown workout.
    /// </summary>
    private async Task<PaceClockWorkout> GetWorkoutAsReadOnlyFromStorage(int? workoutId)
    {
        if (!workoutId.HasValue)
        {
            return null;
        }

        using (var scope = _serviceScopeFactory.CreateScope())
        {
            var workout = await scope.ServiceProvider.GetRequiredService<IGenericRepository<PaceClockContext>>()
                .GetSingleReadOnlyAsync<PaceClockWorkout>(w => w.Id == workoutId, "Groups.Sets");
            if (workout == null)
            {
                return null;
            }

            foreach (var group in workout.Groups)
            {
                // Sorting by SetNumber makes a set's position in Sets match its order. AdvanceSet,
                // ReverseSet and OnRequestNextSetEvent walk Sets by position.
                group.Sets = new ObservableCollection<PaceClockSet>(group.Sets.OrderBy(o => o.SetNumber));
            }

            return workout;
        }
    }

    private void OnGroupStatus(IList<byte> obj)
    {
        // Cleared before any check, so a waiting AddGroup or UpdateGroup continues even when this
        // message is short or names no known group.
        _awaitingGroupStatus = false;
        // The highest index read below is 29, so at least 30 bytes are required.
        if (obj == null || obj.Count < 30)
        {
            return;
        }

        var groupNumber = obj[1];
        // The scoreboard's group number is one-based and is matched against the CurrentGroupNumber
        // of the loaded groups.
        if (groupNumber == 0 || CurrentWorkout?.Groups == null)
        {
            return;
        }

        var group = CurrentWorkout.Groups.FirstOrDefault(g => g?.CurrentGroupNumber == groupNumber);
        if (group == null)
        {
            return;
        }

        // Fixed positions in the status message: 1 is the group number, 2 the total reps, 4 the
        // current rep, 6 the set's maximum time in ms, 10 the elapsed set time in ms, 21 the set
        // id and 29 the group state.
        group.CurrentSetId = (int)obj.GetUIntFromArray(21);
        group.CurrentSetTime = TimeSpan.FromMilliseconds((int)obj.GetUIntFromArray(10));
        group.CurrentSetMaxTime = TimeSpan.FromMilliseconds((int)obj.GetUIntFromArray(6));
        group.CurrentRepCount = (short)obj.GetUShortFromArray(4);
        group.CurrentSetTotalReps = (short)obj.GetUShortFromArray(2);
        group.WorkoutGroupState = (PaceClockWorkoutGroupState)obj[29];
        // CurrentSet is resolved within this group's sets from the reported id, and becomes null
        // if the id is unknown.
        group.CurrentSet = group.Sets?.FirstOrDefault(s => s.Id == group.CurrentSetId);
        
        // An unset NextSetId is seeded from the reported set, so StartGroups does not queue the
        // first set again and next-set requests have a starting value.
        if (group.NextSetId is 0 || group.NextSetId is null)
        {
            group.NextSetId = group.CurrentSetId;
        }

        // The status of the whole workout is published on every valid message, not just the
        // changed group.
        var status = CurrentWorkout.ToPaceClockWorkoutStatus();
        _eventAggregator.GetEvent<PaceClockWorkoutStatusChangedEvent>().Publish(status);
    }

    /// <summary>
    /// Being async void, this runs as an event callback; an exception from the scoreboard call is
    /// logged here and not returned to the publisher.
    /// </summary>
    private async void OnRequestNextSetEvent((int, int) obj)
    {
        // The tuple carries the scoreboard group number and the id of the set it is on.
        var (groupNumber, currentSetId) = obj;
        _logger.LogInformationWithCallerName($"PC: {{0}}: {groupNumber}, {currentSetId}");
        if (CurrentWorkout is null)
        {
            return;
        }

        var group = CurrentWorkout.Groups.FirstOrDefault(g => g?.CurrentGroupNumber == groupNumber);
        if (groupNumber > 0 && group != null)
        {
            for (var i = 0; i < group.Sets.Count; i++)
            {
                // Looks for the reported set by position. If it is the last set or its id is not
                // found, nothing is queued.
                if (group.Sets[i].Id == currentSetId && i != group.Sets.Count - 1)
                {
                    try
                    {
                        await _scoreboardController.PaceClockLoadNextSet((byte)groupNumber, group.Sets[i + 1]);
                    }
                    catch (Exception ex)
                    {
                        _logger.LogError(ex, $"PC: {nameof(OnRequestNextSetEvent)} failed for group {groupNumber}");
                        return;
                    }
                    // Changed only after the scoreboard call succeeds. For sets with ids [11, 12,
                    // 13] and a request for set 12, set 13 is sent, CurrentSetId takes the old
                    // NextSetId and NextSetId becomes 13.
                    group.CurrentSetId = group.NextSetId;
                    group.NextSetId = group.Sets[i + 1].Id;
                    return;
                }
            }
        }
    }

    private async Task UpdateGroupNumbers(int workoutId)
    {
        using (var scope = _serviceScopeFactory.CreateScope())
        {
            var repo = scope.ServiceProvider.GetRequiredService<IGenericRepository<PaceClockContext>>();

            var workout = await repo.GetSingleAsync<PaceClockWorkout>(w => w.Id == workoutId,
                "Groups");
            // A missing workout, or one whose groups all have numbers (including one with no
            // groups), is left as it is.
            if (workout == null || workout.Groups.All(g => g.CurrentGroupNumber != 0))
            {
                return;
            }

            // When any group lacks a number, all groups are renumbered 1, 2, 3… in collection
            // order, and existing numbers are overwritten.
            var groupIndex = 1;
            foreach (var group in workout.Groups)
            {
                group.CurrentGroupNumber = (byte)groupIndex++;
                _logger.LogInformation($"GROUP NUMBER: {group.CurrentGroupNumber}");
            }

            await repo.UpdateAsync(workout);
        }
    }

    /// <summary>
    /// Runs on a timer thread every 250 ms while enabled. It is async void, so the catch below
    /// keeps scoreboard failures from leaving the callback.
    /// </summary>
    private async void UpdateTimerCallback(object state)
    {
        // Nothing is requested until a workout with groups is loaded.
        if (CurrentWorkout?.Groups == null || !CurrentWorkout.Groups.Any())
        {
            return;
        }

        try
        {
            // One state request per non-null group, all sent in parallel.
            await Task.WhenAll(CurrentWorkout.Groups.Where(g => g != null)
                .Select(g => _scoreboardController.PaceClockRequestGroupState(g.CurrentGroupNumber)));
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, $"PC: {nameof(UpdateTimerCallback)} group state request failed");
        }
    }
}
