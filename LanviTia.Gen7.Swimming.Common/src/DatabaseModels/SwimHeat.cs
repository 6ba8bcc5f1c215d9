/*
 * Models one heat of a swim event as a change-notifying object whose setters all go through
 * SetProperty from ModelBase, with the heat's lanes held in a collection created on demand.
 * Read-only properties build display text from stroke, distance, pool unit, gender, age range and
 * round, and non-blank custom strings replace the generated parts. The lane operations find a lane
 * by its number, rewrite its finish time or backup settings, and rerank the heat through SetPlaces
 * whenever the official time changes. Setting StartEnd also derives FinishEnd from the number of
 * pool lengths.
 */
using LanviTia.CommonData.Enums;
using LanviTia.CommonData.Helpers;
using JetBrains.Annotations;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Helpers;
using Resources = LanviTia.Gen7.Swimming.Common.Properties.Resources;

namespace LanviTia.Gen7.Swimming.Common.DatabaseModels
{
	public class SwimHeat : ModelBase
	{
		private TimeSpan _backupComparisonInterval;

		private TimeSpan _backupTimeAdjustment;

		private string _customAgeGroupString;

		private string _customGender;

		private string _customRound;

		private string _customString;

		private string _customStroke;

		private int _distance;

		private string _eventTag;

		private bool _falseStart;

		private TimingEventEnd _finishEnd;

		private FirstLane _firstLane;

		private Gender _gender;

		private int _heatNumber;

		private EventHeatStatus _heatStatus;

		private bool _isCustom;

		private bool _isFinished;

		private bool _isRelay;

		private bool _isRunning;

		private ObservableCollection<Lane> _lanes;

		private int? _lowerAge;

		private int _numberOfRelaySwimmers;

		private PerformanceMetrics _performanceMetrics;

		private int _poolLength;

		private PoolUnit _poolUnit;

		private int _raceNumber;

		private RaceOptions _raceOptions;

		private EventRound _round;

		private TimingEventEnd _startEnd;

		private DateTime? _startTime;

		private StartType _startType;

		private Stroke _stroke;

		private SwimEvent _swimEvent;

		private TimingResolution _timingResolution;

		private int? _upperAge;

		[UsedImplicitly]
		public string AgeGroupString
		{
			get
			{
				// A non-blank custom text wins outright; otherwise the bounds decide, e.g. upper
				// 10 with no lower gives 10 followed by the And and Under resource words, 11 and
				// 12 give "11 - 12", and 13 and 13 give "13's".
				if (!String.IsNullOrWhiteSpace(CustomAgeGroupString))
				{
					return CustomAgeGroupString;
				}
				if (!LowerAge.HasValue && !UpperAge.HasValue)
				{
					return String.Empty;
				}
				if (!LowerAge.HasValue)
				{
					return String.Format("{0} {1} {2}", UpperAge, Resources.And, Resources.Under);
				}
				if (!UpperAge.HasValue)
				{
					return String.Format("{0} {1} {2}", LowerAge, Resources.And, Resources.Over);
				}
				if (UpperAge == LowerAge)
				{
					return String.Format("{0}'s", LowerAge);
				}
				return String.Format("{0} - {1}", LowerAge, UpperAge);
			}
		}

		public TimeSpan BackupComparisonInterval
		{
			get { return _backupComparisonInterval; }
			set { SetProperty(ref _backupComparisonInterval, value); }
		}

		public TimeSpan BackupTimeAdjustment
		{
			get { return _backupTimeAdjustment; }
			set { SetProperty(ref _backupTimeAdjustment, value); }
		}

		[UsedImplicitly]
		public string CustomAgeGroupString
		{
			get { return _customAgeGroupString; }
			set { SetProperty(ref _customAgeGroupString, value); }
		}

		public string CustomGender
		{
			get { return _customGender; }
			set { SetProperty(ref _customGender, value); }
		}

		public string CustomRound
		{
			get { return _customRound; }
			set { SetProperty(ref _customRound, value); }
		}

		public string CustomString
		{
			get { return _customString; }
			set { SetProperty(ref _customString, value); }
		}

		public string CustomStroke
		{
			get { return _customStroke; }
			set { SetProperty(ref _customStroke, value); }
		}

		[UsedImplicitly]
		public string DescriptionAndRound
		{
			get
			{
				// For a custom round CustomRound is appended, and TrimEnd drops the trailing space
				// left when it is null or empty.
				if (Round == EventRound.Custom)
				{
					return StringWithEnumFormatter.FormatWithDisplayString(
						CultureInfo.CurrentCulture,
						"{0} {1}", DescriptionString, CustomRound).TrimEnd();
				}
				// Any other round except None is handed to the formatter as the enum value itself;
				// None yields the description alone.
				if (Round != EventRound.None)
				{
					return StringWithEnumFormatter.FormatWithDisplayString(
						CultureInfo.CurrentCulture,
						"{0} {1}", DescriptionString, Round);
				}
				return StringWithEnumFormatter.FormatWithDisplayString(
					CultureInfo.CurrentCulture,
					"{0}", DescriptionString);
			}
		}

