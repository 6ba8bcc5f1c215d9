/*
 * Stores a set of swimming settings and converts it to and from the Thrift wire format through
 * ReadAsync and WriteAsync. Forty-six fields are required: ReadAsync throws INVALID_DATA when any
 * of them is missing, and WriteAsync writes every one of them unconditionally. The other
 * twenty-eight fields are optional. Their property setters raise a matching flag in the shared
 * __isset struct, and WriteAsync, DeepCopy, Equals, GetHashCode and ToString all check that flag,
 * so an unset optional value is not sent, copied, compared, hashed or printed. The field numbers 1
 * to 74 link ReadAsync's switch to the IDs that WriteAsync sends, so a number must stay the same
 * on both sides.
 */
#pragma warning disable IDE0079
#pragma warning disable IDE0017
#pragma warning disable IDE1006
#pragma warning disable RCS1057
#pragma warning disable RCS1211
#pragma warning disable RCS1257
#pragma warning disable RCS1162
#pragma warning disable RCS1130
#pragma warning disable RCS1234

using System.Collections.Generic;
using Thrift.Protocol;

namespace LanviTia.Gen7.Swimming.Thrift.Types {
  public class ThriftSwimmingSettings : global::Thrift.Protocol.TBase, global::Thrift.Protocol.TUnionBase {
    /// <summary>
    /// Presence flags for the optional fields only. Required fields have no flag here because
    /// ReadAsync tracks them in local variables and WriteAsync writes them regardless. The field is
    /// public and mutable, so a caller can clear a flag directly and drop a value from writing,
    /// copying, equality and hashing without touching the stored value.
    /// </summary>
    public Isset __isset;
    /// <summary>
    /// Holds one bool per optional field, named after its wire field. Because it is a struct held
    /// by value, a new instance starts with every flag false, and DeepCopy has to transfer each
    /// flag itself rather than sharing the struct.
    /// </summary>
    public struct Isset {
      public bool defaultAlwaysOffLanesString;
      /// <summary>
      /// Raised by the Mappings setter even when the assigned list is null, but every consumer also
      /// requires a non-null list before it uses the value, so a flagged null list is never
      /// written.
      /// </summary>
      public bool mappings;
      public bool enableWireless;
      public bool defaultFarEndLaneMapping;
      public bool defaultScoreboardPhasingEnabled;
      public bool defaultScoreboardPhasingTime;
      public bool defaultScoreboardSingleLineIncludePlaceOrder;
      public bool defaultScoreboardSingleLineStepCount;
      public bool defaultScoreboardSingleLineStepTime;
      public bool defaultSingleLineScoreboardModuleListString;
      public bool defaultNearEndCableHarnessLaneMapping;
      public bool defaultFarEndCableHarnessLaneMapping;
      public bool OnlyUseBackstrokeStartReactionForBackstrokeEvents;
      public bool missedTouchWarning;
      public bool NearEndAdvancedLaneMappingString;
      public bool FarEndAdvancedLaneMappingString;
      public bool BlueSquarePrimaryPool;
      public bool BlackDiamondPrimaryPool;
      public bool BlueSquareOutputProtocol;
      public bool BlackDiamondOutputProtocol;
      public bool TimerStartInputPool;
      public bool TimerStartInputEnd;
      public bool TimerStartInputSpeedLightSegment;
      public bool NearEndCableHarnessPool;
      public bool FarEndCableHarnessPool;
      public bool NearEndCableHarnessEnd;
      public bool FarEndCableHarnessEnd;
      public bool MMAlphaUdpServiceMode;
    }

    /// <summary>
    /// Leaves every required property at its CLR default (0, false or the zero enum value) and
    /// every optional flag false. WriteAsync does not check whether the required values were ever
    /// assigned, so such an instance still writes, and the output reads back cleanly because every
    /// required field is present on the wire.
    /// </summary>
    public ThriftSwimmingSettings() {
    }

    /// <summary>
    /// Assigns all forty-six required fields in field-number order, skipping 5, 42 and 49 to 74,
    /// which are the optional ones. It chains to the parameterless constructor, so every optional
    /// flag stays false until a setter runs. The parameters EnableAnimations,
    /// AutomaticallyAdjustLaneMalfunction and GoverningBody have the same names as their
    /// properties, so the this. prefix on the left side is what makes those three assignments reach
    /// the properties instead of the parameters.
    /// </summary>
    public ThriftSwimmingSettings(long backupButtonAdjustment, long backupComparisonInterval, bool clearLanesOnNextRace, ThriftPoolUnit defaultPoolUnit, ThriftFirstLane defaultFirstLane, ThriftLaneMapping defaultLaneMapping, int defaultLanesInPool, int defaultPoolLength, bool emulateTenLaneNumber, ThriftTimingEventEnd evenLengthRaceStartEnd, long farEndPadDelay, ThriftFinishType farEndPrimaryFinish, ThriftTimingEventType farEndRelayJudgingDevice, ThriftScoreboardLengthsCountDirection lengthsCountDirection, ThriftTimingResolution timingResolution, ThriftScoreboardModuleOrder moduleOrder, int modulesUsed, ThriftNameCasing nameCasing, ThriftNameFormat nameFormat, long nearEndPadDelay, ThriftFinishType nearEndPrimaryFinish, ThriftTimingEventType nearEndRelayJudgingDevice, ThriftTimingEventEnd oddLengthRaceStartEnd, long padDelayAtStart, ThriftPaperSizes paperSize, bool postIntermediatePlaces, bool printSponsorMessage, bool promoteInputsFarEnd, bool promoteInputsNearEnd, bool recordBackupSplits, ThriftScoreboardRecordFlag recordFlag, long relayJudgingInterval, int scoreboardIntensity, ThriftScoreboardSplits scoreboardSplits, bool showStartReactionTimes, long splitDisplayTime1, long splitDisplayTime2, bool EnableAnimations, bool AutomaticallyAdjustLaneMalfunction, ThriftGoverningBody GoverningBody, sbyte wirelessChannel, sbyte wirelessPan, sbyte beeperVolume, bool use24HourClock, bool showSecondsOnTimeOfDay, bool disableStartReactionForBackstroke) : this() {
      this.BackupButtonAdjustment = backupButtonAdjustment;
      this.BackupComparisonInterval = backupComparisonInterval;
      this.ClearLanesOnNextRace = clearLanesOnNextRace;
      this.DefaultPoolUnit = defaultPoolUnit;
      this.DefaultFirstLane = defaultFirstLane;
      this.DefaultLaneMapping = defaultLaneMapping;
      this.DefaultLanesInPool = defaultLanesInPool;
      this.DefaultPoolLength = defaultPoolLength;
      this.EmulateTenLaneNumber = emulateTenLaneNumber;
      this.EvenLengthRaceStartEnd = evenLengthRaceStartEnd;
      this.FarEndPadDelay = farEndPadDelay;
      this.FarEndPrimaryFinish = farEndPrimaryFinish;
      this.FarEndRelayJudgingDevice = farEndRelayJudgingDevice;
      this.LengthsCountDirection = lengthsCountDirection;
      this.TimingResolution = timingResolution;
      this.ModuleOrder = moduleOrder;
      this.ModulesUsed = modulesUsed;
      this.NameCasing = nameCasing;
      this.NameFormat = nameFormat;
      this.NearEndPadDelay = nearEndPadDelay;
      this.NearEndPrimaryFinish = nearEndPrimaryFinish;
      this.NearEndRelayJudgingDevice = nearEndRelayJudgingDevice;
      this.OddLengthRaceStartEnd = oddLengthRaceStartEnd;
      this.PadDelayAtStart = padDelayAtStart;
      this.PaperSize = paperSize;
      this.PostIntermediatePlaces = postIntermediatePlaces;
      this.PrintSponsorMessage = printSponsorMessage;
      this.PromoteInputsFarEnd = promoteInputsFarEnd;
      this.PromoteInputsNearEnd = promoteInputsNearEnd;
      this.RecordBackupSplits = recordBackupSplits;
      this.RecordFlag = recordFlag;
      this.RelayJudgingInterval = relayJudgingInterval;
      this.ScoreboardIntensity = scoreboardIntensity;
      this.ScoreboardSplits = scoreboardSplits;
      this.ShowStartReactionTimes = showStartReactionTimes;
      this.SplitDisplayTime1 = splitDisplayTime1;
      this.SplitDisplayTime2 = splitDisplayTime2;
      this.EnableAnimations = EnableAnimations;
      this.AutomaticallyAdjustLaneMalfunction = AutomaticallyAdjustLaneMalfunction;
      this.GoverningBody = GoverningBody;
      this.WirelessChannel = wirelessChannel;
      this.WirelessPan = wirelessPan;
      this.BeeperVolume = beeperVolume;
      this.Use24HourClock = use24HourClock;
      this.ShowSecondsOnTimeOfDay = showSecondsOnTimeOfDay;
      this.DisableStartReactionForBackstroke = disableStartReactionForBackstroke;
    }

    /// <summary>
    /// Required field 1, sent as an i64. It is an auto-property with no presence flag, so any long
    /// value, including 0, counts as set once ReadAsync has seen the field.
    /// </summary>
    public long BackupButtonAdjustment { get; set; }

    /// <summary>
    /// Required field 2, sent as an i64. A stream without it makes ReadAsync throw, even though
    /// every other field was read.
    /// </summary>
    public long BackupComparisonInterval { get; set; }

    /// <summary>
    /// Required field 3, sent as a Thrift bool. A false value is still written and still satisfies
    /// the required check on read.
    /// </summary>
    public bool ClearLanesOnNextRace { get; set; }

    /// <summary>
    /// Required field 4, sent as the enum's i32 value. ReadAsync casts the incoming i32 without
    /// checking it against the named members, so an unnamed value can be stored here.
    /// </summary>
    public ThriftPoolUnit DefaultPoolUnit { get; set; }

    private string _defaultAlwaysOffLanesString;
    /// <summary>
    /// Optional field 5, sent as a string. The setter raises the flag for any value, including
    /// null, but WriteAsync, DeepCopy, GetHashCode and ToString also require a non-null value, so
    /// assigning null leaves the field off the wire while the flag reads true.
    /// </summary>
    public string DefaultAlwaysOffLanesString {
      get {
        return _defaultAlwaysOffLanesString;
      }
      set {
        __isset.defaultAlwaysOffLanesString = true;
        this._defaultAlwaysOffLanesString = value;
      }
    }

    /// <summary>
    /// Required field 6, sent as the enum's i32 value and cast back without a range check when
    /// read.
    /// </summary>
    public ThriftFirstLane DefaultFirstLane { get; set; }

    /// <summary>
    /// Required field 7, an enum sent as i32. The optional fields 50, 57 and 58 use the same enum
    /// type but are tracked separately by their own flags.
    /// </summary>
    public ThriftLaneMapping DefaultLaneMapping { get; set; }

    /// <summary>
    /// Required field 8, a plain i32. No range is enforced here, so zero or negative values pass
    /// through reading and writing unchanged.
    /// </summary>
    public int DefaultLanesInPool { get; set; }

    /// <summary>
    /// Required field 9, a plain i32 with no range check in this class.
    /// </summary>
    public int DefaultPoolLength { get; set; }

    /// <summary>
    /// Required field 10, sent as a Thrift bool.
    /// </summary>
    public bool EmulateTenLaneNumber { get; set; }

    /// <summary>
    /// Required field 11, an enum sent as i32. It shares its enum type with field 24 and the
    /// optional fields 68, 72 and 73.
    /// </summary>
    public ThriftTimingEventEnd EvenLengthRaceStartEnd { get; set; }

    /// <summary>
    /// Required field 12, sent as an i64. This class applies no range or unit conversion, so the
    /// long value goes out exactly as stored.
    /// </summary>
    public long FarEndPadDelay { get; set; }

    /// <summary>
    /// Required field 13, an enum sent as i32. It has the same type as field 22.
    /// </summary>
    public ThriftFinishType FarEndPrimaryFinish { get; set; }

    /// <summary>
    /// Required field 14, an enum sent as i32. It has the same type as field 23.
    /// </summary>
    public ThriftTimingEventType FarEndRelayJudgingDevice { get; set; }

    /// <summary>
    /// Required field 15, an enum sent as i32 and cast back without a range check.
    /// </summary>
    public ThriftScoreboardLengthsCountDirection LengthsCountDirection { get; set; }

    /// <summary>
    /// Required field 16, an enum sent as i32.
    /// </summary>
    public ThriftTimingResolution TimingResolution { get; set; }

    /// <summary>
    /// Required field 17, an enum sent as i32.
    /// </summary>
    public ThriftScoreboardModuleOrder ModuleOrder { get; set; }

    /// <summary>
    /// Required field 18, a plain i32 with no range enforced.
    /// </summary>
    public int ModulesUsed { get; set; }

    /// <summary>
    /// Required field 19, an enum sent as i32.
    /// </summary>
    public ThriftNameCasing NameCasing { get; set; }

    /// <summary>
    /// Required field 20, an enum sent as i32.
    /// </summary>
    public ThriftNameFormat NameFormat { get; set; }

    /// <summary>
    /// Required field 21, sent as an i64. It is the counterpart of field 12 and is read and written
    /// the same way.
    /// </summary>
    public long NearEndPadDelay { get; set; }

    /// <summary>
    /// Required field 22, an enum sent as i32.
    /// </summary>
    public ThriftFinishType NearEndPrimaryFinish { get; set; }

    /// <summary>
    /// Required field 23, an enum sent as i32.
    /// </summary>
    public ThriftTimingEventType NearEndRelayJudgingDevice { get; set; }

    /// <summary>
    /// Required field 24, an enum sent as i32. It has the same type as field 11.
    /// </summary>
    public ThriftTimingEventEnd OddLengthRaceStartEnd { get; set; }

    /// <summary>
    /// Required field 25, sent as an i64.
    /// </summary>
    public long PadDelayAtStart { get; set; }

    /// <summary>
    /// Required field 26, an enum sent as i32.
    /// </summary>
    public ThriftPaperSizes PaperSize { get; set; }

    /// <summary>
    /// Required field 27, sent as a Thrift bool.
    /// </summary>
    public bool PostIntermediatePlaces { get; set; }

    /// <summary>
    /// Required field 28, sent as a Thrift bool.
    /// </summary>
    public bool PrintSponsorMessage { get; set; }

    /// <summary>
    /// Required field 29, sent as a Thrift bool.
    /// </summary>
    public bool PromoteInputsFarEnd { get; set; }

    /// <summary>
    /// Required field 30, sent as a Thrift bool.
    /// </summary>
    public bool PromoteInputsNearEnd { get; set; }

