/*
 * Holds a swimming timing configuration as change-notifying properties. Each property is backed by
 * a private field and written through the inherited SetProperty. Lane lists, module lists and
 * advanced lane maps are kept as comma-separated strings. Read-only views parse those strings on
 * every read, are kept out of DataContract and Json.NET output, and get their own change
 * notification whenever the underlying string changes. A few setters coerce or reject values.
 * GetSessionSpecificCopy turns the defaults into a new SessionSpecificSettings, dropping the
 * Default prefix from names and building four per-course lane mappings from the same defaults.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.CommonData.Attributes;
using LanviTia.CommonData.BaseClasses;
using LanviTia.CommonData;
using LanviTia.CommonData.Enums;
using LanviTia.ReportingData;
using Newtonsoft.Json;

namespace LanviTia.Gen7.Swimming.Common.Settings
{
    /// <summary>
    /// Inherits SetProperty and RaisePropertyChanged from ModelBase. Every setter here goes through
    /// SetProperty. The string-backed setters also use its bool result to decide whether to notify
    /// listeners of the matching parsed view.
    /// </summary>
    public class SwimmingSettings:ModelBase
    {
        /// <summary>
        /// Upper lane count. None of the setters in this class compare against it, so
        /// DefaultLanesInPool and the lane lists accept larger numbers.
        /// </summary>
        public const int MaxLanes = 20;

        /// <summary>
        /// Smaller lane limit declared next to MaxLanes. Like MaxLanes, it is not applied by any
        /// code in this class.
        /// </summary>
        public const int MaxLegacyLanes = 12;

        /// <summary>
        /// Ceiling for WirelessChannel. That setter stores any byte from 0 to 255 without comparing
        /// against this constant.
        /// </summary>
        public const int MaxWirelessChannel = 11;

        /// <summary>
        /// Ceiling for WirelessPan. As with the channel, the WirelessPan setter does not check
        /// against it.
        /// </summary>
        public const int MaxWirelessPan = 14;

        private bool _allowPerLaneDistanceSetting;

        private bool _archLightOnDuringRaces;

        private bool _automaticallyAdjustLaneMalfunction;

        private TimeSpan _backupButtonAdjustment;

        private TimeSpan _backupComparisonInterval;

        private byte _beeperVolume;

        private ScoreboardOutputProtocol _blackDiamondOutputProtocol;

        private int? _blackDiamondPrimaryPool;

        private BlankRunningTime _blankRunningTime;

        private ScoreboardOutputProtocol _blueSquareOutputProtocol;

        private int? _blueSquarePrimaryPool;

        private bool _clearLanesOnNextRace;

        /// <summary>
        /// Comma-separated lane numbers, for example "3,8". It is the only field the constructor
        /// sets, and it is the stored form behind DefaultAlwaysOffLanes.
        /// </summary>
        private string _defaultAlwaysOffLanesString;

        private LaneMapping _defaultFarEndCableHarnessLaneMapping;

        private LaneMapping _defaultFarEndLaneMapping;

        private int _defaultFarEndMaxRaceDistance;

        private DefaultFarEndOptions _defaultFarEndOptions;

        private bool _defaultFarEndRelay;

        private FirstLane _defaultFirstLane;

        private LaneMapping _defaultLaneMapping;

        /// <summary>
        /// Coerced by the DefaultLanesInPool setter, so a qualifying assignment of zero or a
        /// negative count is replaced by 8.
        /// </summary>
        private int _defaultLanesInPool;

        private LaneMapping _defaultNearEndCableHarnessLaneMapping;

        private int _defaultPoolLength;

        private PoolUnit _defaultPoolUnit;

        private bool _defaultScoreboardPhasingEnabled;

        private TimeSpan _defaultScoreboardPhasingTime;

        private bool _defaultScoreboardSingleLineIncludePlaceOrder;

        /// <summary>
        /// Comma-separated byte values behind DefaultScoreboardSingleLineModuleList. It is null on
        /// a new instance, which that view reads as an empty list.
        /// </summary>
        private string _defaultScoreboardSingleLineModuleListString;

        private int _defaultScoreboardSingleLineStepCount;

        private TimeSpan _defaultScoreboardSingleLineStepTime;

        private bool _defaultSkipBlanksWhilePhasing;

        private bool _disableStartReactionForBackstroke;

        private bool _emulateTenLaneNumber;

        private bool _enableWireless;

        private TimingEventEnd _evenLengthRaceStartEnd;

        private SessionEventSkipMode _eventSkipMode;

        /// <summary>
        /// Pairs of the form key=value joined by commas, for example "1=2,2=null".
        /// FarEndAdvancedLaneMapping parses it on every read.
        /// </summary>
        private string _farEndAdvancedLaneMappingString;

        private TimingEventEnd _farEndCableHarnessEnd;

        private int? _farEndCableHarnessPool;

        private TimeSpan _farEndPadDelay;

        private FinishType _farEndPrimaryFinish;

        private TimingEventType _farEndRelayJudgingDevice;

        private GoverningBody _governingBody;

        private bool _keepTimesOnBoardForOffLanesAfterReset;

        private ScoreboardLengthsCountDirection _lengthsCountDirection;

        /// <summary>
        /// Created lazily by the ScoreboardMappings getter, so it can remain null until that getter
        /// is first read.
        /// </summary>
        private ObservableCollection<ScoreboardMapping> _mappings;

        private bool _missedTouchWarning;

        private MMAlphaUdpServiceMode _mMAlphaUdpServiceMode;

        private ScoreboardModuleOrder _moduleOrder;

        private int _modulesUsed;

        private NameCasing _nameCasing;

        private NameFormat _nameFormat;

        /// <summary>
        /// Same key=value format as the far-end string, parsed by NearEndAdvancedLaneMapping.
        /// </summary>
        private string _nearEndAdvancedLaneMappingString;

        private TimingEventEnd _nearEndCableHarnessEnd;

        private int? _nearEndCableHarnessPool;

        private TimeSpan _nearEndPadDelay;

        private FinishType _nearEndPrimaryFinish;

        private TimingEventType _nearEndRelayJudgingDevice;

        private TimingEventEnd _oddLengthRaceStartEnd;

        private bool _onlyUseBackstrokeStartReactionForBackstrokeEvents;

        private TimeSpan _padDelayAtStart;

        private PaperSizes _paperSize;

        private bool _postIntermediatePlaces;

        private bool _printSponsorMessage;

        private bool _promoteInputsFarEnd;

        private bool _promoteInputsNearEnd;

        private bool _recordBackupSplits;

        private ScoreboardRecordFlag _recordFlag;

        private TimeSpan _relayJudgingInterval;

        private ScoreboardDisplayForMissedFinish _scoreboardDisplayForMissedFinish;

        private int _scoreboardIntensity;

        private ScoreboardSplits _scoreboardSplits;

        private bool _showSecondsOnTimeOfDay;

        private bool _showStartReactionTimes;

        private TimeSpan _splitDisplayTime1;

        private TimeSpan _splitDisplayTime2;

        private TimingEventEnd _timerStartInputEnd;

        private int? _timerStartInputPool;

        private int? _timerStartInputSpeedLightSegment;

        private TimingResolution _timingResolution;

        private bool _use24HourClock;

        private bool _useChampionshipSeedingForMmData;

        private byte _wirelessChannel;

        private byte _wirelessPan;

        private int? _wirelessPrimaryPool;

        private ScoreboardDisplayForDq _scoreboardDisplayForDq;

        /// <summary>
        /// Assigns through the property rather than the field, so the same SetProperty and
        /// view-notification path runs as for any later change. The module list and advanced
        /// mapping strings stay null, which their views also treat as empty.
        /// </summary>
        public SwimmingSettings()
        {
            //Set defaults
            DefaultAlwaysOffLanesString = String.Empty;
        }

        public bool AllowPerLaneDistanceSetting
        {
            get
            {
                return _allowPerLaneDistanceSetting;
            }

            set
            {
                SetProperty(ref _allowPerLaneDistanceSetting, value);
            }
        }

        /// <summary>
        /// A plain flag stored on this object only. GetSessionSpecificCopy does not carry it into
        /// the session copy.
        /// </summary>
        public bool ArchLightOnDuringRaces
        {
            get
            {
                return _archLightOnDuringRaces;
            }

            set
            {
                SetProperty(ref _archLightOnDuringRaces, value);
            }
        }

        /// <summary>
        /// Marked Obsolete, so other code that uses it gets a compiler warning. It is still stored
        /// here and still copied by GetSessionSpecificCopy, as are the other Obsolete settings.
        /// </summary>
        [Obsolete]
        public bool AutomaticallyAdjustLaneMalfunction
        {
            get
            {
                return _automaticallyAdjustLaneMalfunction;
            }

            set
            {
                SetProperty(ref _automaticallyAdjustLaneMalfunction, value);
            }
        }

        /// <summary>
        /// Copied unchanged into the session copy. The setter accepts negative spans as well as
        /// positive ones.
        /// </summary>
        public TimeSpan BackupButtonAdjustment
        {
            get
            {
                return _backupButtonAdjustment;
            }

            set
            {
                SetProperty(ref _backupButtonAdjustment, value);
            }
        }

        public TimeSpan BackupComparisonInterval
        {
            get
            {
                return _backupComparisonInterval;
            }

            set
            {
                SetProperty(ref _backupComparisonInterval, value);
            }
        }

        /// <summary>
        /// The full byte range 0 to 255 is accepted. Like ArchLightOnDuringRaces, this value stays
        /// here and is not passed to the session copy.
        /// </summary>
        public byte BeeperVolume
        {
            get
            {
                return _beeperVolume;
            }

            set
            {
                SetProperty(ref _beeperVolume, value);
            }
        }

        /// <summary>
        /// This setting, the other output protocol and both primary pool settings exist only on
        /// this object. GetSessionSpecificCopy does not copy them.
        /// </summary>
        public ScoreboardOutputProtocol BlackDiamondOutputProtocol
        {
            get
            {
                return _blackDiamondOutputProtocol;
            }

            set
            {
                SetProperty(ref _blackDiamondOutputProtocol, value);
            }
        }

        /// <summary>
        /// Null is a stored value of its own, separate from pool 0, and SetProperty receives it
        /// like any other value.
        /// </summary>
        public int? BlackDiamondPrimaryPool
        {
            get
            {
                return _blackDiamondPrimaryPool;
            }

            set
            {
                SetProperty(ref _blackDiamondPrimaryPool, value);
            }
        }

        /// <summary>
        /// Passed into the session copy under the same name.
        /// </summary>
        public BlankRunningTime BlankRunningTime
        {
            get
            {
                return _blankRunningTime;
            }

            set
            {
                SetProperty(ref _blankRunningTime, value);
            }
        }

        public ScoreboardOutputProtocol BlueSquareOutputProtocol
        {
            get
            {
                return _blueSquareOutputProtocol;
            }

            set
            {
                SetProperty(ref _blueSquareOutputProtocol, value);
            }
        }

        public int? BlueSquarePrimaryPool
        {
            get
            {
                return _blueSquarePrimaryPool;
            }

            set
            {
                SetProperty(ref _blueSquarePrimaryPool, value);
            }
        }

        [Obsolete]
        public bool ClearLanesOnNextRace
        {
            get
            {
                return _clearLanesOnNextRace;
            }

            set
            {
                SetProperty(ref _clearLanesOnNextRace, value);
            }
        }

        /// <summary>
        /// IgnoreDataMember and JsonIgnore keep this parsed view out of DataContract and Json.NET
        /// output. Those serializers therefore persist only DefaultAlwaysOffLanesString, and
        /// loading a saved instance never runs this setter.
        /// </summary>
        [IgnoreDataMember]
        [EntityExclusion]
        [JsonIgnore]
        public ReadOnlyCollection<int> DefaultAlwaysOffLanes
        {
            get
            {
                // Parses the string on every read and returns a new list. For example, "2,5" gives
                // [2, 5]. int.Parse tolerates spaces around a number, so "2, 5" gives the same
                // result. An empty item, as in "2,,5", or a non-number throws FormatException. A
                // null, empty or blank string gives an empty list.
                return 
                    string.IsNullOrWhiteSpace(DefaultAlwaysOffLanesString)
                    ?new ReadOnlyCollection<int>(new List<int>())
                    :new ReadOnlyCollection<int>(DefaultAlwaysOffLanesString.Split(',').Select(int.Parse).ToList());
            }
            set
            {
                // Joins the values back with commas, so [2, 5] becomes "2,5". An empty collection
                // gives "", which the getter turns back into an empty list, while null throws
                // ArgumentNullException. Order and duplicates are kept exactly as given.
                DefaultAlwaysOffLanesString = string.Join(",", value);
            }
        }

        /// <summary>
        /// Advanced editor visibility hides this raw form from basic IntelliSense listings. It
        /// remains public and is the form that gets serialized.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string DefaultAlwaysOffLanesString
        {
            get
            {
                return _defaultAlwaysOffLanesString;
            }
            set
            {
                // When SetProperty reports a change, listeners bound to DefaultAlwaysOffLanes are
                // notified too. That view has no field of its own, so nothing else would raise a
                // notification for it.
                if (SetProperty(ref _defaultAlwaysOffLanesString, value))
                {
                    RaisePropertyChanged("DefaultAlwaysOffLanes"); 
                }
            }
        }



        /// <summary>
        /// Copied into the session copy as FarEndCableHarnessLaneMapping, and the near-end
        /// counterpart likewise loses its Default prefix there.
        /// </summary>
        public LaneMapping DefaultFarEndCableHarnessLaneMapping
        {
            get
            {
                return _defaultFarEndCableHarnessLaneMapping;
            }
            set
            {
                SetProperty(ref _defaultFarEndCableHarnessLaneMapping, value);
            }
        }

        /// <summary>
        /// Used as the far-end mapping in all four per-course entries that GetSessionSpecificCopy
        /// builds.
        /// </summary>
        public LaneMapping DefaultFarEndLaneMapping
        {
            get
            {
                return _defaultFarEndLaneMapping;
            }

            set
            {
                SetProperty(ref _defaultFarEndLaneMapping, value);
            }
        }

        /// <summary>
        /// No range check is applied. The int goes unchanged into the session copy under the same
        /// name.
        /// </summary>
        public int DefaultFarEndMaxRaceDistance
        {
            get
            {
                return _defaultFarEndMaxRaceDistance;
            }

            set
            {
                SetProperty(ref _defaultFarEndMaxRaceDistance, value);
            }
        }

        public DefaultFarEndOptions DefaultFarEndOptions
        {
            get
            {
                return _defaultFarEndOptions;
            }

            set
            {
                SetProperty(ref _defaultFarEndOptions, value);
            }
        }

        public bool DefaultFarEndRelay
        {
            get
            {
                return _defaultFarEndRelay;
            }

            set
            {
                SetProperty(ref _defaultFarEndRelay, value);
            }
        }

        public FirstLane DefaultFirstLane
        {
            get
            {
                return _defaultFirstLane;
            }

            set
            {
                SetProperty(ref _defaultFirstLane, value);
            }
        }

        /// <summary>
        /// Serves as the near-end mapping for each of the four courses built in
        /// GetSessionSpecificCopy.
        /// </summary>
        public LaneMapping DefaultLaneMapping
        {
            get
            {
                return _defaultLaneMapping;
            }

            set
            {
                SetProperty(ref _defaultLaneMapping, value);
            }
        }

        /// <summary>
        /// Supplies LanesInPool for every per-course mapping in the session copy.
        /// </summary>
        public int DefaultLanesInPool
        {
            get
            {
                return _defaultLanesInPool;
            }

            set
            {
                // The raw value is compared before coercion. A zero or negative value therefore
                // replaces a different stored count with 8: setting -3 or 0 when 10 is stored
                // gives 8, while setting 10 stores 10. On a new instance the field is 0, so
                // assigning 0 fails this check and leaves 0 in place. When 8 is already stored,
                // assigning 0 passes the check, but SetProperty receives 8 again.
                if (value != _defaultLanesInPool)
                {
                    SetProperty(ref _defaultLanesInPool, default(int) >= value ? 8 : value);
                }
            }
        }

        public LaneMapping DefaultNearEndCableHarnessLaneMapping
        {
            get
            {
                return _defaultNearEndCableHarnessLaneMapping;
            }
            set
            {
                SetProperty(ref _defaultNearEndCableHarnessLaneMapping, value);
            }
        }

        public int DefaultPoolLength
        {
            get
            {
                return _defaultPoolLength;
            }

            set
            {
                SetProperty(ref _defaultPoolLength, value);
            }
        }

        public PoolUnit DefaultPoolUnit
        {
            get
            {
                return _defaultPoolUnit;
            }

            set
            {
                SetProperty(ref _defaultPoolUnit, value);
            }
        }

        /// <summary>
        /// Copied into the session copy as ScoreboardPhasingEnabled. The other DefaultScoreboard
        /// values and DefaultSkipBlanksWhilePhasing also lose their Default prefix there.
        /// </summary>
        public bool DefaultScoreboardPhasingEnabled
        {
            get
            {
                return _defaultScoreboardPhasingEnabled;
            }

            set
            {
                SetProperty(ref _defaultScoreboardPhasingEnabled, value);
            }
        }

        public TimeSpan DefaultScoreboardPhasingTime
        {
            get
            {
                return _defaultScoreboardPhasingTime;
            }

            set
            {
                SetProperty(ref _defaultScoreboardPhasingTime, value);
            }
        }

        public bool DefaultScoreboardSingleLineIncludePlaceOrder
        {
            get
            {
                return _defaultScoreboardSingleLineIncludePlaceOrder;
            }

            set
            {
                SetProperty(ref _defaultScoreboardSingleLineIncludePlaceOrder, value);
            }
        }

        /// <summary>
        /// Excluded from DataContract and Json.NET output like the lane view above. Only
        /// DefaultScoreboardSingleLineModuleListString is serialized by them.
        /// </summary>
        [IgnoreDataMember]
        [EntityExclusion]
        [JsonIgnore]
        public ReadOnlyCollection<byte> DefaultScoreboardSingleLineModuleList
        {
            get
            {
                // Same parsing as DefaultAlwaysOffLanes, but with byte.Parse: "1,2,4" gives [1, 2,
                // 4]. A value below 0 or above 255, such as "300", throws OverflowException, and
                // an empty item throws FormatException.
                return 
                    string.IsNullOrWhiteSpace(DefaultScoreboardSingleLineModuleListString)
                    ?new ReadOnlyCollection<byte>(new List<byte>())
                    :new ReadOnlyCollection<byte>(DefaultScoreboardSingleLineModuleListString.Split(',').Select(byte.Parse).ToList());
            }
            set
            {
                // Writes the bytes joined by commas. Null throws ArgumentNullException, and an
                // empty list stores an empty string.
                DefaultScoreboardSingleLineModuleListString = string.Join(",", value);
            }
        }

        public string DefaultScoreboardSingleLineModuleListString
        {
            get
            {
                return _defaultScoreboardSingleLineModuleListString;
            }
            set
            {
                // Notifies listeners of the parsed DefaultScoreboardSingleLineModuleList only when
                // SetProperty reports a change.
                if (SetProperty(ref _defaultScoreboardSingleLineModuleListString, value))
                {
                    RaisePropertyChanged("DefaultScoreboardSingleLineModuleList");
                }
            }
        }
        public int DefaultScoreboardSingleLineStepCount
        {
            get
            {
                return _defaultScoreboardSingleLineStepCount;
            }

            set
            {
                SetProperty(ref _defaultScoreboardSingleLineStepCount, value);
            }
        }

        public TimeSpan DefaultScoreboardSingleLineStepTime
        {
            get
            {
                return _defaultScoreboardSingleLineStepTime;
            }

            set
            {
                SetProperty(ref _defaultScoreboardSingleLineStepTime, value);
            }
        }

        public bool DefaultSkipBlanksWhilePhasing
        {
            get
            {
                return _defaultSkipBlanksWhilePhasing;
            }

            set
            {
                SetProperty(ref _defaultSkipBlanksWhilePhasing, value);
            }
        }

        [Obsolete]
        public bool DisableStartReactionForBackstroke
        {
            get
            {
                return _disableStartReactionForBackstroke;
            }

            set
            {
                SetProperty(ref _disableStartReactionForBackstroke, value);
            }
        }

        [Obsolete]
        public bool EmulateTenLaneNumber
        {
            get
            {
                return _emulateTenLaneNumber;
            }

            set
            {
                SetProperty(ref _emulateTenLaneNumber, value);
            }
        }

        /// <summary>
        /// Not carried into the session copy, and neither are WirelessChannel, WirelessPan or
        /// WirelessPrimaryPool.
        /// </summary>
        public bool EnableWireless
        {
            get
            {
                return _enableWireless;
            }

            set
            {
                SetProperty(ref _enableWireless, value);
            }
        }

        [Obsolete]
        public TimingEventEnd EvenLengthRaceStartEnd
        {
            get
            {
                return _evenLengthRaceStartEnd;
            }
            set
            {
                SetProperty(ref _evenLengthRaceStartEnd, value);
            }
        }

        /// <summary>
        /// Copied into the session copy under the same name.
        /// </summary>
        public SessionEventSkipMode EventSkipMode
        {
            get
            {
                return _eventSkipMode;
            }
            set
            {
                SetProperty(ref _eventSkipMode, value);
            }
        }



        /// <summary>
        /// Excluded from serialization like the other views. The mapping persists only as
        /// FarEndAdvancedLaneMappingString, and GetSessionSpecificCopy passes neither form on.
        /// </summary>
        [IgnoreDataMember]
        [EntityExclusion]
        [JsonIgnore]
        public ReadOnlyDictionary<int, int?> FarEndAdvancedLaneMapping
        {
            get
            {
               // A null, empty or blank string gives an empty read-only dictionary rather than
               // null.
               if (string.IsNullOrWhiteSpace(FarEndAdvancedLaneMappingString))
                    return new ReadOnlyDictionary<int, int?>(new Dictionary<int,int?>());
                // Splits on commas, then splits each item on '='. Keys go through int.Parse and
                // values through TryParse, so "1=3,2=null" gives {1: 3, 2: null}. A repeated key
                // throws ArgumentException from ToDictionary. An item without '=' throws
                // IndexOutOfRangeException, and a non-numeric key throws FormatException. Any text
                // after a second '=' is ignored.
                var dict = FarEndAdvancedLaneMappingString.Split(',')
                    .Select(m => m.Split('='))
                    .ToDictionary(i => int.Parse(i[0]), i => { int val; if (int.TryParse(i[1], out val)) return val; return (int?) null; });
                return new ReadOnlyDictionary<int, int?>(dict);
            }
            set
            {
                // Writes each pair as key=value, using the literal "null" for a null value so the
                // getter's TryParse fails and restores null. For example, {1: 3, 2: null} becomes
                // "1=3,2=null". Pairs follow the dictionary's enumeration order, and a null
                // dictionary throws ArgumentNullException.
                FarEndAdvancedLaneMappingString = string.Join(",", value.Select(kvp => string.Format("{0}={1}", kvp.Key, kvp.Value?.ToString() ?? "null")));
            }
        }

        public string FarEndAdvancedLaneMappingString
        {
            get
            {
                return _farEndAdvancedLaneMappingString;
            }
            set
            {
                // Notifies listeners of FarEndAdvancedLaneMapping only when the stored string
                // actually changed, according to SetProperty.
                if (SetProperty(ref _farEndAdvancedLaneMappingString, value))
                {
                    RaisePropertyChanged("FarEndAdvancedLaneMapping");
                }
            }
        }

        /// <summary>
        /// This end setting and FarEndCableHarnessPool stay on this object. Only the cable harness
        /// lane mappings are copied to the session.
        /// </summary>
        public TimingEventEnd FarEndCableHarnessEnd
        {
            get
            {
                return _farEndCableHarnessEnd;
            }

            set
            {
                SetProperty(ref _farEndCableHarnessEnd, value);
            }
        }

        public int? FarEndCableHarnessPool
        {
            get
            {
                return _farEndCableHarnessPool;
            }

            set
            {
                SetProperty(ref _farEndCableHarnessPool, value);
            }
        }

        public TimeSpan FarEndPadDelay
        {
            get
            {
                return _farEndPadDelay;
            }

            set
            {
                SetProperty(ref _farEndPadDelay, value);
            }
        }

        [Obsolete]
        public FinishType FarEndPrimaryFinish
        {
            get
            {
                return _farEndPrimaryFinish;
            }

            set
            {
                SetProperty(ref _farEndPrimaryFinish, value);
            }
        }

        [Obsolete]
        public TimingEventType FarEndRelayJudgingDevice
        {
            get
            {
                return _farEndRelayJudgingDevice;
            }
            set
            {
				// Only Rjp and ButtonA pass this check. Anything else throws
				// ArgumentOutOfRangeException before SetProperty runs, leaving the stored value
				// unchanged and raising no notification. The field starts at the enum's default
				// value, which this check never examines.
				if ((!(value == TimingEventType.Rjp || value == TimingEventType.ButtonA)))
					throw new ArgumentOutOfRangeException("value");
                SetProperty(ref _farEndRelayJudgingDevice, value);
            }
        }

        /// <summary>
        /// Not part of the session copy, and neither is MMAlphaUdpServiceMode.
        /// </summary>
        public GoverningBody GoverningBody
        {
            get
            {
                return _governingBody;
            }

            set
            {
                SetProperty(ref _governingBody, value);
            }
        }

        public bool KeepTimesOnBoardForOffLanesAfterReset
        {
            get
            {
                return _keepTimesOnBoardForOffLanesAfterReset;
            }

            set
            {
                SetProperty(ref _keepTimesOnBoardForOffLanesAfterReset, value);
            }
        }

        [Obsolete]
        public ScoreboardLengthsCountDirection LengthsCountDirection
        {
            get
            {
                return _lengthsCountDirection;
            }
            set
            {
                SetProperty(ref _lengthsCountDirection, value);
            }
        }

        public bool MissedTouchWarning
        {
            get
            {
                return _missedTouchWarning;
            }

            set
            {
                SetProperty(ref _missedTouchWarning, value);
            }
        }

        public MMAlphaUdpServiceMode MMAlphaUdpServiceMode
        {
            get
            {
                return _mMAlphaUdpServiceMode;
            }
            set
            {
                SetProperty(ref _mMAlphaUdpServiceMode, value);
            }
        }

        [Obsolete]
        public ScoreboardModuleOrder ModuleOrder
        {
            get
            {
                return _moduleOrder;
            }
            set
            {
                SetProperty(ref _moduleOrder, value);
            }
        }

        [Obsolete]
        public int ModulesUsed
        {
            get
            {
                return _modulesUsed;
            }
            set
            {
                SetProperty(ref _modulesUsed, value);
            }
        }

        [Obsolete]
        public NameCasing NameCasing
        {
            get
            {
                return _nameCasing;
            }
            set
            {
                SetProperty(ref _nameCasing, value);
            }
        }

        [Obsolete]
        public NameFormat NameFormat
        {
            get
            {
                return _nameFormat;
            }
            set
            {
                SetProperty(ref _nameFormat, value);
            }
        }
        
        [IgnoreDataMember]
        [EntityExclusion]
        [JsonIgnore]
        public ReadOnlyDictionary<int, int?> NearEndAdvancedLaneMapping
        {
            get
            {
                // Like the far-end view, a null, empty or blank string yields an empty dictionary.
                if (string.IsNullOrWhiteSpace(NearEndAdvancedLaneMappingString))
                    return new ReadOnlyDictionary<int, int?>(new Dictionary<int, int?>());
                // Parses the same way as FarEndAdvancedLaneMapping, with the same exceptions for
                // repeated keys, items without '=' and non-numeric keys.
                var dict = NearEndAdvancedLaneMappingString.Split(',')
                    .Select(m => m.Split('='))
                    .ToDictionary(i => int.Parse(i[0]), i => { int val; if (int.TryParse(i[1], out val)) return val; return (int?)null; });
                return new ReadOnlyDictionary<int, int?>(dict);
            }
            set
            {
                // Uses the same key=value and "null" encoding as the far-end setter, so both
                // strings share one format.
                NearEndAdvancedLaneMappingString = string.Join(",", value.Select(kvp => string.Format("{0}={1}", kvp.Key, kvp.Value?.ToString() ?? "null")));
            }
        }

        public string NearEndAdvancedLaneMappingString
        {
            get
            {
                return _nearEndAdvancedLaneMappingString;
            }
            set
            {
                // Notifies listeners of the parsed NearEndAdvancedLaneMapping only after a real
                // change.
                if (SetProperty(ref _nearEndAdvancedLaneMappingString, value))
                {
                    RaisePropertyChanged("NearEndAdvancedLaneMapping");
                }
            }
        }

        /// <summary>
        /// Like the far-end counterparts, this setting and NearEndCableHarnessPool are not copied
        /// to the session.
        /// </summary>
        public TimingEventEnd NearEndCableHarnessEnd
        {
            get
            {
                return _nearEndCableHarnessEnd;
            }

            set
            {
                SetProperty(ref _nearEndCableHarnessEnd, value);
            }
        }

        public int? NearEndCableHarnessPool
        {
            get
            {
                return _nearEndCableHarnessPool;
            }

            set
            {
                SetProperty(ref _nearEndCableHarnessPool, value);
            }
        }

        public TimeSpan NearEndPadDelay
        {
            get
            {
                return _nearEndPadDelay;
            }

            set
            {
                SetProperty(ref _nearEndPadDelay, value);
            }
        }

        [Obsolete]
        public FinishType NearEndPrimaryFinish
        {
            get
            {
                return _nearEndPrimaryFinish;
            }

            set
            {
                SetProperty(ref _nearEndPrimaryFinish, value);
            }
        }

        [Obsolete]
        public TimingEventType NearEndRelayJudgingDevice
        {
            get
            {
                return _nearEndRelayJudgingDevice;
            }
            set
            {
                // Same restriction as the far-end device: values other than Rjp and ButtonA throw
                // before anything is stored.
                if ((!(value == TimingEventType.Rjp || value == TimingEventType.ButtonA)))
					throw new ArgumentOutOfRangeException("value");
                SetProperty(ref _nearEndRelayJudgingDevice, value);
            }
        }

        [Obsolete]
        public TimingEventEnd OddLengthRaceStartEnd
        {
            get
            {
                return _oddLengthRaceStartEnd;
            }
            set
            {
                SetProperty(ref _oddLengthRaceStartEnd, value);
            }
        }

        public bool OnlyUseBackstrokeStartReactionForBackstrokeEvents
        {
            get
            {
                return _onlyUseBackstrokeStartReactionForBackstrokeEvents;
            }

            set
            {
                SetProperty(ref _onlyUseBackstrokeStartReactionForBackstrokeEvents, value);
            }
        }

        /// <summary>
        /// Copied into the session copy along with NearEndPadDelay and FarEndPadDelay.
        /// </summary>
        public TimeSpan PadDelayAtStart
        {
            get
            {
                return _padDelayAtStart;
            }

            set
            {
                SetProperty(ref _padDelayAtStart, value);
            }
        }

        [Obsolete]
        public PaperSizes PaperSize
        {
            get
            {
                return _paperSize;
            }
            set
            {
                SetProperty(ref _paperSize, value);
            }
        }

        [Obsolete]
        public bool PostIntermediatePlaces
        {
            get
            {
                return _postIntermediatePlaces;
            }
            set
            {
                SetProperty(ref _postIntermediatePlaces, value);
            }
        }

        [Obsolete]
        public bool PrintSponsorMessage
        {
            get
            {
                return _printSponsorMessage;
            }
            set
            {
                SetProperty(ref _printSponsorMessage, value);
            }
        }

        [Obsolete]
        public bool PromoteInputsFarEnd
        {
            get
            {
                return _promoteInputsFarEnd;
            }
            set
            {
                SetProperty(ref _promoteInputsFarEnd, value);
            }
        }

        [Obsolete]
        public bool PromoteInputsNearEnd
        {
            get
            {
                return _promoteInputsNearEnd;
            }
            set
            {
                SetProperty(ref _promoteInputsNearEnd, value);
            }
        }

        [Obsolete]
        public bool RecordBackupSplits
        {
            get
            {
                return _recordBackupSplits;
            }
            set
            {
                SetProperty(ref _recordBackupSplits, value);
            }
        }

        [Obsolete]
        public ScoreboardRecordFlag RecordFlag
        {
            get
            {
                return _recordFlag;
            }
            set
            {
                SetProperty(ref _recordFlag, value);
            }
        }

        public TimeSpan RelayJudgingInterval
        {
            get
            {
                return _relayJudgingInterval;
            }

            set
            {
                SetProperty(ref _relayJudgingInterval, value);
            }
        }

        public ScoreboardDisplayForDq ScoreboardDisplayForDq
        {
            get
            {
                return _scoreboardDisplayForDq;
            }
            set
            {
                SetProperty(ref _scoreboardDisplayForDq, value);
            }
        }

        public ScoreboardDisplayForMissedFinish ScoreboardDisplayForMissedFinish
        {
            get
            {
                return _scoreboardDisplayForMissedFinish;
            }

            set
            {
                SetProperty(ref _scoreboardDisplayForMissedFinish, value);
            } 
        }

        [Obsolete]
        public int ScoreboardIntensity
        {
            get
            {
                return _scoreboardIntensity;
            }
            set
            {
                SetProperty(ref _scoreboardIntensity, value);
            }
        }

        [Obsolete]
        public ObservableCollection<ScoreboardMapping> ScoreboardMappings
        {
            get
            {
                // Creates and keeps an empty collection on first read, so this getter never
                // returns null. Assigning null stores null, and the next read replaces it with a
                // new empty collection. GetSessionSpecificCopy enumerates this getter, so it never
                // enumerates null here.
                return _mappings ?? (_mappings = new ObservableCollection<ScoreboardMapping>());
            }
            set
            {
                // Replacing the whole collection goes through SetProperty. Items added to or
                // removed from the existing collection do not pass through this setter.
                SetProperty(ref _mappings, value);
            }
        }

        [Obsolete]
        public ScoreboardSplits ScoreboardSplits
        {
            get
            {
                return _scoreboardSplits;
            }
            set
            {
                SetProperty(ref _scoreboardSplits, value);
            }
        }

        public bool ShowSecondsOnTimeOfDay
        {
            get
            {
                return _showSecondsOnTimeOfDay;
            }
            set
            {
                SetProperty(ref _showSecondsOnTimeOfDay, value);
            }
        }

        [Obsolete]
        public bool ShowStartReactionTimes
        {
            get
            {
                return _showStartReactionTimes;
            }
            set
            {
                SetProperty(ref _showStartReactionTimes, value);
            }
        }

        /// <summary>
        /// Copied into the session copy under the same name, as is SplitDisplayTime2.
        /// </summary>
        public TimeSpan SplitDisplayTime1
        {
            get
            {
                return _splitDisplayTime1;
            }

            set
            {
                SetProperty(ref _splitDisplayTime1, value);
            }
        }

        public TimeSpan SplitDisplayTime2
        {
            get
            {
                return _splitDisplayTime2;
            }

            set
            {
                SetProperty(ref _splitDisplayTime2, value);
            }
        }

        /// <summary>
        /// The timer start input end, pool and speed light segment stay on this object and are not
        /// copied to the session.
        /// </summary>
        public TimingEventEnd TimerStartInputEnd
        {
            get
            {
                return _timerStartInputEnd;
            }

            set
            {
                SetProperty(ref _timerStartInputEnd, value);
            }
        }

        public int? TimerStartInputPool
        {
            get
            {
                return _timerStartInputPool;
            }

            set
            {
                SetProperty(ref _timerStartInputPool, value);
            }
        }

        public int? TimerStartInputSpeedLightSegment
        {
            get
            {
                return _timerStartInputSpeedLightSegment;
            }
            set
            {
                SetProperty(ref _timerStartInputSpeedLightSegment, value);
            }
        }


        [Obsolete]
        public TimingResolution TimingResolution
        {
            get
            {
                return _timingResolution;
            }
            set
            {
                SetProperty(ref _timingResolution, value);
            }
        }

        public bool Use24HourClock
        {
            get
            {
                return _use24HourClock;
            }

            set
            {
                SetProperty(ref _use24HourClock, value);
            }
        }

        public bool UseChampionshipSeedingForMmData
        {
            get
            {
                return _useChampionshipSeedingForMmData;
            }

            set
            {
                SetProperty(ref _useChampionshipSeedingForMmData, value);
            }
        }

        /// <summary>
        /// Any byte is stored, including values above MaxWirelessChannel.
        /// </summary>
        public byte WirelessChannel
        {
            get
            {
                return _wirelessChannel;
            }

            set
            {
                SetProperty(ref _wirelessChannel, value);
            }
        }

        /// <summary>
        /// Any byte is stored, including values above MaxWirelessPan.
        /// </summary>
        public byte WirelessPan
        {
            get
            {
                return _wirelessPan;
            }

            set
            {
                SetProperty(ref _wirelessPan, value);
            }
        }

        public int? WirelessPrimaryPool
        {
            get
            {
                return _wirelessPrimaryPool;
            }

            set
            {
                SetProperty(ref _wirelessPrimaryPool, value);
            }
        }

        /// <summary>
        /// Builds a new SessionSpecificSettings from the current values, taking each
        /// Default-prefixed setting under its name without the prefix. Obsolete values are copied
        /// too. The parsed views are read here, so a malformed DefaultAlwaysOffLanesString or
        /// module list string makes this method throw the same FormatException or OverflowException
        /// as those views do.
        /// </summary>
        public SessionSpecificSettings GetSessionSpecificCopy()
        {
            // AlwaysOffLanes and ScoreboardSingleLineModuleList receive freshly parsed
            // collections, so later edits to the strings on this object do not reach the copy.
            // ScoreboardMappings is rebuilt as a new NotifyingObservableCollection from each
            // mapping's CloneSessionSpecifc result, while LaneMapping values and the rest are
            // assigned as they are. Wireless, output protocol, primary pool, cable harness end and
            // pool, timer start input, governing body, MMAlpha mode, beeper, arch light and
            // advanced lane mapping settings are left out.
            return new SessionSpecificSettings
            {
                AlwaysOffLanes = DefaultAlwaysOffLanes,
                FirstLane = DefaultFirstLane,
                PoolLength = DefaultPoolLength,
                PoolUnit = DefaultPoolUnit,
                TimingResolution = TimingResolution,                
                PadDelayAtStart = PadDelayAtStart,
                NearEndPadDelay = NearEndPadDelay,
                FarEndPadDelay = FarEndPadDelay,
                RelayJudgingInterval = RelayJudgingInterval,
                BackupComparisonInterval = BackupComparisonInterval,
                BackupButtonAdjustment = BackupButtonAdjustment,
                NearEndPrimaryFinish = NearEndPrimaryFinish,
                FarEndPrimaryFinish = FarEndPrimaryFinish,
                NearEndRelayJudgingDevice = NearEndRelayJudgingDevice,
                FarEndRelayJudgingDevice = FarEndRelayJudgingDevice,
                OddLengthRaceStartEnd = OddLengthRaceStartEnd,
                EvenLengthRaceStartEnd = EvenLengthRaceStartEnd,
                EventSkipMode= EventSkipMode,

                RecordBackupSplits = RecordBackupSplits,
                PromoteInputsFarEnd = PromoteInputsFarEnd,
                PromoteInputsNearEnd = PromoteInputsNearEnd,
                SplitDisplayTime1 = SplitDisplayTime1,
                SplitDisplayTime2 = SplitDisplayTime2,

                PostIntermediatePlaces = PostIntermediatePlaces,
                ScoreboardSplits = ScoreboardSplits,
                ShowStartReactionTimes = ShowStartReactionTimes,
                AutomaticallyAdjustLaneMalfunction = AutomaticallyAdjustLaneMalfunction,
                ScoreboardMappings =
                    new CommonData.BaseClasses.NotifyingObservableCollection<SessionSpecificScoreboardMapping>(
                    ScoreboardMappings.Select(m=>m.CloneSessionSpecifc())),

                DisableStartReactionForBackstroke = DisableStartReactionForBackstroke,
                ClearLanesOnNextRace = ClearLanesOnNextRace,
                EmulateTenLaneNumber = EmulateTenLaneNumber,
                LengthsCountDirection = LengthsCountDirection,
                ModuleOrder = ModuleOrder,
                ModulesUsed = ModulesUsed,
                Use24HourClock = Use24HourClock,
                ShowSecondsOnTimeOfDay = ShowSecondsOnTimeOfDay,
                NameCasing = NameCasing,
                NameFormat = NameFormat,
                RecordFlag = RecordFlag,
                ScoreboardIntensity = ScoreboardIntensity,
                ScoreboardPhasingTime = DefaultScoreboardPhasingTime,
                ScoreboardPhasingEnabled = DefaultScoreboardPhasingEnabled,
                ScoreboardSingleLineStepTime = DefaultScoreboardSingleLineStepTime,
                ScoreboardSingleLineIncludePlaceOrder = DefaultScoreboardSingleLineIncludePlaceOrder,
                ScoreboardSingleLineStepCount = DefaultScoreboardSingleLineStepCount,
                ScoreboardSingleLineModuleList = DefaultScoreboardSingleLineModuleList,
                MissedTouchWarning = MissedTouchWarning,
                OnlyUseBackstrokeStartReactionForBackstrokeEvents = OnlyUseBackstrokeStartReactionForBackstrokeEvents,                

               FarEndCableHarnessLaneMapping=DefaultFarEndCableHarnessLaneMapping,
               NearEndCableHarnessLaneMapping=DefaultNearEndCableHarnessLaneMapping,
               ScoreboardDisplayForDq = ScoreboardDisplayForDq,
               ScoreboardDisplayForMissedFinish = ScoreboardDisplayForMissedFinish,
               AllowPerLaneDistanceSetting = AllowPerLaneDistanceSetting,
               BlankRunningTime = BlankRunningTime,
               SkipBlanksWhilePhasing = DefaultSkipBlanksWhilePhasing,
               KeepTimesOnBoardForOffLanesAfterReset = KeepTimesOnBoardForOffLanesAfterReset,
               DefaultFarEndOptions = DefaultFarEndOptions,
               DefaultFarEndRelay = DefaultFarEndRelay,
               DefaultFarEndMaxRaceDistance = DefaultFarEndMaxRaceDistance,
               PerCourseLaneMappings = new List<PerCourseLaneMapping>()
               {
                   new PerCourseLaneMapping
                   {
                       // Builds four course entries with ids 1 through 4, all starting identical.
                       // Each gets the same DefaultLanesInPool, DefaultLaneMapping as its near end
                       // and DefaultFarEndLaneMapping as its far end. Any per-course difference
                       // has to be set on the copy afterwards.
                       CourseId=1,
                       LanesInPool=DefaultLanesInPool,
                       NearEndLaneMapping=DefaultLaneMapping,
                       FarEndLaneMapping=DefaultFarEndLaneMapping
                   },
                   new PerCourseLaneMapping
                   {
                       CourseId=2,
                       LanesInPool=DefaultLanesInPool,
                       NearEndLaneMapping=DefaultLaneMapping,
                       FarEndLaneMapping=DefaultFarEndLaneMapping
                   },
                   new PerCourseLaneMapping
                   {
                       CourseId=3,
                       LanesInPool=DefaultLanesInPool,
                       NearEndLaneMapping=DefaultLaneMapping,
                       FarEndLaneMapping=DefaultFarEndLaneMapping
                   },
                   new PerCourseLaneMapping
                   {
                       CourseId=4,
                       LanesInPool=DefaultLanesInPool,
                       NearEndLaneMapping=DefaultLaneMapping,
                       FarEndLaneMapping=DefaultFarEndLaneMapping,
                   },

               },
               UseChampionshipSeedingForMmData = UseChampionshipSeedingForMmData
            };
        }
    }
}