		[UsedImplicitly]
		public string DescriptionString
		{
			get
			{
				var enumToString = new EnumToString();

				// Gender.Custom takes the free text in CustomGender instead of the enum's string.
				var genderString = Gender == Gender.Custom ? CustomGender : enumToString.GetString(Gender, false);

				// Branch order matters: IsCustom beats everything, diving strokes leave out
				// distance and unit, relays add the relay word, and medley replaces the stroke
				// with the individual medley text. Trim strips the edge spaces left by an empty
				// gender or age group, but inner double spaces stay.
				if (IsCustom)
				{
					return CustomString;
				}
				if (Stroke.IsDiving())
				{
					return StringWithEnumFormatter.FormatWithDisplayString(
						CultureInfo.CurrentUICulture, "{0} {1} {2}",
						genderString, AgeGroupString, Stroke).Trim();
				}
				if (IsRelay)
				{
					return StringWithEnumFormatter.FormatWithDisplayString(
						CultureInfo.CurrentUICulture,
						"{0} {1} {2} {3} {4} {5}",
						genderString, AgeGroupString, Distance, PoolUnit, Stroke, Resources.Relay).Trim();
				}
				if (Stroke == Stroke.Medley)
				{
					return StringWithEnumFormatter.FormatWithDisplayString(
						CultureInfo.CurrentUICulture,
						"{0} {1} {2} {3} {4}", genderString, AgeGroupString, Distance, PoolUnit,
						Resources.IndivMedley).Trim();
				}
				return StringWithEnumFormatter.FormatWithDisplayString(
					CultureInfo.CurrentUICulture, "{0} {1} {2} {3} {4}", genderString,
					AgeGroupString, Distance, PoolUnit, Stroke).Trim();
			}
		}

		public int Distance
		{
			get { return _distance; }
			set { SetProperty(ref _distance, value); }
		}

		public string EventTag
		{
			get { return _eventTag; }
			set { SetProperty(ref _eventTag, value); }
		}

		public bool FalseStart
		{
			get { return _falseStart; }
			set { SetProperty(ref _falseStart, value); }
		}

		public TimingEventEnd FinishEnd
		{
			get { return _finishEnd; }
			set { SetProperty(ref _finishEnd, value); }
		}

		public FirstLane FirstLane
		{
			get { return _firstLane; }
			set { SetProperty(ref _firstLane, value); }
		}

		public Gender Gender
		{
			get { return _gender; }
			set { SetProperty(ref _gender, value); }
		}

		/// <summary>
		/// Decides which wall the race finishes at, through SetFinishEnd.
		/// </summary>
		public bool HasEvenLengthCount => (Lengths % 2) == 0;

		public int HeatNumber
		{
			get { return _heatNumber; }
			set { SetProperty(ref _heatNumber, value); }
		}

		public EventHeatStatus HeatStatus
		{
			get { return _heatStatus; }
			set { SetProperty(ref _heatStatus, value); }
		}

		public bool IsCustom
		{
			get { return _isCustom; }
			set { SetProperty(ref _isCustom, value); }
		}

		public bool IsFinished
		{
			get { return _isFinished; }
			set { SetProperty(ref _isFinished, value); }
		}

		public bool IsRelay
		{
			get { return _isRelay; }
			set { SetProperty(ref _isRelay, value); }
		}

		public bool IsRunning
		{
			get { return _isRunning; }
			set { SetProperty(ref _isRunning, value); }
		}

		public ObservableCollection<Lane> Lanes
		{
			// Created on first read, and again if null was assigned, so the getter never returns
			// null.
			get { return _lanes ?? (_lanes = new ObservableCollection<Lane>()); }
			set { SetProperty(ref _lanes, value); }
		}

		public int Lengths
		{
			get
			{
				// A zero pool length would divide by zero, so it counts as one length. Integer
				// division truncates: 100 over 25 gives 4, 100 over 33 gives 3.
				if (PoolLength == 0)
				{
					return 1;
				}
				return Distance / PoolLength;
			}
		}

		public int? LowerAge
		{
			get { return _lowerAge; }
			set { SetProperty(ref _lowerAge, value); }
		}

		public int NumberOfRelaySwimmers
		{
			get { return _numberOfRelaySwimmers; }
			set { SetProperty(ref _numberOfRelaySwimmers, value); }
		}

		[UsedImplicitly]
		public PerformanceMetrics PerformanceMetrics
		{
			get { return _performanceMetrics; }
			set { SetProperty(ref _performanceMetrics, value); }
		}

		[UsedImplicitly]
		public int? PerformanceMetricsId { get; set; }

		public int PoolLength
		{
			get { return _poolLength; }
			set { SetProperty(ref _poolLength, value); }
		}

		public PoolUnit PoolUnit
		{
			get { return _poolUnit; }
			set { SetProperty(ref _poolUnit, value); }
		}

		public int RaceNumber
		{
			get { return _raceNumber; }
			set { SetProperty(ref _raceNumber, value); }
		}