    /// <summary>
    /// Required field 31, sent as a Thrift bool.
    /// </summary>
    public bool RecordBackupSplits { get; set; }

    /// <summary>
    /// Required field 32, an enum sent as i32.
    /// </summary>
    public ThriftScoreboardRecordFlag RecordFlag { get; set; }

    /// <summary>
    /// Required field 33, sent as an i64.
    /// </summary>
    public long RelayJudgingInterval { get; set; }

    /// <summary>
    /// Required field 34, a plain i32. No range is enforced, so values outside whatever range a
    /// consumer expects pass through this class unchanged.
    /// </summary>
    public int ScoreboardIntensity { get; set; }

    /// <summary>
    /// Required field 35, an enum sent as i32.
    /// </summary>
    public ThriftScoreboardSplits ScoreboardSplits { get; set; }

    /// <summary>
    /// Required field 36, sent as a Thrift bool.
    /// </summary>
    public bool ShowStartReactionTimes { get; set; }

    /// <summary>
    /// Required field 37, sent as an i64. Fields 37 and 38 are independent, and nothing here
    /// relates one to the other.
    /// </summary>
    public long SplitDisplayTime1 { get; set; }

    /// <summary>
    /// Required field 38, sent as an i64.
    /// </summary>
    public long SplitDisplayTime2 { get; set; }

    /// <summary>
    /// Required field 39, sent as a Thrift bool.
    /// </summary>
    public bool EnableAnimations { get; set; }

    /// <summary>
    /// Required field 40, sent as a Thrift bool.
    /// </summary>
    public bool AutomaticallyAdjustLaneMalfunction { get; set; }

    /// <summary>
    /// Required field 41, an enum sent as i32. It is the last required field before the optional
    /// list at 42.
    /// </summary>
    public ThriftGoverningBody GoverningBody { get; set; }

    private List<ThriftScoreboardMapping> _mappings;
    /// <summary>
    /// Optional field 42, a Thrift list of structs. The setter raises the flag whether the list is
    /// null, empty or populated. A flagged empty list is still written with a count of 0, while a
    /// null list is omitted.
    /// </summary>
    public List<ThriftScoreboardMapping> Mappings {
      get {
        return _mappings;
      }
      set {
        __isset.mappings = true;
        this._mappings = value;
      }
    }

    /// <summary>
    /// Required field 43, sent as a Thrift byte. The C# type is sbyte, so the range that can be
    /// stored and sent is -128 to 127.
    /// </summary>
    public sbyte WirelessChannel { get; set; }

    /// <summary>
    /// Required field 44, sent as a Thrift byte in the signed range -128 to 127.
    /// </summary>
    public sbyte WirelessPan { get; set; }

    /// <summary>
    /// Required field 45, sent as a Thrift byte in the signed range -128 to 127.
    /// </summary>
    public sbyte BeeperVolume { get; set; }

    /// <summary>
    /// Required field 46, sent as a Thrift bool.
    /// </summary>
    public bool Use24HourClock { get; set; }

    /// <summary>
    /// Required field 47, sent as a Thrift bool.
    /// </summary>
    public bool ShowSecondsOnTimeOfDay { get; set; }

    /// <summary>
    /// Required field 48, sent as a Thrift bool. It is the highest required field number, and
    /// everything after it is optional.
    /// </summary>
    public bool DisableStartReactionForBackstroke { get; set; }

    private bool _enableWireless;
    /// <summary>
    /// Optional field 49, a bool. Because it is a value type, only the flag decides whether it is
    /// written: assigning false sends false, while never assigning it omits the field entirely.
    /// </summary>
    public bool EnableWireless {
      get {
        return _enableWireless;
      }
      set {
        __isset.enableWireless = true;
        this._enableWireless = value;
      }
    }

    private ThriftLaneMapping _defaultFarEndLaneMapping;
    /// <summary>
    /// Optional field 50, an enum sent as i32. Assigning the zero enum value still raises the flag
    /// and so still sends the field.
    /// </summary>
    public ThriftLaneMapping DefaultFarEndLaneMapping {
      get {
        return _defaultFarEndLaneMapping;
      }
      set {
        __isset.defaultFarEndLaneMapping = true;
        this._defaultFarEndLaneMapping = value;
      }
    }

    private bool _defaultScoreboardPhasingEnabled;
    /// <summary>
    /// Optional field 51, a bool. It is written whenever its flag is set, whatever the value.
    /// </summary>
    public bool DefaultScoreboardPhasingEnabled {
      get {
        return _defaultScoreboardPhasingEnabled;
      }
      set {
        __isset.defaultScoreboardPhasingEnabled = true;
        this._defaultScoreboardPhasingEnabled = value;
      }
    }

    private long _defaultScoreboardPhasingTime;
    /// <summary>
    /// Optional field 52, sent as an i64. It is independent of field 51, and nothing here makes one
    /// depend on the other.
    /// </summary>
    public long DefaultScoreboardPhasingTime {
      get {
        return _defaultScoreboardPhasingTime;
      }
      set {
        __isset.defaultScoreboardPhasingTime = true;
        this._defaultScoreboardPhasingTime = value;
      }
    }

    private bool _defaultScoreboardSingleLineIncludePlaceOrder;
    /// <summary>
    /// Optional field 53, a bool controlled only by its flag.
    /// </summary>
    public bool DefaultScoreboardSingleLineIncludePlaceOrder {
      get {
        return _defaultScoreboardSingleLineIncludePlaceOrder;
      }
      set {
        __isset.defaultScoreboardSingleLineIncludePlaceOrder = true;
        this._defaultScoreboardSingleLineIncludePlaceOrder = value;
      }
    }

    private int _defaultScoreboardSingleLineStepCount;
    /// <summary>
    /// Optional field 54, a plain i32. Assigning 0 raises the flag and sends 0, which differs from
    /// leaving it unset.
    /// </summary>
    public int DefaultScoreboardSingleLineStepCount {
      get {
        return _defaultScoreboardSingleLineStepCount;
      }
      set {
        __isset.defaultScoreboardSingleLineStepCount = true;
        this._defaultScoreboardSingleLineStepCount = value;
      }
    }

    private long _defaultScoreboardSingleLineStepTime;
    /// <summary>
    /// Optional field 55, sent as an i64 and controlled only by its flag.
    /// </summary>
    public long DefaultScoreboardSingleLineStepTime {
      get {
        return _defaultScoreboardSingleLineStepTime;
      }
      set {
        __isset.defaultScoreboardSingleLineStepTime = true;
        this._defaultScoreboardSingleLineStepTime = value;
      }
    }

    private string _defaultSingleLineScoreboardModuleListString;
    /// <summary>
    /// Optional field 56, a string. Like field 5, it needs both the flag and a non-null value
    /// before it is written, copied, hashed or printed.
    /// </summary>
    public string DefaultSingleLineScoreboardModuleListString {
      get {
        return _defaultSingleLineScoreboardModuleListString;
      }
      set {
        __isset.defaultSingleLineScoreboardModuleListString = true;
        this._defaultSingleLineScoreboardModuleListString = value;
      }
    }

    private ThriftLaneMapping _defaultNearEndCableHarnessLaneMapping;
    /// <summary>
    /// Optional field 57, an enum sent as i32.
    /// </summary>
    public ThriftLaneMapping DefaultNearEndCableHarnessLaneMapping {
      get {
        return _defaultNearEndCableHarnessLaneMapping;
      }
      set {
        __isset.defaultNearEndCableHarnessLaneMapping = true;
        this._defaultNearEndCableHarnessLaneMapping = value;
      }
    }

    private ThriftLaneMapping _defaultFarEndCableHarnessLaneMapping;
    /// <summary>
    /// Optional field 58, an enum sent as i32.
    /// </summary>
    public ThriftLaneMapping DefaultFarEndCableHarnessLaneMapping {
      get {
        return _defaultFarEndCableHarnessLaneMapping;
      }
      set {
        __isset.defaultFarEndCableHarnessLaneMapping = true;
        this._defaultFarEndCableHarnessLaneMapping = value;
      }
    }

    private bool _OnlyUseBackstrokeStartReactionForBackstrokeEvents;
    /// <summary>
    /// Optional field 59, a bool. The backing field and the flag use the same capitalised name as
    /// the property.
    /// </summary>
    public bool OnlyUseBackstrokeStartReactionForBackstrokeEvents {
      get {
        return _OnlyUseBackstrokeStartReactionForBackstrokeEvents;
      }
      set {
        __isset.OnlyUseBackstrokeStartReactionForBackstrokeEvents = true;
        this._OnlyUseBackstrokeStartReactionForBackstrokeEvents = value;
      }
    }

    private bool _missedTouchWarning;
    /// <summary>
    /// Optional field 60, a bool controlled only by its flag.
    /// </summary>
    public bool MissedTouchWarning {
      get {
        return _missedTouchWarning;
      }
      set {
        __isset.missedTouchWarning = true;
        this._missedTouchWarning = value;
      }
    }

    private string _NearEndAdvancedLaneMappingString;
    /// <summary>
    /// Optional field 61, a string. It is omitted when null even if flagged. This class does not
    /// parse or validate its contents.
    /// </summary>
    public string NearEndAdvancedLaneMappingString {
      get {
        return _NearEndAdvancedLaneMappingString;
      }
      set {
        __isset.NearEndAdvancedLaneMappingString = true;
        this._NearEndAdvancedLaneMappingString = value;
      }
    }

    private string _FarEndAdvancedLaneMappingString;
    /// <summary>
    /// Optional field 62, a string handled the same way as field 61.
    /// </summary>
    public string FarEndAdvancedLaneMappingString {
      get {
        return _FarEndAdvancedLaneMappingString;
      }
      set {
        __isset.FarEndAdvancedLaneMappingString = true;
        this._FarEndAdvancedLaneMappingString = value;
      }
    }

    private int _BlueSquarePrimaryPool;
    /// <summary>
    /// Optional field 63, a plain i32 with no range check.
    /// </summary>
    public int BlueSquarePrimaryPool {
      get {
        return _BlueSquarePrimaryPool;
      }
      set {
        __isset.BlueSquarePrimaryPool = true;
        this._BlueSquarePrimaryPool = value;
      }
    }

    private int _BlackDiamondPrimaryPool;
    /// <summary>
    /// Optional field 64, a plain i32 with no range check.
    /// </summary>
    public int BlackDiamondPrimaryPool {
      get {
        return _BlackDiamondPrimaryPool;
      }
      set {
        __isset.BlackDiamondPrimaryPool = true;
        this._BlackDiamondPrimaryPool = value;
      }
    }

    private ThriftScoreboardOutputProtocol _BlueSquareOutputProtocol;
    /// <summary>
    /// Optional field 65, an enum sent as i32. It shares its enum type with field 66.
    /// </summary>
    public ThriftScoreboardOutputProtocol BlueSquareOutputProtocol {
      get {
        return _BlueSquareOutputProtocol;
      }
      set {
        __isset.BlueSquareOutputProtocol = true;
        this._BlueSquareOutputProtocol = value;
      }
    }

    private ThriftScoreboardOutputProtocol _BlackDiamondOutputProtocol;
    /// <summary>
    /// Optional field 66, an enum sent as i32.
    /// </summary>
    public ThriftScoreboardOutputProtocol BlackDiamondOutputProtocol {
      get {
        return _BlackDiamondOutputProtocol;
      }
      set {
        __isset.BlackDiamondOutputProtocol = true;
        this._BlackDiamondOutputProtocol = value;
      }
    }

    private int _TimerStartInputPool;
    /// <summary>
    /// Optional field 67, a plain i32.
    /// </summary>
    public int TimerStartInputPool {
      get {
        return _TimerStartInputPool;
      }
      set {
        __isset.TimerStartInputPool = true;
        this._TimerStartInputPool = value;
      }
    }

    private ThriftTimingEventEnd _TimerStartInputEnd;
    /// <summary>
    /// Optional field 68, an enum sent as i32. It uses the same enum type as the required fields 11
    /// and 24.
    /// </summary>
    public ThriftTimingEventEnd TimerStartInputEnd {
      get {
        return _TimerStartInputEnd;
      }
      set {
        __isset.TimerStartInputEnd = true;
        this._TimerStartInputEnd = value;
      }
    }

    private int _TimerStartInputSpeedLightSegment;
    /// <summary>
    /// Optional field 69, a plain i32.
    /// </summary>
    public int TimerStartInputSpeedLightSegment {
      get {
        return _TimerStartInputSpeedLightSegment;
      }
      set {
        __isset.TimerStartInputSpeedLightSegment = true;
        this._TimerStartInputSpeedLightSegment = value;
      }
    }

    private int _NearEndCableHarnessPool;
    /// <summary>
    /// Optional field 70, a plain i32.
    /// </summary>
    public int NearEndCableHarnessPool {
      get {
        return _NearEndCableHarnessPool;
      }
      set {
        __isset.NearEndCableHarnessPool = true;
        this._NearEndCableHarnessPool = value;
      }
    }

    private int _FarEndCableHarnessPool;
    /// <summary>
    /// Optional field 71, a plain i32.
    /// </summary>
    public int FarEndCableHarnessPool {
      get {
        return _FarEndCableHarnessPool;
      }
      set {
        __isset.FarEndCableHarnessPool = true;
        this._FarEndCableHarnessPool = value;
      }
    }

    private ThriftTimingEventEnd _NearEndCableHarnessEnd;
    /// <summary>
    /// Optional field 72, an enum sent as i32.
    /// </summary>
    public ThriftTimingEventEnd NearEndCableHarnessEnd {
      get {
        return _NearEndCableHarnessEnd;
      }
      set {
        __isset.NearEndCableHarnessEnd = true;
        this._NearEndCableHarnessEnd = value;
      }
    }

    private ThriftTimingEventEnd _FarEndCableHarnessEnd;
    /// <summary>
    /// Optional field 73, an enum sent as i32.
    /// </summary>
    public ThriftTimingEventEnd FarEndCableHarnessEnd {
      get {
        return _FarEndCableHarnessEnd;
      }
      set {
        __isset.FarEndCableHarnessEnd = true;
        this._FarEndCableHarnessEnd = value;
      }
    }

    private ThriftMMAlphaUdpServiceMode _MMAlphaUdpServiceMode;
    /// <summary>
    /// Optional field 74, an enum sent as i32. It is the highest field number this class reads or
    /// writes, and anything above it is skipped on read.
    /// </summary>
    public ThriftMMAlphaUdpServiceMode MMAlphaUdpServiceMode {
      get {
        return _MMAlphaUdpServiceMode;
      }
      set {
        __isset.MMAlphaUdpServiceMode = true;
        this._MMAlphaUdpServiceMode = value;
      }
    }

