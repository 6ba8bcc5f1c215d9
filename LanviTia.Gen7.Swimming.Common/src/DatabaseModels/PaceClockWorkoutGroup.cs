/*
 * Holds a group's stored columns (description, lane text, owning workout) next to running status
 * excluded from the entity, all as notifying properties. LaneNumbersString is the only stored form
 * of the lanes: LaneNumbers and ReadableLaneNumberString in the other parts read it and write back
 * through it. The group's Sets collection is created on first read, like Groups on the workout.
 */
using System;
using System.Collections.ObjectModel;
using LanviTia.CommonData.Attributes;
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.Gen7.Swimming.Common.Enums;

namespace LanviTia.Gen7.Swimming.Common.DatabaseModels
{
    /// <summary>
    /// A group of lanes that runs one list of sets within a workout (table Groups). The Current*
    /// and state members are the running status reported by the pace clock; they get no column.
    /// </summary>
    public partial class PaceClockWorkoutGroup : ModelBase
    {
        private short? _currentRepCount;
        private int? _currentSetId;
        private TimeSpan _currentSetTime;
        private string _description;
        private string _laneNumbersString;
        private ObservableCollection<PaceClockSet> _sets;
        private PaceClockWorkout _workout;
        private PaceClockWorkoutGroupState _workoutGroupState;
        private int _workoutId;

        [EntityExclusion]
        public short? CurrentRepCount
        {
            get => _currentRepCount;
            set => SetProperty(ref _currentRepCount, value);
        }

        [EntityExclusion]
        public int? CurrentSetId
        {
            get => _currentSetId;
            set => SetProperty(ref _currentSetId, value);
        }

        [EntityExclusion]
        public TimeSpan CurrentSetTime
        {
            get => _currentSetTime;
            set => SetProperty(ref _currentSetTime, value);
        }

        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }

        /// <summary>
        /// Comma-separated lane numbers with no spaces once written through LaneNumbers, e.g.
        /// "1,2,4"; text set here directly is read back by LaneNumbers with int.Parse, so a piece
        /// that is no number throws there.
        /// </summary>
        public string LaneNumbersString
        {
            get => _laneNumbersString;
            set => SetProperty(ref _laneNumbersString, value);
        }

        public ObservableCollection<PaceClockSet> Sets
        {
            // Readers never get null: an empty collection is made on first read, or on the next
            // read after null is set.
            get => _sets ?? (_sets = new ObservableCollection<PaceClockSet>());
            set => SetProperty(ref _sets, value);
        }

        public PaceClockWorkout Workout
        {
            get => _workout;
            set => SetProperty(ref _workout, value);
        }

        [EntityExclusion]
        public PaceClockWorkoutGroupState WorkoutGroupState
        {
            get => _workoutGroupState;
            set => SetProperty(ref _workoutGroupState, value);
        }

        public int WorkoutId
        {
            get => _workoutId;
            set => SetProperty(ref _workoutId, value);
        }
    }
}
