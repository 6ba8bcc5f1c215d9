/*
 * Keeps one event's stored settings and divers, and runs its scoring order. Divers (also exposed
 * as DiversDb) feed a cached running-order list; navigation methods read that list through
 * CurrentDiverPointer, and moving the pointer also updates CurrentRound and the current-dive
 * notifications. SetDiverOrder, ProcessEventCut and StartEvent renumber or flag divers and then
 * call RefreshOrderedDives, so the cache matches the new orders and cuts. Derived properties turn
 * the stored strings (cut descriptions, panel rounds) into collections and back. CloneForEditing,
 * ExportToCsv and ExportToXml read the same state to build a detached copy or a diver list for
 * other programs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using LanviTia.CommonData.Attributes;
using LanviTia.CommonData.BaseClasses;
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Diving.Common.BaseClasses;
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Helpers;
using LanviTia.Gen7.Diving.Common.Interfaces;
using LanviTia.Gen7.Diving.Common.Properties;

namespace LanviTia.Gen7.Diving.Common.Models
{
    /// <summary>
    /// One event of a meet: its divers and their dives, the judges' panels and pattern, and the
    /// running order. OrderedDives holds every dive still to be (or already) dived in running
    /// order, round by round and, within a round, by diver order; CurrentDiverPointer is the
    /// 0-based position of the current dive in it.
    /// </summary>
    public class DivingEvent : ModelBase, IFormattableDivingEvent
    {
        private Judge _asstReferee;
        private string _customAgeGroupString;
        private int _currentDiverPointer;
        private int _currentRound;
        private string _cutDescriptionString;
        private DiverOrder _diverOrder;
        private bool _diverOrderSet;
        private NotifyingObservableCollection<Diver> _divers;
        private DivingBoard _divingBoard;
        private DivingEventStatus _divingEventStatus;
        private DivingMeet _divingMeet;
        private Gender _eventGender;
        private int? _eventNumber;
        private EventRound _eventRound;
        private EventType _eventType;
        private bool _fromMeetManagement;
        private bool _isSynchro;
        private JudgePattern _judgePattern;
        private int? _lowerAge;
        private string _meetManagementMetadata;
        private int _numberOfRounds;
        /// <summary>
        /// Cached running order; null means it is rebuilt on the next read of OrderedDives.
        /// </summary>
        private List<Dive> _orderedDives;
        private string _panelARoundsString;
        private string _panelBRoundsString;
        private ObservableCollection<Judge> _panelJudges;
        private Judge _referee;
        private DateTime? _startTime;
        private ObservableCollection<SubEvent> _subEvents;
        private string _tag;
        private int? _upperAge;
        private bool _useHighSchoolDDs;

        #region Columns

        public Judge AsstReferee
        {
            get => _asstReferee;
            set => SetProperty(ref _asstReferee, value);
        }

        /// <summary>
        /// Foreign key for AsstReferee. Like RefereeId, DivingMeetId and JudgePatternId, it is a
        /// plain auto-property and raises no change notification.
        /// </summary>
        public int? AsstRefereeId { get; set; }

        public string CustomAgeGroupString
        {
            get => _customAgeGroupString;
            set => SetProperty(ref _customAgeGroupString, value);
        }

        public string CutDescriptionString
        {
            get => _cutDescriptionString;
            set => SetProperty(ref _cutDescriptionString, value);
        }

        public DiverOrder DiverOrder
        {
            get => _diverOrder;
            set => SetProperty(ref _diverOrder, value);
        }

        public bool DiverOrderSet
        {
            get => _diverOrderSet;
            set => SetProperty(ref _diverOrderSet, value);
        }

        public DivingBoard DivingBoard
        {
            get => _divingBoard;
            set => SetProperty(ref _divingBoard, value);
        }

        public DivingEventStatus DivingEventStatus
        {
            get => _divingEventStatus;
            set => SetProperty(ref _divingEventStatus, value);
        }

        public DivingMeet DivingMeet
        {
            get => _divingMeet;
            set => SetProperty(ref _divingMeet, value);
        }

        public int DivingMeetId { get; set; }

        public Gender EventGender
        {
            get => _eventGender;
            set => SetProperty(ref _eventGender, value);
        }

        public int? EventNumber
        {
            get => _eventNumber;
            set => SetProperty(ref _eventNumber, value);
        }

        public EventRound EventRound
        {
            get => _eventRound;
            set => SetProperty(ref _eventRound, value);
        }

        public EventType EventType
        {
            get => _eventType;
            set => SetProperty(ref _eventType, value);
        }

        public bool FromMeetManagement
        {
            get => _fromMeetManagement;
            set => SetProperty(ref _fromMeetManagement, value);
        }

        public bool IsSynchro
        {
            get => _isSynchro;
            set => SetProperty(ref _isSynchro, value);
        }

        public JudgePattern JudgePattern
        {
            get => _judgePattern;
            set => SetProperty(ref _judgePattern, value);
        }

        public int JudgePatternId { get; set; }

        public int? LowerAge
        {
            get => _lowerAge;
            set => SetProperty(ref _lowerAge, value);
        }

        public string MeetManagementMetadata
        {
            get => _meetManagementMetadata;
            set => SetProperty(ref _meetManagementMetadata, value);
        }

        public int NumberOfRounds
        {
            get => _numberOfRounds;
            set => SetProperty(ref _numberOfRounds, value);
        }

        /// <summary>Rounds judged by panel A, as "1, 2, 3".</summary>
        public string PanelARoundsString
        {
            get => _panelARoundsString;
            set => SetProperty(ref _panelARoundsString, value);
        }

        public string PanelBRoundsString
        {
            get => _panelBRoundsString;
            set => SetProperty(ref _panelBRoundsString, value);
        }

        /// <summary>The judges of both panels ("A" and "B").</summary>
        public ObservableCollection<Judge> PanelJudges
        {
            // Created on first read, so callers never see null even when nothing was loaded.
            get => _panelJudges ??= new ObservableCollection<Judge>();
            set => SetProperty(ref _panelJudges, value);
        }

        public Judge Referee
        {
            get => _referee;
            set => SetProperty(ref _referee, value);
        }

        public int? RefereeId { get; set; }

        public DateTime? StartTime
        {
            get => _startTime;
            set => SetProperty(ref _startTime, value);
        }

        public ObservableCollection<SubEvent> SubEvents
        {
            get => _subEvents ??= new ObservableCollection<SubEvent>();
            set => SetProperty(ref _subEvents, value);
        }

        public string Tag
        {
            get => _tag;
            set => SetProperty(ref _tag, value);
        }

        public int? UpperAge
        {
            get => _upperAge;
            set => SetProperty(ref _upperAge, value);
        }

        public bool UseHighSchoolDDs
        {
            get => _useHighSchoolDDs;
            set => SetProperty(ref _useHighSchoolDDs, value);
        }

        /// <summary>The stored divers; the same collection as Divers.</summary>
        public ObservableCollection<Diver> DiversDb
        {
            get => Divers;
            set
            {
                // A null value becomes an empty collection. Clearing the cached running order
                // makes the next read of OrderedDives rebuild it from the new divers.
                _divers = new NotifyingObservableCollection<Diver>(value ?? Enumerable.Empty<Diver>());
                _orderedDives = null;
                RaisePropertyChanged(nameof(DiversDb));
                RaisePropertyChanged(nameof(Divers));
            }
        }

        #endregion

        #region Derived

        [EntityExclusion]
        public NotifyingObservableCollection<Diver> Divers => _divers ??= new NotifyingObservableCollection<Diver>();

        [EntityExclusion]
        public NotifyingObservableCollection<CutDescription> CutDescriptions
        {
            // Parses "a;b;c" into one CutDescription per piece. Each read builds a new collection,
            // so editing it changes nothing stored; assign it back through the setter to persist.
            get => string.IsNullOrWhiteSpace(CutDescriptionString)
                ? new NotifyingObservableCollection<CutDescription>()
                : new NotifyingObservableCollection<CutDescription>(CutDescriptionString.Split(';').Select(CutDescription.FromString));
            // Writes the descriptions back joined by ';', the same separator the getter splits on.
            set => CutDescriptionString = string.Join(';', value.Select(c => c.ToString()));
        }

        [EntityExclusion]
        public ReadOnlyCollection<int> PanelARounds
        {
            get => ParseRounds(PanelARoundsString);
            // Writes rounds as "1, 2, 3". ParseRounds reads that back because int.Parse allows the
            // leading space.
            set => PanelARoundsString = string.Join(", ", value);
        }

        [EntityExclusion]
        public ReadOnlyCollection<int> PanelBRounds
        {
            get => ParseRounds(PanelBRoundsString);
            set => PanelBRoundsString = string.Join(", ", value);
        }

        [EntityExclusion]
        public IEnumerable<Judge> PanelAJudges => PanelJudges.Where(j => j.Panel == "A").OrderBy(j => j.Number);

        [EntityExclusion]
        public IEnumerable<Judge> PanelBJudges => PanelJudges.Where(j => j.Panel == "B").OrderBy(j => j.Number);

        public string AgeGroupString => DivingEventFormatter.FormatAgeGroup(CustomAgeGroupString, LowerAge, UpperAge);

        public int SubEventCount => SubEvents.Count;

        public string DisplayName => DivingEventFormatter.GetTitle(this, true, CultureInfo.CurrentUICulture);

        /// <summary>Event number and title, as sent to scoreboards and terminals.</summary>
        public string TitleForScoreboard => EventNumber == null
            ? DivingEventFormatter.GetTitle(this, false, CultureInfo.CurrentUICulture)
            : $"{EventNumber} {DivingEventFormatter.GetTitle(this, false, CultureInfo.CurrentUICulture)}";

        public string ShortTitle => this.GetCondensedTitle();

        /// <summary>The event's full title, with its tag.</summary>
        public string Title => DivingEventFormatter.GetTitle(this, true, CultureInfo.CurrentUICulture);

        #endregion

        #region Running order

        /// <summary>
        /// Every dive in running order. Alternates are left out, and a cut diver's dives after the
        /// round of the cut. Within a round divers go by Order, and a skipped, unscored dive goes
        /// to the end of its round.
        /// </summary>
        [EntityExclusion]
        public List<Dive> OrderedDives
        {
            get
            {
                // Builds the list lazily, so the first read after DiversDb is replaced pays the
                // sort cost.
                if (_orderedDives == null)
                {
                    RefreshOrderedDives();
                }
                return _orderedDives;
            }
        }

        /// <summary>0-based position of the current dive in OrderedDives.</summary>
        [EntityExclusion]
        public int CurrentDiverPointer
        {
            get => _currentDiverPointer;
            set
            {
                // Runs the follow-up work only when SetProperty reports a change. Setting the same
                // index again neither recomputes the round nor notifies.
                if (SetProperty(ref _currentDiverPointer, value))
                {
                    UpdateCurrentRound();
                    RaisePropertyChanged(nameof(CurrentDive));
                    RaisePropertyChanged(nameof(CurrentDiver));
                }
            }
        }

        /// <summary>The round of the current dive.</summary>
        [EntityExclusion]
        public int CurrentRound
        {
            get => _currentRound;
            set => SetProperty(ref _currentRound, value);
        }

        [EntityExclusion]
        public Dive CurrentDive => CurrentDiverPointer >= 0 && CurrentDiverPointer < OrderedDives.Count ? OrderedDives[CurrentDiverPointer] : null;

        [EntityExclusion]
        public Diver CurrentDiver => CurrentDive?.Diver;

        public void RefreshOrderedDives()
        {
            // Links each diver and dive back to its owner before sorting, because the sort keys
            // read dv.Diver.Order and dv.Diver.Id. Existing links are kept.
            foreach (var diver in Divers)
            {
                diver.DivingEvent ??= this;
                foreach (var dive in diver.Dives)
                {
                    dive.Diver ??= diver;
                }
            }

            // A cut diver keeps only dives with Order up to CutAfterRound; a null CutAfterRound
            // counts as 0, so none are kept. Example: in round 2, divers ordered 1, 2 and 3, where
            // diver 1 skipped and has no score, run as 2, 3, 1. Divers with no Order go after
            // numbered ones, with Id breaking ties. The pointer is an index and is not moved, so
            // after a rebuild it may point to a different dive.
            _orderedDives = Divers
                .Where(d => !d.IsAlternate)
                .SelectMany(d => d.Dives.Where(dv => !d.IsCut || dv.Order <= d.CutAfterRound.GetValueOrDefault()))
                .OrderBy(dv => dv.Order)
                .ThenBy(dv => dv.DiveStatus.HasFlag(DiveStatus.Skipped) && dv.Score == null ? 1 : 0)
                .ThenBy(dv => dv.Diver.Order ?? int.MaxValue)
                .ThenBy(dv => dv.Diver.Id)
                .ToList();
            UpdateCurrentRound();
            RaisePropertyChanged(nameof(OrderedDives));
        }

        /// <summary>
        /// Leaves CurrentRound unchanged when the pointer is outside the list, so it keeps the last
        /// valid round.
        /// </summary>
        private void UpdateCurrentRound()
        {
            var dive = CurrentDive;
            if (dive != null)
            {
                CurrentRound = dive.Order;
            }
        }

        /// <summary>
        /// With an empty list this is pointer &lt; -1, which is false, so MoveToNextDiver does
        /// nothing.
        /// </summary>
        public bool CanMoveToNextDiver() => CurrentDiverPointer < OrderedDives.Count - 1;

        public void MoveToNextDiver()
        {
            if (CanMoveToNextDiver())
            {
                CurrentDiverPointer++;
            }
        }

        public bool CanMoveToPreviousDiver() => CurrentDiverPointer > 0 && OrderedDives.Count > 0;

        public void MoveToPreviousDiver()
        {
            if (CanMoveToPreviousDiver())
            {
                CurrentDiverPointer--;
            }
        }

        /// <summary>
        /// Index of the first dive still to be dived, not counting skipped ones; -1 when none.
        /// </summary>
        private int FirstUncompletedIndex() => OrderedDives.FindIndex(d => d.Score == null && !d.DiveStatus.HasFlag(DiveStatus.Skipped));

        /// <summary>
        /// Index of the first skipped dive that still has no score; a skipped dive that was later
        /// scored does not count.
        /// </summary>
        private int FirstSkippedIndex() => OrderedDives.FindIndex(d => d.Score == null && d.DiveStatus.HasFlag(DiveStatus.Skipped));

        public bool CanGoToFirstUncompletedDive()
        {
            var index = FirstUncompletedIndex();
            // False both when no such dive exists and when the pointer is already on it, so a
            // command bound to this stays disabled in either case.
            return index >= 0 && index != CurrentDiverPointer;
        }

        /// <summary>
        /// Goes to the first dive without a score that was not skipped; when every dive is
        /// scored, to the last dive.
        /// </summary>
        public void MoveToFirstUncompletedDiver()
        {
            var index = FirstUncompletedIndex();
            // When no unskipped dive is open, falls back to the first skipped, unscored dive
            // before giving up.
            if (index < 0)
            {
                index = FirstSkippedIndex();
            }
            // Example: 12 dives all scored gives 11, and an empty list gives 0.
            CurrentDiverPointer = index >= 0 ? index : Math.Max(0, OrderedDives.Count - 1);
        }

        public bool CanGoToFirstSkippedDive()
        {
            var index = FirstSkippedIndex();
            return index >= 0 && index != CurrentDiverPointer;
        }

        public void MoveToFirstSkippedDive()
        {
            var index = FirstSkippedIndex();
            if (index >= 0)
            {
                CurrentDiverPointer = index;
            }
        }

        /// <summary>
        /// Null when the current dive is the last one, or when the list is empty.
        /// </summary>
        public Dive GetOnDeckDive() => CurrentDiverPointer + 1 < OrderedDives.Count ? OrderedDives[CurrentDiverPointer + 1] : null;

        public Diver GetOnDeckDiver() => GetOnDeckDive()?.Diver;

        /// <summary>
        /// Null at index 0. The second check also covers a pointer left past the end after a
        /// rebuild shortened the list.
        /// </summary>
        public Dive GetLastDive() => CurrentDiverPointer > 0 && CurrentDiverPointer - 1 < OrderedDives.Count ? OrderedDives[CurrentDiverPointer - 1] : null;

        public Diver GetLastDiver() => GetLastDive()?.Diver;

        /// <summary>The dive of a diver in a round, if it is in the running order.</summary>
        public Dive GetDiverDive(Diver diver, int round) =>
            OrderedDives.FirstOrDefault(d => d.Diver == diver && d.Order == round);

        public bool CanMoveToThisDiver(int round, int diverOrder) =>
            OrderedDives.Any(d => d.Order == round && d.Diver.Order == diverOrder);

        public void MoveToThisDiver(int round, int diverOrder)
        {
            // Looks up by round and the diver's Order, not by Id; if two divers share an Order,
            // the first in running order wins.
            var index = OrderedDives.FindIndex(d => d.Order == round && d.Diver.Order == diverOrder);
            if (index >= 0)
            {
                CurrentDiverPointer = index;
            }
        }

        /// <summary>
        /// Readies a loaded event for the scoring screen: links divers and dives back, builds the
        /// running order, and marks a not yet started event in progress from now.
        /// </summary>
        public void StartEvent()
        {
            RefreshOrderedDives();
            if (DivingEventStatus == DivingEventStatus.NotStarted)
            {
                DivingEventStatus = DivingEventStatus.Incomplete;
            }

            // Set only when missing, so starting an already started event keeps its first start
            // time.
            StartTime ??= DateTime.Now;
        }

        /// <summary>Every dive of every diver, alternates included, as (diver, round, dive).</summary>
        [EntityExclusion]
        public IReadOnlyList<DiverRoundSequence> DiverRoundSequences =>
            Divers.SelectMany(diver => diver.Dives.Select(dive => new DiverRoundSequence(diver.Id, dive.Order, dive.Id))).ToList();

        /// <summary>
        /// Gives an alternate a dive in the current round (a new one when the alternate has none)
        /// and returns its entry. The running order still leaves alternates out.
        /// </summary>
        public DiverRoundSequence AddAlternateToCurrentRound(Diver alternate)
        {
            // Reuses the alternate's dive for CurrentRound when one exists, so calling this twice
            // adds no second dive.
            var dive = alternate.GetDive(CurrentRound);
            if (dive == null)
            {
                // The new dive gets the event's judge pattern and is linked both ways.
                // OrderedDives is not rebuilt here.
                dive = new Dive(JudgePattern) { Order = CurrentRound, Diver = alternate };
                alternate.Dives.Add(dive);
            }

            return new DiverRoundSequence(alternate.Id, CurrentRound, dive.Id);
        }

        #endregion

        #region Orders, cuts and judges

        /// <summary>
        /// Numbers the divers (not the alternates, who go last) 1, 2, 3 … in the given order and
        /// keeps the first numbering in OriginalOrder.
        /// </summary>
        public void SetDiverOrder(DiverOrder diverOrder)
        {
            // Alternates keep their relative order from the Divers collection and are numbered
            // after everyone else. Example: three divers and one alternate give 1, 2, 3 and 4.
            var ordered = SortDivers(Divers.Where(d => !d.IsAlternate), diverOrder).Concat(Divers.Where(d => d.IsAlternate)).ToList();
            var order = 1;
            foreach (var diver in ordered)
            {
                diver.Order = order++;
                // OriginalOrder is filled only while null, so later reorders and cuts leave the
                // first numbering intact.
                diver.OriginalOrder ??= diver.Order;
            }

            DiverOrder = diverOrder;
            DiverOrderSet = true;
            // Rebuilds the running order so navigation follows the new numbers.
            RefreshOrderedDives();
        }

        private static IEnumerable<Diver> SortDivers(IEnumerable<Diver> divers, DiverOrder diverOrder)
        {
            switch (diverOrder)
            {
                case DiverOrder.Normal:
                    // Sorts by family name, then given name, ignoring case in the current culture;
                    // a diver with no Athlete sorts on null keys.
                    return divers.OrderBy(d => d.Athlete?.FamilyName, StringComparer.CurrentCultureIgnoreCase).ThenBy(d => d.Athlete?.GivenName, StringComparer.CurrentCultureIgnoreCase);
                case DiverOrder.Reverse:
                    return divers.OrderByDescending(d => d.Athlete?.FamilyName, StringComparer.CurrentCultureIgnoreCase).ThenByDescending(d => d.Athlete?.GivenName, StringComparer.CurrentCultureIgnoreCase);
                case DiverOrder.Random:
                    var random = new Random();
                    // Materialized so the random keys are drawn once; a deferred sort would draw
                    // new ones on every enumeration.
                    return divers.OrderBy(_ => random.Next()).ToList();
                case DiverOrder.RecvdOrder:
                    return divers.OrderBy(d => d.RecvdOrder);
                case DiverOrder.High:
                    // Divers with no total get decimal.MinValue, so they go last here and first in
                    // Low; equal totals keep the current Order.
                    return divers.OrderByDescending(d => d.TotalScore ?? decimal.MinValue).ThenBy(d => d.Order);
                case DiverOrder.Low:
                    return divers.OrderBy(d => d.TotalScore ?? decimal.MinValue).ThenBy(d => d.Order);
                default:
                    // Covers any other DiverOrder value by keeping current numbers, with
                    // unnumbered divers last.
                    return divers.OrderBy(d => d.Order ?? int.MaxValue);
            }
        }

        /// <summary>
        /// Applies a cut: of the divers still in (per sub-event), only the best
        /// NumberOfDiversRemaining by total score go on; the others are cut after the cut's round.
        /// Those left are put in the cut's order. Returns the divers cut.
        /// </summary>
        public List<Diver> ProcessEventCut(CutDescription cut)
        {
            var cutDivers = new List<Diver>();
            // Divers already cut and alternates are left out, so an earlier cut's divers are never
            // ranked again. Each sub-event keeps its own quota.
            foreach (var group in Divers.Where(d => !d.IsCut && !d.IsAlternate).GroupBy(d => d.SubEventId))
            {
                // Ties on total go to the lower current Order. Example: with
                // NumberOfDiversRemaining 6 and 10 divers in a sub-event, ranks 7 to 10 are cut.
                var ranked = group.OrderByDescending(d => d.TotalScore ?? decimal.MinValue).ThenBy(d => d.Order).ToList();
                foreach (var diver in ranked.Skip(cut.NumberOfDiversRemaining))
                {
                    diver.IsCut = true;
                    diver.CutAfterRound = cut.AfterRound;
                    cutDivers.Add(diver);
                }
            }

            // Survivors from all sub-events are numbered together in one sequence starting at 1,
            // in the cut's SortOrder.
            var remaining = SortDivers(Divers.Where(d => !d.IsCut && !d.IsAlternate), cut.SortOrder).ToList();
            var order = 1;
            foreach (var diver in remaining)
            {
                diver.Order = order++;
            }
            // Cut divers and alternates are numbered after the survivors, keeping their previous
            // relative order.
            foreach (var diver in Divers.Where(d => d.IsCut || d.IsAlternate).OrderBy(d => d.Order ?? int.MaxValue))
            {
                diver.Order = order++;
            }

            // Rebuilding drops cut divers' dives after CutAfterRound from the running order.
            RefreshOrderedDives();
            return cutDivers;
        }

        /// <summary>Gives every dive's awards the roles of the judge pattern.</summary>
        public void SetDiveJudgeTypes()
        {
            // Without a pattern there are no roles to assign, so the dives are left as they are.
            if (JudgePattern == null)
            {
                return;
            }
            foreach (var dive in Divers.SelectMany(d => d.Dives))
            {
                dive.SetJudgeTypes(JudgePattern);
            }
        }

        #endregion

        #region Copies and exports

        /// <summary>
        /// A detached copy of the event's settings for the edit dialog: its own fields, a copy of
        /// the judge pattern and copies of the sub-events (with their ids, so the edit can be
        /// matched back), but no divers.
        /// </summary>
        public DivingEvent CloneForEditing()
        {
            // Referee, assistant referee, panel judges and the meet reference are not set on the
            // clone; only DivingMeetId links it to the meet.
            var clone = new DivingEvent
            {
                Id = Id,
                CustomAgeGroupString = CustomAgeGroupString,
                CutDescriptionString = CutDescriptionString,
                DiverOrder = DiverOrder,
                DiverOrderSet = DiverOrderSet,
                DivingBoard = DivingBoard,
                DivingEventStatus = DivingEventStatus,
                DivingMeetId = DivingMeetId,
                EventGender = EventGender,
                EventNumber = EventNumber,
                EventRound = EventRound,
                EventType = EventType,
                FromMeetManagement = FromMeetManagement,
                IsSynchro = IsSynchro,
                LowerAge = LowerAge,
                MeetManagementMetadata = MeetManagementMetadata,
                NumberOfRounds = NumberOfRounds,
                PanelARoundsString = PanelARoundsString,
                PanelBRoundsString = PanelBRoundsString,
                StartTime = StartTime,
                Tag = Tag,
                UpperAge = UpperAge,
                UseHighSchoolDDs = UseHighSchoolDDs
            };

            if (JudgePattern != null)
            {
                // A new pattern object with the same Id, so edits to the copy do not reach the
                // live pattern.
                clone.JudgePattern = new JudgePattern
                {
                    Id = JudgePattern.Id,
                    IsSynchro = JudgePattern.IsSynchro,
                    NumberOfJudges = JudgePattern.NumberOfJudges,
                    NumberOfScoresCastOut = JudgePattern.NumberOfScoresCastOut
                };
                // Judge roles are regenerated from the synchro flag, not copied from the original
                // pattern.
                clone.JudgePattern.SetJudgeTypes(JudgePattern.IsSynchro);
            }

            foreach (var subEvent in SubEvents)
            {
                // Each sub-event is copied with ShallowCopyEntity, so the clone's list can be
                // edited without touching this event's list.
                clone.SubEvents.Add(subEvent.ShallowCopyEntity());
            }

            return clone;
        }

        /// <summary>
        /// The divers' names as CSV, in diving order: a header line, then
        /// order, name, team (and the synchro partner's name and team).
        /// </summary>
        public void ExportToCsv(TextWriter writer)
        {
            // The synchro header adds two columns for the second diver. All header texts come from
            // Resources, so they follow the resource culture.
            writer.WriteLine(IsSynchro
                ? string.Join(",", Resources.Order, Resources.Name, Resources.Team, Resources.DiverBName, Resources.DiverBTeam)
                : string.Join(",", Resources.Order, Resources.Name, Resources.Team));
            // Divers with no Order come last, and their Order field is written as empty.
            foreach (var diver in Divers.OrderBy(d => d.Order ?? int.MaxValue))
            {
                var fields = new List<string>
                {
                    diver.Order?.ToString(CultureInfo.InvariantCulture) ?? string.Empty,
                    diver.Athlete.GetNameForScreen(),
                    diver.Athlete?.Team?.Name
                };
                if (IsSynchro)
                {
                    fields.Add(diver.SynchroAthlete.GetNameForScreen());
                    fields.Add(diver.SynchroAthlete?.Team?.Name);
                }
                // Every field goes through CsvField, so names holding commas or quotes stay in one
                // column.
                writer.WriteLine(string.Join(",", fields.Select(CsvField)));
            }
        }

        private static string CsvField(string value)
        {
            value ??= string.Empty;
            // Quotes a field only when it holds a comma, quote or line break, doubling inner
            // quotes. Example: He said "hi" becomes "He said ""hi""". Null becomes an empty field.
            return value.IndexOfAny(new[] { ',', '"', '\n', '\r' }) >= 0 ? $"\"{value.Replace("\"", "\"\"")}\"" : value;
        }

        /// <summary>
        /// The divers' names as XML for a display: an "event" element with the title and one
        /// "diver" element per diver in diving order (order, name, team, and the partner's name
        /// and team in synchro events).
        /// </summary>
        public void ExportToXml(TextWriter writer)
        {
            // Missing numbers and names are written as empty attributes, so readers always find
            // every attribute.
            var root = new XElement("event",
                new XAttribute("number", EventNumber?.ToString(CultureInfo.InvariantCulture) ?? string.Empty),
                new XAttribute("title", DivingEventFormatter.GetTitle(this, true, CultureInfo.CurrentUICulture)));
            foreach (var diver in Divers.OrderBy(d => d.Order ?? int.MaxValue))
            {
                var element = new XElement("diver",
                    new XAttribute("order", diver.Order?.ToString(CultureInfo.InvariantCulture) ?? string.Empty),
                    new XAttribute("name", diver.Athlete.GetNameForScreen() ?? string.Empty),
                    new XAttribute("team", diver.Athlete?.Team?.Name ?? string.Empty));
                if (IsSynchro)
                {
                    // Synchro events carry the second diver in "name2" and "team2" on the same
                    // element.
                    element.Add(new XAttribute("name2", diver.SynchroAthlete.GetNameForScreen() ?? string.Empty));
                    element.Add(new XAttribute("team2", diver.SynchroAthlete?.Team?.Name ?? string.Empty));
                }
                root.Add(element);
            }
            new XDocument(root).Save(writer);
        }

        #endregion

        /// <summary>
        /// Empty or blank text gives an empty list. "1, 2, 3" gives [1, 2, 3], since int.Parse
        /// allows surrounding spaces. A piece that is not a whole number makes int.Parse throw
        /// FormatException.
        /// </summary>
        private static ReadOnlyCollection<int> ParseRounds(string rounds) =>
            string.IsNullOrWhiteSpace(rounds)
                ? new ReadOnlyCollection<int>(new List<int>())
                : new ReadOnlyCollection<int>(rounds.Split(',').Select(r => int.Parse(r, CultureInfo.InvariantCulture)).ToList());

        public override string ToString() => DisplayName;
    }
}
