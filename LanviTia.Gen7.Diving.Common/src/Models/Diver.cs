using System;
using System.Collections.ObjectModel;
using System.Linq;
using LanviTia.CommonData.Attributes;
using LanviTia.CommonData.BaseClasses;
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Diving.Common.BaseClasses;
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Helpers;
using LanviTia.JudgesControlData;

namespace LanviTia.Gen7.Diving.Common.Models
{
    /// <summary>
    /// An athlete's (or a synchro pair's) entry in one event, with the dives of every round.
    /// </summary>
    public class Diver : ModelBase
    {
        private Athlete _athlete;
        private AthleteStatus _athleteStatus;
        private int _currentRank;
        private int? _cutAfterRound;
        private NotifyingObservableCollection<Dive> _dives;
        private DivingEvent _divingEvent;
        private bool _isAlternate;
        private bool _isCut;
        private bool _isDisqualified;
        private string _meetManagementId;
        private int? _order;
        private int? _originalOrder;
        private int _recvdOrder;
        private decimal? _startingScore;
        private SubEvent _subEvent;
        private int _subEventId;
        private int _subEventKey;
        private Athlete _synchroAthlete;
        private DateTime _timeEntered;
        private decimal? _totalScore;

        #region Columns

        public Athlete Athlete
        {
            get => _athlete;
            set => SetProperty(ref _athlete, value);
        }

        public int AthleteId { get; set; }

        public AthleteStatus AthleteStatus
        {
            get => _athleteStatus;
            set => SetProperty(ref _athleteStatus, value);
        }

        /// <summary>The last round the diver dived before a cut; 0 when cut before diving.</summary>
        public int? CutAfterRound
        {
            get => _cutAfterRound;
            set => SetProperty(ref _cutAfterRound, value);
        }

        public DivingEvent DivingEvent
        {
            get => _divingEvent;
            set => SetProperty(ref _divingEvent, value);
        }

        public int DivingEventId { get; set; }

        public bool IsAlternate
        {
            get => _isAlternate;
            set => SetProperty(ref _isAlternate, value);
        }

        public bool IsCut
        {
            get => _isCut;
            set => SetProperty(ref _isCut, value);
        }

        public bool IsDisqualified
        {
            get => _isDisqualified;
            set => SetProperty(ref _isDisqualified, value);
        }

        public string MeetManagementId
        {
            get => _meetManagementId;
            set => SetProperty(ref _meetManagementId, value);
        }

        /// <summary>Position in the diving order, from 1.</summary>
        public int? Order
        {
            get => _order;
            set => SetProperty(ref _order, value);
        }

        /// <summary>
        /// The diving order for sorting lists: alternates last, a diver without an order first
        /// (as the report rows number them).
        /// </summary>
        public int OrderNumber => IsAlternate ? int.MaxValue : Order ?? 0;

        public int? OriginalOrder
        {
            get => _originalOrder;
            set => SetProperty(ref _originalOrder, value);
        }

        /// <summary>Position in which meet management sent the diver.</summary>
        public int RecvdOrder
        {
            get => _recvdOrder;
            set => SetProperty(ref _recvdOrder, value);
        }

        /// <summary>Points carried in from an earlier part of the event.</summary>
        public decimal? StartingScore
        {
            get => _startingScore;
            set => SetProperty(ref _startingScore, value);
        }

        public SubEvent SubEvent
        {
            get => _subEvent;
            set => SetProperty(ref _subEvent, value);
        }

        /// <summary>The 1-based number of the diver's sub-event as meet management sent it.</summary>
        public int SubEventId
        {
            get => _subEventId;
            set => SetProperty(ref _subEventId, value);
        }

        /// <summary>Key of the diver's SubEvent row.</summary>
        public int SubEventKey
        {
            get => _subEventKey;
            set => SetProperty(ref _subEventKey, value);
        }

        public Athlete SynchroAthlete
        {
            get => _synchroAthlete;
            set => SetProperty(ref _synchroAthlete, value);
        }

