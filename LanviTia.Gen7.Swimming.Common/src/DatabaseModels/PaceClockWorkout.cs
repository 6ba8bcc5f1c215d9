/*
 * Holds a workout's description, optional date and groups as notifying properties;
 * GetNextAvailableGroupNumber in the other part reads Groups to pick a free scoreboard group
 * number.
 */
using System;
using LanviTia.CommonData.BaseClasses;
using LanviTia.Gen7.Swimming.Common.BaseClasses;

namespace LanviTia.Gen7.Swimming.Common.DatabaseModels
{
    /// <summary>
    /// A pace clock workout (table Workouts). Deleting a workout deletes its groups and their
    /// sets.
    /// </summary>
    public partial class PaceClockWorkout : ModelBase
    {
        private string _description;
        private NotifyingObservableCollection<PaceClockWorkoutGroup> _groups;
        private DateTime? _workoutDate;

        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }

        public NotifyingObservableCollection<PaceClockWorkoutGroup> Groups
        {
            // Created empty on first read, so readers never get null, even after Groups is set to
            // null; GetNextAvailableGroupNumber relies on this.
            get => _groups ?? (_groups = new NotifyingObservableCollection<PaceClockWorkoutGroup>());
            set => SetProperty(ref _groups, value);
        }

        public DateTime? WorkoutDate
        {
            get => _workoutDate;
            set => SetProperty(ref _workoutDate, value);
        }
    }
}
