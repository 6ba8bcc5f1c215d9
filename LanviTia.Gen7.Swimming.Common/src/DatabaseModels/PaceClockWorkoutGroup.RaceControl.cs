using System;
using System.Collections.Generic;
using System.Linq;
using LanviTia.CommonData.Attributes;

namespace LanviTia.Gen7.Swimming.Common.DatabaseModels
{
    /// <summary>
    /// The group's number on the scoreboard (stored) and what the pace clock reports while the group
    /// runs (not stored).
    /// </summary>
    public partial class PaceClockWorkoutGroup
    {
        private byte _currentGroupNumber;
        private PaceClockSet _currentSet;
        private TimeSpan _currentSetMaxTime;
        private short? _currentSetTotalReps;
        private int? _nextSetId;

        /// <summary>
        /// One-based group number on the scoreboard; 0 until the server numbers the group.
        /// </summary>
        public byte CurrentGroupNumber
        {
            get => _currentGroupNumber;
            set => SetProperty(ref _currentGroupNumber, value);
        }

        [EntityExclusion]
        public PaceClockSet CurrentSet
        {
            get => _currentSet;
            set => SetProperty(ref _currentSet, value);
        }

        [EntityExclusion]
        public TimeSpan CurrentSetMaxTime
        {
            get => _currentSetMaxTime;
            set => SetProperty(ref _currentSetMaxTime, value);
        }

        [EntityExclusion]
        public short? CurrentSetTotalReps
        {
            get => _currentSetTotalReps;
            set => SetProperty(ref _currentSetTotalReps, value);
        }

        /// <summary>
        /// LaneNumbersString as numbers: "1,2,4" is { 1, 2, 4 }; setting it rewrites the string.
        /// </summary>
        [EntityExclusion]
        public List<int> LaneNumbers
        {
            get => string.IsNullOrWhiteSpace(LaneNumbersString)
                ? new List<int>()
                : LaneNumbersString.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
            set => LaneNumbersString = value == null ? null : string.Join(",", value);
        }

        /// <summary>
        /// The set queued on the scoreboard to follow the running one.
        /// </summary>
        [EntityExclusion]
        public int? NextSetId
        {
            get => _nextSetId;
            set => SetProperty(ref _nextSetId, value);
        }
    }
}
