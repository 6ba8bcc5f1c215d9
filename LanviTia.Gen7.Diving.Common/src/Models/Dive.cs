using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LanviTia.CommonData.Attributes;
using LanviTia.Gen7.Diving.Common.BaseClasses;
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Helpers;

namespace LanviTia.Gen7.Diving.Common.Models
{
    /// <summary>
    /// One dive of a diver: its number, degree of difficulty, the judges' awards and its score.
    /// Order is the round the dive belongs to.
    /// </summary>
    public class Dive : ModelBase
    {
        /// <summary>A balk takes this many points off every award.</summary>
        public const decimal BalkDeduction = 2m;

        private JudgesNotifyingObservableCollection _awards;
        private decimal _degreeOfDifficulty;
        private Diver _diver;
        private string _diveNumber;
        private string _diveNumberB;
        private DiveStatus _diveStatus;
        private bool _isBeingScored;
        private bool _isVoluntary;
        private JudgePattern _judgePattern;
        private string _meetManagementId;
        private int _order;
        private decimal? _panelAverageAward;
        private int? _rankAfterRound;
        private decimal? _score;
        private decimal? _subTotal;
        private TimeSpan _timeToComplete;
        private decimal? _totalAfterRound;
        private TowerLevel _towerLevel;

        /// <summary>
        /// An empty dive, as the database loads it: the awards come with the row.
        /// </summary>
        public Dive()
        {
        }

        /// <summary>
        /// A new dive with an award slot for every judge position 1 to 11, typed by the pattern.
        /// </summary>
        public Dive(JudgePattern judgePattern)
        {
            _judgePattern = judgePattern;
            for (var number = 1; number <= JudgePattern.MaxJudges; number++)
            {
                Awards.Add(new JudgesAward
                {
                    JudgeNumber = number,
                    JudgeType = judgePattern?.GetJudgeType(number) ?? JudgeType.None,
                    Dive = this
                });
            }
        }

        #region Columns

        public decimal DegreeOfDifficulty
        {
            get => _degreeOfDifficulty;
            set => SetProperty(ref _degreeOfDifficulty, value);
        }

        public string DiveNumber
        {
            get => _diveNumber;
            set => SetProperty(ref _diveNumber, value);
        }

        /// <summary>The second number meet management may send with the dive.</summary>
        public string DiveNumberB
        {
            get => _diveNumberB;
            set => SetProperty(ref _diveNumberB, value);
        }

        public DiveStatus DiveStatus
        {
            get => _diveStatus;
            set => SetProperty(ref _diveStatus, value);
        }

        public Diver Diver
        {
            get => _diver;
            set => SetProperty(ref _diver, value);
        }

        public int DiverId { get; set; }

        public bool IsVoluntary
        {
            get => _isVoluntary;
            set => SetProperty(ref _isVoluntary, value);
        }

        public string MeetManagementId
        {
            get => _meetManagementId;
            set => SetProperty(ref _meetManagementId, value);
        }

        /// <summary>The round of the dive, from 1.</summary>
        public int Order
        {
            get => _order;
            set => SetProperty(ref _order, value);
        }

        /// <summary>
        /// The average that stands in for judges marked TakeAverage; null when none is.
        /// </summary>
        public decimal? PanelAverageAward
        {
            get => _panelAverageAward;
            set => SetProperty(ref _panelAverageAward, value);
        }

        public int? RankAfterRound
        {
            get => _rankAfterRound;
            set => SetProperty(ref _rankAfterRound, value);
        }

        public decimal? Score
        {
            get => _score;
            set => SetProperty(ref _score, value);
        }

        /// <summary>Sum of the awards that counted, before the degree of difficulty.</summary>
        public decimal? SubTotal
        {
            get => _subTotal;
            set => SetProperty(ref _subTotal, value);
        }

        public TimeSpan TimeToComplete
        {
            get => _timeToComplete;
            set => SetProperty(ref _timeToComplete, value);
        }