        public int? SynchroAthleteId { get; set; }

        public DateTime TimeEntered
        {
            get => _timeEntered;
            set => SetProperty(ref _timeEntered, value);
        }

        public decimal? TotalScore
        {
            get => _totalScore;
            set => SetProperty(ref _totalScore, value);
        }

        /// <summary>The stored dives; the same collection as Dives.</summary>
        public ObservableCollection<Dive> DivesDb
        {
            get => Dives;
            set
            {
                _dives = new NotifyingObservableCollection<Dive>(value ?? Enumerable.Empty<Dive>());
                RaisePropertyChanged(nameof(DivesDb));
                RaisePropertyChanged(nameof(Dives));
            }
        }

        #endregion

        [EntityExclusion]
        public NotifyingObservableCollection<Dive> Dives => _dives ??= new NotifyingObservableCollection<Dive>();

        /// <summary>Rank by total score, set by the reports and the leaderboard.</summary>
        [EntityExclusion]
        public int CurrentRank
        {
            get => _currentRank;
            set => SetProperty(ref _currentRank, value);
        }

        /// <summary>The name (or both synchro names) as the screen settings format them.</summary>
        public string DisplayName => this.GetFormattedNameForScreen();

        /// <summary>The team abbreviation (or name) as scoreboards show it; "A / B" for mixed synchro pairs.</summary>
        public string DisplayTeamScoreboard
        {
            get
            {
                var team = Athlete?.Team?.AbbrevOrName;
                var synchroTeam = SynchroAthlete?.Team?.AbbrevOrName;
                if (DivingEvent?.IsSynchro == true && !string.IsNullOrWhiteSpace(synchroTeam) && synchroTeam != team)
                {
                    return $"{team} / {synchroTeam}";
                }
                return team ?? string.Empty;
            }
        }

        public string NameWithTeam => $"{DisplayName} ({DisplayTeamScoreboard})";

        /// <summary>The dive of one round, or null.</summary>
        public Dive GetDive(int round) => Dives.FirstOrDefault(d => d.Order == round);

        /// <summary>
        /// Brings the totals up to date: each scored dive's TotalAfterRound is the starting score
        /// plus the scores of its round and the rounds before; TotalScore is that sum over all
        /// scored dives, or the starting score alone (null when it is 0 or missing) before any.
        /// </summary>
        public void UpdateTotalScore()
        {
            var running = StartingScore ?? 0;
            var anyScored = false;
            foreach (var dive in Dives.OrderBy(d => d.Order))
            {
                if (dive.Score.HasValue)
                {
                    running += dive.Score.Value;
                    anyScored = true;
                    dive.TotalAfterRound = running;
                }
                else
                {
                    dive.TotalAfterRound = null;
                }
            }

            TotalScore = anyScored ? running : StartingScore == 0 ? null : StartingScore;
        }

        /// <summary>
        /// The diver's line for the judges' hub leaderboard.
        /// </summary>
        public DiverInfo GetLeaderInfo(int round, DiverSortOrder sortOrder, int page)
        {
            var dive = GetDive(round);
            return new DiverInfo
            {
                Name = this.GetFormattedNameForLeaderboard(),
                Team = DisplayTeamScoreboard,
                Order = Order.GetValueOrDefault(),
                Place = sortOrder == DiverSortOrder.ByOrder ? Order.GetValueOrDefault() : CurrentRank,
                Round = round,
                Page = page,
                DiveNumber = dive?.DiveNumber,
                DegreeOfDifficulty = dive?.DegreeOfDifficulty ?? 0,
                Score = dive?.Score,
                TotalScore = TotalScore
            };
        }

        /// <summary>Tells the screens that the formatted names changed (after the name settings did).</summary>
        public void RaiseChangedEvents()
        {
            RaisePropertyChanged(nameof(DisplayName));
            RaisePropertyChanged(nameof(DisplayTeamScoreboard));
            RaisePropertyChanged(nameof(NameWithTeam));
        }

        public override string ToString() => NameWithTeam;
    }
}
