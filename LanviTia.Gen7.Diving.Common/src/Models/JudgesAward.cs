using LanviTia.CommonData.Attributes;
using LanviTia.Gen7.Diving.Common.BaseClasses;
using LanviTia.Gen7.Diving.Common.Enums;

namespace LanviTia.Gen7.Diving.Common.Models
{
    /// <summary>
    /// One judge's award on one dive. OriginalAward keeps what the judge gave; Award is what
    /// counts after penalties or, for TakeAverage, the panel average.
    /// </summary>
    public class JudgesAward : ModelBase
    {
        private decimal? _award;
        private CastOutStatus _castOutStatus;
        private bool _changeRequested;
        private bool _gotPresenceIndicator;
        private bool _isPresent;
        private bool _isUsed;
        private bool _outOfRange;
        private int _judgeNumber;
        private JudgeType _judgeType;
        private decimal? _originalAward;
        private bool _takeAverage;

        public decimal? Award
        {
            get => _award;
            set => SetProperty(ref _award, value);
        }

        public CastOutStatus CastOutStatus
        {
            get => _castOutStatus;
            set => SetProperty(ref _castOutStatus, value);
        }

        public Dive Dive { get; set; }

        public int DiveId { get; set; }

        /// <summary>True when the award counted toward the score (not cast out).</summary>
        public bool IsUsed
        {
            get => _isUsed;
            set => SetProperty(ref _isUsed, value);
        }

        public int JudgeNumber
        {
            get => _judgeNumber;
            set => SetProperty(ref _judgeNumber, value);
        }

        public JudgeType JudgeType
        {
            get => _judgeType;
            set => SetProperty(ref _judgeType, value);
        }

        public decimal? OriginalAward
        {
            get => _originalAward;
            set => SetProperty(ref _originalAward, value);
        }

        /// <summary>The judge gave no award; the panel average stands in.</summary>
        public bool TakeAverage
        {
            get => _takeAverage;
            set => SetProperty(ref _takeAverage, value);
        }

        [EntityExclusion]
        public bool IsPresent
        {
            get => _isPresent;
            set => SetProperty(ref _isPresent, value);
        }

        [EntityExclusion]
        public bool GotPresenceIndicator
        {
            get => _gotPresenceIndicator;
            set => SetProperty(ref _gotPresenceIndicator, value);
        }

        /// <summary>The judge asked to change the award given.</summary>
        [EntityExclusion]
        public bool ChangeRequested
        {
            get => _changeRequested;
            set => SetProperty(ref _changeRequested, value);
        }

        /// <summary>The award given was not a valid award.</summary>
        [EntityExclusion]
        public bool OutOfRange
        {
            get => _outOfRange;
            set => SetProperty(ref _outOfRange, value);
        }
    }
}