    /// <summary>
    /// Fills this instance from a Thrift struct on the protocol, dispatching on each field's
    /// number. Values are assigned to this instance as they arrive rather than being collected
    /// first. If the method throws partway, whether on a protocol error or on a missing required
    /// field, the fields already read stay assigned. Optional fields also keep their raised flags,
    /// since they are set through the property setters.
    /// </summary>
    public async global::System.Threading.Tasks.Task ReadAsync(global::Thrift.Protocol.TProtocol iprot, global::System.Threading.CancellationToken cancellationToken) {
      // Counts this struct toward the protocol's nesting depth before anything is read. The
      // matching decrement sits in the finally block, so an exception, including the INVALID_DATA
      // throws below, does not leave the depth raised for later reads on the same protocol.
      iprot.IncrementRecursionDepth();
      try {
        // One local flag per required field. These are locals rather than __isset entries because
        // required properties have no setter side effect. Each flag becomes true only when its
        // field arrives with the expected wire type, so a required field sent with the wrong type
        // is treated as missing.
        bool isset_backupButtonAdjustment = false;
        bool isset_backupComparisonInterval = false;
        bool isset_clearLanesOnNextRace = false;
        bool isset_defaultPoolUnit = false;
        bool isset_defaultFirstLane = false;
        bool isset_defaultLaneMapping = false;
        bool isset_defaultLanesInPool = false;
        bool isset_defaultPoolLength = false;
        bool isset_emulateTenLaneNumber = false;
        bool isset_evenLengthRaceStartEnd = false;
        bool isset_farEndPadDelay = false;
        bool isset_farEndPrimaryFinish = false;
        bool isset_farEndRelayJudgingDevice = false;
        bool isset_lengthsCountDirection = false;
        bool isset_timingResolution = false;
        bool isset_moduleOrder = false;
        bool isset_modulesUsed = false;
        bool isset_nameCasing = false;
        bool isset_nameFormat = false;
        bool isset_nearEndPadDelay = false;
        bool isset_nearEndPrimaryFinish = false;
        bool isset_nearEndRelayJudgingDevice = false;
        bool isset_oddLengthRaceStartEnd = false;
        bool isset_padDelayAtStart = false;
        bool isset_paperSize = false;
        bool isset_postIntermediatePlaces = false;
        bool isset_printSponsorMessage = false;
        bool isset_promoteInputsFarEnd = false;
        bool isset_promoteInputsNearEnd = false;
        bool isset_recordBackupSplits = false;
        bool isset_recordFlag = false;
        bool isset_relayJudgingInterval = false;
        bool isset_scoreboardIntensity = false;
        bool isset_scoreboardSplits = false;
        bool isset_showStartReactionTimes = false;
        bool isset_splitDisplayTime1 = false;
        bool isset_splitDisplayTime2 = false;
        bool isset_EnableAnimations = false;
        bool isset_AutomaticallyAdjustLaneMalfunction = false;
        bool isset_GoverningBody = false;
        bool isset_wirelessChannel = false;
        bool isset_wirelessPan = false;
        bool isset_beeperVolume = false;
        bool isset_use24HourClock = false;
        bool isset_showSecondsOnTimeOfDay = false;
        bool isset_disableStartReactionForBackstroke = false;
        // Consumes the struct header so that the loop below starts at the first field header.
        await iprot.ReadStructBeginAsync(cancellationToken);
        // Fields may arrive in any order and are matched by ID, not by position. The loop ends
        // only on a Stop marker, which WriteAsync emits last.
        while (true)
        {
          global::Thrift.Protocol.Entities.TField field = await iprot.ReadFieldBeginAsync(cancellationToken);
          // A Stop type marks the end of this struct's fields. No value follows it, so the loop
          // exits without reading a field end.
          if (field.Type == global::Thrift.Protocol.Entities.TType.Stop) { 
            break;
          }
          // Each case checks the wire type before reading. On a mismatch the value is skipped and
          // the property keeps its previous value. If a field ID appears twice, it is read twice
          // and the later value wins.
          switch (field.ID)
          {
            case 1:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I64) {
                // For example, field 1 with type I64 and value 5 sets BackupButtonAdjustment to 5
                // and marks it present; the same ID sent as I32 is skipped and the property stays
                // as it was.
                BackupButtonAdjustment = await iprot.ReadI64Async(cancellationToken);
                isset_backupButtonAdjustment = true;
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 2:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I64) {
                BackupComparisonInterval = await iprot.ReadI64Async(cancellationToken);
                isset_backupComparisonInterval = true;
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 3:
              if (field.Type == global::Thrift.Protocol.Entities.TType.Bool) {
                ClearLanesOnNextRace = await iprot.ReadBoolAsync(cancellationToken);
                isset_clearLanesOnNextRace = true;
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 4:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I32) {
                // The i32 is cast straight to the enum with no check against its named members.
                // For example, a value of 99 is stored as (ThriftPoolUnit)99 and written back
                // unchanged as 99.
                DefaultPoolUnit = (ThriftPoolUnit)await iprot.ReadI32Async(cancellationToken);
                isset_defaultPoolUnit = true;
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 5:
              if (field.Type == global::Thrift.Protocol.Entities.TType.String) {
                // Assigned through the property, so the setter raises
                // __isset.defaultAlwaysOffLanesString. No local flag exists here because the field
                // is optional and its absence is not an error.
                DefaultAlwaysOffLanesString = await iprot.ReadStringAsync(cancellationToken);
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 6:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I32) {
                DefaultFirstLane = (ThriftFirstLane)await iprot.ReadI32Async(cancellationToken);
                isset_defaultFirstLane = true;
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 7:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I32) {
                DefaultLaneMapping = (ThriftLaneMapping)await iprot.ReadI32Async(cancellationToken);
                isset_defaultLaneMapping = true;
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 8:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I32) {
                // A plain i32 field, assigned with no cast and no range check.
                DefaultLanesInPool = await iprot.ReadI32Async(cancellationToken);
                isset_defaultLanesInPool = true;
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 9:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I32) {
                DefaultPoolLength = await iprot.ReadI32Async(cancellationToken);
                isset_defaultPoolLength = true;
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 10:
              if (field.Type == global::Thrift.Protocol.Entities.TType.Bool) {
                EmulateTenLaneNumber = await iprot.ReadBoolAsync(cancellationToken);
                isset_emulateTenLaneNumber = true;
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 11:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I32) {
                EvenLengthRaceStartEnd = (ThriftTimingEventEnd)await iprot.ReadI32Async(cancellationToken);
                isset_evenLengthRaceStartEnd = true;
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 12:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I64) {
                FarEndPadDelay = await iprot.ReadI64Async(cancellationToken);
                isset_farEndPadDelay = true;
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 13:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I32) {
                FarEndPrimaryFinish = (ThriftFinishType)await iprot.ReadI32Async(cancellationToken);
                isset_farEndPrimaryFinish = true;
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 14:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I32) {
                // The enum type here is not the one used by fields 11 and 24, even though both
                // read an i32 the same way.
                FarEndRelayJudgingDevice = (ThriftTimingEventType)await iprot.ReadI32Async(cancellationToken);
                isset_farEndRelayJudgingDevice = true;
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 15:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I32) {
                LengthsCountDirection = (ThriftScoreboardLengthsCountDirection)await iprot.ReadI32Async(cancellationToken);
                isset_lengthsCountDirection = true;
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 16:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I32) {
                TimingResolution = (ThriftTimingResolution)await iprot.ReadI32Async(cancellationToken);
                isset_timingResolution = true;
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 17:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I32) {
                ModuleOrder = (ThriftScoreboardModuleOrder)await iprot.ReadI32Async(cancellationToken);
                isset_moduleOrder = true;
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 18:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I32) {
                ModulesUsed = await iprot.ReadI32Async(cancellationToken);
                isset_modulesUsed = true;
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 19:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I32) {
                NameCasing = (ThriftNameCasing)await iprot.ReadI32Async(cancellationToken);
                isset_nameCasing = true;
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 20:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I32) {
                NameFormat = (ThriftNameFormat)await iprot.ReadI32Async(cancellationToken);
                isset_nameFormat = true;
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 21:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I64) {
                NearEndPadDelay = await iprot.ReadI64Async(cancellationToken);
                isset_nearEndPadDelay = true;
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 22:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I32) {
                NearEndPrimaryFinish = (ThriftFinishType)await iprot.ReadI32Async(cancellationToken);
                isset_nearEndPrimaryFinish = true;
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 23:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I32) {
                NearEndRelayJudgingDevice = (ThriftTimingEventType)await iprot.ReadI32Async(cancellationToken);
                isset_nearEndRelayJudgingDevice = true;
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 24:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I32) {
                OddLengthRaceStartEnd = (ThriftTimingEventEnd)await iprot.ReadI32Async(cancellationToken);
                isset_oddLengthRaceStartEnd = true;
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 25:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I64) {
                PadDelayAtStart = await iprot.ReadI64Async(cancellationToken);
                isset_padDelayAtStart = true;
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 26:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I32) {
                PaperSize = (ThriftPaperSizes)await iprot.ReadI32Async(cancellationToken);
                isset_paperSize = true;
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 27:
              if (field.Type == global::Thrift.Protocol.Entities.TType.Bool) {
                PostIntermediatePlaces = await iprot.ReadBoolAsync(cancellationToken);
                isset_postIntermediatePlaces = true;
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 28:
              if (field.Type == global::Thrift.Protocol.Entities.TType.Bool) {
                PrintSponsorMessage = await iprot.ReadBoolAsync(cancellationToken);
                isset_printSponsorMessage = true;
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 29:
              if (field.Type == global::Thrift.Protocol.Entities.TType.Bool) {
                PromoteInputsFarEnd = await iprot.ReadBoolAsync(cancellationToken);
                isset_promoteInputsFarEnd = true;
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 30:
              if (field.Type == global::Thrift.Protocol.Entities.TType.Bool) {
                PromoteInputsNearEnd = await iprot.ReadBoolAsync(cancellationToken);
                isset_promoteInputsNearEnd = true;
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 31:
              if (field.Type == global::Thrift.Protocol.Entities.TType.Bool) {
                RecordBackupSplits = await iprot.ReadBoolAsync(cancellationToken);
                isset_recordBackupSplits = true;
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 32:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I32) {
                RecordFlag = (ThriftScoreboardRecordFlag)await iprot.ReadI32Async(cancellationToken);
                isset_recordFlag = true;
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 33:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I64) {
                RelayJudgingInterval = await iprot.ReadI64Async(cancellationToken);
                isset_relayJudgingInterval = true;
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 34:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I32) {
                ScoreboardIntensity = await iprot.ReadI32Async(cancellationToken);
                isset_scoreboardIntensity = true;
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 35:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I32) {
                ScoreboardSplits = (ThriftScoreboardSplits)await iprot.ReadI32Async(cancellationToken);
                isset_scoreboardSplits = true;
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 36:
              if (field.Type == global::Thrift.Protocol.Entities.TType.Bool) {
                ShowStartReactionTimes = await iprot.ReadBoolAsync(cancellationToken);
                isset_showStartReactionTimes = true;
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 37:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I64) {
                SplitDisplayTime1 = await iprot.ReadI64Async(cancellationToken);
                isset_splitDisplayTime1 = true;
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 38:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I64) {
                SplitDisplayTime2 = await iprot.ReadI64Async(cancellationToken);
                isset_splitDisplayTime2 = true;
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 39:
              if (field.Type == global::Thrift.Protocol.Entities.TType.Bool) {
                EnableAnimations = await iprot.ReadBoolAsync(cancellationToken);
                isset_EnableAnimations = true;
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 40:
              if (field.Type == global::Thrift.Protocol.Entities.TType.Bool) {
                AutomaticallyAdjustLaneMalfunction = await iprot.ReadBoolAsync(cancellationToken);
                isset_AutomaticallyAdjustLaneMalfunction = true;
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 41:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I32) {
                GoverningBody = (ThriftGoverningBody)await iprot.ReadI32Async(cancellationToken);
                isset_GoverningBody = true;
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 42:
              if (field.Type == global::Thrift.Protocol.Entities.TType.List) {
                {
                  // Reads the element count first, then creates a list with that capacity and
                  // reads exactly that many struct elements.
                  global::Thrift.Protocol.Entities.TList _list41 = await iprot.ReadListBeginAsync(cancellationToken);
                  // A new list replaces any earlier Mappings, so a second field 42 in the same
                  // stream discards the first list instead of appending to it. The setter raises
                  // the flag even for a count of 0, so an empty list round-trips as an empty
                  // flagged list.
                  Mappings = new List<ThriftScoreboardMapping>(_list41.Count);
                  for(int _i42 = 0; _i42 < _list41.Count; ++_i42)
                  {
                    ThriftScoreboardMapping _elem43;
                    // Each element gets a fresh instance and fills itself through its own
                    // ReadAsync on the same protocol and cancellation token.
                    _elem43 = new ThriftScoreboardMapping();
                    await _elem43.ReadAsync(iprot, cancellationToken);
                    Mappings.Add(_elem43);
                  }
                  // Closes the list before the outer field end is read. Without it the protocol
                  // would be out of step with the next field header.
                  await iprot.ReadListEndAsync(cancellationToken);
                }
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 43:
              if (field.Type == global::Thrift.Protocol.Entities.TType.Byte) {
                // ReadByteAsync gives a signed byte, so the stored range is -128 to 127.
                WirelessChannel = await iprot.ReadByteAsync(cancellationToken);
                isset_wirelessChannel = true;
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 44:
              if (field.Type == global::Thrift.Protocol.Entities.TType.Byte) {
                WirelessPan = await iprot.ReadByteAsync(cancellationToken);
                isset_wirelessPan = true;
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 45:
              if (field.Type == global::Thrift.Protocol.Entities.TType.Byte) {
                BeeperVolume = await iprot.ReadByteAsync(cancellationToken);
                isset_beeperVolume = true;
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 46:
              if (field.Type == global::Thrift.Protocol.Entities.TType.Bool) {
                Use24HourClock = await iprot.ReadBoolAsync(cancellationToken);
                isset_use24HourClock = true;
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 47:
              if (field.Type == global::Thrift.Protocol.Entities.TType.Bool) {
                ShowSecondsOnTimeOfDay = await iprot.ReadBoolAsync(cancellationToken);
                isset_showSecondsOnTimeOfDay = true;
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 48:
              if (field.Type == global::Thrift.Protocol.Entities.TType.Bool) {
                DisableStartReactionForBackstroke = await iprot.ReadBoolAsync(cancellationToken);
                isset_disableStartReactionForBackstroke = true;
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 49:
              if (field.Type == global::Thrift.Protocol.Entities.TType.Bool) {
                // From field 49 on, every case assigns through a flag-raising setter and has no
                // local flag, so none of these fields can make the read fail by being absent.
                EnableWireless = await iprot.ReadBoolAsync(cancellationToken);
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 50:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I32) {
                DefaultFarEndLaneMapping = (ThriftLaneMapping)await iprot.ReadI32Async(cancellationToken);
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 51:
              if (field.Type == global::Thrift.Protocol.Entities.TType.Bool) {
                DefaultScoreboardPhasingEnabled = await iprot.ReadBoolAsync(cancellationToken);
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 52:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I64) {
                DefaultScoreboardPhasingTime = await iprot.ReadI64Async(cancellationToken);
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 53:
              if (field.Type == global::Thrift.Protocol.Entities.TType.Bool) {
                DefaultScoreboardSingleLineIncludePlaceOrder = await iprot.ReadBoolAsync(cancellationToken);
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 54:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I32) {
                DefaultScoreboardSingleLineStepCount = await iprot.ReadI32Async(cancellationToken);
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 55:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I64) {
                DefaultScoreboardSingleLineStepTime = await iprot.ReadI64Async(cancellationToken);
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 56:
              if (field.Type == global::Thrift.Protocol.Entities.TType.String) {
                // Sets the flag even when the string read is empty. An empty string is non-null,
                // so it is written back on the next WriteAsync.
                DefaultSingleLineScoreboardModuleListString = await iprot.ReadStringAsync(cancellationToken);
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 57:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I32) {
                DefaultNearEndCableHarnessLaneMapping = (ThriftLaneMapping)await iprot.ReadI32Async(cancellationToken);
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 58:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I32) {
                DefaultFarEndCableHarnessLaneMapping = (ThriftLaneMapping)await iprot.ReadI32Async(cancellationToken);
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 59:
              if (field.Type == global::Thrift.Protocol.Entities.TType.Bool) {
                OnlyUseBackstrokeStartReactionForBackstrokeEvents = await iprot.ReadBoolAsync(cancellationToken);
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 60:
              if (field.Type == global::Thrift.Protocol.Entities.TType.Bool) {
                MissedTouchWarning = await iprot.ReadBoolAsync(cancellationToken);
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 61:
              if (field.Type == global::Thrift.Protocol.Entities.TType.String) {
                NearEndAdvancedLaneMappingString = await iprot.ReadStringAsync(cancellationToken);
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 62:
              if (field.Type == global::Thrift.Protocol.Entities.TType.String) {
                FarEndAdvancedLaneMappingString = await iprot.ReadStringAsync(cancellationToken);
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 63:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I32) {
                BlueSquarePrimaryPool = await iprot.ReadI32Async(cancellationToken);
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 64:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I32) {
                BlackDiamondPrimaryPool = await iprot.ReadI32Async(cancellationToken);
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 65:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I32) {
                BlueSquareOutputProtocol = (ThriftScoreboardOutputProtocol)await iprot.ReadI32Async(cancellationToken);
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 66:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I32) {
                BlackDiamondOutputProtocol = (ThriftScoreboardOutputProtocol)await iprot.ReadI32Async(cancellationToken);
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 67:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I32) {
                TimerStartInputPool = await iprot.ReadI32Async(cancellationToken);
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 68:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I32) {
                TimerStartInputEnd = (ThriftTimingEventEnd)await iprot.ReadI32Async(cancellationToken);
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 69:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I32) {
                TimerStartInputSpeedLightSegment = await iprot.ReadI32Async(cancellationToken);
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 70:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I32) {
                NearEndCableHarnessPool = await iprot.ReadI32Async(cancellationToken);
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 71:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I32) {
                FarEndCableHarnessPool = await iprot.ReadI32Async(cancellationToken);
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 72:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I32) {
                NearEndCableHarnessEnd = (ThriftTimingEventEnd)await iprot.ReadI32Async(cancellationToken);
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 73:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I32) {
                FarEndCableHarnessEnd = (ThriftTimingEventEnd)await iprot.ReadI32Async(cancellationToken);
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 74:
              if (field.Type == global::Thrift.Protocol.Entities.TType.I32) {
                // Field 74 is the last known number. Any higher number falls through to the
                // default case.
                MMAlphaUdpServiceMode = (ThriftMMAlphaUdpServiceMode)await iprot.ReadI32Async(cancellationToken);
              } else { 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            // Unknown field numbers, such as 75 or 0, are skipped with their whole value, so a
            // peer that sends extra fields does not break reading.
            default: 
              // SkipAsync uses the wire type to know how much to consume, including nested lists
              // or structs, which keeps the stream aligned for the next field header.
              await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              break;
          }

          // Every field, whether read or skipped, is closed before the next header is read.
          await iprot.ReadFieldEndAsync(cancellationToken);
        }

        // Required-field validation runs only after the whole struct has been consumed. The
        // protocol is therefore past this record even when one of the exceptions below is thrown.
        await iprot.ReadStructEndAsync(cancellationToken);
        // The required checks run in field-number order, so when several fields are missing, the
        // lowest missing number is the one whose check throws. The exception carries only
        // INVALID_DATA, not the field's name.
        if (!isset_backupButtonAdjustment)
          throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
        if (!isset_backupComparisonInterval)
          throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
        if (!isset_clearLanesOnNextRace)
          throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
        // Enum fields count as present once any i32 arrives, including values that match no named
        // member.
        if (!isset_defaultPoolUnit)
          throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
        if (!isset_defaultFirstLane)
          throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
        if (!isset_defaultLaneMapping)
          throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
        if (!isset_defaultLanesInPool)
          throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
        if (!isset_defaultPoolLength)
          throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
        if (!isset_emulateTenLaneNumber)
          throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
        if (!isset_evenLengthRaceStartEnd)
          throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
        if (!isset_farEndPadDelay)
          throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
        if (!isset_farEndPrimaryFinish)
          throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
        if (!isset_farEndRelayJudgingDevice)
          throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
        if (!isset_lengthsCountDirection)
          throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
        if (!isset_timingResolution)
          throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
        if (!isset_moduleOrder)
          throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
        if (!isset_modulesUsed)
          throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
        if (!isset_nameCasing)
          throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
        if (!isset_nameFormat)
          throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
        if (!isset_nearEndPadDelay)
          throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
        if (!isset_nearEndPrimaryFinish)
          throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
        if (!isset_nearEndRelayJudgingDevice)
          throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
        if (!isset_oddLengthRaceStartEnd)
          throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
        if (!isset_padDelayAtStart)
          throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
        if (!isset_paperSize)
          throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
        if (!isset_postIntermediatePlaces)
          throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
        if (!isset_printSponsorMessage)
          throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
        if (!isset_promoteInputsFarEnd)
          throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
        if (!isset_promoteInputsNearEnd)
          throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
        if (!isset_recordBackupSplits)
          throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
        if (!isset_recordFlag)
          throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
        if (!isset_relayJudgingInterval)
          throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
        if (!isset_scoreboardIntensity)
          throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
        if (!isset_scoreboardSplits)
          throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
        if (!isset_showStartReactionTimes)
          throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
        if (!isset_splitDisplayTime1)
          throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
        if (!isset_splitDisplayTime2)
          throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
        if (!isset_EnableAnimations)
          throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
        if (!isset_AutomaticallyAdjustLaneMalfunction)
          throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
        // Field 41 is the last required field before the optional list at 42. Field 42 has no
        // check here because it is optional.
        if (!isset_GoverningBody)
          throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
        // The sbyte fields 43 to 45 are required as well. A value of 0 counts as present once the
        // field has appeared with the Byte type.
        if (!isset_wirelessChannel)
          throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
        if (!isset_wirelessPan)
          throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
        if (!isset_beeperVolume)
          throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
        if (!isset_use24HourClock)
          throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
        if (!isset_showSecondsOnTimeOfDay)
          throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
        // The last required check is field 48. Fields 49 to 74 are optional and are never
        // validated.
        if (!isset_disableStartReactionForBackstroke)
          throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
      }
      finally
      {
        // Runs on both normal return and exception, undoing the increment made at the start of the
        // method.
        iprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Writes this instance as a Thrift struct in ascending field-number order. Required fields are
    /// always written from their current values. Optional fields are written only when flagged, and
    /// references only when they are also non-null. No validation is done, so values that were
    /// never assigned go out as their defaults.
    /// </summary>
    public async global::System.Threading.Tasks.Task WriteAsync(global::Thrift.Protocol.TProtocol oprot, global::System.Threading.CancellationToken cancellationToken) {
      // Raises the protocol's nesting depth for the duration of the write. The decrement is in
      // finally, so a failed write does not leave it raised.
      oprot.IncrementRecursionDepth();
      try
      {
        // The struct name passed in the header is the type's own name.
        var struc = new global::Thrift.Protocol.Entities.TStruct("ThriftSwimmingSettings");
        await oprot.WriteStructBeginAsync(struc, cancellationToken);
        // One TField is reused for every field. Name, Type and ID are overwritten before each
        // WriteFieldBeginAsync, so each new field must set all three or it would carry a stale
        // value from the previous field.
        var field = new global::Thrift.Protocol.Entities.TField();
        // Required fields start here and are written with no condition. For example, a
        // default-constructed instance writes field 1 as i64 0.
        field.Name = "backupButtonAdjustment";
        field.Type = global::Thrift.Protocol.Entities.TType.I64;
        field.ID = 1;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI64Async(BackupButtonAdjustment, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "backupComparisonInterval";
        field.Type = global::Thrift.Protocol.Entities.TType.I64;
        field.ID = 2;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI64Async(BackupComparisonInterval, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "clearLanesOnNextRace";
        field.Type = global::Thrift.Protocol.Entities.TType.Bool;
        field.ID = 3;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(ClearLanesOnNextRace, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "defaultPoolUnit";
        field.Type = global::Thrift.Protocol.Entities.TType.I32;
        field.ID = 4;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        // Enums are converted to their underlying int for the i32 wire type, which is the reverse
        // of the cast in ReadAsync.
        await oprot.WriteI32Async((int)DefaultPoolUnit, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        // Optional strings need both a raised flag and a non-null value. Assigning null through
        // the setter raises the flag, yet the field is still omitted, and a reader then sees it as
        // absent.
        if (DefaultAlwaysOffLanesString != null && __isset.defaultAlwaysOffLanesString) {
          field.Name = "defaultAlwaysOffLanesString";
          field.Type = global::Thrift.Protocol.Entities.TType.String;
          field.ID = 5;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteStringAsync(DefaultAlwaysOffLanesString, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        field.Name = "defaultFirstLane";
        field.Type = global::Thrift.Protocol.Entities.TType.I32;
        field.ID = 6;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)DefaultFirstLane, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "defaultLaneMapping";
        field.Type = global::Thrift.Protocol.Entities.TType.I32;
        field.ID = 7;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)DefaultLaneMapping, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "defaultLanesInPool";
        field.Type = global::Thrift.Protocol.Entities.TType.I32;
        field.ID = 8;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async(DefaultLanesInPool, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "defaultPoolLength";
        field.Type = global::Thrift.Protocol.Entities.TType.I32;
        field.ID = 9;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async(DefaultPoolLength, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "emulateTenLaneNumber";
        field.Type = global::Thrift.Protocol.Entities.TType.Bool;
        field.ID = 10;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(EmulateTenLaneNumber, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "evenLengthRaceStartEnd";
        field.Type = global::Thrift.Protocol.Entities.TType.I32;
        field.ID = 11;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)EvenLengthRaceStartEnd, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "farEndPadDelay";
        field.Type = global::Thrift.Protocol.Entities.TType.I64;
        field.ID = 12;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI64Async(FarEndPadDelay, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "farEndPrimaryFinish";
        field.Type = global::Thrift.Protocol.Entities.TType.I32;
        field.ID = 13;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)FarEndPrimaryFinish, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "farEndRelayJudgingDevice";
        field.Type = global::Thrift.Protocol.Entities.TType.I32;
        field.ID = 14;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)FarEndRelayJudgingDevice, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "lengthsCountDirection";
        field.Type = global::Thrift.Protocol.Entities.TType.I32;
        field.ID = 15;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)LengthsCountDirection, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "timingResolution";
        field.Type = global::Thrift.Protocol.Entities.TType.I32;
        field.ID = 16;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)TimingResolution, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "moduleOrder";
        field.Type = global::Thrift.Protocol.Entities.TType.I32;
        field.ID = 17;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)ModuleOrder, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "modulesUsed";
        field.Type = global::Thrift.Protocol.Entities.TType.I32;
        field.ID = 18;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async(ModulesUsed, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "nameCasing";
        field.Type = global::Thrift.Protocol.Entities.TType.I32;
        field.ID = 19;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)NameCasing, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "nameFormat";
        field.Type = global::Thrift.Protocol.Entities.TType.I32;
        field.ID = 20;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)NameFormat, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "nearEndPadDelay";
        field.Type = global::Thrift.Protocol.Entities.TType.I64;
        field.ID = 21;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI64Async(NearEndPadDelay, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "nearEndPrimaryFinish";
        field.Type = global::Thrift.Protocol.Entities.TType.I32;
        field.ID = 22;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)NearEndPrimaryFinish, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "nearEndRelayJudgingDevice";
        field.Type = global::Thrift.Protocol.Entities.TType.I32;
        field.ID = 23;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)NearEndRelayJudgingDevice, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "oddLengthRaceStartEnd";
        field.Type = global::Thrift.Protocol.Entities.TType.I32;
        field.ID = 24;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)OddLengthRaceStartEnd, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "padDelayAtStart";
        field.Type = global::Thrift.Protocol.Entities.TType.I64;
        field.ID = 25;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI64Async(PadDelayAtStart, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "paperSize";
        field.Type = global::Thrift.Protocol.Entities.TType.I32;
        field.ID = 26;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)PaperSize, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "postIntermediatePlaces";
        field.Type = global::Thrift.Protocol.Entities.TType.Bool;
        field.ID = 27;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(PostIntermediatePlaces, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "printSponsorMessage";
        field.Type = global::Thrift.Protocol.Entities.TType.Bool;
        field.ID = 28;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(PrintSponsorMessage, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "promoteInputsFarEnd";
        field.Type = global::Thrift.Protocol.Entities.TType.Bool;
        field.ID = 29;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(PromoteInputsFarEnd, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "promoteInputsNearEnd";
        field.Type = global::Thrift.Protocol.Entities.TType.Bool;
        field.ID = 30;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(PromoteInputsNearEnd, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "recordBackupSplits";
        field.Type = global::Thrift.Protocol.Entities.TType.Bool;
        field.ID = 31;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(RecordBackupSplits, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "recordFlag";
        field.Type = global::Thrift.Protocol.Entities.TType.I32;
        field.ID = 32;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)RecordFlag, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "relayJudgingInterval";
        field.Type = global::Thrift.Protocol.Entities.TType.I64;
        field.ID = 33;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI64Async(RelayJudgingInterval, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "scoreboardIntensity";
        field.Type = global::Thrift.Protocol.Entities.TType.I32;
        field.ID = 34;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async(ScoreboardIntensity, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "scoreboardSplits";
        field.Type = global::Thrift.Protocol.Entities.TType.I32;
        field.ID = 35;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)ScoreboardSplits, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "showStartReactionTimes";
        field.Type = global::Thrift.Protocol.Entities.TType.Bool;
        field.ID = 36;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(ShowStartReactionTimes, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "splitDisplayTime1";
        field.Type = global::Thrift.Protocol.Entities.TType.I64;
        field.ID = 37;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI64Async(SplitDisplayTime1, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "splitDisplayTime2";
        field.Type = global::Thrift.Protocol.Entities.TType.I64;
        field.ID = 38;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI64Async(SplitDisplayTime2, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "EnableAnimations";
        field.Type = global::Thrift.Protocol.Entities.TType.Bool;
        field.ID = 39;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(EnableAnimations, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "AutomaticallyAdjustLaneMalfunction";
        field.Type = global::Thrift.Protocol.Entities.TType.Bool;
        field.ID = 40;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(AutomaticallyAdjustLaneMalfunction, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "GoverningBody";
        field.Type = global::Thrift.Protocol.Entities.TType.I32;
        field.ID = 41;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)GoverningBody, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        // A flagged list is written with Struct as the element type and Mappings.Count as the
        // count, so a flagged empty list goes out as field 42 with zero elements.
        if (Mappings != null && __isset.mappings) {
          field.Name = "mappings";
          field.Type = global::Thrift.Protocol.Entities.TType.List;
          field.ID = 42;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteListBeginAsync(new global::Thrift.Protocol.Entities.TList((global::Thrift.Protocol.Entities.TType.Struct), Mappings.Count), cancellationToken);
          // Each element writes its own struct body. The number written must match the count in
          // the list header, which ReadAsync uses to decide how many elements to read.
          foreach (ThriftScoreboardMapping _iter44 in Mappings)
          {
            await _iter44.WriteAsync(oprot, cancellationToken);
          }
          // The list end is written before the field end, in the same order ReadAsync reads them.
          await oprot.WriteListEndAsync(cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        field.Name = "wirelessChannel";
        field.Type = global::Thrift.Protocol.Entities.TType.Byte;
        field.ID = 43;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        // Written as a single signed byte, matching ReadByteAsync on the other side.
        await oprot.WriteByteAsync(WirelessChannel, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "wirelessPan";
        field.Type = global::Thrift.Protocol.Entities.TType.Byte;
        field.ID = 44;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteByteAsync(WirelessPan, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "beeperVolume";
        field.Type = global::Thrift.Protocol.Entities.TType.Byte;
        field.ID = 45;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteByteAsync(BeeperVolume, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "use24HourClock";
        field.Type = global::Thrift.Protocol.Entities.TType.Bool;
        field.ID = 46;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(Use24HourClock, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "showSecondsOnTimeOfDay";
        field.Type = global::Thrift.Protocol.Entities.TType.Bool;
        field.ID = 47;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(ShowSecondsOnTimeOfDay, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "disableStartReactionForBackstroke";
        field.Type = global::Thrift.Protocol.Entities.TType.Bool;
        field.ID = 48;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(DisableStartReactionForBackstroke, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        // Optional value-type fields depend on the flag alone. A flagged false is written as
        // false, and an unflagged field is left out, which makes a reader's flag for field 49 stay
        // false.
        if (__isset.enableWireless) {
          field.Name = "enableWireless";
          field.Type = global::Thrift.Protocol.Entities.TType.Bool;
          field.ID = 49;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteBoolAsync(EnableWireless, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.defaultFarEndLaneMapping) {
          field.Name = "defaultFarEndLaneMapping";
          field.Type = global::Thrift.Protocol.Entities.TType.I32;
          field.ID = 50;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI32Async((int)DefaultFarEndLaneMapping, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.defaultScoreboardPhasingEnabled) {
          field.Name = "defaultScoreboardPhasingEnabled";
          field.Type = global::Thrift.Protocol.Entities.TType.Bool;
          field.ID = 51;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteBoolAsync(DefaultScoreboardPhasingEnabled, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.defaultScoreboardPhasingTime) {
          field.Name = "defaultScoreboardPhasingTime";
          field.Type = global::Thrift.Protocol.Entities.TType.I64;
          field.ID = 52;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI64Async(DefaultScoreboardPhasingTime, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.defaultScoreboardSingleLineIncludePlaceOrder) {
          field.Name = "defaultScoreboardSingleLineIncludePlaceOrder";
          field.Type = global::Thrift.Protocol.Entities.TType.Bool;
          field.ID = 53;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteBoolAsync(DefaultScoreboardSingleLineIncludePlaceOrder, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.defaultScoreboardSingleLineStepCount) {
          field.Name = "defaultScoreboardSingleLineStepCount";
          field.Type = global::Thrift.Protocol.Entities.TType.I32;
          field.ID = 54;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI32Async(DefaultScoreboardSingleLineStepCount, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.defaultScoreboardSingleLineStepTime) {
          field.Name = "defaultScoreboardSingleLineStepTime";
          field.Type = global::Thrift.Protocol.Entities.TType.I64;
          field.ID = 55;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI64Async(DefaultScoreboardSingleLineStepTime, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        // This is the second optional string field that needs both the flag and a non-null value.
        if (DefaultSingleLineScoreboardModuleListString != null && __isset.defaultSingleLineScoreboardModuleListString) {
          field.Name = "defaultSingleLineScoreboardModuleListString";
          field.Type = global::Thrift.Protocol.Entities.TType.String;
          field.ID = 56;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteStringAsync(DefaultSingleLineScoreboardModuleListString, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.defaultNearEndCableHarnessLaneMapping) {
          field.Name = "defaultNearEndCableHarnessLaneMapping";
          field.Type = global::Thrift.Protocol.Entities.TType.I32;
          field.ID = 57;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI32Async((int)DefaultNearEndCableHarnessLaneMapping, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.defaultFarEndCableHarnessLaneMapping) {
          field.Name = "defaultFarEndCableHarnessLaneMapping";
          field.Type = global::Thrift.Protocol.Entities.TType.I32;
          field.ID = 58;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI32Async((int)DefaultFarEndCableHarnessLaneMapping, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.OnlyUseBackstrokeStartReactionForBackstrokeEvents) {
          field.Name = "OnlyUseBackstrokeStartReactionForBackstrokeEvents";
          field.Type = global::Thrift.Protocol.Entities.TType.Bool;
          field.ID = 59;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteBoolAsync(OnlyUseBackstrokeStartReactionForBackstrokeEvents, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.missedTouchWarning) {
          field.Name = "missedTouchWarning";
          field.Type = global::Thrift.Protocol.Entities.TType.Bool;
          field.ID = 60;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteBoolAsync(MissedTouchWarning, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (NearEndAdvancedLaneMappingString != null && __isset.NearEndAdvancedLaneMappingString) {
          field.Name = "NearEndAdvancedLaneMappingString";
          field.Type = global::Thrift.Protocol.Entities.TType.String;
          field.ID = 61;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteStringAsync(NearEndAdvancedLaneMappingString, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (FarEndAdvancedLaneMappingString != null && __isset.FarEndAdvancedLaneMappingString) {
          field.Name = "FarEndAdvancedLaneMappingString";
          field.Type = global::Thrift.Protocol.Entities.TType.String;
          field.ID = 62;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteStringAsync(FarEndAdvancedLaneMappingString, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        // Field 63 goes out when flagged even if its value is 0, because only the flag is checked.
        if (__isset.BlueSquarePrimaryPool) {
          field.Name = "BlueSquarePrimaryPool";
          field.Type = global::Thrift.Protocol.Entities.TType.I32;
          field.ID = 63;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI32Async(BlueSquarePrimaryPool, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.BlackDiamondPrimaryPool) {
          field.Name = "BlackDiamondPrimaryPool";
          field.Type = global::Thrift.Protocol.Entities.TType.I32;
          field.ID = 64;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI32Async(BlackDiamondPrimaryPool, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.BlueSquareOutputProtocol) {
          field.Name = "BlueSquareOutputProtocol";
          field.Type = global::Thrift.Protocol.Entities.TType.I32;
          field.ID = 65;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI32Async((int)BlueSquareOutputProtocol, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.BlackDiamondOutputProtocol) {
          field.Name = "BlackDiamondOutputProtocol";
          field.Type = global::Thrift.Protocol.Entities.TType.I32;
          field.ID = 66;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI32Async((int)BlackDiamondOutputProtocol, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.TimerStartInputPool) {
          field.Name = "TimerStartInputPool";
          field.Type = global::Thrift.Protocol.Entities.TType.I32;
          field.ID = 67;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI32Async(TimerStartInputPool, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.TimerStartInputEnd) {
          field.Name = "TimerStartInputEnd";
          field.Type = global::Thrift.Protocol.Entities.TType.I32;
          field.ID = 68;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI32Async((int)TimerStartInputEnd, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.TimerStartInputSpeedLightSegment) {
          field.Name = "TimerStartInputSpeedLightSegment";
          field.Type = global::Thrift.Protocol.Entities.TType.I32;
          field.ID = 69;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI32Async(TimerStartInputSpeedLightSegment, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.NearEndCableHarnessPool) {
          field.Name = "NearEndCableHarnessPool";
          field.Type = global::Thrift.Protocol.Entities.TType.I32;
          field.ID = 70;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI32Async(NearEndCableHarnessPool, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.FarEndCableHarnessPool) {
          field.Name = "FarEndCableHarnessPool";
          field.Type = global::Thrift.Protocol.Entities.TType.I32;
          field.ID = 71;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI32Async(FarEndCableHarnessPool, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.NearEndCableHarnessEnd) {
          field.Name = "NearEndCableHarnessEnd";
          field.Type = global::Thrift.Protocol.Entities.TType.I32;
          field.ID = 72;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI32Async((int)NearEndCableHarnessEnd, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.FarEndCableHarnessEnd) {
          field.Name = "FarEndCableHarnessEnd";
          field.Type = global::Thrift.Protocol.Entities.TType.I32;
          field.ID = 73;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI32Async((int)FarEndCableHarnessEnd, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.MMAlphaUdpServiceMode) {
          field.Name = "MMAlphaUdpServiceMode";
          field.Type = global::Thrift.Protocol.Entities.TType.I32;
          field.ID = 74;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI32Async((int)MMAlphaUdpServiceMode, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        // The Stop marker is what ends the field loop in ReadAsync. Without it a reader would take
        // the following bytes as another field header.
        await oprot.WriteFieldStopAsync(cancellationToken);
        // Closes the struct that was opened at the start of the method.
        await oprot.WriteStructEndAsync(cancellationToken);
      }
      finally
      {
        // Undoes the depth increment on every path out of the method.
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Builds a new instance field by field. Required values are assigned through their
    /// auto-properties. Each optional value is assigned only when its flag is set, and non-null for
    /// references, and its flag is then copied separately so the copy's flags mirror the source's.
    /// </summary>
    public ThriftSwimmingSettings DeepCopy() {
      var tmp56 = new ThriftSwimmingSettings();
      tmp56.BackupButtonAdjustment = this.BackupButtonAdjustment;
      tmp56.BackupComparisonInterval = this.BackupComparisonInterval;
      tmp56.ClearLanesOnNextRace = this.ClearLanesOnNextRace;
      tmp56.DefaultPoolUnit = this.DefaultPoolUnit;
      // The string is assigned by reference, and it is skipped when it is null or unflagged.
      if (DefaultAlwaysOffLanesString != null && __isset.defaultAlwaysOffLanesString) {
        tmp56.DefaultAlwaysOffLanesString = this.DefaultAlwaysOffLanesString;
      }
      // Copying the flag after the guarded assignment makes the copy match the source even in edge
      // cases. If the source flag is true but the string is null, the assignment is skipped and
      // this line still raises the flag. If the source flag is false, it stores false over a flag
      // that is already false.
      tmp56.__isset.defaultAlwaysOffLanesString = this.__isset.defaultAlwaysOffLanesString;
      tmp56.DefaultFirstLane = this.DefaultFirstLane;
      tmp56.DefaultLaneMapping = this.DefaultLaneMapping;
      tmp56.DefaultLanesInPool = this.DefaultLanesInPool;
      tmp56.DefaultPoolLength = this.DefaultPoolLength;
      tmp56.EmulateTenLaneNumber = this.EmulateTenLaneNumber;
      tmp56.EvenLengthRaceStartEnd = this.EvenLengthRaceStartEnd;
      tmp56.FarEndPadDelay = this.FarEndPadDelay;
      tmp56.FarEndPrimaryFinish = this.FarEndPrimaryFinish;
      tmp56.FarEndRelayJudgingDevice = this.FarEndRelayJudgingDevice;
      tmp56.LengthsCountDirection = this.LengthsCountDirection;
      tmp56.TimingResolution = this.TimingResolution;
      tmp56.ModuleOrder = this.ModuleOrder;
      tmp56.ModulesUsed = this.ModulesUsed;
      tmp56.NameCasing = this.NameCasing;
      tmp56.NameFormat = this.NameFormat;
      tmp56.NearEndPadDelay = this.NearEndPadDelay;
      tmp56.NearEndPrimaryFinish = this.NearEndPrimaryFinish;
      tmp56.NearEndRelayJudgingDevice = this.NearEndRelayJudgingDevice;
      tmp56.OddLengthRaceStartEnd = this.OddLengthRaceStartEnd;
      tmp56.PadDelayAtStart = this.PadDelayAtStart;
      tmp56.PaperSize = this.PaperSize;
      tmp56.PostIntermediatePlaces = this.PostIntermediatePlaces;
      tmp56.PrintSponsorMessage = this.PrintSponsorMessage;
      tmp56.PromoteInputsFarEnd = this.PromoteInputsFarEnd;
      tmp56.PromoteInputsNearEnd = this.PromoteInputsNearEnd;
      tmp56.RecordBackupSplits = this.RecordBackupSplits;
      tmp56.RecordFlag = this.RecordFlag;
      tmp56.RelayJudgingInterval = this.RelayJudgingInterval;
      tmp56.ScoreboardIntensity = this.ScoreboardIntensity;
      tmp56.ScoreboardSplits = this.ScoreboardSplits;
      tmp56.ShowStartReactionTimes = this.ShowStartReactionTimes;
      tmp56.SplitDisplayTime1 = this.SplitDisplayTime1;
      tmp56.SplitDisplayTime2 = this.SplitDisplayTime2;
      tmp56.EnableAnimations = this.EnableAnimations;
      tmp56.AutomaticallyAdjustLaneMalfunction = this.AutomaticallyAdjustLaneMalfunction;
      tmp56.GoverningBody = this.GoverningBody;
      if (Mappings != null && __isset.mappings) {
        // Calls DeepCopy on the list instead of assigning the same list reference.
        tmp56.Mappings = this.Mappings.DeepCopy();
      }
      // Preserves a flagged null list as flagged null in the copy. Equals needs this, because it
      // compares flags before values.
      tmp56.__isset.mappings = this.__isset.mappings;
      tmp56.WirelessChannel = this.WirelessChannel;
      tmp56.WirelessPan = this.WirelessPan;
      tmp56.BeeperVolume = this.BeeperVolume;
      tmp56.Use24HourClock = this.Use24HourClock;
      tmp56.ShowSecondsOnTimeOfDay = this.ShowSecondsOnTimeOfDay;
      tmp56.DisableStartReactionForBackstroke = this.DisableStartReactionForBackstroke;
      // For value-type optional fields the setter would already raise the copy's flag, so the
      // explicit flag copy that follows matters only for an unflagged source, where it keeps the
      // copy's flag false.
      if (__isset.enableWireless) {
        tmp56.EnableWireless = this.EnableWireless;
      }
      // Without this, an unflagged source would produce an unflagged copy anyway. The line keeps
      // every optional field handled the same way.
      tmp56.__isset.enableWireless = this.__isset.enableWireless;
      if (__isset.defaultFarEndLaneMapping) {
        tmp56.DefaultFarEndLaneMapping = this.DefaultFarEndLaneMapping;
      }
      tmp56.__isset.defaultFarEndLaneMapping = this.__isset.defaultFarEndLaneMapping;
      if (__isset.defaultScoreboardPhasingEnabled) {
        tmp56.DefaultScoreboardPhasingEnabled = this.DefaultScoreboardPhasingEnabled;
      }
      tmp56.__isset.defaultScoreboardPhasingEnabled = this.__isset.defaultScoreboardPhasingEnabled;
      if (__isset.defaultScoreboardPhasingTime) {
        tmp56.DefaultScoreboardPhasingTime = this.DefaultScoreboardPhasingTime;
      }
      tmp56.__isset.defaultScoreboardPhasingTime = this.__isset.defaultScoreboardPhasingTime;
      if (__isset.defaultScoreboardSingleLineIncludePlaceOrder) {
        tmp56.DefaultScoreboardSingleLineIncludePlaceOrder = this.DefaultScoreboardSingleLineIncludePlaceOrder;
      }
      tmp56.__isset.defaultScoreboardSingleLineIncludePlaceOrder = this.__isset.defaultScoreboardSingleLineIncludePlaceOrder;
      if (__isset.defaultScoreboardSingleLineStepCount) {
        tmp56.DefaultScoreboardSingleLineStepCount = this.DefaultScoreboardSingleLineStepCount;
      }
      tmp56.__isset.defaultScoreboardSingleLineStepCount = this.__isset.defaultScoreboardSingleLineStepCount;
      if (__isset.defaultScoreboardSingleLineStepTime) {
        tmp56.DefaultScoreboardSingleLineStepTime = this.DefaultScoreboardSingleLineStepTime;
      }
      tmp56.__isset.defaultScoreboardSingleLineStepTime = this.__isset.defaultScoreboardSingleLineStepTime;
      if (DefaultSingleLineScoreboardModuleListString != null && __isset.defaultSingleLineScoreboardModuleListString) {
        tmp56.DefaultSingleLineScoreboardModuleListString = this.DefaultSingleLineScoreboardModuleListString;
      }
      tmp56.__isset.defaultSingleLineScoreboardModuleListString = this.__isset.defaultSingleLineScoreboardModuleListString;
      if (__isset.defaultNearEndCableHarnessLaneMapping) {
        tmp56.DefaultNearEndCableHarnessLaneMapping = this.DefaultNearEndCableHarnessLaneMapping;
      }
      tmp56.__isset.defaultNearEndCableHarnessLaneMapping = this.__isset.defaultNearEndCableHarnessLaneMapping;
      if (__isset.defaultFarEndCableHarnessLaneMapping) {
        tmp56.DefaultFarEndCableHarnessLaneMapping = this.DefaultFarEndCableHarnessLaneMapping;
      }
      tmp56.__isset.defaultFarEndCableHarnessLaneMapping = this.__isset.defaultFarEndCableHarnessLaneMapping;
      if (__isset.OnlyUseBackstrokeStartReactionForBackstrokeEvents) {
        tmp56.OnlyUseBackstrokeStartReactionForBackstrokeEvents = this.OnlyUseBackstrokeStartReactionForBackstrokeEvents;
      }
      tmp56.__isset.OnlyUseBackstrokeStartReactionForBackstrokeEvents = this.__isset.OnlyUseBackstrokeStartReactionForBackstrokeEvents;
      if (__isset.missedTouchWarning) {
        tmp56.MissedTouchWarning = this.MissedTouchWarning;
      }
      tmp56.__isset.missedTouchWarning = this.__isset.missedTouchWarning;
      if (NearEndAdvancedLaneMappingString != null && __isset.NearEndAdvancedLaneMappingString) {
        tmp56.NearEndAdvancedLaneMappingString = this.NearEndAdvancedLaneMappingString;
      }
      tmp56.__isset.NearEndAdvancedLaneMappingString = this.__isset.NearEndAdvancedLaneMappingString;
      if (FarEndAdvancedLaneMappingString != null && __isset.FarEndAdvancedLaneMappingString) {
        tmp56.FarEndAdvancedLaneMappingString = this.FarEndAdvancedLaneMappingString;
      }
      tmp56.__isset.FarEndAdvancedLaneMappingString = this.__isset.FarEndAdvancedLaneMappingString;
      if (__isset.BlueSquarePrimaryPool) {
        tmp56.BlueSquarePrimaryPool = this.BlueSquarePrimaryPool;
      }
      tmp56.__isset.BlueSquarePrimaryPool = this.__isset.BlueSquarePrimaryPool;
      if (__isset.BlackDiamondPrimaryPool) {
        tmp56.BlackDiamondPrimaryPool = this.BlackDiamondPrimaryPool;
      }
      tmp56.__isset.BlackDiamondPrimaryPool = this.__isset.BlackDiamondPrimaryPool;
      if (__isset.BlueSquareOutputProtocol) {
        tmp56.BlueSquareOutputProtocol = this.BlueSquareOutputProtocol;
      }
      tmp56.__isset.BlueSquareOutputProtocol = this.__isset.BlueSquareOutputProtocol;
      if (__isset.BlackDiamondOutputProtocol) {
        tmp56.BlackDiamondOutputProtocol = this.BlackDiamondOutputProtocol;
      }
      tmp56.__isset.BlackDiamondOutputProtocol = this.__isset.BlackDiamondOutputProtocol;
      if (__isset.TimerStartInputPool) {
        tmp56.TimerStartInputPool = this.TimerStartInputPool;
      }
      tmp56.__isset.TimerStartInputPool = this.__isset.TimerStartInputPool;
      if (__isset.TimerStartInputEnd) {
        tmp56.TimerStartInputEnd = this.TimerStartInputEnd;
      }
      tmp56.__isset.TimerStartInputEnd = this.__isset.TimerStartInputEnd;
      if (__isset.TimerStartInputSpeedLightSegment) {
        tmp56.TimerStartInputSpeedLightSegment = this.TimerStartInputSpeedLightSegment;
      }
      tmp56.__isset.TimerStartInputSpeedLightSegment = this.__isset.TimerStartInputSpeedLightSegment;
      if (__isset.NearEndCableHarnessPool) {
        tmp56.NearEndCableHarnessPool = this.NearEndCableHarnessPool;
      }
      tmp56.__isset.NearEndCableHarnessPool = this.__isset.NearEndCableHarnessPool;
      if (__isset.FarEndCableHarnessPool) {
        tmp56.FarEndCableHarnessPool = this.FarEndCableHarnessPool;
      }
      tmp56.__isset.FarEndCableHarnessPool = this.__isset.FarEndCableHarnessPool;
      if (__isset.NearEndCableHarnessEnd) {
        tmp56.NearEndCableHarnessEnd = this.NearEndCableHarnessEnd;
      }
      tmp56.__isset.NearEndCableHarnessEnd = this.__isset.NearEndCableHarnessEnd;
      if (__isset.FarEndCableHarnessEnd) {
        tmp56.FarEndCableHarnessEnd = this.FarEndCableHarnessEnd;
      }
      tmp56.__isset.FarEndCableHarnessEnd = this.__isset.FarEndCableHarnessEnd;
      if (__isset.MMAlphaUdpServiceMode) {
        tmp56.MMAlphaUdpServiceMode = this.MMAlphaUdpServiceMode;
      }
      tmp56.__isset.MMAlphaUdpServiceMode = this.__isset.MMAlphaUdpServiceMode;
      // The copy shares no __isset storage with the source, because the struct is held by value in
      // each instance.
      return tmp56;
    }

    /// <summary>
    /// Two instances are equal when every required value matches and each optional field has the
    /// same flag on both sides. An optional field's value is compared only where that flag is true.
    /// </summary>
    public override bool Equals(object that) {
      // Returns false for null and for any other type, so equality never throws on a foreign
      // argument.
      if (!(that is ThriftSwimmingSettings other)) return false;
      // The same reference is equal without comparing any fields.
      if (ReferenceEquals(this, other)) return true;
      // Required fields use Object.Equals, which compares the boxed values by value. For an
      // optional field the flags must match first. If both flags are false the stored values are
      // ignored, so two instances with different unflagged values still compare equal. A flagged
      // null string on both sides compares equal. Mappings is compared with TCollections.Equals
      // rather than by list reference.
      return System.Object.Equals(BackupButtonAdjustment, other.BackupButtonAdjustment)
        && System.Object.Equals(BackupComparisonInterval, other.BackupComparisonInterval)
        && System.Object.Equals(ClearLanesOnNextRace, other.ClearLanesOnNextRace)
        && System.Object.Equals(DefaultPoolUnit, other.DefaultPoolUnit)
        && ((__isset.defaultAlwaysOffLanesString == other.__isset.defaultAlwaysOffLanesString) && ((!__isset.defaultAlwaysOffLanesString) || (System.Object.Equals(DefaultAlwaysOffLanesString, other.DefaultAlwaysOffLanesString))))
        && System.Object.Equals(DefaultFirstLane, other.DefaultFirstLane)
        && System.Object.Equals(DefaultLaneMapping, other.DefaultLaneMapping)
        && System.Object.Equals(DefaultLanesInPool, other.DefaultLanesInPool)
        && System.Object.Equals(DefaultPoolLength, other.DefaultPoolLength)
        && System.Object.Equals(EmulateTenLaneNumber, other.EmulateTenLaneNumber)
        && System.Object.Equals(EvenLengthRaceStartEnd, other.EvenLengthRaceStartEnd)
        && System.Object.Equals(FarEndPadDelay, other.FarEndPadDelay)
        && System.Object.Equals(FarEndPrimaryFinish, other.FarEndPrimaryFinish)
        && System.Object.Equals(FarEndRelayJudgingDevice, other.FarEndRelayJudgingDevice)
        && System.Object.Equals(LengthsCountDirection, other.LengthsCountDirection)
        && System.Object.Equals(TimingResolution, other.TimingResolution)
        && System.Object.Equals(ModuleOrder, other.ModuleOrder)
        && System.Object.Equals(ModulesUsed, other.ModulesUsed)
        && System.Object.Equals(NameCasing, other.NameCasing)
        && System.Object.Equals(NameFormat, other.NameFormat)
        && System.Object.Equals(NearEndPadDelay, other.NearEndPadDelay)
        && System.Object.Equals(NearEndPrimaryFinish, other.NearEndPrimaryFinish)
        && System.Object.Equals(NearEndRelayJudgingDevice, other.NearEndRelayJudgingDevice)
        && System.Object.Equals(OddLengthRaceStartEnd, other.OddLengthRaceStartEnd)
        && System.Object.Equals(PadDelayAtStart, other.PadDelayAtStart)
        && System.Object.Equals(PaperSize, other.PaperSize)
        && System.Object.Equals(PostIntermediatePlaces, other.PostIntermediatePlaces)
        && System.Object.Equals(PrintSponsorMessage, other.PrintSponsorMessage)
        && System.Object.Equals(PromoteInputsFarEnd, other.PromoteInputsFarEnd)
        && System.Object.Equals(PromoteInputsNearEnd, other.PromoteInputsNearEnd)
        && System.Object.Equals(RecordBackupSplits, other.RecordBackupSplits)
        && System.Object.Equals(RecordFlag, other.RecordFlag)
        && System.Object.Equals(RelayJudgingInterval, other.RelayJudgingInterval)
        && System.Object.Equals(ScoreboardIntensity, other.ScoreboardIntensity)
        && System.Object.Equals(ScoreboardSplits, other.ScoreboardSplits)
        && System.Object.Equals(ShowStartReactionTimes, other.ShowStartReactionTimes)
        && System.Object.Equals(SplitDisplayTime1, other.SplitDisplayTime1)
        && System.Object.Equals(SplitDisplayTime2, other.SplitDisplayTime2)
        && System.Object.Equals(EnableAnimations, other.EnableAnimations)
        && System.Object.Equals(AutomaticallyAdjustLaneMalfunction, other.AutomaticallyAdjustLaneMalfunction)
        && System.Object.Equals(GoverningBody, other.GoverningBody)
        && ((__isset.mappings == other.__isset.mappings) && ((!__isset.mappings) || (global::Thrift.Collections.TCollections.Equals(Mappings, other.Mappings))))
        && System.Object.Equals(WirelessChannel, other.WirelessChannel)
        && System.Object.Equals(WirelessPan, other.WirelessPan)
        && System.Object.Equals(BeeperVolume, other.BeeperVolume)
        && System.Object.Equals(Use24HourClock, other.Use24HourClock)
        && System.Object.Equals(ShowSecondsOnTimeOfDay, other.ShowSecondsOnTimeOfDay)
        && System.Object.Equals(DisableStartReactionForBackstroke, other.DisableStartReactionForBackstroke)
        && ((__isset.enableWireless == other.__isset.enableWireless) && ((!__isset.enableWireless) || (System.Object.Equals(EnableWireless, other.EnableWireless))))
        && ((__isset.defaultFarEndLaneMapping == other.__isset.defaultFarEndLaneMapping) && ((!__isset.defaultFarEndLaneMapping) || (System.Object.Equals(DefaultFarEndLaneMapping, other.DefaultFarEndLaneMapping))))
        && ((__isset.defaultScoreboardPhasingEnabled == other.__isset.defaultScoreboardPhasingEnabled) && ((!__isset.defaultScoreboardPhasingEnabled) || (System.Object.Equals(DefaultScoreboardPhasingEnabled, other.DefaultScoreboardPhasingEnabled))))
        && ((__isset.defaultScoreboardPhasingTime == other.__isset.defaultScoreboardPhasingTime) && ((!__isset.defaultScoreboardPhasingTime) || (System.Object.Equals(DefaultScoreboardPhasingTime, other.DefaultScoreboardPhasingTime))))
        && ((__isset.defaultScoreboardSingleLineIncludePlaceOrder == other.__isset.defaultScoreboardSingleLineIncludePlaceOrder) && ((!__isset.defaultScoreboardSingleLineIncludePlaceOrder) || (System.Object.Equals(DefaultScoreboardSingleLineIncludePlaceOrder, other.DefaultScoreboardSingleLineIncludePlaceOrder))))
        && ((__isset.defaultScoreboardSingleLineStepCount == other.__isset.defaultScoreboardSingleLineStepCount) && ((!__isset.defaultScoreboardSingleLineStepCount) || (System.Object.Equals(DefaultScoreboardSingleLineStepCount, other.DefaultScoreboardSingleLineStepCount))))
        && ((__isset.defaultScoreboardSingleLineStepTime == other.__isset.defaultScoreboardSingleLineStepTime) && ((!__isset.defaultScoreboardSingleLineStepTime) || (System.Object.Equals(DefaultScoreboardSingleLineStepTime, other.DefaultScoreboardSingleLineStepTime))))
        && ((__isset.defaultSingleLineScoreboardModuleListString == other.__isset.defaultSingleLineScoreboardModuleListString) && ((!__isset.defaultSingleLineScoreboardModuleListString) || (System.Object.Equals(DefaultSingleLineScoreboardModuleListString, other.DefaultSingleLineScoreboardModuleListString))))
        && ((__isset.defaultNearEndCableHarnessLaneMapping == other.__isset.defaultNearEndCableHarnessLaneMapping) && ((!__isset.defaultNearEndCableHarnessLaneMapping) || (System.Object.Equals(DefaultNearEndCableHarnessLaneMapping, other.DefaultNearEndCableHarnessLaneMapping))))
        && ((__isset.defaultFarEndCableHarnessLaneMapping == other.__isset.defaultFarEndCableHarnessLaneMapping) && ((!__isset.defaultFarEndCableHarnessLaneMapping) || (System.Object.Equals(DefaultFarEndCableHarnessLaneMapping, other.DefaultFarEndCableHarnessLaneMapping))))
        && ((__isset.OnlyUseBackstrokeStartReactionForBackstrokeEvents == other.__isset.OnlyUseBackstrokeStartReactionForBackstrokeEvents) && ((!__isset.OnlyUseBackstrokeStartReactionForBackstrokeEvents) || (System.Object.Equals(OnlyUseBackstrokeStartReactionForBackstrokeEvents, other.OnlyUseBackstrokeStartReactionForBackstrokeEvents))))
        && ((__isset.missedTouchWarning == other.__isset.missedTouchWarning) && ((!__isset.missedTouchWarning) || (System.Object.Equals(MissedTouchWarning, other.MissedTouchWarning))))
        && ((__isset.NearEndAdvancedLaneMappingString == other.__isset.NearEndAdvancedLaneMappingString) && ((!__isset.NearEndAdvancedLaneMappingString) || (System.Object.Equals(NearEndAdvancedLaneMappingString, other.NearEndAdvancedLaneMappingString))))
        && ((__isset.FarEndAdvancedLaneMappingString == other.__isset.FarEndAdvancedLaneMappingString) && ((!__isset.FarEndAdvancedLaneMappingString) || (System.Object.Equals(FarEndAdvancedLaneMappingString, other.FarEndAdvancedLaneMappingString))))
        && ((__isset.BlueSquarePrimaryPool == other.__isset.BlueSquarePrimaryPool) && ((!__isset.BlueSquarePrimaryPool) || (System.Object.Equals(BlueSquarePrimaryPool, other.BlueSquarePrimaryPool))))
        && ((__isset.BlackDiamondPrimaryPool == other.__isset.BlackDiamondPrimaryPool) && ((!__isset.BlackDiamondPrimaryPool) || (System.Object.Equals(BlackDiamondPrimaryPool, other.BlackDiamondPrimaryPool))))
        && ((__isset.BlueSquareOutputProtocol == other.__isset.BlueSquareOutputProtocol) && ((!__isset.BlueSquareOutputProtocol) || (System.Object.Equals(BlueSquareOutputProtocol, other.BlueSquareOutputProtocol))))
        && ((__isset.BlackDiamondOutputProtocol == other.__isset.BlackDiamondOutputProtocol) && ((!__isset.BlackDiamondOutputProtocol) || (System.Object.Equals(BlackDiamondOutputProtocol, other.BlackDiamondOutputProtocol))))
        && ((__isset.TimerStartInputPool == other.__isset.TimerStartInputPool) && ((!__isset.TimerStartInputPool) || (System.Object.Equals(TimerStartInputPool, other.TimerStartInputPool))))
        && ((__isset.TimerStartInputEnd == other.__isset.TimerStartInputEnd) && ((!__isset.TimerStartInputEnd) || (System.Object.Equals(TimerStartInputEnd, other.TimerStartInputEnd))))
        && ((__isset.TimerStartInputSpeedLightSegment == other.__isset.TimerStartInputSpeedLightSegment) && ((!__isset.TimerStartInputSpeedLightSegment) || (System.Object.Equals(TimerStartInputSpeedLightSegment, other.TimerStartInputSpeedLightSegment))))
        && ((__isset.NearEndCableHarnessPool == other.__isset.NearEndCableHarnessPool) && ((!__isset.NearEndCableHarnessPool) || (System.Object.Equals(NearEndCableHarnessPool, other.NearEndCableHarnessPool))))
        && ((__isset.FarEndCableHarnessPool == other.__isset.FarEndCableHarnessPool) && ((!__isset.FarEndCableHarnessPool) || (System.Object.Equals(FarEndCableHarnessPool, other.FarEndCableHarnessPool))))
        && ((__isset.NearEndCableHarnessEnd == other.__isset.NearEndCableHarnessEnd) && ((!__isset.NearEndCableHarnessEnd) || (System.Object.Equals(NearEndCableHarnessEnd, other.NearEndCableHarnessEnd))))
        && ((__isset.FarEndCableHarnessEnd == other.__isset.FarEndCableHarnessEnd) && ((!__isset.FarEndCableHarnessEnd) || (System.Object.Equals(FarEndCableHarnessEnd, other.FarEndCableHarnessEnd))))
        && ((__isset.MMAlphaUdpServiceMode == other.__isset.MMAlphaUdpServiceMode) && ((!__isset.MMAlphaUdpServiceMode) || (System.Object.Equals(MMAlphaUdpServiceMode, other.MMAlphaUdpServiceMode))));
    }

    /// <summary>
    /// Combines the values that Equals compares into one int, in field-number order, using
    /// multiply-and-add. Optional fields contribute only when flagged, and references only when
    /// also non-null. This matches Equals ignoring unflagged values, so instances that compare
    /// equal also hash alike.
    /// </summary>
    public override int GetHashCode() {
      // The starting value is 157, and each step multiplies the running value by 397 and adds the
      // next field's hash.
      int hashcode = 157;
      // Unchecked lets the repeated multiplication wrap around on overflow instead of throwing,
      // even in a build with overflow checking turned on.
      unchecked {
        // For example, the first step gives 157 * 397 = 62329. Adding the hash of a long value 5,
        // which is 5, gives 62334. The next step starts from 62334 * 397 = 24746598. Because each
        // step multiplies first, swapping the values of two fields generally changes the result.
        hashcode = (hashcode * 397) + BackupButtonAdjustment.GetHashCode();
        hashcode = (hashcode * 397) + BackupComparisonInterval.GetHashCode();
        hashcode = (hashcode * 397) + ClearLanesOnNextRace.GetHashCode();
        hashcode = (hashcode * 397) + DefaultPoolUnit.GetHashCode();
        // A flagged null string is skipped here, and Equals treats two flagged nulls as equal, so
        // those instances still get the same hash.
        if (DefaultAlwaysOffLanesString != null && __isset.defaultAlwaysOffLanesString) {
          hashcode = (hashcode * 397) + DefaultAlwaysOffLanesString.GetHashCode();
        }
        hashcode = (hashcode * 397) + DefaultFirstLane.GetHashCode();
        hashcode = (hashcode * 397) + DefaultLaneMapping.GetHashCode();
        hashcode = (hashcode * 397) + DefaultLanesInPool.GetHashCode();
        hashcode = (hashcode * 397) + DefaultPoolLength.GetHashCode();
        hashcode = (hashcode * 397) + EmulateTenLaneNumber.GetHashCode();
        hashcode = (hashcode * 397) + EvenLengthRaceStartEnd.GetHashCode();
        hashcode = (hashcode * 397) + FarEndPadDelay.GetHashCode();
        hashcode = (hashcode * 397) + FarEndPrimaryFinish.GetHashCode();
        hashcode = (hashcode * 397) + FarEndRelayJudgingDevice.GetHashCode();
        hashcode = (hashcode * 397) + LengthsCountDirection.GetHashCode();
        hashcode = (hashcode * 397) + TimingResolution.GetHashCode();
        hashcode = (hashcode * 397) + ModuleOrder.GetHashCode();
        hashcode = (hashcode * 397) + ModulesUsed.GetHashCode();
        hashcode = (hashcode * 397) + NameCasing.GetHashCode();
        hashcode = (hashcode * 397) + NameFormat.GetHashCode();
        hashcode = (hashcode * 397) + NearEndPadDelay.GetHashCode();
        hashcode = (hashcode * 397) + NearEndPrimaryFinish.GetHashCode();
        hashcode = (hashcode * 397) + NearEndRelayJudgingDevice.GetHashCode();
        hashcode = (hashcode * 397) + OddLengthRaceStartEnd.GetHashCode();
        hashcode = (hashcode * 397) + PadDelayAtStart.GetHashCode();
        hashcode = (hashcode * 397) + PaperSize.GetHashCode();
        hashcode = (hashcode * 397) + PostIntermediatePlaces.GetHashCode();
        hashcode = (hashcode * 397) + PrintSponsorMessage.GetHashCode();
        hashcode = (hashcode * 397) + PromoteInputsFarEnd.GetHashCode();
        hashcode = (hashcode * 397) + PromoteInputsNearEnd.GetHashCode();
        hashcode = (hashcode * 397) + RecordBackupSplits.GetHashCode();
        hashcode = (hashcode * 397) + RecordFlag.GetHashCode();
        hashcode = (hashcode * 397) + RelayJudgingInterval.GetHashCode();
        hashcode = (hashcode * 397) + ScoreboardIntensity.GetHashCode();
        hashcode = (hashcode * 397) + ScoreboardSplits.GetHashCode();
        hashcode = (hashcode * 397) + ShowStartReactionTimes.GetHashCode();
        hashcode = (hashcode * 397) + SplitDisplayTime1.GetHashCode();
        hashcode = (hashcode * 397) + SplitDisplayTime2.GetHashCode();
        hashcode = (hashcode * 397) + EnableAnimations.GetHashCode();
        hashcode = (hashcode * 397) + AutomaticallyAdjustLaneMalfunction.GetHashCode();
        hashcode = (hashcode * 397) + GoverningBody.GetHashCode();
        if (Mappings != null && __isset.mappings) {
          // The list is hashed with TCollections.GetHashCode, to pair with the TCollections.Equals
          // comparison in Equals.
          hashcode = (hashcode * 397) + global::Thrift.Collections.TCollections.GetHashCode(Mappings);
        }
        hashcode = (hashcode * 397) + WirelessChannel.GetHashCode();
        hashcode = (hashcode * 397) + WirelessPan.GetHashCode();
        hashcode = (hashcode * 397) + BeeperVolume.GetHashCode();
        hashcode = (hashcode * 397) + Use24HourClock.GetHashCode();
        hashcode = (hashcode * 397) + ShowSecondsOnTimeOfDay.GetHashCode();
        hashcode = (hashcode * 397) + DisableStartReactionForBackstroke.GetHashCode();
        // An unflagged optional value adds nothing, so it cannot make two instances that Equals
        // considers equal hash differently.
        if (__isset.enableWireless) {
          hashcode = (hashcode * 397) + EnableWireless.GetHashCode();
        }
        if (__isset.defaultFarEndLaneMapping) {
          hashcode = (hashcode * 397) + DefaultFarEndLaneMapping.GetHashCode();
        }
        if (__isset.defaultScoreboardPhasingEnabled) {
          hashcode = (hashcode * 397) + DefaultScoreboardPhasingEnabled.GetHashCode();
        }
        if (__isset.defaultScoreboardPhasingTime) {
          hashcode = (hashcode * 397) + DefaultScoreboardPhasingTime.GetHashCode();
        }
        if (__isset.defaultScoreboardSingleLineIncludePlaceOrder) {
          hashcode = (hashcode * 397) + DefaultScoreboardSingleLineIncludePlaceOrder.GetHashCode();
        }
        if (__isset.defaultScoreboardSingleLineStepCount) {
          hashcode = (hashcode * 397) + DefaultScoreboardSingleLineStepCount.GetHashCode();
        }
        if (__isset.defaultScoreboardSingleLineStepTime) {
          hashcode = (hashcode * 397) + DefaultScoreboardSingleLineStepTime.GetHashCode();
        }
        if (DefaultSingleLineScoreboardModuleListString != null && __isset.defaultSingleLineScoreboardModuleListString) {
          hashcode = (hashcode * 397) + DefaultSingleLineScoreboardModuleListString.GetHashCode();
        }
        if (__isset.defaultNearEndCableHarnessLaneMapping) {
          hashcode = (hashcode * 397) + DefaultNearEndCableHarnessLaneMapping.GetHashCode();
        }
        if (__isset.defaultFarEndCableHarnessLaneMapping) {
          hashcode = (hashcode * 397) + DefaultFarEndCableHarnessLaneMapping.GetHashCode();
        }
        if (__isset.OnlyUseBackstrokeStartReactionForBackstrokeEvents) {
          hashcode = (hashcode * 397) + OnlyUseBackstrokeStartReactionForBackstrokeEvents.GetHashCode();
        }
        if (__isset.missedTouchWarning) {
          hashcode = (hashcode * 397) + MissedTouchWarning.GetHashCode();
        }
        if (NearEndAdvancedLaneMappingString != null && __isset.NearEndAdvancedLaneMappingString) {
          hashcode = (hashcode * 397) + NearEndAdvancedLaneMappingString.GetHashCode();
        }
        if (FarEndAdvancedLaneMappingString != null && __isset.FarEndAdvancedLaneMappingString) {
          hashcode = (hashcode * 397) + FarEndAdvancedLaneMappingString.GetHashCode();
        }
        if (__isset.BlueSquarePrimaryPool) {
          hashcode = (hashcode * 397) + BlueSquarePrimaryPool.GetHashCode();
        }
        if (__isset.BlackDiamondPrimaryPool) {
          hashcode = (hashcode * 397) + BlackDiamondPrimaryPool.GetHashCode();
        }
        if (__isset.BlueSquareOutputProtocol) {
          hashcode = (hashcode * 397) + BlueSquareOutputProtocol.GetHashCode();
        }
        if (__isset.BlackDiamondOutputProtocol) {
          hashcode = (hashcode * 397) + BlackDiamondOutputProtocol.GetHashCode();
        }
        if (__isset.TimerStartInputPool) {
          hashcode = (hashcode * 397) + TimerStartInputPool.GetHashCode();
        }
        if (__isset.TimerStartInputEnd) {
          hashcode = (hashcode * 397) + TimerStartInputEnd.GetHashCode();
        }
        if (__isset.TimerStartInputSpeedLightSegment) {
          hashcode = (hashcode * 397) + TimerStartInputSpeedLightSegment.GetHashCode();
        }
        if (__isset.NearEndCableHarnessPool) {
          hashcode = (hashcode * 397) + NearEndCableHarnessPool.GetHashCode();
        }
        if (__isset.FarEndCableHarnessPool) {
          hashcode = (hashcode * 397) + FarEndCableHarnessPool.GetHashCode();
        }
        if (__isset.NearEndCableHarnessEnd) {
          hashcode = (hashcode * 397) + NearEndCableHarnessEnd.GetHashCode();
        }
        if (__isset.FarEndCableHarnessEnd) {
          hashcode = (hashcode * 397) + FarEndCableHarnessEnd.GetHashCode();
        }
        if (__isset.MMAlphaUdpServiceMode) {
          hashcode = (hashcode * 397) + MMAlphaUdpServiceMode.GetHashCode();
        }
      }
      // The result depends on mutable properties, so an instance's hash changes whenever a
      // compared field or flag changes.
      return hashcode;
    }

    /// <summary>
    /// Builds a one-line text form listing the required values, plus the optional values whose
    /// flags are set, in field-number order. Each value is appended through a
    /// ToString(StringBuilder) extension call rather than by string concatenation.
    /// </summary>
    public override string ToString() {
      var __sb = new global::System.Text.StringBuilder("ThriftSwimmingSettings(");
      __sb.Append(", BackupButtonAdjustment: ");
      BackupButtonAdjustment.ToString(__sb);
      __sb.Append(", BackupComparisonInterval: ");
      BackupComparisonInterval.ToString(__sb);
      __sb.Append(", ClearLanesOnNextRace: ");
      ClearLanesOnNextRace.ToString(__sb);
      __sb.Append(", DefaultPoolUnit: ");
      DefaultPoolUnit.ToString(__sb);
      // The optional string appears only when it is flagged and non-null, the same condition
      // WriteAsync uses.
      if (DefaultAlwaysOffLanesString != null && __isset.defaultAlwaysOffLanesString) {
        __sb.Append(", DefaultAlwaysOffLanesString: ");
        DefaultAlwaysOffLanesString.ToString(__sb);
      }
      __sb.Append(", DefaultFirstLane: ");
      DefaultFirstLane.ToString(__sb);
      __sb.Append(", DefaultLaneMapping: ");
      DefaultLaneMapping.ToString(__sb);
      __sb.Append(", DefaultLanesInPool: ");
      DefaultLanesInPool.ToString(__sb);
      __sb.Append(", DefaultPoolLength: ");
      DefaultPoolLength.ToString(__sb);
      __sb.Append(", EmulateTenLaneNumber: ");
      EmulateTenLaneNumber.ToString(__sb);
      __sb.Append(", EvenLengthRaceStartEnd: ");
      EvenLengthRaceStartEnd.ToString(__sb);
      __sb.Append(", FarEndPadDelay: ");
      FarEndPadDelay.ToString(__sb);
      __sb.Append(", FarEndPrimaryFinish: ");
      FarEndPrimaryFinish.ToString(__sb);
      __sb.Append(", FarEndRelayJudgingDevice: ");
      FarEndRelayJudgingDevice.ToString(__sb);
      __sb.Append(", LengthsCountDirection: ");
      LengthsCountDirection.ToString(__sb);
      __sb.Append(", TimingResolution: ");
      TimingResolution.ToString(__sb);
      __sb.Append(", ModuleOrder: ");
      ModuleOrder.ToString(__sb);
      __sb.Append(", ModulesUsed: ");
      ModulesUsed.ToString(__sb);
      __sb.Append(", NameCasing: ");
      NameCasing.ToString(__sb);
      __sb.Append(", NameFormat: ");
      NameFormat.ToString(__sb);
      __sb.Append(", NearEndPadDelay: ");
      NearEndPadDelay.ToString(__sb);
      __sb.Append(", NearEndPrimaryFinish: ");
      NearEndPrimaryFinish.ToString(__sb);
      __sb.Append(", NearEndRelayJudgingDevice: ");
      NearEndRelayJudgingDevice.ToString(__sb);
      __sb.Append(", OddLengthRaceStartEnd: ");
      OddLengthRaceStartEnd.ToString(__sb);
      __sb.Append(", PadDelayAtStart: ");
      PadDelayAtStart.ToString(__sb);
      __sb.Append(", PaperSize: ");
      PaperSize.ToString(__sb);
      __sb.Append(", PostIntermediatePlaces: ");
      PostIntermediatePlaces.ToString(__sb);
      __sb.Append(", PrintSponsorMessage: ");
      PrintSponsorMessage.ToString(__sb);
      __sb.Append(", PromoteInputsFarEnd: ");
      PromoteInputsFarEnd.ToString(__sb);
      __sb.Append(", PromoteInputsNearEnd: ");
      PromoteInputsNearEnd.ToString(__sb);
      __sb.Append(", RecordBackupSplits: ");
      RecordBackupSplits.ToString(__sb);
      __sb.Append(", RecordFlag: ");
      RecordFlag.ToString(__sb);
      __sb.Append(", RelayJudgingInterval: ");
      RelayJudgingInterval.ToString(__sb);
      __sb.Append(", ScoreboardIntensity: ");
      ScoreboardIntensity.ToString(__sb);
      __sb.Append(", ScoreboardSplits: ");
      ScoreboardSplits.ToString(__sb);
      __sb.Append(", ShowStartReactionTimes: ");
      ShowStartReactionTimes.ToString(__sb);
      __sb.Append(", SplitDisplayTime1: ");
      SplitDisplayTime1.ToString(__sb);
      __sb.Append(", SplitDisplayTime2: ");
      SplitDisplayTime2.ToString(__sb);
      __sb.Append(", EnableAnimations: ");
      EnableAnimations.ToString(__sb);
      __sb.Append(", AutomaticallyAdjustLaneMalfunction: ");
      AutomaticallyAdjustLaneMalfunction.ToString(__sb);
      __sb.Append(", GoverningBody: ");
      GoverningBody.ToString(__sb);
      // The list is printed only when it is flagged and non-null, so a flagged empty list still
      // appears.
      if (Mappings != null && __isset.mappings) {
        __sb.Append(", Mappings: ");
        Mappings.ToString(__sb);
      }
      __sb.Append(", WirelessChannel: ");
      WirelessChannel.ToString(__sb);
      __sb.Append(", WirelessPan: ");
      WirelessPan.ToString(__sb);
      __sb.Append(", BeeperVolume: ");
      BeeperVolume.ToString(__sb);
      __sb.Append(", Use24HourClock: ");
      Use24HourClock.ToString(__sb);
      __sb.Append(", ShowSecondsOnTimeOfDay: ");
      ShowSecondsOnTimeOfDay.ToString(__sb);
      __sb.Append(", DisableStartReactionForBackstroke: ");
      DisableStartReactionForBackstroke.ToString(__sb);
      // A flagged false still appears, so the text shows the same optional fields that WriteAsync
      // would send.
      if (__isset.enableWireless) {
        __sb.Append(", EnableWireless: ");
        EnableWireless.ToString(__sb);
      }
      if (__isset.defaultFarEndLaneMapping) {
        __sb.Append(", DefaultFarEndLaneMapping: ");
        DefaultFarEndLaneMapping.ToString(__sb);
      }
      if (__isset.defaultScoreboardPhasingEnabled) {
        __sb.Append(", DefaultScoreboardPhasingEnabled: ");
        DefaultScoreboardPhasingEnabled.ToString(__sb);
      }
      if (__isset.defaultScoreboardPhasingTime) {
        __sb.Append(", DefaultScoreboardPhasingTime: ");
        DefaultScoreboardPhasingTime.ToString(__sb);
      }
      if (__isset.defaultScoreboardSingleLineIncludePlaceOrder) {
        __sb.Append(", DefaultScoreboardSingleLineIncludePlaceOrder: ");
        DefaultScoreboardSingleLineIncludePlaceOrder.ToString(__sb);
      }
      if (__isset.defaultScoreboardSingleLineStepCount) {
        __sb.Append(", DefaultScoreboardSingleLineStepCount: ");
        DefaultScoreboardSingleLineStepCount.ToString(__sb);
      }
      if (__isset.defaultScoreboardSingleLineStepTime) {
        __sb.Append(", DefaultScoreboardSingleLineStepTime: ");
        DefaultScoreboardSingleLineStepTime.ToString(__sb);
      }
      if (DefaultSingleLineScoreboardModuleListString != null && __isset.defaultSingleLineScoreboardModuleListString) {
        __sb.Append(", DefaultSingleLineScoreboardModuleListString: ");
        DefaultSingleLineScoreboardModuleListString.ToString(__sb);
      }
      if (__isset.defaultNearEndCableHarnessLaneMapping) {
        __sb.Append(", DefaultNearEndCableHarnessLaneMapping: ");
        DefaultNearEndCableHarnessLaneMapping.ToString(__sb);
      }
      if (__isset.defaultFarEndCableHarnessLaneMapping) {
        __sb.Append(", DefaultFarEndCableHarnessLaneMapping: ");
        DefaultFarEndCableHarnessLaneMapping.ToString(__sb);
      }
      if (__isset.OnlyUseBackstrokeStartReactionForBackstrokeEvents) {
        __sb.Append(", OnlyUseBackstrokeStartReactionForBackstrokeEvents: ");
        OnlyUseBackstrokeStartReactionForBackstrokeEvents.ToString(__sb);
      }
      if (__isset.missedTouchWarning) {
        __sb.Append(", MissedTouchWarning: ");
        MissedTouchWarning.ToString(__sb);
      }
      if (NearEndAdvancedLaneMappingString != null && __isset.NearEndAdvancedLaneMappingString) {
        __sb.Append(", NearEndAdvancedLaneMappingString: ");
        NearEndAdvancedLaneMappingString.ToString(__sb);
      }
      if (FarEndAdvancedLaneMappingString != null && __isset.FarEndAdvancedLaneMappingString) {
        __sb.Append(", FarEndAdvancedLaneMappingString: ");
        FarEndAdvancedLaneMappingString.ToString(__sb);
      }
      if (__isset.BlueSquarePrimaryPool) {
        __sb.Append(", BlueSquarePrimaryPool: ");
        BlueSquarePrimaryPool.ToString(__sb);
      }
      if (__isset.BlackDiamondPrimaryPool) {
        __sb.Append(", BlackDiamondPrimaryPool: ");
        BlackDiamondPrimaryPool.ToString(__sb);
      }
      if (__isset.BlueSquareOutputProtocol) {
        __sb.Append(", BlueSquareOutputProtocol: ");
        BlueSquareOutputProtocol.ToString(__sb);
      }
      if (__isset.BlackDiamondOutputProtocol) {
        __sb.Append(", BlackDiamondOutputProtocol: ");
        BlackDiamondOutputProtocol.ToString(__sb);
      }
      if (__isset.TimerStartInputPool) {
        __sb.Append(", TimerStartInputPool: ");
        TimerStartInputPool.ToString(__sb);
      }
      if (__isset.TimerStartInputEnd) {
        __sb.Append(", TimerStartInputEnd: ");
        TimerStartInputEnd.ToString(__sb);
      }
      if (__isset.TimerStartInputSpeedLightSegment) {
        __sb.Append(", TimerStartInputSpeedLightSegment: ");
        TimerStartInputSpeedLightSegment.ToString(__sb);
      }
      if (__isset.NearEndCableHarnessPool) {
        __sb.Append(", NearEndCableHarnessPool: ");
        NearEndCableHarnessPool.ToString(__sb);
      }
      if (__isset.FarEndCableHarnessPool) {
        __sb.Append(", FarEndCableHarnessPool: ");
        FarEndCableHarnessPool.ToString(__sb);
      }
      if (__isset.NearEndCableHarnessEnd) {
        __sb.Append(", NearEndCableHarnessEnd: ");
        NearEndCableHarnessEnd.ToString(__sb);
      }
      if (__isset.FarEndCableHarnessEnd) {
        __sb.Append(", FarEndCableHarnessEnd: ");
        FarEndCableHarnessEnd.ToString(__sb);
      }
      if (__isset.MMAlphaUdpServiceMode) {
        __sb.Append(", MMAlphaUdpServiceMode: ");
        MMAlphaUdpServiceMode.ToString(__sb);
      }
      // Closes the parenthesis opened by the type name at the start.
      __sb.Append(')');
      // The text is built fresh on every call from the current values and flags.
      return __sb.ToString();
    }
  }

}