        /// <summary>The diver's total after this round.</summary>
        public decimal? TotalAfterRound
        {
            get => _totalAfterRound;
            set => SetProperty(ref _totalAfterRound, value);
        }

        public TowerLevel TowerLevel
        {
            get => _towerLevel;
            set => SetProperty(ref _towerLevel, value);
        }

        /// <summary>The stored awards; the same collection as Awards.</summary>
        public ObservableCollection<JudgesAward> AwardsDb
        {
            get => Awards;
            set
            {
                _awards = new JudgesNotifyingObservableCollection(value ?? Enumerable.Empty<JudgesAward>());
                RaisePropertyChanged(nameof(AwardsDb));
                RaisePropertyChanged(nameof(Awards));
            }
        }

        #endregion

        /// <summary>All award slots, in the order they were added (judge 1 first).</summary>
        [EntityExclusion]
        public JudgesNotifyingObservableCollection Awards => _awards ??= new JudgesNotifyingObservableCollection();

        /// <summary>The awards of the judges the event's pattern uses, in judge order.</summary>
        [EntityExclusion]
        public IList<JudgesAward> FilteredAwards
        {
            get
            {
                var numberOfJudges = Pattern?.NumberOfJudges ?? Awards.Count;
                return Awards.Where(a => a.JudgeNumber <= numberOfJudges).OrderBy(a => a.JudgeNumber).ToList();
            }
        }

        /// <summary>Set while this dive is the one on the scoring screen.</summary>
        [EntityExclusion]
        public bool IsBeingScored
        {
            get => _isBeingScored;
            set => SetProperty(ref _isBeingScored, value);
        }

        /// <summary>The event's pattern, or the one the dive was made with.</summary>
        private JudgePattern Pattern => Diver?.DivingEvent?.JudgePattern ?? _judgePattern;

        public string Description => DiveDescriptionGenerator.LongDescription(DiveNumber);

        /// <summary>The dive group: the first digit of the dive number (1 forward … 6 armstand).</summary>
        public int GetDiveGroup() => DiveDescriptionGenerator.GetGroup(DiveNumber);

        #region Scoring

        /// <summary>
        /// Scores the dive from the pattern's awards.
        /// <list type="number">
        /// <item>Until every judge has an award or is marked TakeAverage nothing is scored.</item>
        /// <item>Each judge marked TakeAverage gets the average of the other awards of its group
        /// (MathHelper.GetAverage, to the nearest half), kept in PanelAverageAward.</item>
        /// <item>A failed dive scores 0.</item>
        /// <item>In every scoring group (the panel, or a synchro panel's execution and
        /// synchronization groups) the NumberOfScoresCastOut highest awards are cast out High and
        /// as many lowest Low; the rest count (IsUsed).</item>
        /// <item>SubTotal is their sum; Score = SubTotal × 3 / (number counted) × degree of
        /// difficulty, to two decimals: the sum of three counted awards times the DD, and any
        /// other count scaled to three (five counted awards × 0.6).</item>
        /// </list>
        /// Penalties (balk, max 4.5, max 2) have already rewritten Award from OriginalAward; then
        /// the diver's totals are brought up to date.
        /// </summary>
        public void CalculateScore()
        {
            var pattern = Pattern;
            var awards = FilteredAwards;
            foreach (var award in Awards)
            {
                award.CastOutStatus = CastOutStatus.None;
                award.IsUsed = false;
            }

            if (awards.Count == 0 || awards.Any(a => !a.TakeAverage && a.Award == null))
            {
                Score = null;
                SubTotal = null;
                Diver?.UpdateTotalScore();
                return;
            }

            var groups = pattern?.GetScoringGroups() ?? new List<IList<int>> { awards.Select(a => a.JudgeNumber).ToList() };
            ApplyPanelAverage(awards, groups);

            if (DiveStatus.HasFlag(DiveStatus.Failed))
            {
                SubTotal = 0;
                Score = 0;
                Diver?.UpdateTotalScore();
                return;
            }

            var castOutsPerGroup = groups.Count == 0 ? 0 : (pattern?.NumberOfScoresCastOut ?? 0) / groups.Count;
            if (castOutsPerGroup == 0 && (pattern?.NumberOfScoresCastOut ?? 0) > 0)
            {
                castOutsPerGroup = 1;
            }

            foreach (var group in groups)
            {
                var groupAwards = awards.Where(a => group.Contains(a.JudgeNumber)).OrderBy(a => a.Award).ThenBy(a => a.JudgeNumber).ToList();
                var castOut = groupAwards.Count > 2 * castOutsPerGroup ? castOutsPerGroup : 0;
                for (var i = 0; i < groupAwards.Count; i++)
                {
                    if (i < castOut)
                    {
                        groupAwards[i].CastOutStatus = CastOutStatus.Low;
                    }
                    else if (i >= groupAwards.Count - castOut)
                    {
                        groupAwards[i].CastOutStatus = CastOutStatus.High;
                    }
                    else
                    {
                        groupAwards[i].IsUsed = true;
                    }
                }
            }

            var counted = awards.Where(a => a.IsUsed).Select(a => a.Award.GetValueOrDefault()).ToList();
            SubTotal = counted.Sum();
            Score = counted.Count == 0
                ? 0
                : Math.Round(SubTotal.Value * 3 / counted.Count * DegreeOfDifficulty, 2, MidpointRounding.AwayFromZero);
            Diver?.UpdateTotalScore();
        }

