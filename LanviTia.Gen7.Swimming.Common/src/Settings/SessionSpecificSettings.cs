/*
 * Holds one session's settings for swimming timing and scoreboard display: pool geometry, lane
 * mappings, pad delays, relay judging devices, finish types and scoreboard formatting. Most
 * properties keep a private backing field and set it through SetProperty from ModelBase.
 * SetProperty returns whether the value changed, and the string-backed setters use that result.
 * Lists and lane maps are stored as comma-separated strings. Their typed views are parsed again on
 * every read and are excluded from data-contract, entity and JSON serialization, so only the
 * strings persist. Setting a string also raises a change notification for its typed view, which
 * keeps bindings on either form in step.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using LanviTia.CommonData.Attributes;
using LanviTia.CommonData.BaseClasses;
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Helpers;
using Newtonsoft.Json;

#endregion

namespace LanviTia.Gen7.Swimming.Common.Settings {
    /// <summary>
    /// Session and SessionId tie these settings to one session; nothing in this class keeps the two
    /// in agreement.
    /// </summary>
    public class SessionSpecificSettings : ModelBase {
        /// <summary>
        /// Fields initialised to false or TimeSpan.Zero already hold their type's default, so those
        /// initialisers do not change the starting state; fields without one start at zero, false,
        /// null or the enum's zero value.
        /// </summary>
        private bool _allowPerLaneDistanceSetting = false;
        private string _alwaysOffLanesString;
        private bool _automaticallyAdjustLaneMalfunction = false;
        private TimeSpan _backupButtonAdjustment;
        private TimeSpan _backupComparisonInterval;
        private BlankRunningTime _blankRunningTime;
        private bool _clearLanesOnNextRace = false;
        private int _defaultFarEndMaxRaceDistance;
        private DefaultFarEndOptions _defaultFarEndOptions;
        private bool _defaultFarEndRelay;
        private bool _disableStartReactionForBackstroke = false;
        private bool _emulateTenLaneNumber = false;
        private TimingEventEnd _evenLengthRaceStartEnd;
        private SessionEventSkipMode _eventSkipMode;
        private string _farEndAdvancedLaneMappingString;
        private LaneMapping _farEndCableHarnessLaneMapping;
        private LaneMapping _farEndLaneMapping;
        private TimeSpan _farEndPadDelay;
        private FinishType _farEndPrimaryFinish;
        private TimingEventType _farEndRelayJudgingDevice;
        private FirstLane _firstLane;
        private bool _keepTimesOnBoardForOffLanesAfterReset = false;
        private int _lanesInPool;
        private ScoreboardLengthsCountDirection _lengthsCountDirection;
        /// <summary>
        /// May stay null until ScoreboardMappings is first read, or become null when that property
        /// is assigned null; the getter then creates an empty collection.
        /// </summary>
        private NotifyingObservableCollection<SessionSpecificScoreboardMapping> _mappings;
        private bool _missedTouchWarning;
        private ScoreboardModuleOrder _moduleOrder;
        private int _modulesUsed;
        private NameCasing _nameCasing;
        private NameFormat _nameFormat;
        private string _nearEndAdvancedLaneMappingString;
        private LaneMapping _nearEndCableHarnessLaneMapping;
        private LaneMapping _nearEndLaneMapping;
        private TimeSpan _nearEndPadDelay;
        private FinishType _nearEndPrimaryFinish;
        private TimingEventType _nearEndRelayJudgingDevice;
        private TimingEventEnd _oddLengthRaceStartEnd;
        private bool _onlyUseBackstrokeStartReactionForBackstrokeEvents = false;
        private TimeSpan _padDelayAtStart;
        private int _poolLength;
        private PoolUnit _poolUnit;
        private bool _postIntermediatePlaces;
        private bool _promoteInputsFarEnd;
        private bool _promoteInputsNearEnd;
        private bool _recordBackupSplits = false;
        private ScoreboardRecordFlag _recordFlag;
        private TimeSpan _relayJudgingInterval;
        private ScoreboardDisplayForDq _scoreboardDisplayForDq;
        private ScoreboardDisplayForMissedFinish _scoreboardDisplayForMissedFinish;
        private int _scoreboardIntensity;
        private bool _scoreboardPhasingEnabled = false;
        private TimeSpan _scoreboardPhasingTime = TimeSpan.Zero;
        private bool _scoreboardSingleLineIncludePlaceOrder;
        private string _scoreboardSingleLineModuleListString;
        private int _scoreboardSingleLineStepCount;
        private TimeSpan _scoreboardSingleLineStepTime = TimeSpan.Zero;
        private ScoreboardSplits _scoreboardSplits;
        private Session _session;
        private bool _showSecondsOnTimeOfDay = false;
        private bool _showStartReactionTimes = false;
        private bool _skipBlanksWhilePhasing = false;
        private TimeSpan _splitDisplayTime1 = TimeSpan.Zero;
        private TimeSpan _splitDisplayTime2 = TimeSpan.Zero;
        private TimingResolution _timingResolution;
        private bool _use24HourClock;
        private bool _useChampionshipSeedingForMmData = false;

        public bool UseChampionshipSeedingForMmData
        {
            get => _useChampionshipSeedingForMmData;
            set => SetProperty(ref _useChampionshipSeedingForMmData, value);
        }

        /// <summary>
        /// The two strings start empty rather than null, so their typed views read as empty
        /// collections. The relay devices are assigned through their validating setters, and Rjp
        /// passes the check. The list's capacity of 4 is only preallocation, so the list starts
        /// empty.
        /// </summary>
        public SessionSpecificSettings()
        {
            AlwaysOffLanesString = string.Empty;
            ScoreboardSingleLineModuleListString = string.Empty;
            NearEndRelayJudgingDevice = TimingEventType.Rjp;
            FarEndRelayJudgingDevice = TimingEventType.Rjp;
            PerCourseLaneMappings = new List<PerCourseLaneMapping>(4);
        }

        public bool AllowPerLaneDistanceSetting
        {
            get => _allowPerLaneDistanceSetting;
            set => SetProperty(ref _allowPerLaneDistanceSetting, value);
        }

        /// <summary>
        /// Parsed from AlwaysOffLanesString on each read, so it returns a new collection every
        /// time; for example "1,4,8" gives [1, 4, 8]. A null, empty or whitespace string gives an
        /// empty collection. An element that is not an integer, such as the empty middle item in
        /// "1,,3", makes int.Parse throw FormatException, though spaces around a number are
        /// accepted.
        /// </summary>
        [IgnoreDataMember]
        [EntityExclusion]
        [JsonIgnore]
        public ReadOnlyCollection<int> AlwaysOffLanes
        {
            get => string.IsNullOrWhiteSpace(AlwaysOffLanesString)
                ? new ReadOnlyCollection<int>(new List<int>())
                : new ReadOnlyCollection<int>(AlwaysOffLanesString.Split(',')
                    .Select(int.Parse)
                    .ToList());
            // Joins the values with commas, so [2, 5] is stored as "2,5" and an empty collection
            // as "", which reads back as empty. Because the getter returns a fresh read-only copy,
            // the only way to change the lanes is to assign a whole collection here or to set the
            // string.
            set => AlwaysOffLanesString = string.Join(",", value);
        }

        public string AlwaysOffLanesString
        {
            get => _alwaysOffLanesString;
            set
            {
                // SetProperty returns false when the new string equals the stored one; in that
                // case no notification is raised for the derived list either.
                if (!SetProperty(ref _alwaysOffLanesString, value))
                {
                    return;
                }

                // Raised after the string is stored, so bindings on the typed view re-read it and
                // get the new parsed values.
                RaisePropertyChanged(nameof(AlwaysOffLanes));
            }
        }

        public bool AutomaticallyAdjustLaneMalfunction
        {
            get => _automaticallyAdjustLaneMalfunction;
            set => SetProperty(ref _automaticallyAdjustLaneMalfunction, value);
        }

        public TimeSpan BackupButtonAdjustment
        {
            get => _backupButtonAdjustment;
            set => SetProperty(ref _backupButtonAdjustment, value);
        }

        public TimeSpan BackupComparisonInterval
        {
            get => _backupComparisonInterval;
            set => SetProperty(ref _backupComparisonInterval, value);
        }

        public BlankRunningTime BlankRunningTime
        {
            get => _blankRunningTime;
            set => SetProperty(ref _blankRunningTime, value);
        }

        public bool ClearLanesOnNextRace
        {
            get => _clearLanesOnNextRace;
            set => SetProperty(ref _clearLanesOnNextRace, value);
        }

        public int DefaultFarEndMaxRaceDistance
        {
            get => _defaultFarEndMaxRaceDistance;
            set => SetProperty(ref _defaultFarEndMaxRaceDistance, value);
        }

        public DefaultFarEndOptions DefaultFarEndOptions
        {
            get => _defaultFarEndOptions;
            set => SetProperty(ref _defaultFarEndOptions, value);
        }

        public bool DefaultFarEndRelay
        {
            get => _defaultFarEndRelay;
            set => SetProperty(ref _defaultFarEndRelay, value);
        }

        public bool DisableStartReactionForBackstroke
        {
            get => _disableStartReactionForBackstroke;
            set => SetProperty(ref _disableStartReactionForBackstroke, value);
        }

        public bool EmulateTenLaneNumber
        {
            get => _emulateTenLaneNumber;
            set => SetProperty(ref _emulateTenLaneNumber, value);
        }

        public TimingEventEnd EvenLengthRaceStartEnd
        {
            get => _evenLengthRaceStartEnd;
            set => SetProperty(ref _evenLengthRaceStartEnd, value);
        }

        public SessionEventSkipMode EventSkipMode
        {
            get => _eventSkipMode;
            set => SetProperty(ref _eventSkipMode, value);
        }

        /// <summary>
        /// Parses comma-separated "key=value" pairs, for example "1=3,2=null,4=x" becomes {1: 3, 2:
        /// null, 4: null}. Any value that int.TryParse rejects maps to null. A key that is not an
        /// integer throws FormatException. A pair without '=' throws IndexOutOfRangeException when
        /// the second part is read. A repeated key makes ToDictionary throw ArgumentException.
        /// </summary>
        [IgnoreDataMember]
        [EntityExclusion]
        [JsonIgnore]
        [Obsolete]
        public ReadOnlyDictionary<int, int?> FarEndAdvancedLaneMapping
        {
            get => string.IsNullOrWhiteSpace(FarEndAdvancedLaneMappingString)
                ? new ReadOnlyDictionary<int, int?>(new Dictionary<int, int?>())
                : new ReadOnlyDictionary<int, int?>(
                    FarEndAdvancedLaneMappingString.Split(',')
                        .Select(m => m.Split('='))
                        .ToDictionary(i => int.Parse(i[0]), i => int.TryParse(i[1], out var digit) ? digit : (int?)null)
                );
            // Null values are written as the literal text "null", which the getter's TryParse
            // turns back into null, so a round trip keeps them. {1: 3, 2: null} is stored as
            // "1=3,2=null", with pairs in the dictionary's enumeration order.
            set => FarEndAdvancedLaneMappingString =
                string.Join(",", value.Select(kvp => $"{kvp.Key}={kvp.Value?.ToString() ?? "null"}"));
        }

        /// <summary>
        /// Persisted form of FarEndAdvancedLaneMapping; the dictionary view is only notified when
        /// this string actually changes.
        /// </summary>
        [Obsolete]
        public string FarEndAdvancedLaneMappingString
        {
            get => _farEndAdvancedLaneMappingString;
            set
            {
                if (!SetProperty(ref _farEndAdvancedLaneMappingString, value))
                {
                    return;
                }

                RaisePropertyChanged(nameof(FarEndAdvancedLaneMapping));
            }
        }

        public LaneMapping FarEndCableHarnessLaneMapping
        {
            get => _farEndCableHarnessLaneMapping;
            set => SetProperty(ref _farEndCableHarnessLaneMapping, value);
        }

        [Obsolete]
        public LaneMapping FarEndLaneMapping
        {
            get => _farEndLaneMapping;
            set => SetProperty(ref _farEndLaneMapping, value);
        }

        public TimeSpan FarEndPadDelay
        {
            get => _farEndPadDelay;
            set => SetProperty(ref _farEndPadDelay, value);
        }

        public FinishType FarEndPrimaryFinish
        {
            get => _farEndPrimaryFinish;
            set => SetProperty(ref _farEndPrimaryFinish, value);
        }

        /// <summary>
        /// Only Rjp and ButtonA are accepted. Any other value throws ArgumentOutOfRangeException
        /// before SetProperty runs, so the stored device stays as it was.
        /// </summary>
        public TimingEventType FarEndRelayJudgingDevice
        {
            get => _farEndRelayJudgingDevice;
            set
            {
                switch (value)
                {
                    case TimingEventType.Rjp:
                    case TimingEventType.ButtonA:
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(value));
                }
                SetProperty(ref _farEndRelayJudgingDevice, value);
            }
        }

        public FirstLane FirstLane
        {
            get => _firstLane;
            set => SetProperty(ref _firstLane, value);
        }
        public bool KeepTimesOnBoardForOffLanesAfterReset
        {
            get => _keepTimesOnBoardForOffLanesAfterReset;
            set => SetProperty(ref _keepTimesOnBoardForOffLanesAfterReset, value);
        }

        /// <summary>
        /// A value of zero or less is replaced by DefaultLanesInPool from
        /// SwimmingConstants.GetDefaultSettings(). The outer check compares the raw value with the
        /// field first. While the field holds 0, assigning -1 stores the default, but assigning 0
        /// is skipped, so the field keeps 0.
        /// </summary>
        [Obsolete]
        public int LanesInPool
        {
            get => _lanesInPool;
            set
            {
                if (value != _lanesInPool)
                {
                    // Stores either the given positive count or the default; SetProperty handles
                    // the notification when the stored value differs.
                    SetProperty(ref _lanesInPool,
                        value <= 0 ? SwimmingConstants.GetDefaultSettings().DefaultLanesInPool : value);
                }
            }
        }

        public ScoreboardLengthsCountDirection LengthsCountDirection
        {
            get => _lengthsCountDirection;
            set => SetProperty(ref _lengthsCountDirection, value);
        }

        public bool MissedTouchWarning
        {
            get => _missedTouchWarning;
            set => SetProperty(ref _missedTouchWarning, value);
        }

        public ScoreboardModuleOrder ModuleOrder
        {
            get => _moduleOrder;
            set => SetProperty(ref _moduleOrder, value);
        }

        public int ModulesUsed
        {
            get => _modulesUsed;
            set => SetProperty(ref _modulesUsed, value);
        }

        public NameCasing NameCasing
        {
            get => _nameCasing;
            set => SetProperty(ref _nameCasing, value);
        }

        public NameFormat NameFormat
        {
            get => _nameFormat;
            set => SetProperty(ref _nameFormat, value);
        }

        /// <summary>
        /// Uses the same "key=value" format and parse rules as FarEndAdvancedLaneMapping, read from
        /// NearEndAdvancedLaneMappingString; parse failures throw in the same ways.
        /// </summary>
        [IgnoreDataMember]
        [EntityExclusion]
        [JsonIgnore]
        [Obsolete]
        public ReadOnlyDictionary<int, int?> NearEndAdvancedLaneMapping
        {
            get => string.IsNullOrWhiteSpace(NearEndAdvancedLaneMappingString)
                ? new ReadOnlyDictionary<int, int?>(new Dictionary<int, int?>())
                : new ReadOnlyDictionary<int, int?>(
                    NearEndAdvancedLaneMappingString.Split(',')
                        .Select(m => m.Split('='))
                        .ToDictionary(i => int.Parse(i[0]), i => int.TryParse(i[1], out var digit) ? digit : (int?)null)
                );
            // Writes null values as "null" so that the getter reads them back as null, for example
            // {5: null} becomes "5=null".
            set => NearEndAdvancedLaneMappingString =
                string.Join(",", value.Select(kvp => $"{kvp.Key}={kvp.Value?.ToString() ?? "null"}"));
        }

        /// <summary>
        /// Persisted form of NearEndAdvancedLaneMapping; its setter notifies the dictionary view
        /// only when the string changes.
        /// </summary>
        [Obsolete]
        public string NearEndAdvancedLaneMappingString
        {
            get => _nearEndAdvancedLaneMappingString;
            set
            {
                if (!SetProperty(ref _nearEndAdvancedLaneMappingString, value))
                {
                    return;
                }

                RaisePropertyChanged(nameof(NearEndAdvancedLaneMapping));
            }
        }

        public LaneMapping NearEndCableHarnessLaneMapping
        {
            get => _nearEndCableHarnessLaneMapping;
            set => SetProperty(ref _nearEndCableHarnessLaneMapping, value);
        }

        [Obsolete]
        public LaneMapping NearEndLaneMapping
        {
            get => _nearEndLaneMapping;
            set => SetProperty(ref _nearEndLaneMapping, value);
        }

        public TimeSpan NearEndPadDelay
        {
            get => _nearEndPadDelay;
            set => SetProperty(ref _nearEndPadDelay, value);
        }

        public FinishType NearEndPrimaryFinish
        {
            get => _nearEndPrimaryFinish;
            set => SetProperty(ref _nearEndPrimaryFinish, value);
        }

        /// <summary>
        /// Validated like FarEndRelayJudgingDevice: only Rjp and ButtonA are stored, and other
        /// values throw without changing the field.
        /// </summary>
        public TimingEventType NearEndRelayJudgingDevice
        {
            get => _nearEndRelayJudgingDevice;
            set
            {
                switch (value)
                {
                    case TimingEventType.Rjp:
                    case TimingEventType.ButtonA:
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(value));
                }
                SetProperty(ref _nearEndRelayJudgingDevice, value);
            }
        }

        public TimingEventEnd OddLengthRaceStartEnd
        {
            get => _oddLengthRaceStartEnd;
            set => SetProperty(ref _oddLengthRaceStartEnd, value);
        }

        public bool OnlyUseBackstrokeStartReactionForBackstrokeEvents
        {
            get => _onlyUseBackstrokeStartReactionForBackstrokeEvents;
            set => SetProperty(ref _onlyUseBackstrokeStartReactionForBackstrokeEvents, value);
        }

        public TimeSpan PadDelayAtStart
        {
            get => _padDelayAtStart;
            set => SetProperty(ref _padDelayAtStart, value);
        }

        /// <summary>
        /// A plain auto-property: neither assigning a new list nor editing the existing one raises
        /// a change notification, and it can be set to null.
        /// </summary>
        public List<PerCourseLaneMapping> PerCourseLaneMappings { get; set; }

        public int PoolLength
        {
            get => _poolLength;
            set => SetProperty(ref _poolLength, value);
        }

        public PoolUnit PoolUnit
        {
            get => _poolUnit;
            set => SetProperty(ref _poolUnit, value);
        }

        public bool PostIntermediatePlaces
        {
            get => _postIntermediatePlaces;
            set => SetProperty(ref _postIntermediatePlaces, value);
        }

        public bool PromoteInputsFarEnd
        {
            get => _promoteInputsFarEnd;
            set => SetProperty(ref _promoteInputsFarEnd, value);
        }

        public bool PromoteInputsNearEnd
        {
            get => _promoteInputsNearEnd;
            set => SetProperty(ref _promoteInputsNearEnd, value);
        }

        public bool RecordBackupSplits
        {
            get => _recordBackupSplits;
            set => SetProperty(ref _recordBackupSplits, value);
        }

        public ScoreboardRecordFlag RecordFlag
        {
            get => _recordFlag;
            set => SetProperty(ref _recordFlag, value);
        }

        public TimeSpan RelayJudgingInterval
        {
            get => _relayJudgingInterval;
            set => SetProperty(ref _relayJudgingInterval, value);
        }

        public ScoreboardDisplayForDq ScoreboardDisplayForDq
        {
            get => _scoreboardDisplayForDq;
            set => SetProperty(ref _scoreboardDisplayForDq, value);
        }

        public ScoreboardDisplayForMissedFinish ScoreboardDisplayForMissedFinish
        {
            get => _scoreboardDisplayForMissedFinish;
            set => SetProperty(ref _scoreboardDisplayForMissedFinish, value);
        }

        public int ScoreboardIntensity
        {
            get => _scoreboardIntensity;
            set => SetProperty(ref _scoreboardIntensity, value);
        }

        /// <summary>
        /// The getter creates an empty collection on first read, so it never returns null. That
        /// lazy creation writes the field directly and raises no notification. Assigning a
        /// collection goes through SetProperty as usual.
        /// </summary>
        public NotifyingObservableCollection<SessionSpecificScoreboardMapping> ScoreboardMappings
        {
            get => _mappings ?? (_mappings = new NotifyingObservableCollection<SessionSpecificScoreboardMapping>());
            set => SetProperty(ref _mappings, value);
        }

        public bool ScoreboardPhasingEnabled
        {
            get => _scoreboardPhasingEnabled;
            set => SetProperty(ref _scoreboardPhasingEnabled, value);
        }

        public TimeSpan ScoreboardPhasingTime
        {
            get => _scoreboardPhasingTime;
            set => SetProperty(ref _scoreboardPhasingTime, value);
        }

        public bool ScoreboardSingleLineIncludePlaceOrder
        {
            get => _scoreboardSingleLineIncludePlaceOrder;
            set => SetProperty(ref _scoreboardSingleLineIncludePlaceOrder, value);
        }

        /// <summary>
        /// Parsed on each read from ScoreboardSingleLineModuleListString, for example "1,3,7" gives
        /// [1, 3, 7]. Each element must fit in a byte: "1,300" throws OverflowException and a
        /// non-numeric element throws FormatException. A blank string gives an empty list.
        /// </summary>
        [IgnoreDataMember]
        [EntityExclusion]
        [JsonIgnore]
        public ReadOnlyCollection<byte> ScoreboardSingleLineModuleList
        {
            get => string.IsNullOrWhiteSpace(ScoreboardSingleLineModuleListString)
                ? new ReadOnlyCollection<byte>(new List<byte>())
                : new ReadOnlyCollection<byte>(ScoreboardSingleLineModuleListString.Split(',')
                    .Select(byte.Parse)
                    .ToList());
            // Joins the byte values with commas, so [2, 4] is stored as "2,4"; assign a whole list
            // to change the modules.
            set => ScoreboardSingleLineModuleListString = string.Join(",", value);
        }

        /// <summary>
        /// The persisted form; the byte list view is notified only when the stored string actually
        /// changes.
        /// </summary>
        public string ScoreboardSingleLineModuleListString
        {
            get => _scoreboardSingleLineModuleListString;
            set
            {
                if (!SetProperty(ref _scoreboardSingleLineModuleListString, value))
                {
                    return;
                }

                RaisePropertyChanged(nameof(ScoreboardSingleLineModuleList));
            }
        }

        public int ScoreboardSingleLineStepCount
        {
            get => _scoreboardSingleLineStepCount;
            set => SetProperty(ref _scoreboardSingleLineStepCount, value);
        }

        /// <summary>
        /// Starts at TimeSpan.Zero, as do the phasing and split display times, and no range check
        /// applies, so any TimeSpan, including a negative one, is stored as given.
        /// </summary>
        public TimeSpan ScoreboardSingleLineStepTime
        {
            get => _scoreboardSingleLineStepTime;
            set => SetProperty(ref _scoreboardSingleLineStepTime, value);
        }

        public ScoreboardSplits ScoreboardSplits
        {
            get => _scoreboardSplits;
            set => SetProperty(ref _scoreboardSplits, value);
        }

        /// <summary>
        /// Setting Session leaves SessionId unchanged, and SessionId below is an auto-property that
        /// raises no change notification.
        /// </summary>
        public Session Session
        {
            get => _session;
            set => SetProperty(ref _session, value);
        }

        public int SessionId { get; set; }

        public bool ShowSecondsOnTimeOfDay
        {
            get => _showSecondsOnTimeOfDay;
            set => SetProperty(ref _showSecondsOnTimeOfDay, value);
        }

        public bool ShowStartReactionTimes
        {
            get => _showStartReactionTimes;
            set => SetProperty(ref _showStartReactionTimes, value);
        }

        public bool SkipBlanksWhilePhasing
        {
            get => _skipBlanksWhilePhasing;
            set => SetProperty(ref _skipBlanksWhilePhasing, value);
        }

        /// <summary>
        /// SplitDisplayTime1 and SplitDisplayTime2 start at zero and are stored without validation
        /// or any check of how they relate to each other.
        /// </summary>
        public TimeSpan SplitDisplayTime1
        {
            get => _splitDisplayTime1;
            set => SetProperty(ref _splitDisplayTime1, value);
        }

        public TimeSpan SplitDisplayTime2
        {
            get => _splitDisplayTime2;
            set => SetProperty(ref _splitDisplayTime2, value);
        }

        public TimingResolution TimingResolution
        {
            get => _timingResolution;
            set => SetProperty(ref _timingResolution, value);
        }

        public bool Use24HourClock
        {
            get => _use24HourClock;
            set => SetProperty(ref _use24HourClock, value);
        }
    }
}