		public RaceOptions RaceOptions
		{
			get { return _raceOptions; }
			set { SetProperty(ref _raceOptions, value); }
		}

		public EventRound Round
		{
			get { return _round; }
			set { SetProperty(ref _round, value); }
		}

		public TimingEventEnd StartEnd
		{
			get { return _startEnd; }
			set
			{
				// FinishEnd is rederived only when SetProperty reports that StartEnd changed; a
				// later change to Distance or PoolLength leaves FinishEnd as it was, so set those
				// first.
				if (SetProperty(ref _startEnd, value))
				{
					SetFinishEnd();
				}
			}
		}

		public DateTime? StartTime
		{
			get { return _startTime; }
			set { SetProperty(ref _startTime, value); }
		}

		public StartType StartType
		{
			get { return _startType; }
			set { SetProperty(ref _startType, value); }
		}

		public Stroke Stroke
		{
			get { return _stroke; }
			set { SetProperty(ref _stroke, value); }
		}

		[UsedImplicitly]
		public SwimEvent SwimEvent
		{
			get { return _swimEvent; }
			set { SetProperty(ref _swimEvent, value); }
		}

		[UsedImplicitly]
		public int SwimEventId { get; set; }

		public TimingResolution TimingResolution
		{
			get { return _timingResolution; }
			set { SetProperty(ref _timingResolution, value); }
		}

		public int? UpperAge
		{
			get { return _upperAge; }
			set { SetProperty(ref _upperAge, value); }
		}

		public void PromoteBackup(int laneNumber)
		{
			// An unknown lane number does nothing. Otherwise the computed backup time becomes the
			// official time, the flags mark it as promoted rather than manual, and the heat is
			// reranked because an official time moved.
			Lane laneToPromote = Lanes.FirstOrDefault(l => l.LaneNumber == laneNumber);

			if (laneToPromote != null)
			{
				laneToPromote.OfficialFinishTime = laneToPromote.CalculatedBackupTime;
				laneToPromote.IsPromotedBackupTime = true;
				laneToPromote.IsManaualFinishTime = false;
				SetPlaces();
			}
		}

		public void RestorePadTime(int laneNumber)
		{
			Lane swimmerToRestore = Lanes.FirstOrDefault(l => l.LaneNumber == laneNumber);

			if (swimmerToRestore != null)
			{
				// Puts back the saved original pad time and clears both override flags before
				// reranking.
				swimmerToRestore.OfficialFinishTime = swimmerToRestore.OriginalOfficialFinishTime;
				swimmerToRestore.IsPromotedBackupTime = false;
				swimmerToRestore.IsManaualFinishTime = false;
				SetPlaces();
			}
		}

		public void SetBackupDiscards(int laneNumber, bool shouldDiscardA,
			bool shouldDiscardB, bool shouldDiscardC)
		{
			Lane laneToAdjust = Lanes.FirstOrDefault(l => l.LaneNumber == laneNumber);

			if (laneToAdjust != null)
			{
				laneToAdjust.DiscardBackupATime = shouldDiscardA;
				laneToAdjust.DiscardBackupBTime = shouldDiscardB;
				laneToAdjust.DiscardBackupCTime = shouldDiscardC;

				// Only the backup time is recalculated from the buttons not discarded; the
				// official time and places stay as they are until PromoteBackup copies the new
				// value over.
				laneToAdjust.CalculatedBackupTime = laneToAdjust.CalculateButtonTime(null, TimingResolution);
			}
		}

		private void SetFinishEnd()
		{
			// An even count ends at the starting wall: 100 over 25 is 4 lengths, so the finish is
			// StartEnd; 50 over 50 is 1 length, so it is the opposite end.
			FinishEnd = HasEvenLengthCount
				? StartEnd
				: StartEnd.OppositeEnd();
		}

		public void SetPlaces()
		{
			// place is the rank given to the current time and finishedSwimmerCount is the position
			// of the next ranked swimmer; MinValue as the last time makes the first lane always
			// open a new place.
			int place = 1;
			int finishedSwimmerCount = 1;
			TimeSpan lastFinishTime = TimeSpan.MinValue;

			foreach (Lane lane in Lanes
				.Where(l => l.OfficialFinishTime.HasValue)
				.OrderBy(l => l.OfficialFinishTime))
			{
				// Skipped lanes do not advance the count, so they take no place, and their
				// PlaceInHeatNumber is left untouched, as it is for lanes with no official time.
				if (lane.IsDisqualified || lane.IsNoShow || lane.IsExhibition)
				{
					continue;
				}

				// Equal times share a place and the next distinct time jumps past the tie: 50.10,
				// 50.10, 50.35 give places 1, 1, 3.
				if (lane.OfficialFinishTime.HasValue &&
					lane.OfficialFinishTime.Value != lastFinishTime)
				{
					place = finishedSwimmerCount;
					lastFinishTime = lane.OfficialFinishTime.Value;
				}

				lane.PlaceInHeatNumber = place;

				++finishedSwimmerCount;
			}
		}
	}
}