        private void ApplyPanelAverage(IList<JudgesAward> awards, IList<IList<int>> groups)
        {
            PanelAverageAward = null;
            foreach (var award in awards.Where(a => a.TakeAverage))
            {
                var group = groups.FirstOrDefault(g => g.Contains(award.JudgeNumber));
                var others = awards.Where(a => !a.TakeAverage && a.Award.HasValue && (group == null || group.Contains(a.JudgeNumber))).ToList();
                if (others.Count == 0)
                {
                    others = awards.Where(a => !a.TakeAverage && a.Award.HasValue).ToList();
                }

                var average = others.Select(a => a.Award.Value).GetAverage();
                award.Award = average;
                PanelAverageAward = average;
            }
        }

        /// <summary>
        /// Rewrites every award from the judge's own (OriginalAward) with the penalties on the
        /// dive: a balk takes 2 off (not below 0), max 4.5 and max 2 cap the award.
        /// </summary>
        private void ApplyPenalties()
        {
            foreach (var award in Awards.Where(a => !a.TakeAverage))
            {
                if (award.OriginalAward == null && award.Award != null)
                {
                    award.OriginalAward = award.Award;
                }

                if (award.OriginalAward == null)
                {
                    continue;
                }

                var value = award.OriginalAward.Value;
                if (DiveStatus.HasFlag(DiveStatus.Balked))
                {
                    value = Math.Max(0, value - BalkDeduction);
                }
                if (DiveStatus.HasFlag(DiveStatus.MaxFourAndHalf))
                {
                    value = Math.Min(value, 4.5m);
                }
                if (DiveStatus.HasFlag(DiveStatus.MaxTwo))
                {
                    value = Math.Min(value, 2m);
                }
                award.Award = value;
            }
        }

        private void SetPenalty(DiveStatus penalty, bool on)
        {
            var status = on ? DiveStatus | penalty : DiveStatus & ~penalty;
            status = (status & (DiveStatus.Balked | DiveStatus.MaxFourAndHalf | DiveStatus.MaxTwo)) != 0
                ? status | DiveStatus.Penalized
                : status & ~DiveStatus.Penalized;
            DiveStatus = status;
            ApplyPenalties();
            CalculateScore();
        }

        /// <summary>A balk before all awards are in: the deduction is applied by Balk once they are.</summary>
        public void PreBalk()
        {
            DiveStatus |= DiveStatus.Balked | DiveStatus.Penalized;
        }

