/*
 * Holds one session's timing, pool and scoreboard settings as a Thrift struct and moves them to
 * and from any TProtocol. ReadAsync walks the incoming fields by numeric ID and stores each value
 * whose wire type matches. It skips everything else, and after the stop marker it rejects the
 * struct if any of the 51 required fields never arrived. WriteAsync emits the fields in ascending
 * ID order and leaves out null strings, a null list, and any of the five optional fields whose
 * flag in __isset is clear. Equals, GetHashCode, ToString and DeepCopy follow the same flags, so
 * the value of an unset optional field has no effect on them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.Messengers.Generated;
using LanviTia.Gen7.Swimming.Messengers;
using LanviTia.Gen7.Swimming.SharedData.Entities;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Protocol.Entities;
using Thrift.Protocol.Utilities;
using Thrift.Transport;
using Thrift.Transport.Client;
using Thrift.Transport.Server;
using Polly;


#pragma warning disable IDE0079
#pragma warning disable IDE0017
#pragma warning disable IDE0022
#nullable disable

namespace LanviTia.Gen7.Swimming.Thrift.Types
{
  /// <summary>
  /// Implements TBase so it can be read and written like any other Thrift struct. Each required
  /// property is a plain auto-property with no presence tracking, so its default (0, false, null or
  /// the enum's zero value) cannot be told apart from a value that was set on purpose.
  /// </summary>
  public class ThriftSessionSpecificSettings : TBase, TUnionBase
  {
    /// <summary>
    /// Backing store for field 56. It is private so that every assignment goes through the setter,
    /// which raises the presence flag.
    /// </summary>
    private string _FarEndAdvancedLaneMappingString;
    /// <summary>
    /// Backing store for field 52. An enum defaults to its zero value, so the field needs the
    /// separate flag in __isset to show whether it was ever set.
    /// </summary>
    private ThriftLaneMapping _farEndCableHarnessLaneMapping;
    private string _NearEndAdvancedLaneMappingString;
    private ThriftLaneMapping _nearEndCableHarnessLaneMapping;
    private bool _OnlyUseBackstrokeStartReactionForBackstrokeEvents;
    /// <summary>
    /// Presence flags for the optional fields 51, 52, 54, 55 and 56. This is a public mutable
    /// struct field, so it can be edited in place. For example,
    /// __isset.farEndCableHarnessLaneMapping = false makes WriteAsync, Equals, GetHashCode,
    /// ToString and DeepCopy treat field 52 as absent, while its stored value stays untouched.
    /// </summary>
    public Isset __isset;

    /// <summary>
    /// Field 2, a Thrift string, required by ReadAsync. WriteAsync leaves it out when it is null,
    /// so it must be non-null before writing if the output is to be read back by ReadAsync.
    /// </summary>
    public string AlwaysOffLanesString { get; set; }

    /// <summary>
    /// Field 3, a Thrift bool. It is required on read and always written, so false is sent
    /// explicitly rather than left out.
    /// </summary>
    public bool AutomaticallyAdjustLaneMalfunction { get; set; }

    /// <summary>
    /// Field 4, a signed 64-bit integer on the wire. It passes through unchanged in both
    /// directions, with no range check.
    /// </summary>
    public long BackupButtonAdjustment { get; set; }

    /// <summary>
    /// Field 5, I64, required. Like the other long settings it uses WriteI64Async and ReadI64Async,
    /// so the full signed 64-bit range round-trips.
    /// </summary>
    public long BackupComparisonInterval { get; set; }

    /// <summary>
    /// Field 6, bool, required. ReadAsync accepts it only when the peer tags it TType.Bool; with
    /// any other tag the value is skipped and the required check fails.
    /// </summary>
    public bool ClearLanesOnNextRace { get; set; }

    /// <summary>
    /// Field 7, bool, required, always written.
    /// </summary>
    public bool DisableStartReactionForBackstroke { get; set; }

    /// <summary>
    /// Field 8, bool, required, always written.
    /// </summary>
    public bool EmulateTenLaneNumber { get; set; }

    /// <summary>
    ///
    /// <seealso cref="ThriftTimingEventEnd"/>
    /// </summary>
    public ThriftTimingEventEnd EvenLengthRaceStartEnd { get; set; }

    /// <summary>
    /// Field 56, an optional string. Its getter simply returns the backing store; only the setter
    /// touches presence.
    /// </summary>
    public string FarEndAdvancedLaneMappingString
    {
      get
      {
        return _FarEndAdvancedLaneMappingString;
      }
      // Any assignment, even null, raises the flag. WriteAsync, GetHashCode, ToString and DeepCopy
      // also demand a non-null value. Equals looks only at the flag and then the values, so two
      // instances that both flagged a null are equal.
      set
      {
        // The flag is raised before the value is stored. The property offers no way to clear it;
        // clearing means assigning __isset.FarEndAdvancedLaneMappingString = false directly.
        __isset.FarEndAdvancedLaneMappingString = true;
        this._FarEndAdvancedLaneMappingString = value;
      }
    }

    /// <summary>
    ///
    /// <seealso cref="ThriftLaneMapping"/>
    /// </summary>
    public ThriftLaneMapping FarEndCableHarnessLaneMapping
    {
      get
      {
        return _farEndCableHarnessLaneMapping;
      }
      // Field 52, optional. The setter marks it present, and that mark is what makes WriteAsync
      // emit it; an instance built by either constructor leaves it absent.
      set
      {
        __isset.farEndCableHarnessLaneMapping = true;
        this._farEndCableHarnessLaneMapping = value;
      }
    }

    /// <summary>
    ///
    /// <seealso cref="ThriftLaneMapping"/>
    /// </summary>
    public ThriftLaneMapping FarEndLaneMapping { get; set; }

    /// <summary>
    /// Field 11, I64, required; field 23 (NearEndPadDelay) holds the matching near-end value.
    /// </summary>
    public long FarEndPadDelay { get; set; }

    /// <summary>
    ///
    /// <seealso cref="ThriftFinishType"/>
    /// </summary>
    public ThriftFinishType FarEndPrimaryFinish { get; set; }

    /// <summary>
    ///
    /// <seealso cref="ThriftTimingEventType"/>
    /// </summary>
    public ThriftTimingEventType FarEndRelayJudgingDevice { get; set; }

    /// <summary>
    ///
    /// <seealso cref="ThriftFirstLane"/>
    /// </summary>
    public ThriftFirstLane FirstLane { get; set; }

    /// <summary>
    /// Field 1, I32, required. It is the first field WriteAsync emits and is written without any
    /// condition, so 0 goes out if it was never assigned.
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// Field 55, an optional string, with the same presence rules as field 56.
    /// </summary>
    public string NearEndAdvancedLaneMappingString
    {
      get
      {
        return _NearEndAdvancedLaneMappingString;
      }
      set
      {
        // ReadAsync keeps no local flag for field 55, so assigning through this setter is also how
        // a received value gets marked present.
        __isset.NearEndAdvancedLaneMappingString = true;
        this._NearEndAdvancedLaneMappingString = value;
      }
    }

    /// <summary>
    ///
    /// <seealso cref="ThriftLaneMapping"/>
    /// </summary>
    public ThriftLaneMapping LaneMapping { get; set; }

    /// <summary>
    /// Field 16, I32, required. There is no range check on read or write, so zero or negative
    /// values pass through.
    /// </summary>
    public int LanesInPool { get; set; }

    /// <summary>
    ///
    /// <seealso cref="ThriftScoreboardLengthsCountDirection"/>
    /// </summary>
    public ThriftScoreboardLengthsCountDirection LengthsCountDirection { get; set; }

    /// <summary>
    /// Field 18, a list of ThriftScoreboardMapping structs. It is required on read and left out of
    /// the write when null. An empty list is written as a zero-length list and passes the read
    /// check, while null does not. Equals compares it through TCollections.Equals rather than by
    /// reference.
    /// </summary>
    public List<ThriftScoreboardMapping> Mappings { get; set; }

    /// <summary>
    /// Field 53, bool, required, even though its number falls among the optional fields 51 to 56.
    /// It is always written and always checked after reading.
    /// </summary>
    public bool MissedTouchWarning { get; set; }

    /// <summary>
    ///
    /// <seealso cref="ThriftScoreboardModuleOrder"/>
    /// </summary>
    public ThriftScoreboardModuleOrder ModuleOrder { get; set; }

    /// <summary>
    /// Field 20, I32, required, passed through unchanged.
    /// </summary>
    public int ModulesUsed { get; set; }

    /// <summary>
    ///
    /// <seealso cref="ThriftNameCasing"/>
    /// </summary>
    public ThriftNameCasing NameCasing { get; set; }

    /// <summary>
    ///
    /// <seealso cref="ThriftNameFormat"/>
    /// </summary>
    public ThriftNameFormat NameFormat { get; set; }

    /// <summary>
    ///
    /// <seealso cref="ThriftLaneMapping"/>
    /// </summary>
    public ThriftLaneMapping NearEndCableHarnessLaneMapping
    {
      get
      {
        return _nearEndCableHarnessLaneMapping;
      }
      // Field 51, optional. ReadAsync assigns through this setter, so a received value also raises
      // __isset.nearEndCableHarnessLaneMapping.
      set
      {
        __isset.nearEndCableHarnessLaneMapping = true;
        this._nearEndCableHarnessLaneMapping = value;
      }
    }

    /// <summary>
    /// Field 23, I64, required.
    /// </summary>
    public long NearEndPadDelay { get; set; }

    /// <summary>
    ///
    /// <seealso cref="ThriftFinishType"/>
    /// </summary>
    public ThriftFinishType NearEndPrimaryFinish { get; set; }

    /// <summary>
    ///
    /// <seealso cref="ThriftTimingEventType"/>
    /// </summary>
    public ThriftTimingEventType NearEndRelayJudgingDevice { get; set; }

    /// <summary>
    ///
    /// <seealso cref="ThriftTimingEventEnd"/>
    /// </summary>
    public ThriftTimingEventEnd OddLengthRaceStartEnd { get; set; }

    /// <summary>
    /// Field 54, an optional bool. Since bool defaults to false, the flag is the only way to tell a
    /// value never set from an explicit false. WriteAsync leaves it out when the flag is clear.
    /// Equals treats two unflagged instances as equal here, whatever values they store.
    /// </summary>
    public bool OnlyUseBackstrokeStartReactionForBackstrokeEvents
    {
      get
      {
        return _OnlyUseBackstrokeStartReactionForBackstrokeEvents;
      }
      set
      {
        // Every assignment marks field 54 present, including an assignment of false.
        __isset.OnlyUseBackstrokeStartReactionForBackstrokeEvents = true;
        this._OnlyUseBackstrokeStartReactionForBackstrokeEvents = value;
      }
    }

    /// <summary>
    /// Field 27, I64, required.
    /// </summary>
    public long PadDelayAtStart { get; set; }

    /// <summary>
    /// Field 28, I32, required. Nothing here ties it to PoolUnit (field 29); the two travel
    /// independently.
    /// </summary>
    public int PoolLength { get; set; }

    /// <summary>
    ///
    /// <seealso cref="ThriftPoolUnit"/>
    /// </summary>
    public ThriftPoolUnit PoolUnit { get; set; }

    /// <summary>
    /// Field 30, bool, required.
    /// </summary>
    public bool PostIntermediatePlaces { get; set; }

    /// <summary>
    /// Field 31, bool, required.
    /// </summary>
    public bool PromoteInputsFarEnd { get; set; }

    /// <summary>
    /// Field 32, bool, required.
    /// </summary>
    public bool PromoteInputsNearEnd { get; set; }

    /// <summary>
    /// Field 33, bool, required.
    /// </summary>
    public bool RecordBackupSplits { get; set; }

    /// <summary>
    ///
    /// <seealso cref="ThriftScoreboardRecordFlag"/>
    /// </summary>
    public ThriftScoreboardRecordFlag RecordFlag { get; set; }

    /// <summary>
    /// Field 35, I64, required.
    /// </summary>
    public long RelayJudgingInterval { get; set; }

    /// <summary>
    /// Field 36, I32, required, with no range check.
    /// </summary>
    public int ScoreboardIntensity { get; set; }

    /// <summary>
    /// Field 44, bool, required. Properties are declared in alphabetical order, not ID order;
    /// WriteAsync alone fixes the order on the wire.
    /// </summary>
    public bool ScoreboardPhasingEnabled { get; set; }

    /// <summary>
    /// Field 43, I64, required.
    /// </summary>
    public long ScoreboardPhasingTime { get; set; }

    /// <summary>
    /// Field 47, bool, required.
    /// </summary>
    public bool ScoreboardSingleLineIncludePlaceOrder { get; set; }

    /// <summary>
    /// Field 48, a string, required on read. As with field 2, WriteAsync leaves it out when null,
    /// so it needs a value before writing output meant for ReadAsync.
    /// </summary>
    public string ScoreboardSingleLineListString { get; set; }

    /// <summary>
    /// Field 46, I32, required.
    /// </summary>
    public int ScoreboardSingleLineStepCount { get; set; }

    /// <summary>
    /// Field 45, I64, required.
    /// </summary>
    public long ScoreboardSingleLineStepTime { get; set; }

    /// <summary>
    ///
    /// <seealso cref="ThriftScoreboardSplits"/>
    /// </summary>
    public ThriftScoreboardSplits ScoreboardSplits { get; set; }

    /// <summary>
    /// Field 42, I32, required. It is stored and compared apart from Id (field 1); both must
    /// arrive.
    /// </summary>
    public int SessionId { get; set; }

    /// <summary>
    /// Field 50, bool, required.
    /// </summary>
    public bool ShowSecondsOnTimeOfDay { get; set; }

    /// <summary>
    /// Field 38, bool, required.
    /// </summary>
    public bool ShowStartReactionTimes { get; set; }

    /// <summary>
    /// Field 39, I64, required.
    /// </summary>
    public long SplitDisplayTime1 { get; set; }

    /// <summary>
    /// Field 40, I64, required.
    /// </summary>
    public long SplitDisplayTime2 { get; set; }

    /// <summary>
    ///
    /// <seealso cref="ThriftTimingResolution"/>
    /// </summary>
    public ThriftTimingResolution TimingResolution { get; set; }

    /// <summary>
    /// Field 49, bool, required.
    /// </summary>
    public bool Use24HourClock { get; set; }

    /// <summary>
    /// Fills this instance from iprot. Fields may arrive in any order. A recognised ID is stored
    /// only if its wire type matches; everything else is consumed with TProtocolUtil.SkipAsync so
    /// the stream stays aligned. Values are assigned as they arrive, so when a required-field check
    /// throws at the end, the properties read so far are already set on this instance. Flags in
    /// __isset are never cleared first, so flags raised before the call survive it.
    /// </summary>
    public async Task ReadAsync(TProtocol iprot, CancellationToken cancellationToken)
    {
      // Raises the protocol's nesting counter for the duration of this struct; Thrift protocols
      // use it to cap how deeply nested reads may recurse, such as the ThriftScoreboardMapping
      // elements of field 18. The finally block lowers it again on every exit path.
      iprot.IncrementRecursionDepth();
      try
      {
        // One local flag per required field, 51 in all. They last only for this call and are
        // checked after the stop marker. The five optional fields have none here because their
        // setters record presence in __isset instead.
        bool isset_id = false;
        bool isset_alwaysOffLanesString = false;
        bool isset_automaticallyAdjustLaneMalfunction = false;
        bool isset_backupButtonAdjustment = false;
        bool isset_backupComparisonInterval = false;
        bool isset_clearLanesOnNextRace = false;
        bool isset_disableStartReactionForBackstroke = false;
        bool isset_emulateTenLaneNumber = false;
        bool isset_evenLengthRaceStartEnd = false;
        bool isset_farEndLaneMapping = false;
        bool isset_farEndPadDelay = false;
        bool isset_farEndPrimaryFinish = false;
        bool isset_farEndRelayJudgingDevice = false;
        bool isset_firstLane = false;
        bool isset_laneMapping = false;
        bool isset_lanesInPool = false;
        bool isset_lengthsCountDirection = false;
        bool isset_mappings = false;
        bool isset_moduleOrder = false;
        bool isset_modulesUsed = false;
        bool isset_nameCasing = false;
        bool isset_nameFormat = false;
        bool isset_nearEndPadDelay = false;
        bool isset_nearEndPrimaryFinish = false;
        bool isset_nearEndRelayJudgingDevice = false;
        bool isset_oddLengthRaceStartEnd = false;
        bool isset_padDelayAtStart = false;
        bool isset_poolLength = false;
        bool isset_poolUnit = false;
        bool isset_postIntermediatePlaces = false;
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
        bool isset_timingResolution = false;
        bool isset_SessionId = false;
        bool isset_scoreboardPhasingTime = false;
        bool isset_ScoreboardPhasingEnabled = false;
        bool isset_ScoreboardSingleLineStepTime = false;
        bool isset_ScoreboardSingleLineStepCount = false;
        bool isset_ScoreboardSingleLineIncludePlaceOrder = false;
        bool isset_ScoreboardSingleLineListString = false;
        bool isset_use24HourClock = false;
        bool isset_showSecondsOnTimeOfDay = false;
        bool isset_missedTouchWarning = false;
        TField field;
        // Must pair with ReadStructEndAsync after the loop so the protocol's per-struct
        // bookkeeping stays balanced.
        await iprot.ReadStructBeginAsync(cancellationToken);
        // Reads one field per pass. No field count is sent, so the loop ends only on TType.Stop or
        // when the protocol throws.
        while (true)
        {
          field = await iprot.ReadFieldBeginAsync(cancellationToken);
          // TType.Stop is the marker that WriteAsync emits through WriteFieldStopAsync; it carries
          // no field ID.
          if (field.Type == TType.Stop)
          {
            break;
          }

          // Dispatch uses the numeric ID only, never the name. Renaming a property or its wire
          // name leaves reading unchanged, while renumbering changes which property a value lands
          // in.
          switch (field.ID)
          {
            case 1:
              // The type is checked before reading. For example, a field 1 sent as I64 is skipped,
              // isset_id stays false, and the method throws INVALID_DATA after the loop.
              if (field.Type == TType.I32)
              {
                Id = await iprot.ReadI32Async(cancellationToken);
                isset_id = true;
              }
              else
              {
                // SkipAsync reads and discards the whole value of the given type, nested
                // containers included, so the next ReadFieldBeginAsync starts on a field boundary.
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 2:
              if (field.Type == TType.String)
              {
                // If field 2 appears twice, the later string overwrites the earlier one, and the
                // required flag is simply raised again.
                AlwaysOffLanesString = await iprot.ReadStringAsync(cancellationToken);
                isset_alwaysOffLanesString = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 3:
              if (field.Type == TType.Bool)
              {
                AutomaticallyAdjustLaneMalfunction = await iprot.ReadBoolAsync(cancellationToken);
                isset_automaticallyAdjustLaneMalfunction = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 4:
              if (field.Type == TType.I64)
              {
                // Field 4 must arrive as I64. An I32 carrying the same number is skipped rather
                // than widened.
                BackupButtonAdjustment = await iprot.ReadI64Async(cancellationToken);
                isset_backupButtonAdjustment = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 5:
              if (field.Type == TType.I64)
              {
                BackupComparisonInterval = await iprot.ReadI64Async(cancellationToken);
                isset_backupComparisonInterval = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 6:
              if (field.Type == TType.Bool)
              {
                ClearLanesOnNextRace = await iprot.ReadBoolAsync(cancellationToken);
                isset_clearLanesOnNextRace = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 7:
              if (field.Type == TType.Bool)
              {
                DisableStartReactionForBackstroke = await iprot.ReadBoolAsync(cancellationToken);
                isset_disableStartReactionForBackstroke = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 8:
              if (field.Type == TType.Bool)
              {
                EmulateTenLaneNumber = await iprot.ReadBoolAsync(cancellationToken);
                isset_emulateTenLaneNumber = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 9:
              if (field.Type == TType.I32)
              {
                // Enum values travel as I32 and are cast without validation, so a number with no
                // named member, for example 99, is stored as-is and written back unchanged.
                EvenLengthRaceStartEnd = (ThriftTimingEventEnd)await iprot.ReadI32Async(cancellationToken);
                isset_evenLengthRaceStartEnd = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 10:
              if (field.Type == TType.I32)
              {
                FarEndLaneMapping = (ThriftLaneMapping)await iprot.ReadI32Async(cancellationToken);
                isset_farEndLaneMapping = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 11:
              if (field.Type == TType.I64)
              {
                FarEndPadDelay = await iprot.ReadI64Async(cancellationToken);
                isset_farEndPadDelay = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 12:
              if (field.Type == TType.I32)
              {
                FarEndPrimaryFinish = (ThriftFinishType)await iprot.ReadI32Async(cancellationToken);
                isset_farEndPrimaryFinish = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 13:
              if (field.Type == TType.I32)
              {
                FarEndRelayJudgingDevice = (ThriftTimingEventType)await iprot.ReadI32Async(cancellationToken);
                isset_farEndRelayJudgingDevice = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 14:
              if (field.Type == TType.I32)
              {
                FirstLane = (ThriftFirstLane)await iprot.ReadI32Async(cancellationToken);
                isset_firstLane = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 15:
              if (field.Type == TType.I32)
              {
                LaneMapping = (ThriftLaneMapping)await iprot.ReadI32Async(cancellationToken);
                isset_laneMapping = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 16:
              if (field.Type == TType.I32)
              {
                LanesInPool = await iprot.ReadI32Async(cancellationToken);
                isset_lanesInPool = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 17:
              if (field.Type == TType.I32)
              {
                LengthsCountDirection = (ThriftScoreboardLengthsCountDirection)await iprot.ReadI32Async(cancellationToken);
                isset_lengthsCountDirection = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 18:
              if (field.Type == TType.List)
              {
                // The list header gives the element count. Elements are read as
                // ThriftScoreboardMapping structs without checking the header's element type.
                TList _list27 = await iprot.ReadListBeginAsync(cancellationToken);
                // A new list replaces any earlier one, so if field 18 appears twice only the
                // second list is kept. The capacity comes from the count the peer sent.
                Mappings = new List<ThriftScoreboardMapping>(_list27.Count);
                for (int _i28 = 0; _i28 < _list27.Count; ++_i28)
                {
                  // Each element is a new instance filled by its own ReadAsync on the same
                  // protocol, still inside this struct's raised nesting counter.
                  ThriftScoreboardMapping _elem29 = new ThriftScoreboardMapping();
                  await _elem29.ReadAsync(iprot, cancellationToken);
                  Mappings.Add(_elem29);
                }
                // ReadListEndAsync must follow the last element even for an empty list. The flag
                // is raised afterwards, so a zero-length list passes the required check.
                await iprot.ReadListEndAsync(cancellationToken);
                isset_mappings = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 19:
              if (field.Type == TType.I32)
              {
                ModuleOrder = (ThriftScoreboardModuleOrder)await iprot.ReadI32Async(cancellationToken);
                isset_moduleOrder = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 20:
              if (field.Type == TType.I32)
              {
                ModulesUsed = await iprot.ReadI32Async(cancellationToken);
                isset_modulesUsed = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 21:
              if (field.Type == TType.I32)
              {
                NameCasing = (ThriftNameCasing)await iprot.ReadI32Async(cancellationToken);
                isset_nameCasing = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 22:
              if (field.Type == TType.I32)
              {
                NameFormat = (ThriftNameFormat)await iprot.ReadI32Async(cancellationToken);
                isset_nameFormat = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 23:
              if (field.Type == TType.I64)
              {
                NearEndPadDelay = await iprot.ReadI64Async(cancellationToken);
                isset_nearEndPadDelay = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 24:
              if (field.Type == TType.I32)
              {
                NearEndPrimaryFinish = (ThriftFinishType)await iprot.ReadI32Async(cancellationToken);
                isset_nearEndPrimaryFinish = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 25:
              if (field.Type == TType.I32)
              {
                NearEndRelayJudgingDevice = (ThriftTimingEventType)await iprot.ReadI32Async(cancellationToken);
                isset_nearEndRelayJudgingDevice = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 26:
              if (field.Type == TType.I32)
              {
                OddLengthRaceStartEnd = (ThriftTimingEventEnd)await iprot.ReadI32Async(cancellationToken);
                isset_oddLengthRaceStartEnd = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 27:
              if (field.Type == TType.I64)
              {
                PadDelayAtStart = await iprot.ReadI64Async(cancellationToken);
                isset_padDelayAtStart = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 28:
              if (field.Type == TType.I32)
              {
                PoolLength = await iprot.ReadI32Async(cancellationToken);
                isset_poolLength = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 29:
              if (field.Type == TType.I32)
              {
                PoolUnit = (ThriftPoolUnit)await iprot.ReadI32Async(cancellationToken);
                isset_poolUnit = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 30:
              if (field.Type == TType.Bool)
              {
                PostIntermediatePlaces = await iprot.ReadBoolAsync(cancellationToken);
                isset_postIntermediatePlaces = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 31:
              if (field.Type == TType.Bool)
              {
                PromoteInputsFarEnd = await iprot.ReadBoolAsync(cancellationToken);
                isset_promoteInputsFarEnd = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 32:
              if (field.Type == TType.Bool)
              {
                PromoteInputsNearEnd = await iprot.ReadBoolAsync(cancellationToken);
                isset_promoteInputsNearEnd = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 33:
              if (field.Type == TType.Bool)
              {
                RecordBackupSplits = await iprot.ReadBoolAsync(cancellationToken);
                isset_recordBackupSplits = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 34:
              if (field.Type == TType.I32)
              {
                RecordFlag = (ThriftScoreboardRecordFlag)await iprot.ReadI32Async(cancellationToken);
                isset_recordFlag = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 35:
              if (field.Type == TType.I64)
              {
                RelayJudgingInterval = await iprot.ReadI64Async(cancellationToken);
                isset_relayJudgingInterval = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 36:
              if (field.Type == TType.I32)
              {
                ScoreboardIntensity = await iprot.ReadI32Async(cancellationToken);
                isset_scoreboardIntensity = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 37:
              if (field.Type == TType.I32)
              {
                ScoreboardSplits = (ThriftScoreboardSplits)await iprot.ReadI32Async(cancellationToken);
                isset_scoreboardSplits = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 38:
              if (field.Type == TType.Bool)
              {
                ShowStartReactionTimes = await iprot.ReadBoolAsync(cancellationToken);
                isset_showStartReactionTimes = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 39:
              if (field.Type == TType.I64)
              {
                SplitDisplayTime1 = await iprot.ReadI64Async(cancellationToken);
                isset_splitDisplayTime1 = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 40:
              if (field.Type == TType.I64)
              {
                SplitDisplayTime2 = await iprot.ReadI64Async(cancellationToken);
                isset_splitDisplayTime2 = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 41:
              if (field.Type == TType.I32)
              {
                TimingResolution = (ThriftTimingResolution)await iprot.ReadI32Async(cancellationToken);
                isset_timingResolution = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 42:
              if (field.Type == TType.I32)
              {
                // Field 42 is read as I32 into SessionId. A field 42 sent with any other type is
                // skipped and fails the required check.
                SessionId = await iprot.ReadI32Async(cancellationToken);
                isset_SessionId = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 43:
              if (field.Type == TType.I64)
              {
                ScoreboardPhasingTime = await iprot.ReadI64Async(cancellationToken);
                isset_scoreboardPhasingTime = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 44:
              if (field.Type == TType.Bool)
              {
                ScoreboardPhasingEnabled = await iprot.ReadBoolAsync(cancellationToken);
                isset_ScoreboardPhasingEnabled = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 45:
              if (field.Type == TType.I64)
              {
                ScoreboardSingleLineStepTime = await iprot.ReadI64Async(cancellationToken);
                isset_ScoreboardSingleLineStepTime = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 46:
              if (field.Type == TType.I32)
              {
                ScoreboardSingleLineStepCount = await iprot.ReadI32Async(cancellationToken);
                isset_ScoreboardSingleLineStepCount = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 47:
              if (field.Type == TType.Bool)
              {
                ScoreboardSingleLineIncludePlaceOrder = await iprot.ReadBoolAsync(cancellationToken);
                isset_ScoreboardSingleLineIncludePlaceOrder = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 48:
              if (field.Type == TType.String)
              {
                ScoreboardSingleLineListString = await iprot.ReadStringAsync(cancellationToken);
                isset_ScoreboardSingleLineListString = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 49:
              if (field.Type == TType.Bool)
              {
                Use24HourClock = await iprot.ReadBoolAsync(cancellationToken);
                isset_use24HourClock = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 50:
              if (field.Type == TType.Bool)
              {
                ShowSecondsOnTimeOfDay = await iprot.ReadBoolAsync(cancellationToken);
                isset_showSecondsOnTimeOfDay = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 51:
              if (field.Type == TType.I32)
              {
                // Field 51 has no required-check local. Assigning through the property raises
                // __isset.nearEndCableHarnessLaneMapping, and that flag is what later lets
                // WriteAsync send the field back out.
                NearEndCableHarnessLaneMapping = (ThriftLaneMapping)await iprot.ReadI32Async(cancellationToken);
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 52:
              if (field.Type == TType.I32)
              {
                FarEndCableHarnessLaneMapping = (ThriftLaneMapping)await iprot.ReadI32Async(cancellationToken);
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 53:
              if (field.Type == TType.Bool)
              {
                MissedTouchWarning = await iprot.ReadBoolAsync(cancellationToken);
                isset_missedTouchWarning = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 54:
              if (field.Type == TType.Bool)
              {
                // If the peer leaves out field 54, the property keeps its earlier value and flag;
                // on a new instance that means false with the flag clear.
                OnlyUseBackstrokeStartReactionForBackstrokeEvents = await iprot.ReadBoolAsync(cancellationToken);
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 55:
              if (field.Type == TType.String)
              {
                // Field 55 sets both the value and its flag through the setter; a duplicate later
                // in the stream simply overwrites it.
                NearEndAdvancedLaneMappingString = await iprot.ReadStringAsync(cancellationToken);
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 56:
              if (field.Type == TType.String)
              {
                FarEndAdvancedLaneMappingString = await iprot.ReadStringAsync(cancellationToken);
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            default:
              // IDs outside 1 to 56 are skipped, so a struct that carries extra fields still
              // parses, and the extra values are dropped.
              await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              break;
          }

          // Each field is closed, whether it was matched or skipped, before the next
          // ReadFieldBeginAsync.
          await iprot.ReadFieldEndAsync(cancellationToken);
        }

        // Required checks run only after the end of the struct, so the whole struct has been
        // consumed from the stream even when one of them throws.
        await iprot.ReadStructEndAsync(cancellationToken);

        // Every missing required field throws the same TProtocolException with INVALID_DATA and no
        // field name, so the exception does not say which field was absent. The checks run in ID
        // order, 1 to 50 and then 53.
        if (!isset_id)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_alwaysOffLanesString)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_automaticallyAdjustLaneMalfunction)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_backupButtonAdjustment)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_backupComparisonInterval)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_clearLanesOnNextRace)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_disableStartReactionForBackstroke)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_emulateTenLaneNumber)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_evenLengthRaceStartEnd)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_farEndLaneMapping)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_farEndPadDelay)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_farEndPrimaryFinish)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_farEndRelayJudgingDevice)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_firstLane)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_laneMapping)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_lanesInPool)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_lengthsCountDirection)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        // Only presence is checked, not size, so an empty list received for field 18 passes.
        if (!isset_mappings)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_moduleOrder)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_modulesUsed)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_nameCasing)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_nameFormat)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_nearEndPadDelay)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_nearEndPrimaryFinish)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_nearEndRelayJudgingDevice)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_oddLengthRaceStartEnd)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_padDelayAtStart)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_poolLength)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_poolUnit)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_postIntermediatePlaces)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_promoteInputsFarEnd)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_promoteInputsNearEnd)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_recordBackupSplits)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_recordFlag)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_relayJudgingInterval)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_scoreboardIntensity)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_scoreboardSplits)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_showStartReactionTimes)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_splitDisplayTime1)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_splitDisplayTime2)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_timingResolution)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        // Field 42 is checked separately from field 1, so a struct carrying only one of the two
        // IDs is rejected.
        if (!isset_SessionId)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_scoreboardPhasingTime)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_ScoreboardPhasingEnabled)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_ScoreboardSingleLineStepTime)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_ScoreboardSingleLineStepCount)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_ScoreboardSingleLineIncludePlaceOrder)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_ScoreboardSingleLineListString)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_use24HourClock)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_showSecondsOnTimeOfDay)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        // This is the last check. Fields 51, 52, 54, 55 and 56 are never required, so a struct
        // without them reads successfully and, on a new instance, leaves their flags clear.
        if (!isset_missedTouchWarning)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
      }
      finally
      {
        // Runs on success and on every exception, the INVALID_DATA throws included, so the nesting
        // counter stays balanced.
        iprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Writes this instance to oprot in ascending field ID order, ending with a stop marker.
    /// Required value-type fields are always written, even if never assigned. The reference-typed
    /// fields 2, 18 and 48 are written only when non-null. The optional fields are written only
    /// when flagged, and 55 and 56 also need a non-null value.
    /// </summary>
    public async Task WriteAsync(TProtocol oprot, CancellationToken cancellationToken)
    {
      // Same nesting-counter bracket as ReadAsync; the elements of field 18 are written inside it.
      oprot.IncrementRecursionDepth();
      try
      {
        // The struct name goes to the protocol; the binary and compact encodings do not put it on
        // the wire.
        TStruct struc = new TStruct("ThriftSessionSpecificSettings");
        await oprot.WriteStructBeginAsync(struc, cancellationToken);
        // One TField is reused for every field, and Name, Type and ID are all reassigned before
        // each WriteFieldBeginAsync. When adding a field, set all three, or a Type left over from
        // the previous field would mislabel the value.
        TField field = new TField();
        field.Name = "id";
        field.Type = TType.I32;
        field.ID = 1;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async(Id, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        // Output that ReadAsync accepts requires field 2 to be non-null: null skips it here, while
        // ReadAsync treats it as required.
        if (AlwaysOffLanesString != null)
        {
          field.Name = "alwaysOffLanesString";
          field.Type = TType.String;
          field.ID = 2;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteStringAsync(AlwaysOffLanesString, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        field.Name = "automaticallyAdjustLaneMalfunction";
        field.Type = TType.Bool;
        field.ID = 3;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(AutomaticallyAdjustLaneMalfunction, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "backupButtonAdjustment";
        field.Type = TType.I64;
        field.ID = 4;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI64Async(BackupButtonAdjustment, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "backupComparisonInterval";
        field.Type = TType.I64;
        field.ID = 5;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI64Async(BackupComparisonInterval, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "clearLanesOnNextRace";
        field.Type = TType.Bool;
        field.ID = 6;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(ClearLanesOnNextRace, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "disableStartReactionForBackstroke";
        field.Type = TType.Bool;
        field.ID = 7;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(DisableStartReactionForBackstroke, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "emulateTenLaneNumber";
        field.Type = TType.Bool;
        field.ID = 8;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(EmulateTenLaneNumber, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "evenLengthRaceStartEnd";
        field.Type = TType.I32;
        field.ID = 9;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        // Enums are written as their underlying int, matching the cast in ReadAsync.
        await oprot.WriteI32Async((int)EvenLengthRaceStartEnd, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "farEndLaneMapping";
        field.Type = TType.I32;
        field.ID = 10;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)FarEndLaneMapping, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "farEndPadDelay";
        field.Type = TType.I64;
        field.ID = 11;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI64Async(FarEndPadDelay, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "farEndPrimaryFinish";
        field.Type = TType.I32;
        field.ID = 12;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)FarEndPrimaryFinish, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "farEndRelayJudgingDevice";
        field.Type = TType.I32;
        field.ID = 13;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)FarEndRelayJudgingDevice, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "firstLane";
        field.Type = TType.I32;
        field.ID = 14;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)FirstLane, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "laneMapping";
        field.Type = TType.I32;
        field.ID = 15;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)LaneMapping, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "lanesInPool";
        field.Type = TType.I32;
        field.ID = 16;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async(LanesInPool, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "lengthsCountDirection";
        field.Type = TType.I32;
        field.ID = 17;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)LengthsCountDirection, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        // A null Mappings leaves out field 18 entirely. An empty list is written as a list header
        // with count 0, which ReadAsync accepts.
        if (Mappings != null)
        {
          field.Name = "mappings";
          field.Type = TType.List;
          field.ID = 18;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          // The header declares Struct elements and their count before any element is written, so
          // the list must not change while it is being written; the reader sizes its loop from
          // this count.
          await oprot.WriteListBeginAsync(new TList(TType.Struct, Mappings.Count), cancellationToken);
          foreach (ThriftScoreboardMapping _iter30 in Mappings)
          {
            // Each element writes itself as a nested struct on the same protocol.
            await _iter30.WriteAsync(oprot, cancellationToken);
          }
          await oprot.WriteListEndAsync(cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        field.Name = "moduleOrder";
        field.Type = TType.I32;
        field.ID = 19;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)ModuleOrder, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "modulesUsed";
        field.Type = TType.I32;
        field.ID = 20;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async(ModulesUsed, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "nameCasing";
        field.Type = TType.I32;
        field.ID = 21;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)NameCasing, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "nameFormat";
        field.Type = TType.I32;
        field.ID = 22;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)NameFormat, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "nearEndPadDelay";
        field.Type = TType.I64;
        field.ID = 23;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI64Async(NearEndPadDelay, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "nearEndPrimaryFinish";
        field.Type = TType.I32;
        field.ID = 24;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)NearEndPrimaryFinish, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "nearEndRelayJudgingDevice";
        field.Type = TType.I32;
        field.ID = 25;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)NearEndRelayJudgingDevice, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "oddLengthRaceStartEnd";
        field.Type = TType.I32;
        field.ID = 26;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)OddLengthRaceStartEnd, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "padDelayAtStart";
        field.Type = TType.I64;
        field.ID = 27;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI64Async(PadDelayAtStart, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "poolLength";
        field.Type = TType.I32;
        field.ID = 28;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async(PoolLength, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "poolUnit";
        field.Type = TType.I32;
        field.ID = 29;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)PoolUnit, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "postIntermediatePlaces";
        field.Type = TType.Bool;
        field.ID = 30;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(PostIntermediatePlaces, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "promoteInputsFarEnd";
        field.Type = TType.Bool;
        field.ID = 31;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(PromoteInputsFarEnd, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "promoteInputsNearEnd";
        field.Type = TType.Bool;
        field.ID = 32;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(PromoteInputsNearEnd, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "recordBackupSplits";
        field.Type = TType.Bool;
        field.ID = 33;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(RecordBackupSplits, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "recordFlag";
        field.Type = TType.I32;
        field.ID = 34;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)RecordFlag, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "relayJudgingInterval";
        field.Type = TType.I64;
        field.ID = 35;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI64Async(RelayJudgingInterval, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "scoreboardIntensity";
        field.Type = TType.I32;
        field.ID = 36;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async(ScoreboardIntensity, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "scoreboardSplits";
        field.Type = TType.I32;
        field.ID = 37;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)ScoreboardSplits, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "showStartReactionTimes";
        field.Type = TType.Bool;
        field.ID = 38;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(ShowStartReactionTimes, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "splitDisplayTime1";
        field.Type = TType.I64;
        field.ID = 39;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI64Async(SplitDisplayTime1, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "splitDisplayTime2";
        field.Type = TType.I64;
        field.ID = 40;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI64Async(SplitDisplayTime2, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "timingResolution";
        field.Type = TType.I32;
        field.ID = 41;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)TimingResolution, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        // The wire name starts in uppercase, unlike most here. Names matter only to protocols that
        // write them; ReadAsync goes by the ID 42.
        field.Name = "SessionId";
        field.Type = TType.I32;
        field.ID = 42;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async(SessionId, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "scoreboardPhasingTime";
        field.Type = TType.I64;
        field.ID = 43;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI64Async(ScoreboardPhasingTime, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "ScoreboardPhasingEnabled";
        field.Type = TType.Bool;
        field.ID = 44;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(ScoreboardPhasingEnabled, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "ScoreboardSingleLineStepTime";
        field.Type = TType.I64;
        field.ID = 45;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI64Async(ScoreboardSingleLineStepTime, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "ScoreboardSingleLineStepCount";
        field.Type = TType.I32;
        field.ID = 46;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async(ScoreboardSingleLineStepCount, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "ScoreboardSingleLineIncludePlaceOrder";
        field.Type = TType.Bool;
        field.ID = 47;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(ScoreboardSingleLineIncludePlaceOrder, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        // Field 48 follows the same rule as field 2. It is required on read, so keep it non-null
        // when the output must read back.
        if (ScoreboardSingleLineListString != null)
        {
          field.Name = "ScoreboardSingleLineListString";
          field.Type = TType.String;
          field.ID = 48;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteStringAsync(ScoreboardSingleLineListString, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        field.Name = "use24HourClock";
        field.Type = TType.Bool;
        field.ID = 49;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(Use24HourClock, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "showSecondsOnTimeOfDay";
        field.Type = TType.Bool;
        field.ID = 50;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(ShowSecondsOnTimeOfDay, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        // Optional fields 51, 52 and 54 depend on their flags alone. Neither constructor sets
        // them, so they stay out unless a setter or ReadAsync raised the flag.
        if (__isset.nearEndCableHarnessLaneMapping)
        {
          field.Name = "nearEndCableHarnessLaneMapping";
          field.Type = TType.I32;
          field.ID = 51;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI32Async((int)NearEndCableHarnessLaneMapping, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.farEndCableHarnessLaneMapping)
        {
          field.Name = "farEndCableHarnessLaneMapping";
          field.Type = TType.I32;
          field.ID = 52;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI32Async((int)FarEndCableHarnessLaneMapping, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        field.Name = "missedTouchWarning";
        field.Type = TType.Bool;
        field.ID = 53;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(MissedTouchWarning, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        // Field 54 goes out only when flagged, so an explicit false is sent while a false that was
        // never set is not.
        if (__isset.OnlyUseBackstrokeStartReactionForBackstrokeEvents)
        {
          field.Name = "OnlyUseBackstrokeStartReactionForBackstrokeEvents";
          field.Type = TType.Bool;
          field.ID = 54;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteBoolAsync(OnlyUseBackstrokeStartReactionForBackstrokeEvents, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        // Fields 55 and 56 need both a non-null value and a raised flag. Assigning null through
        // the setter flags the field but still leaves it out here.
        if (NearEndAdvancedLaneMappingString != null && __isset.NearEndAdvancedLaneMappingString)
        {
          field.Name = "NearEndAdvancedLaneMappingString";
          field.Type = TType.String;
          field.ID = 55;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteStringAsync(NearEndAdvancedLaneMappingString, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (FarEndAdvancedLaneMappingString != null && __isset.FarEndAdvancedLaneMappingString)
        {
          field.Name = "FarEndAdvancedLaneMappingString";
          field.Type = TType.String;
          field.ID = 56;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteStringAsync(FarEndAdvancedLaneMappingString, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        // The stop marker ends the reader's field loop; without it, ReadAsync would keep consuming
        // the following bytes as fields.
        await oprot.WriteFieldStopAsync(cancellationToken);
        await oprot.WriteStructEndAsync(cancellationToken);
      }
      finally
      {
        // Lowers the nesting counter on success and on any exception from the writes above.
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Compares every field by value. Required fields are compared whether or not they were ever
    /// assigned. Optional fields must agree on their __isset flags, and their values are compared
    /// only when the flag is raised. For example, two instances equal in all required fields, both
    /// with field 54's flag clear, are equal even if one stores true and the other false.
    /// </summary>
    public override bool Equals(object that)
    {
      // The type pattern rejects null and any object of another type, other Thrift structs
      // included.
      if (!(that is ThriftSessionSpecificSettings other)) return false;
      // When both references point to the same object, this returns before the field-by-field
      // comparison.
      if (ReferenceEquals(this, other)) return true;
      return global::System.Object.Equals(Id, other.Id)
        && global::System.Object.Equals(AlwaysOffLanesString, other.AlwaysOffLanesString)
        && global::System.Object.Equals(AutomaticallyAdjustLaneMalfunction, other.AutomaticallyAdjustLaneMalfunction)
        && global::System.Object.Equals(BackupButtonAdjustment, other.BackupButtonAdjustment)
        && global::System.Object.Equals(BackupComparisonInterval, other.BackupComparisonInterval)
        && global::System.Object.Equals(ClearLanesOnNextRace, other.ClearLanesOnNextRace)
        && global::System.Object.Equals(DisableStartReactionForBackstroke, other.DisableStartReactionForBackstroke)
        && global::System.Object.Equals(EmulateTenLaneNumber, other.EmulateTenLaneNumber)
        && global::System.Object.Equals(EvenLengthRaceStartEnd, other.EvenLengthRaceStartEnd)
        && global::System.Object.Equals(FarEndLaneMapping, other.FarEndLaneMapping)
        && global::System.Object.Equals(FarEndPadDelay, other.FarEndPadDelay)
        && global::System.Object.Equals(FarEndPrimaryFinish, other.FarEndPrimaryFinish)
        && global::System.Object.Equals(FarEndRelayJudgingDevice, other.FarEndRelayJudgingDevice)
        && global::System.Object.Equals(FirstLane, other.FirstLane)
        && global::System.Object.Equals(LaneMapping, other.LaneMapping)
        && global::System.Object.Equals(LanesInPool, other.LanesInPool)
        && global::System.Object.Equals(LengthsCountDirection, other.LengthsCountDirection)
        && TCollections.Equals(Mappings, other.Mappings)
        && global::System.Object.Equals(ModuleOrder, other.ModuleOrder)
        && global::System.Object.Equals(ModulesUsed, other.ModulesUsed)
        && global::System.Object.Equals(NameCasing, other.NameCasing)
        && global::System.Object.Equals(NameFormat, other.NameFormat)
        && global::System.Object.Equals(NearEndPadDelay, other.NearEndPadDelay)
        && global::System.Object.Equals(NearEndPrimaryFinish, other.NearEndPrimaryFinish)
        && global::System.Object.Equals(NearEndRelayJudgingDevice, other.NearEndRelayJudgingDevice)
        && global::System.Object.Equals(OddLengthRaceStartEnd, other.OddLengthRaceStartEnd)
        && global::System.Object.Equals(PadDelayAtStart, other.PadDelayAtStart)
        && global::System.Object.Equals(PoolLength, other.PoolLength)
        && global::System.Object.Equals(PoolUnit, other.PoolUnit)
        && global::System.Object.Equals(PostIntermediatePlaces, other.PostIntermediatePlaces)
        && global::System.Object.Equals(PromoteInputsFarEnd, other.PromoteInputsFarEnd)
        && global::System.Object.Equals(PromoteInputsNearEnd, other.PromoteInputsNearEnd)
        && global::System.Object.Equals(RecordBackupSplits, other.RecordBackupSplits)
        && global::System.Object.Equals(RecordFlag, other.RecordFlag)
        && global::System.Object.Equals(RelayJudgingInterval, other.RelayJudgingInterval)
        && global::System.Object.Equals(ScoreboardIntensity, other.ScoreboardIntensity)
        && global::System.Object.Equals(ScoreboardSplits, other.ScoreboardSplits)
        && global::System.Object.Equals(ShowStartReactionTimes, other.ShowStartReactionTimes)
        && global::System.Object.Equals(SplitDisplayTime1, other.SplitDisplayTime1)
        && global::System.Object.Equals(SplitDisplayTime2, other.SplitDisplayTime2)
        && global::System.Object.Equals(TimingResolution, other.TimingResolution)
        && global::System.Object.Equals(SessionId, other.SessionId)
        && global::System.Object.Equals(ScoreboardPhasingTime, other.ScoreboardPhasingTime)
        && global::System.Object.Equals(ScoreboardPhasingEnabled, other.ScoreboardPhasingEnabled)
        && global::System.Object.Equals(ScoreboardSingleLineStepTime, other.ScoreboardSingleLineStepTime)
        && global::System.Object.Equals(ScoreboardSingleLineStepCount, other.ScoreboardSingleLineStepCount)
        && global::System.Object.Equals(ScoreboardSingleLineIncludePlaceOrder, other.ScoreboardSingleLineIncludePlaceOrder)
        && global::System.Object.Equals(ScoreboardSingleLineListString, other.ScoreboardSingleLineListString)
        && global::System.Object.Equals(Use24HourClock, other.Use24HourClock)
        && global::System.Object.Equals(ShowSecondsOnTimeOfDay, other.ShowSecondsOnTimeOfDay)
        && __isset.nearEndCableHarnessLaneMapping == other.__isset.nearEndCableHarnessLaneMapping && ((!__isset.nearEndCableHarnessLaneMapping) || (global::System.Object.Equals(NearEndCableHarnessLaneMapping, other.NearEndCableHarnessLaneMapping)))
        && __isset.farEndCableHarnessLaneMapping == other.__isset.farEndCableHarnessLaneMapping && ((!__isset.farEndCableHarnessLaneMapping) || (global::System.Object.Equals(FarEndCableHarnessLaneMapping, other.FarEndCableHarnessLaneMapping)))
        && global::System.Object.Equals(MissedTouchWarning, other.MissedTouchWarning)
        && __isset.OnlyUseBackstrokeStartReactionForBackstrokeEvents == other.__isset.OnlyUseBackstrokeStartReactionForBackstrokeEvents && ((!__isset.OnlyUseBackstrokeStartReactionForBackstrokeEvents) || (global::System.Object.Equals(OnlyUseBackstrokeStartReactionForBackstrokeEvents, other.OnlyUseBackstrokeStartReactionForBackstrokeEvents)))
        && __isset.NearEndAdvancedLaneMappingString == other.__isset.NearEndAdvancedLaneMappingString && ((!__isset.NearEndAdvancedLaneMappingString) || (global::System.Object.Equals(NearEndAdvancedLaneMappingString, other.NearEndAdvancedLaneMappingString)))
        && __isset.FarEndAdvancedLaneMappingString == other.__isset.FarEndAdvancedLaneMappingString && ((!__isset.FarEndAdvancedLaneMappingString) || (global::System.Object.Equals(FarEndAdvancedLaneMappingString, other.FarEndAdvancedLaneMappingString)));
    }

    /// <summary>
    /// Combines the fields that Equals compares, leaving out unset optional fields and null
    /// references. Those cases also count as matching in Equals, so equal instances get equal
    /// hashes.
    /// </summary>
    public override int GetHashCode() {
      // Seed 157; then, for each included field, hashcode = hashcode * 397 + that field's hash.
      int hashcode = 157;
      // unchecked lets the multiplication wrap around Int32 instead of throwing in a checked
      // build.
      unchecked {
        // An int hashes to itself, so Id = 5 gives 157 * 397 + 5 = 62334 here.
        hashcode = (hashcode * 397) + Id.GetHashCode();
        // A null string adds nothing and skips the multiplication too, so it leaves the running
        // value exactly as it was.
        if (AlwaysOffLanesString != null)
        {
          hashcode = (hashcode * 397) + AlwaysOffLanesString.GetHashCode();
        }
        // A bool hashes to 1 or 0. Continuing the example with a null AlwaysOffLanesString and
        // true here: 62334 * 397 + 1 = 24746599.
        hashcode = (hashcode * 397) + AutomaticallyAdjustLaneMalfunction.GetHashCode();
        hashcode = (hashcode * 397) + BackupButtonAdjustment.GetHashCode();
        hashcode = (hashcode * 397) + BackupComparisonInterval.GetHashCode();
        hashcode = (hashcode * 397) + ClearLanesOnNextRace.GetHashCode();
        hashcode = (hashcode * 397) + DisableStartReactionForBackstroke.GetHashCode();
        hashcode = (hashcode * 397) + EmulateTenLaneNumber.GetHashCode();
        hashcode = (hashcode * 397) + EvenLengthRaceStartEnd.GetHashCode();
        hashcode = (hashcode * 397) + FarEndLaneMapping.GetHashCode();
        hashcode = (hashcode * 397) + FarEndPadDelay.GetHashCode();
        hashcode = (hashcode * 397) + FarEndPrimaryFinish.GetHashCode();
        hashcode = (hashcode * 397) + FarEndRelayJudgingDevice.GetHashCode();
        hashcode = (hashcode * 397) + FirstLane.GetHashCode();
        hashcode = (hashcode * 397) + LaneMapping.GetHashCode();
        hashcode = (hashcode * 397) + LanesInPool.GetHashCode();
        hashcode = (hashcode * 397) + LengthsCountDirection.GetHashCode();
        // TCollections.GetHashCode hashes the list's contents rather than its reference, in step
        // with TCollections.Equals in Equals.
        if (Mappings != null)
        {
          hashcode = (hashcode * 397) + TCollections.GetHashCode(Mappings);
        }
        hashcode = (hashcode * 397) + ModuleOrder.GetHashCode();
        hashcode = (hashcode * 397) + ModulesUsed.GetHashCode();
        hashcode = (hashcode * 397) + NameCasing.GetHashCode();
        hashcode = (hashcode * 397) + NameFormat.GetHashCode();
        hashcode = (hashcode * 397) + NearEndPadDelay.GetHashCode();
        hashcode = (hashcode * 397) + NearEndPrimaryFinish.GetHashCode();
        hashcode = (hashcode * 397) + NearEndRelayJudgingDevice.GetHashCode();
        hashcode = (hashcode * 397) + OddLengthRaceStartEnd.GetHashCode();
        hashcode = (hashcode * 397) + PadDelayAtStart.GetHashCode();
        hashcode = (hashcode * 397) + PoolLength.GetHashCode();
        hashcode = (hashcode * 397) + PoolUnit.GetHashCode();
        hashcode = (hashcode * 397) + PostIntermediatePlaces.GetHashCode();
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
        hashcode = (hashcode * 397) + TimingResolution.GetHashCode();
        hashcode = (hashcode * 397) + SessionId.GetHashCode();
        hashcode = (hashcode * 397) + ScoreboardPhasingTime.GetHashCode();
        hashcode = (hashcode * 397) + ScoreboardPhasingEnabled.GetHashCode();
        hashcode = (hashcode * 397) + ScoreboardSingleLineStepTime.GetHashCode();
        hashcode = (hashcode * 397) + ScoreboardSingleLineStepCount.GetHashCode();
        hashcode = (hashcode * 397) + ScoreboardSingleLineIncludePlaceOrder.GetHashCode();
        if (ScoreboardSingleLineListString != null)
        {
          hashcode = (hashcode * 397) + ScoreboardSingleLineListString.GetHashCode();
        }
        hashcode = (hashcode * 397) + Use24HourClock.GetHashCode();
        hashcode = (hashcode * 397) + ShowSecondsOnTimeOfDay.GetHashCode();
        // Optional fields join the hash only when flagged, so clearing a flag changes the hash
        // even though the stored value is untouched.
        if (__isset.nearEndCableHarnessLaneMapping)
        {
          hashcode = (hashcode * 397) + NearEndCableHarnessLaneMapping.GetHashCode();
        }
        if (__isset.farEndCableHarnessLaneMapping)
        {
          hashcode = (hashcode * 397) + FarEndCableHarnessLaneMapping.GetHashCode();
        }
        hashcode = (hashcode * 397) + MissedTouchWarning.GetHashCode();
        if (__isset.OnlyUseBackstrokeStartReactionForBackstrokeEvents)
        {
          hashcode = (hashcode * 397) + OnlyUseBackstrokeStartReactionForBackstrokeEvents.GetHashCode();
        }
        // Both conditions match those in WriteAsync and ToString for fields 55 and 56.
        if (NearEndAdvancedLaneMappingString != null && __isset.NearEndAdvancedLaneMappingString)
        {
          hashcode = (hashcode * 397) + NearEndAdvancedLaneMappingString.GetHashCode();
        }
        if (FarEndAdvancedLaneMappingString != null && __isset.FarEndAdvancedLaneMappingString)
        {
          hashcode = (hashcode * 397) + FarEndAdvancedLaneMappingString.GetHashCode();
        }
      }
      // The result wraps freely, so it can be any Int32, negative values included.
      return hashcode;
    }

    /// <summary>
    /// Builds a one-line description that names each field by its property name, in wire order. It
    /// leaves out the same nulls and unset optional fields that WriteAsync leaves out. The text
    /// begins with the type name and an opening parenthesis followed directly by ", Id: ", as in
    /// ThriftSessionSpecificSettings(, Id: 5, ...
    /// </summary>
    public override string ToString()
    {
      var __sb = new StringBuilder("ThriftSessionSpecificSettings(");
      __sb.Append(", Id: ");
      // These ToString(__sb) calls are Thrift's StringBuilder extension, which appends the value's
      // text to the builder instead of returning a new string.
      Id.ToString(__sb);
      // A null string is left out entirely rather than shown as empty.
      if (AlwaysOffLanesString != null)
      {
        __sb.Append(", AlwaysOffLanesString: ");
        AlwaysOffLanesString.ToString(__sb);
      }
      __sb.Append(", AutomaticallyAdjustLaneMalfunction: ");
      AutomaticallyAdjustLaneMalfunction.ToString(__sb);
      __sb.Append(", BackupButtonAdjustment: ");
      BackupButtonAdjustment.ToString(__sb);
      __sb.Append(", BackupComparisonInterval: ");
      BackupComparisonInterval.ToString(__sb);
      __sb.Append(", ClearLanesOnNextRace: ");
      ClearLanesOnNextRace.ToString(__sb);
      __sb.Append(", DisableStartReactionForBackstroke: ");
      DisableStartReactionForBackstroke.ToString(__sb);
      __sb.Append(", EmulateTenLaneNumber: ");
      EmulateTenLaneNumber.ToString(__sb);
      __sb.Append(", EvenLengthRaceStartEnd: ");
      EvenLengthRaceStartEnd.ToString(__sb);
      __sb.Append(", FarEndLaneMapping: ");
      FarEndLaneMapping.ToString(__sb);
      __sb.Append(", FarEndPadDelay: ");
      FarEndPadDelay.ToString(__sb);
      __sb.Append(", FarEndPrimaryFinish: ");
      FarEndPrimaryFinish.ToString(__sb);
      __sb.Append(", FarEndRelayJudgingDevice: ");
      FarEndRelayJudgingDevice.ToString(__sb);
      __sb.Append(", FirstLane: ");
      FirstLane.ToString(__sb);
      __sb.Append(", LaneMapping: ");
      LaneMapping.ToString(__sb);
      __sb.Append(", LanesInPool: ");
      LanesInPool.ToString(__sb);
      __sb.Append(", LengthsCountDirection: ");
      LengthsCountDirection.ToString(__sb);
      if (Mappings != null)
      {
        __sb.Append(", Mappings: ");
        Mappings.ToString(__sb);
      }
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
      __sb.Append(", PoolLength: ");
      PoolLength.ToString(__sb);
      __sb.Append(", PoolUnit: ");
      PoolUnit.ToString(__sb);
      __sb.Append(", PostIntermediatePlaces: ");
      PostIntermediatePlaces.ToString(__sb);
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
      __sb.Append(", TimingResolution: ");
      TimingResolution.ToString(__sb);
      __sb.Append(", SessionId: ");
      SessionId.ToString(__sb);
      __sb.Append(", ScoreboardPhasingTime: ");
      ScoreboardPhasingTime.ToString(__sb);
      __sb.Append(", ScoreboardPhasingEnabled: ");
      ScoreboardPhasingEnabled.ToString(__sb);
      __sb.Append(", ScoreboardSingleLineStepTime: ");
      ScoreboardSingleLineStepTime.ToString(__sb);
      __sb.Append(", ScoreboardSingleLineStepCount: ");
      ScoreboardSingleLineStepCount.ToString(__sb);
      __sb.Append(", ScoreboardSingleLineIncludePlaceOrder: ");
      ScoreboardSingleLineIncludePlaceOrder.ToString(__sb);
      if (ScoreboardSingleLineListString != null)
      {
        __sb.Append(", ScoreboardSingleLineListString: ");
        ScoreboardSingleLineListString.ToString(__sb);
      }
      __sb.Append(", Use24HourClock: ");
      Use24HourClock.ToString(__sb);
      __sb.Append(", ShowSecondsOnTimeOfDay: ");
      ShowSecondsOnTimeOfDay.ToString(__sb);
      // Optional values appear only when flagged, so an unflagged field 51 is missing from the
      // text rather than shown with its default.
      if (__isset.nearEndCableHarnessLaneMapping)
      {
        __sb.Append(", NearEndCableHarnessLaneMapping: ");
        NearEndCableHarnessLaneMapping.ToString(__sb);
      }
      if (__isset.farEndCableHarnessLaneMapping)
      {
        __sb.Append(", FarEndCableHarnessLaneMapping: ");
        FarEndCableHarnessLaneMapping.ToString(__sb);
      }
      __sb.Append(", MissedTouchWarning: ");
      MissedTouchWarning.ToString(__sb);
      if (__isset.OnlyUseBackstrokeStartReactionForBackstrokeEvents)
      {
        __sb.Append(", OnlyUseBackstrokeStartReactionForBackstrokeEvents: ");
        OnlyUseBackstrokeStartReactionForBackstrokeEvents.ToString(__sb);
      }
      if (NearEndAdvancedLaneMappingString != null && __isset.NearEndAdvancedLaneMappingString)
      {
        __sb.Append(", NearEndAdvancedLaneMappingString: ");
        NearEndAdvancedLaneMappingString.ToString(__sb);
      }
      if (FarEndAdvancedLaneMappingString != null && __isset.FarEndAdvancedLaneMappingString)
      {
        __sb.Append(", FarEndAdvancedLaneMappingString: ");
        FarEndAdvancedLaneMappingString.ToString(__sb);
      }
      // The closing parenthesis is appended once, after the last field.
      __sb.Append(')');
      return __sb.ToString();
    }

    /// <summary>
    /// Returns a new instance with the same field values and presence flags. Strings are shared by
    /// reference, which is enough because they are immutable. Mappings gets its own copy through
    /// the DeepCopy extension rather than sharing this instance's list reference.
    /// </summary>
    public ThriftSessionSpecificSettings DeepCopy()
    {
      // Starts from the parameterless constructor, so every flag begins clear and every field at
      // its default.
      var tmp78 = new ThriftSessionSpecificSettings();
      tmp78.Id = this.Id;
      // Skipping a null leaves the copy's default null in place, so the result is the same as
      // copying it.
      if((AlwaysOffLanesString != null))
      {
        tmp78.AlwaysOffLanesString = this.AlwaysOffLanesString;
      }
      tmp78.AutomaticallyAdjustLaneMalfunction = this.AutomaticallyAdjustLaneMalfunction;
      tmp78.BackupButtonAdjustment = this.BackupButtonAdjustment;
      tmp78.BackupComparisonInterval = this.BackupComparisonInterval;
      tmp78.ClearLanesOnNextRace = this.ClearLanesOnNextRace;
      tmp78.DisableStartReactionForBackstroke = this.DisableStartReactionForBackstroke;
      tmp78.EmulateTenLaneNumber = this.EmulateTenLaneNumber;
      tmp78.EvenLengthRaceStartEnd = this.EvenLengthRaceStartEnd;
      tmp78.FarEndLaneMapping = this.FarEndLaneMapping;
      tmp78.FarEndPadDelay = this.FarEndPadDelay;
      tmp78.FarEndPrimaryFinish = this.FarEndPrimaryFinish;
      tmp78.FarEndRelayJudgingDevice = this.FarEndRelayJudgingDevice;
      tmp78.FirstLane = this.FirstLane;
      tmp78.LaneMapping = this.LaneMapping;
      tmp78.LanesInPool = this.LanesInPool;
      tmp78.LengthsCountDirection = this.LengthsCountDirection;
      if((Mappings != null))
      {
        // The copied list belongs to the new instance, so adding to it or removing from it does
        // not affect this one.
        tmp78.Mappings = this.Mappings.DeepCopy();
      }
      tmp78.ModuleOrder = this.ModuleOrder;
      tmp78.ModulesUsed = this.ModulesUsed;
      tmp78.NameCasing = this.NameCasing;
      tmp78.NameFormat = this.NameFormat;
      tmp78.NearEndPadDelay = this.NearEndPadDelay;
      tmp78.NearEndPrimaryFinish = this.NearEndPrimaryFinish;
      tmp78.NearEndRelayJudgingDevice = this.NearEndRelayJudgingDevice;
      tmp78.OddLengthRaceStartEnd = this.OddLengthRaceStartEnd;
      tmp78.PadDelayAtStart = this.PadDelayAtStart;
      tmp78.PoolLength = this.PoolLength;
      tmp78.PoolUnit = this.PoolUnit;
      tmp78.PostIntermediatePlaces = this.PostIntermediatePlaces;
      tmp78.PromoteInputsFarEnd = this.PromoteInputsFarEnd;
      tmp78.PromoteInputsNearEnd = this.PromoteInputsNearEnd;
      tmp78.RecordBackupSplits = this.RecordBackupSplits;
      tmp78.RecordFlag = this.RecordFlag;
      tmp78.RelayJudgingInterval = this.RelayJudgingInterval;
      tmp78.ScoreboardIntensity = this.ScoreboardIntensity;
      tmp78.ScoreboardSplits = this.ScoreboardSplits;
      tmp78.ShowStartReactionTimes = this.ShowStartReactionTimes;
      tmp78.SplitDisplayTime1 = this.SplitDisplayTime1;
      tmp78.SplitDisplayTime2 = this.SplitDisplayTime2;
      tmp78.TimingResolution = this.TimingResolution;
      tmp78.SessionId = this.SessionId;
      tmp78.ScoreboardPhasingTime = this.ScoreboardPhasingTime;
      tmp78.ScoreboardPhasingEnabled = this.ScoreboardPhasingEnabled;
      tmp78.ScoreboardSingleLineStepTime = this.ScoreboardSingleLineStepTime;
      tmp78.ScoreboardSingleLineStepCount = this.ScoreboardSingleLineStepCount;
      tmp78.ScoreboardSingleLineIncludePlaceOrder = this.ScoreboardSingleLineIncludePlaceOrder;
      if((ScoreboardSingleLineListString != null))
      {
        tmp78.ScoreboardSingleLineListString = this.ScoreboardSingleLineListString;
      }
      tmp78.Use24HourClock = this.Use24HourClock;
      tmp78.ShowSecondsOnTimeOfDay = this.ShowSecondsOnTimeOfDay;
      // The value of an optional field is copied only when flagged; the flag itself is copied on
      // the next line either way.
      if (__isset.nearEndCableHarnessLaneMapping)
      {
        tmp78.NearEndCableHarnessLaneMapping = this.NearEndCableHarnessLaneMapping;
      }
      // The copy's flag is set straight from the source, so it matches even when the value branch
      // above did not run.
      tmp78.__isset.nearEndCableHarnessLaneMapping = this.__isset.nearEndCableHarnessLaneMapping;
      if (__isset.farEndCableHarnessLaneMapping)
      {
        tmp78.FarEndCableHarnessLaneMapping = this.FarEndCableHarnessLaneMapping;
      }
      tmp78.__isset.farEndCableHarnessLaneMapping = this.__isset.farEndCableHarnessLaneMapping;
      tmp78.MissedTouchWarning = this.MissedTouchWarning;
      if (__isset.OnlyUseBackstrokeStartReactionForBackstrokeEvents)
      {
        tmp78.OnlyUseBackstrokeStartReactionForBackstrokeEvents = this.OnlyUseBackstrokeStartReactionForBackstrokeEvents;
      }
      tmp78.__isset.OnlyUseBackstrokeStartReactionForBackstrokeEvents = this.__isset.OnlyUseBackstrokeStartReactionForBackstrokeEvents;
      // A flagged null is not copied through the setter, because the value check fails first.
      if((NearEndAdvancedLaneMappingString != null) && __isset.NearEndAdvancedLaneMappingString)
      {
        tmp78.NearEndAdvancedLaneMappingString = this.NearEndAdvancedLaneMappingString;
      }
      // For fields 51, 52 and 54 this repeats what the setter already did. For 55 and 56 it is the
      // only step that carries over a raised flag whose value is null.
      tmp78.__isset.NearEndAdvancedLaneMappingString = this.__isset.NearEndAdvancedLaneMappingString;
      if((FarEndAdvancedLaneMappingString != null) && __isset.FarEndAdvancedLaneMappingString)
      {
        tmp78.FarEndAdvancedLaneMappingString = this.FarEndAdvancedLaneMappingString;
      }
      tmp78.__isset.FarEndAdvancedLaneMappingString = this.__isset.FarEndAdvancedLaneMappingString;
      // The copy is independent of this instance in its flags and its Mappings list.
      return tmp78;
    }

    /// <summary>
    /// Leaves every field at its default and all five flags clear; ReadAsync and DeepCopy both
    /// start from this state.
    /// </summary>
    public ThriftSessionSpecificSettings() : base()
    {
    }

    /// <summary>
    /// Sets the 51 required fields in one call. The five optional fields are not parameters, so
    /// their flags stay clear and WriteAsync leaves them out until they are set through their
    /// properties. Mappings is stored by reference, so later changes to the caller's list show
    /// through this instance.
    /// </summary>
    public ThriftSessionSpecificSettings(int id, string alwaysOffLanesString, bool automaticallyAdjustLaneMalfunction, long backupButtonAdjustment, long backupComparisonInterval, bool clearLanesOnNextRace, bool disableStartReactionForBackstroke, bool emulateTenLaneNumber, ThriftTimingEventEnd evenLengthRaceStartEnd, ThriftLaneMapping farEndLaneMapping, long farEndPadDelay, ThriftFinishType farEndPrimaryFinish, ThriftTimingEventType farEndRelayJudgingDevice, ThriftFirstLane firstLane, ThriftLaneMapping laneMapping, int lanesInPool, ThriftScoreboardLengthsCountDirection lengthsCountDirection, List<ThriftScoreboardMapping> mappings, ThriftScoreboardModuleOrder moduleOrder, int modulesUsed, ThriftNameCasing nameCasing, ThriftNameFormat nameFormat, long nearEndPadDelay, ThriftFinishType nearEndPrimaryFinish, ThriftTimingEventType nearEndRelayJudgingDevice, ThriftTimingEventEnd oddLengthRaceStartEnd, long padDelayAtStart, int poolLength, ThriftPoolUnit poolUnit, bool postIntermediatePlaces, bool promoteInputsFarEnd, bool promoteInputsNearEnd, bool recordBackupSplits, ThriftScoreboardRecordFlag recordFlag, long relayJudgingInterval, int scoreboardIntensity, ThriftScoreboardSplits scoreboardSplits, bool showStartReactionTimes, long splitDisplayTime1, long splitDisplayTime2, ThriftTimingResolution timingResolution, int SessionId, long scoreboardPhasingTime, bool ScoreboardPhasingEnabled, long ScoreboardSingleLineStepTime, int ScoreboardSingleLineStepCount, bool ScoreboardSingleLineIncludePlaceOrder, string ScoreboardSingleLineListString, bool use24HourClock, bool showSecondsOnTimeOfDay, bool missedTouchWarning) : this()
      {
        this.Id = id;
        this.AlwaysOffLanesString = alwaysOffLanesString;
        this.AutomaticallyAdjustLaneMalfunction = automaticallyAdjustLaneMalfunction;
        this.BackupButtonAdjustment = backupButtonAdjustment;
        this.BackupComparisonInterval = backupComparisonInterval;
        this.ClearLanesOnNextRace = clearLanesOnNextRace;
        this.DisableStartReactionForBackstroke = disableStartReactionForBackstroke;
        this.EmulateTenLaneNumber = emulateTenLaneNumber;
        this.EvenLengthRaceStartEnd = evenLengthRaceStartEnd;
        this.FarEndLaneMapping = farEndLaneMapping;
        this.FarEndPadDelay = farEndPadDelay;
        this.FarEndPrimaryFinish = farEndPrimaryFinish;
        this.FarEndRelayJudgingDevice = farEndRelayJudgingDevice;
        this.FirstLane = firstLane;
        this.LaneMapping = laneMapping;
        this.LanesInPool = lanesInPool;
        this.LengthsCountDirection = lengthsCountDirection;
        // A null mappings argument is accepted here but leaves field 18 out of WriteAsync's
        // output.
        this.Mappings = mappings;
        this.ModuleOrder = moduleOrder;
        this.ModulesUsed = modulesUsed;
        this.NameCasing = nameCasing;
        this.NameFormat = nameFormat;
        this.NearEndPadDelay = nearEndPadDelay;
        this.NearEndPrimaryFinish = nearEndPrimaryFinish;
        this.NearEndRelayJudgingDevice = nearEndRelayJudgingDevice;
        this.OddLengthRaceStartEnd = oddLengthRaceStartEnd;
        this.PadDelayAtStart = padDelayAtStart;
        this.PoolLength = poolLength;
        this.PoolUnit = poolUnit;
        this.PostIntermediatePlaces = postIntermediatePlaces;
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
        this.TimingResolution = timingResolution;
        // Several parameters share their property's name; the this. prefix makes these lines
        // assign the parameter to the property rather than the parameter to itself.
        this.SessionId = SessionId;
        this.ScoreboardPhasingTime = scoreboardPhasingTime;
        this.ScoreboardPhasingEnabled = ScoreboardPhasingEnabled;
        this.ScoreboardSingleLineStepTime = ScoreboardSingleLineStepTime;
        this.ScoreboardSingleLineStepCount = ScoreboardSingleLineStepCount;
        this.ScoreboardSingleLineIncludePlaceOrder = ScoreboardSingleLineIncludePlaceOrder;
        this.ScoreboardSingleLineListString = ScoreboardSingleLineListString;
        this.Use24HourClock = use24HourClock;
        this.ShowSecondsOnTimeOfDay = showSecondsOnTimeOfDay;
        // Field 53 is set here even though its number sits among the optional ones; it is required
        // like the rest.
        this.MissedTouchWarning = missedTouchWarning;
      }

    /// <summary>
    /// Plain value type holding one bool per optional field. It defaults to all false, and copying
    /// it copies the flags by value.
    /// </summary>
    public struct Isset
    {
      /// <summary>
      /// Flag for field 51. It is raised by the NearEndCableHarnessLaneMapping setter and read by
      /// WriteAsync, Equals, GetHashCode, ToString and DeepCopy.
      /// </summary>
      public bool nearEndCableHarnessLaneMapping;
      public bool farEndCableHarnessLaneMapping;
      public bool OnlyUseBackstrokeStartReactionForBackstrokeEvents;
      /// <summary>
      /// Flag for field 55. For this flag and the next, WriteAsync, GetHashCode, ToString and
      /// DeepCopy also require a non-null value, while Equals checks the flag before comparing
      /// values.
      /// </summary>
      public bool NearEndAdvancedLaneMappingString;
      public bool FarEndAdvancedLaneMappingString;
    }
  }


}
