/*
 * Holds one set's stored values as notifying properties, each backed by a field and written
 * through ModelBase's SetProperty; the set's place in its group (SetNumber) and Clone live in the
 * other parts of the class. Clone and CopyNewValues carry the plain values (times, counts,
 * directions, text) across, while both leave out the WorkoutGroup navigation, so a copy keeps only
 * PaceClockWorkoutGroupId.
 */
using System;
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.Gen7.Swimming.Common.Enums;

namespace LanviTia.Gen7.Swimming.Common.DatabaseModels
{
    /// <summary>
    /// One set of a workout group (table Sets): a rep count and a set time, each counting up or
    /// down. SetTime and ProgTime are stored as ticks in SetTimeTicks and ProgTimeTicks.
    /// </summary>
    public partial class PaceClockSet : ModelBase
    {
        private string _description;
        private bool _isRestSet;
        private int _paceClockWorkoutGroupId;
        /// <summary>
        /// Null when no programmed time is given; ProgTime and SetTime are nullable, so a missing
        /// time can be told apart from a zero one.
        /// </summary>
        private TimeSpan? _progTime;
        private short _repCount;
        private ScoreboardLengthsCountDirection _repCountDirection;
        private TimeSpan? _setTime;
        private ScoreboardLengthsCountDirection _timeCountDirection;
        private PaceClockWorkoutGroup _workoutGroup;

        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }

        public bool IsRestSet
        {
            get => _isRestSet;
            set => SetProperty(ref _isRestSet, value);
        }

        public int PaceClockWorkoutGroupId
        {
            get => _paceClockWorkoutGroupId;
            set => SetProperty(ref _paceClockWorkoutGroupId, value);
        }

        public TimeSpan? ProgTime
        {
            get => _progTime;
            set => SetProperty(ref _progTime, value);
        }

        public short RepCount
        {
            get => _repCount;
            set => SetProperty(ref _repCount, value);
        }

        /// <summary>
        /// Reps and time each have their own direction, so the rep count may run up while the set
        /// time runs down.
        /// </summary>
        public ScoreboardLengthsCountDirection RepCountDirection
        {
            get => _repCountDirection;
            set => SetProperty(ref _repCountDirection, value);
        }

        public TimeSpan? SetTime
        {
            get => _setTime;
            set => SetProperty(ref _setTime, value);
        }

        public ScoreboardLengthsCountDirection TimeCountDirection
        {
            get => _timeCountDirection;
            set => SetProperty(ref _timeCountDirection, value);
        }

        /// <summary>
        /// The owning group object; Clone leaves it null, so code that needs the group on a copy
        /// must set it or find it by PaceClockWorkoutGroupId.
        /// </summary>
        public PaceClockWorkoutGroup WorkoutGroup
        {
            get => _workoutGroup;
            set => SetProperty(ref _workoutGroup, value);
        }
    }
}