        /// <summary>The referee declared a balk: two points come off every award.</summary>
        public void Balk() => SetPenalty(DiveStatus.Balked, true);

        public void RemoveBalk() => SetPenalty(DiveStatus.Balked, false);

        /// <summary>No award may exceed 4.5.</summary>
        public void MaxFourAndHalf() => SetPenalty(DiveStatus.MaxFourAndHalf, true);

        public void RemoveMaxFourAndHalf() => SetPenalty(DiveStatus.MaxFourAndHalf, false);

        /// <summary>No award may exceed 2.</summary>
        public void MaxTwo() => SetPenalty(DiveStatus.MaxTwo, true);

        public void RemoveMaxTwo() => SetPenalty(DiveStatus.MaxTwo, false);

        /// <summary>The referee ruled the dive failed: it scores 0.</summary>
        public void Fail()
        {
            DiveStatus |= DiveStatus.Failed;
            CalculateScore();
        }

        public void Unfail()
        {
            DiveStatus &= ~DiveStatus.Failed;
            CalculateScore();
        }

        /// <summary>
        /// Clears every award, ruling, penalty and score, so the dive can be judged again.
        /// </summary>
        public void ResetDive()
        {
            foreach (var award in Awards)
            {
                award.Award = null;
                award.OriginalAward = null;
                award.TakeAverage = false;
                award.CastOutStatus = CastOutStatus.None;
                award.IsUsed = false;
            }

            DiveStatus = DiveStatus.NotScored;
            PanelAverageAward = null;
            Score = null;
            SubTotal = null;
            TotalAfterRound = null;
            RankAfterRound = null;
            TimeToComplete = TimeSpan.Zero;
            Diver?.UpdateTotalScore();
        }

        /// <summary>
        /// Looks the degree of difficulty up for the board, mixed or synchro event and table
        /// (NFHS or not). No DD table is part of the repository, so the entered degree of
        /// difficulty is kept as it is.
        /// </summary>
        public void UpdateDegreeOfDifficulty(DivingBoard divingBoard, bool isMixed, bool isSynchro, bool useHighSchoolDDs)
        {
        }

        /// <summary>Gives each award slot the role the pattern has for its judge number.</summary>
        public void SetJudgeTypes(JudgePattern judgePattern)
        {
            foreach (var award in Awards)
            {
                award.JudgeType = judgePattern.GetJudgeType(award.JudgeNumber);
            }
        }

        /// <summary>
        /// An award was cleared after the dive was scored: the score and cast-outs go, awards and
        /// penalties stay, and a completed dive is in progress again.
        /// </summary>
        public void Unscore()
        {
            foreach (var award in Awards)
            {
                award.CastOutStatus = CastOutStatus.None;
                award.IsUsed = false;
            }

            PanelAverageAward = null;
            Score = null;
            SubTotal = null;
            TotalAfterRound = null;
            if (DiveStatus.HasFlag(DiveStatus.Complete))
            {
                DiveStatus = (DiveStatus & ~DiveStatus.Complete) | DiveStatus.Incomplete;
            }

            Diver?.UpdateTotalScore();
        }

        #endregion

        /// <summary>The id of the event the dive's diver is in.</summary>
        [EntityExclusion]
        public int EventId => Diver?.DivingEventId ?? 0;

        /// <summary>Takes the dive itself (numbers, DD, tower level) from another dive; awards and score stay.</summary>
        public void UpdateDive(Dive source)
        {
            DiveNumber = source.DiveNumber;
            DiveNumberB = source.DiveNumberB;
            DegreeOfDifficulty = source.DegreeOfDifficulty;
            TowerLevel = source.TowerLevel;
            IsVoluntary = source.IsVoluntary;
        }

        public override string ToString() => $"{Order}: {DiveNumber} ({DegreeOfDifficulty:0.0})";
    }
}
