/*
 * Holds one lane's record and converts it to and from the Thrift wire format through any
 * TProtocol. Each property is either required or optional. Required ones are plain
 * auto-properties: they are always written, and ReadAsync throws if one is missing. Optional ones
 * have backing fields, and their setters raise a matching flag in __isset. WriteAsync, DeepCopy,
 * Equals, GetHashCode and ToString all check those flags, so a flagged field counts as present
 * even when it holds zero or null. Split times, relay athletes and the athlete are nested
 * structures, and their own ReadAsync and WriteAsync are called from inside this type's loops.
 */
#pragma warning disable 8632

using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Protocol.Entities;
using Thrift.Protocol.Utilities;
using Thrift.Transport;
using Thrift.Transport.Client;
using Thrift.Transport.Server;
using Thrift.Processor;


namespace LanviTia.Gen7.Swimming.Thrift.Types
{
  /// <summary>
  /// Implements TBase so the Thrift runtime and containing structures can read and write it like
  /// any other record. The whole value is carried by the 45 field IDs handled in ReadAsync and
  /// WriteAsync.
  /// </summary>
  public class ThriftLane : TBase, TUnionBase
  {
    /// <summary>
    /// Presence flags for the 22 optional fields; required fields have no entry here. Because this
    /// is a public struct field rather than a property, callers can clear a flag in place with
    /// lane.__isset.athlete = false to drop that field from output. No setter in this type ever
    /// resets a flag to false.
    /// </summary>
    public Isset __isset;
    /// <summary>
    /// Stays null until Athlete is assigned or field 30 is read. Null alone does not clear the
    /// presence flag, so WriteAsync and the other members check for null as well as the flag.
    /// </summary>
    private ThriftAthlete _athlete;
    /// <summary>
    /// Optional field 26. It defaults to 0, and that value is indistinguishable from an unset one
    /// unless __isset.athleteId is consulted.
    /// </summary>
    private int _athleteId;
    private long _backupATime;
    private long _backupBTime;
    private long _backupCTime;
    /// <summary>
    /// Optional field 5, sent as a 64-bit integer; the shown code applies no unit or range to it.
    /// </summary>
    private long _calculatedBackupTime;
    private long _calculatedWatchTime;
    /// <summary>
    /// Optional field 17. Its companion _originalOfficialFinishTime is field 40 and is stored and
    /// flagged on its own; nothing here keeps the two in step.
    /// </summary>
    private long _officialFinishTime;
    private long _originalBackupATime;
    private long _originalBackupBTime;
    private long _originalBackupCTime;
    private long _originalOfficialFinishTime;
    private long _originalStartReaction;
    private int _placeInEvent;
    private int _placeInHeatNumber;
    /// <summary>
    /// The only floating-point field. DeepCopy copies it whenever it is flagged, without the
    /// non-zero test the integer fields get.
    /// </summary>
    private double _pointsScored;
    /// <summary>
    /// Optional list for field 31. The setter stores the caller's list reference as is, so later
    /// changes to that list show up in this object.
    /// </summary>
    private List<ThriftRelayAthlete> _relayAthletes;
    /// <summary>
    /// Optional list for field 25. Like _relayAthletes, it holds whatever list reference was
    /// assigned or built by ReadAsync.
    /// </summary>
    private List<ThriftSplitTimeSlim> _splitTimes;
    private long _startReaction;
    private long _watchATime;
    private long _watchBTime;
    private long _watchCTime;

    /// <summary>
    /// Leaves every field at its default and every presence flag false. The required values are
    /// then zero or false until they are set, and WriteAsync sends them anyway.
    /// </summary>
    public ThriftLane() {
    }

    /// <summary>
    /// Takes exactly the 23 required fields and leaves all 22 optional ones unflagged. The last
    /// parameter shares its name with the property, so the right-hand side of the final assignment
    /// is the parameter.
    /// </summary>
    public ThriftLane(int id, bool discardBackupATime, bool discardBackupBTime, bool discardBackupCTime, bool isActive, bool isDisqualified, bool isExhibition, bool isNoShow, sbyte laneNumber, ThriftLaneOffReason laneOffReason, int lengthsRequired, int swimHeatId, bool isTurnedOff, ThriftAthleteStatus athleteStatus, bool discardWatchATime, bool discardWatchBTime, bool discardWatchCTime, bool isManualStartReaction, bool isManualBackupATime, bool isManualBackupBTime, bool isManualBackupCTime, bool isManualOfficialFinishTime, bool IsPromotedBackupTime) : this() {
      this.Id = id;
      this.DiscardBackupATime = discardBackupATime;
      this.DiscardBackupBTime = discardBackupBTime;
      this.DiscardBackupCTime = discardBackupCTime;
      this.IsActive = isActive;
      this.IsDisqualified = isDisqualified;
      this.IsExhibition = isExhibition;
      this.IsNoShow = isNoShow;
      this.LaneNumber = laneNumber;
      this.LaneOffReason = laneOffReason;
      this.LengthsRequired = lengthsRequired;
      this.SwimHeatId = swimHeatId;
      this.IsTurnedOff = isTurnedOff;
      this.AthleteStatus = athleteStatus;
      this.DiscardWatchATime = discardWatchATime;
      this.DiscardWatchBTime = discardWatchBTime;
      this.DiscardWatchCTime = discardWatchCTime;
      this.IsManualStartReaction = isManualStartReaction;
      this.IsManualBackupATime = isManualBackupATime;
      this.IsManualBackupBTime = isManualBackupBTime;
      this.IsManualBackupCTime = isManualBackupCTime;
      this.IsManualOfficialFinishTime = isManualOfficialFinishTime;
      this.IsPromotedBackupTime = IsPromotedBackupTime;
    }

    /// <summary>
    /// Required field 1, written unconditionally and checked by ReadAsync. It has no flag, so an Id
    /// of 0 is still sent.
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// Optional field 2. Any assignment, including 0, raises the flag. For example, BackupATime = 0
    /// makes WriteAsync emit field 2 with value 0, where an untouched lane emits nothing.
    /// </summary>
    public long BackupATime
    {
      get
      {
        return _backupATime;
      }
      set
      {
        // The flag is raised before the value is stored. Both happen on every set, so no
        // assignment can mark the field absent again.
        __isset.backupATime = true;
        this._backupATime = value;
      }
    }

    /// <summary>
    /// Optional field 3, stored and flagged the same way as BackupATime.
    /// </summary>
    public long BackupBTime
    {
      get
      {
        return _backupBTime;
      }
      set
      {
        __isset.backupBTime = true;
        this._backupBTime = value;
      }
    }

    /// <summary>
    /// Optional field 4. Equals treats two lanes as different if only one of them has this flag
    /// raised, even when both values are 0.
    /// </summary>
    public long BackupCTime
    {
      get
      {
        return _backupCTime;
      }
      set
      {
        __isset.backupCTime = true;
        this._backupCTime = value;
      }
    }

    /// <summary>
    /// Optional field 5. Reading a stream that carries it also raises the flag, because ReadAsync
    /// assigns through this setter.
    /// </summary>
    public long CalculatedBackupTime
    {
      get
      {
        return _calculatedBackupTime;
      }
      set
      {
        __isset.calculatedBackupTime = true;
        this._calculatedBackupTime = value;
      }
    }

    /// <summary>
    /// Optional field 6. Reading a stream without it leaves any earlier value and flag in place.
    /// </summary>
    public long CalculatedWatchTime
    {
      get
      {
        return _calculatedWatchTime;
      }
      set
      {
        __isset.calculatedWatchTime = true;
        this._calculatedWatchTime = value;
      }
    }

    /// <summary>
    /// Required field 7. As a plain auto-property it has no presence flag, and a missing field 7 in
    /// input makes ReadAsync throw.
    /// </summary>
    public bool DiscardBackupATime { get; set; }

    public bool DiscardBackupBTime { get; set; }

    public bool DiscardBackupCTime { get; set; }

    /// <summary>
    /// Required field 10, always written as a Thrift bool.
    /// </summary>
    public bool IsActive { get; set; }

    /// <summary>
    /// Required field 11, always written and required on read.
    /// </summary>
    public bool IsDisqualified { get; set; }

    public bool IsExhibition { get; set; }

    public bool IsNoShow { get; set; }

    /// <summary>
    /// Required field 14, sent as a single signed Thrift byte, so only values from -128 to 127 can
    /// be held or transmitted.
    /// </summary>
    public sbyte LaneNumber { get; set; }

    /// <summary>
    /// Required field 15, carried on the wire as its underlying int. ReadAsync casts whatever int
    /// arrives, so values with no named member can appear here.
    /// </summary>
    public ThriftLaneOffReason LaneOffReason { get; set; }

    /// <summary>
    /// Required field 16, a 32-bit integer always written.
    /// </summary>
    public int LengthsRequired { get; set; }

    /// <summary>
    /// Optional field 17. Its presence is tracked only through __isset.officialFinishTime, so 0
    /// with the flag raised is sent and 0 without it is not.
    /// </summary>
    public long OfficialFinishTime
    {
      get
      {
        return _officialFinishTime;
      }
      set
      {
        __isset.officialFinishTime = true;
        this._officialFinishTime = value;
      }
    }

    /// <summary>
    /// Optional field 18. GetHashCode and ToString include it only when flagged.
    /// </summary>
    public int PlaceInHeatNumber
    {
      get
      {
        return _placeInHeatNumber;
      }
      set
      {
        __isset.placeInHeatNumber = true;
        this._placeInHeatNumber = value;
      }
    }

    /// <summary>
    /// Required field 19. It is always written and compared, even when 0.
    /// </summary>
    public int SwimHeatId { get; set; }

    /// <summary>
    /// Optional field 20. Its companion OriginalStartReaction is field 41 and has a flag of its
    /// own.
    /// </summary>
    public long StartReaction
    {
      get
      {
        return _startReaction;
      }
      set
      {
        __isset.startReaction = true;
        this._startReaction = value;
      }
    }

    /// <summary>
    /// Optional field 21, the first of three watch times stored and flagged separately.
    /// </summary>
    public long WatchATime
    {
      get
      {
        return _watchATime;
      }
      set
      {
        __isset.watchATime = true;
        this._watchATime = value;
      }
    }

    /// <summary>
    /// Optional field 22, handled the same way as WatchATime.
    /// </summary>
    public long WatchBTime
    {
      get
      {
        return _watchBTime;
      }
      set
      {
        __isset.watchBTime = true;
        this._watchBTime = value;
      }
    }

    /// <summary>
    /// Optional field 23, handled the same way as WatchATime.
    /// </summary>
    public long WatchCTime
    {
      get
      {
        return _watchCTime;
      }
      set
      {
        __isset.watchCTime = true;
        this._watchCTime = value;
      }
    }

    /// <summary>
    /// Required field 24, always written.
    /// </summary>
    public bool IsTurnedOff { get; set; }

    /// <summary>
    /// Optional field 25. Assigning null still raises the flag, but WriteAsync then writes nothing
    /// for it, because it checks for null first.
    /// </summary>
    public List<ThriftSplitTimeSlim> SplitTimes
    {
      get
      {
        return _splitTimes;
      }
      set
      {
        __isset.splitTimes = true;
        this._splitTimes = value;
      }
    }

    /// <summary>
    /// Optional field 26. Its flag lets a lane carry AthleteId 0 as a real value, separate from not
    /// having one.
    /// </summary>
    public int AthleteId
    {
      get
      {
        return _athleteId;
      }
      set
      {
        __isset.athleteId = true;
        this._athleteId = value;
      }
    }

    /// <summary>
    /// Required field 27, sent as its underlying int in the same way as LaneOffReason.
    /// </summary>
    public ThriftAthleteStatus AthleteStatus { get; set; }

    /// <summary>
    /// Optional field 28. It is included in output, copies, equality and hashes only when flagged.
    /// </summary>
    public int PlaceInEvent
    {
      get
      {
        return _placeInEvent;
      }
      set
      {
        __isset.placeInEvent = true;
        this._placeInEvent = value;
      }
    }

    /// <summary>
    /// Optional field 29, sent as a Thrift double. Equals compares it with Object.Equals, which
    /// uses double.Equals and so treats NaN as equal to NaN.
    /// </summary>
    public double PointsScored
    {
      get
      {
        return _pointsScored;
      }
      set
      {
        __isset.pointsScored = true;
        this._pointsScored = value;
      }
    }

    /// <summary>
    /// Optional field 30. This is a nested structure written through its own WriteAsync, and only
    /// when it is both flagged and non-null.
    /// </summary>
    public ThriftAthlete Athlete
    {
      get
      {
        return _athlete;
      }
      set
      {
        __isset.athlete = true;
        this._athlete = value;
      }
    }

    /// <summary>
    /// Optional field 31. Each element is written as a nested structure in list order.
    /// </summary>
    public List<ThriftRelayAthlete> RelayAthletes
    {
      get
      {
        return _relayAthletes;
      }
      set
      {
        __isset.relayAthletes = true;
        this._relayAthletes = value;
      }
    }

    /// <summary>
    /// Required field 32, the first of three watch-discard flags that are always written.
    /// </summary>
    public bool DiscardWatchATime { get; set; }

    public bool DiscardWatchBTime { get; set; }

    public bool DiscardWatchCTime { get; set; }

    /// <summary>
    /// Required field 35. This and the other IsManual properties are always sent as bools.
    /// </summary>
    public bool IsManualStartReaction { get; set; }

    public bool IsManualBackupATime { get; set; }

    public bool IsManualBackupBTime { get; set; }

    public bool IsManualBackupCTime { get; set; }

    /// <summary>
    /// Required field 39, always written.
    /// </summary>
    public bool IsManualOfficialFinishTime { get; set; }

    /// <summary>
    /// Optional field 40, kept apart from OfficialFinishTime (field 17). Setting one never touches
    /// the other.
    /// </summary>
    public long OriginalOfficialFinishTime
    {
      get
      {
        return _originalOfficialFinishTime;
      }
      set
      {
        __isset.originalOfficialFinishTime = true;
        this._originalOfficialFinishTime = value;
      }
    }

    /// <summary>
    /// Optional field 41, kept apart from StartReaction (field 20).
    /// </summary>
    public long OriginalStartReaction
    {
      get
      {
        return _originalStartReaction;
      }
      set
      {
        __isset.originalStartReaction = true;
        this._originalStartReaction = value;
      }
    }

    /// <summary>
    /// Optional field 42, kept apart from BackupATime (field 2).
    /// </summary>
    public long OriginalBackupATime
    {
      get
      {
        return _originalBackupATime;
      }
      set
      {
        __isset.originalBackupATime = true;
        this._originalBackupATime = value;
      }
    }

    /// <summary>
    /// Optional field 43, kept apart from BackupBTime (field 3).
    /// </summary>
    public long OriginalBackupBTime
    {
      get
      {
        return _originalBackupBTime;
      }
      set
      {
        __isset.originalBackupBTime = true;
        this._originalBackupBTime = value;
      }
    }

    /// <summary>
    /// Optional field 44, kept apart from BackupCTime (field 4).
    /// </summary>
    public long OriginalBackupCTime
    {
      get
      {
        return _originalBackupCTime;
      }
      set
      {
        __isset.originalBackupCTime = true;
        this._originalBackupCTime = value;
      }
    }

    /// <summary>
    /// Required field 45 and the last one written before the stop marker.
    /// </summary>
    public bool IsPromotedBackupTime { get; set; }

    /// <summary>
    /// A value type, so a new lane starts with all 22 flags false. Because __isset is a field, each
    /// lane has its own flags, and copying the struct elsewhere produces an independent set.
    /// </summary>
    public struct Isset {
      public bool backupATime;
      public bool backupBTime;
      public bool backupCTime;
      public bool calculatedBackupTime;
      public bool calculatedWatchTime;
      public bool officialFinishTime;
      public bool placeInHeatNumber;
      public bool startReaction;
      public bool watchATime;
      public bool watchBTime;
      public bool watchCTime;
      public bool splitTimes;
      public bool athleteId;
      public bool placeInEvent;
      public bool pointsScored;
      public bool athlete;
      public bool relayAthletes;
      public bool originalOfficialFinishTime;
      public bool originalStartReaction;
      public bool originalBackupATime;
      public bool originalBackupBTime;
      public bool originalBackupCTime;
    }

    /// <summary>
    /// Fills this object from the protocol by looping over field headers until the Stop marker,
    /// then checks that every required field appeared. Fields not present in the stream are left
    /// untouched, so reading into a used object can keep earlier optional values and flags.
    /// </summary>
    public async Task ReadAsync(TProtocol iprot, CancellationToken cancellationToken)
    {
      // The depth counter is shared with nested ReadAsync calls on split times, relay athletes and
      // the athlete. The finally block decrements it even when a read or a required-field check
      // throws.
      iprot.IncrementRecursionDepth();
      try
      {
        // Required fields have no __isset entry, so presence is tracked in these locals for this
        // call only. They start false on every call, so a required value kept from an earlier read
        // does not satisfy the check.
        bool isset_id = false;
        bool isset_discardBackupATime = false;
        bool isset_discardBackupBTime = false;
        bool isset_discardBackupCTime = false;
        bool isset_isActive = false;
        bool isset_isDisqualified = false;
        bool isset_isExhibition = false;
        bool isset_isNoShow = false;
        bool isset_laneNumber = false;
        bool isset_laneOffReason = false;
        bool isset_lengthsRequired = false;
        bool isset_swimHeatId = false;
        bool isset_isTurnedOff = false;
        bool isset_athleteStatus = false;
        bool isset_discardWatchATime = false;
        bool isset_discardWatchBTime = false;
        bool isset_discardWatchCTime = false;
        bool isset_isManualStartReaction = false;
        bool isset_isManualBackupATime = false;
        bool isset_isManualBackupBTime = false;
        bool isset_isManualBackupCTime = false;
        bool isset_isManualOfficialFinishTime = false;
        bool isset_IsPromotedBackupTime = false;
        // Opens the struct on the protocol. The matching ReadStructEndAsync runs only after the
        // Stop field ends the loop.
        await iprot.ReadStructBeginAsync(cancellationToken);
        while (true)
        {
          // Each header gives a field ID and a wire type. Fields can arrive in any order, because
          // dispatch is by ID and not by position.
          TField field = await iprot.ReadFieldBeginAsync(cancellationToken);
          // Stop ends the struct. Without this break the loop would try to read past the struct's
          // end.
          if (field.Type == TType.Stop) { 
            break;
          }

          // In every case the value is used only if its wire type matches the expected one;
          // otherwise it is skipped. For example, field 1 arriving as a string is consumed and
          // ignored, and isset_id stays false, so the read ends with INVALID_DATA.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                // Assigned with no presence flag, since Id is required. Only the local isset_id
                // records that it arrived.
                Id = await iprot.ReadI32Async(cancellationToken);
                isset_id = true;
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 2:
              if (field.Type == TType.I64) {
                // Assigning through the property rather than the backing field is what raises
                // __isset.backupATime for this optional field.
                BackupATime = await iprot.ReadI64Async(cancellationToken);
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 3:
              if (field.Type == TType.I64) {
                BackupBTime = await iprot.ReadI64Async(cancellationToken);
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 4:
              if (field.Type == TType.I64) {
                BackupCTime = await iprot.ReadI64Async(cancellationToken);
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 5:
              if (field.Type == TType.I64) {
                CalculatedBackupTime = await iprot.ReadI64Async(cancellationToken);
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 6:
              if (field.Type == TType.I64) {
                CalculatedWatchTime = await iprot.ReadI64Async(cancellationToken);
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 7:
              if (field.Type == TType.Bool) {
                // Required bool: the value and the local presence flag are both set here, and the
                // flag is checked after the loop.
                DiscardBackupATime = await iprot.ReadBoolAsync(cancellationToken);
                isset_discardBackupATime = true;
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 8:
              if (field.Type == TType.Bool) {
                DiscardBackupBTime = await iprot.ReadBoolAsync(cancellationToken);
                isset_discardBackupBTime = true;
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 9:
              if (field.Type == TType.Bool) {
                DiscardBackupCTime = await iprot.ReadBoolAsync(cancellationToken);
                isset_discardBackupCTime = true;
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 10:
              if (field.Type == TType.Bool) {
                IsActive = await iprot.ReadBoolAsync(cancellationToken);
                isset_isActive = true;
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 11:
              if (field.Type == TType.Bool) {
                IsDisqualified = await iprot.ReadBoolAsync(cancellationToken);
                isset_isDisqualified = true;
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 12:
              if (field.Type == TType.Bool) {
                IsExhibition = await iprot.ReadBoolAsync(cancellationToken);
                isset_isExhibition = true;
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 13:
              if (field.Type == TType.Bool) {
                IsNoShow = await iprot.ReadBoolAsync(cancellationToken);
                isset_isNoShow = true;
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 14:
              if (field.Type == TType.Byte) {
                // The protocol returns a signed byte, matching LaneNumber's sbyte type, so no
                // conversion is needed.
                LaneNumber = await iprot.ReadByteAsync(cancellationToken);
                isset_laneNumber = true;
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 15:
              if (field.Type == TType.I32) {
                // Cast directly from the wire int with no check that a named member exists.
                LaneOffReason = (ThriftLaneOffReason)await iprot.ReadI32Async(cancellationToken);
                isset_laneOffReason = true;
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 16:
              if (field.Type == TType.I32) {
                LengthsRequired = await iprot.ReadI32Async(cancellationToken);
                isset_lengthsRequired = true;
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 17:
              if (field.Type == TType.I64) {
                OfficialFinishTime = await iprot.ReadI64Async(cancellationToken);
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 18:
              if (field.Type == TType.I32) {
                // Optional int assigned through the property, so __isset.placeInHeatNumber becomes
                // true.
                PlaceInHeatNumber = await iprot.ReadI32Async(cancellationToken);
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 19:
              if (field.Type == TType.I32) {
                SwimHeatId = await iprot.ReadI32Async(cancellationToken);
                isset_swimHeatId = true;
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 20:
              if (field.Type == TType.I64) {
                StartReaction = await iprot.ReadI64Async(cancellationToken);
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 21:
              if (field.Type == TType.I64) {
                WatchATime = await iprot.ReadI64Async(cancellationToken);
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 22:
              if (field.Type == TType.I64) {
                WatchBTime = await iprot.ReadI64Async(cancellationToken);
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 23:
              if (field.Type == TType.I64) {
                WatchCTime = await iprot.ReadI64Async(cancellationToken);
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 24:
              if (field.Type == TType.Bool) {
                IsTurnedOff = await iprot.ReadBoolAsync(cancellationToken);
                isset_isTurnedOff = true;
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 25:
              if (field.Type == TType.List) {
                {
                  // The element count comes from the list header and is used both as the initial
                  // capacity and as the loop bound. An empty list gives a flagged, empty
                  // SplitTimes.
                  TList _list71 = await iprot.ReadListBeginAsync(cancellationToken);
                  // A new list replaces any previous SplitTimes, so elements from an earlier read
                  // never mix with these.
                  SplitTimes = new List<ThriftSplitTimeSlim>(_list71.Count);
                  for(int _i72 = 0; _i72 < _list71.Count; ++_i72)
                  {
                    // Each element is a fresh instance filled by its own ReadAsync, which shares
                    // this protocol's recursion depth.
                    ThriftSplitTimeSlim _elem73 = new ThriftSplitTimeSlim();
                    await _elem73.ReadAsync(iprot, cancellationToken);
                    SplitTimes.Add(_elem73);
                  }
                  // Closes the list; the field end is read after the switch, as for every other
                  // field.
                  await iprot.ReadListEndAsync(cancellationToken);
                }
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 26:
              if (field.Type == TType.I32) {
                AthleteId = await iprot.ReadI32Async(cancellationToken);
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 27:
              if (field.Type == TType.I32) {
                AthleteStatus = (ThriftAthleteStatus)await iprot.ReadI32Async(cancellationToken);
                isset_athleteStatus = true;
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 28:
              if (field.Type == TType.I32) {
                PlaceInEvent = await iprot.ReadI32Async(cancellationToken);
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 29:
              if (field.Type == TType.Double) {
                PointsScored = await iprot.ReadDoubleAsync(cancellationToken);
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 30:
              if (field.Type == TType.Struct) {
                // A fresh ThriftAthlete is assigned before reading, which raises the flag and
                // drops any previous object, then filled from the nested structure.
                Athlete = new ThriftAthlete();
                await Athlete.ReadAsync(iprot, cancellationToken);
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 31:
              if (field.Type == TType.List) {
                {
                  TList _list74 = await iprot.ReadListBeginAsync(cancellationToken);
                  // Same pattern as the split-time list: new list sized from the header, elements
                  // read one by one.
                  RelayAthletes = new List<ThriftRelayAthlete>(_list74.Count);
                  for(int _i75 = 0; _i75 < _list74.Count; ++_i75)
                  {
                    ThriftRelayAthlete _elem76 = new ThriftRelayAthlete();
                    await _elem76.ReadAsync(iprot, cancellationToken);
                    RelayAthletes.Add(_elem76);
                  }
                  await iprot.ReadListEndAsync(cancellationToken);
                }
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 32:
              if (field.Type == TType.Bool) {
                DiscardWatchATime = await iprot.ReadBoolAsync(cancellationToken);
                isset_discardWatchATime = true;
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 33:
              if (field.Type == TType.Bool) {
                DiscardWatchBTime = await iprot.ReadBoolAsync(cancellationToken);
                isset_discardWatchBTime = true;
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 34:
              if (field.Type == TType.Bool) {
                DiscardWatchCTime = await iprot.ReadBoolAsync(cancellationToken);
                isset_discardWatchCTime = true;
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 35:
              if (field.Type == TType.Bool) {
                IsManualStartReaction = await iprot.ReadBoolAsync(cancellationToken);
                isset_isManualStartReaction = true;
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 36:
              if (field.Type == TType.Bool) {
                IsManualBackupATime = await iprot.ReadBoolAsync(cancellationToken);
                isset_isManualBackupATime = true;
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 37:
              if (field.Type == TType.Bool) {
                IsManualBackupBTime = await iprot.ReadBoolAsync(cancellationToken);
                isset_isManualBackupBTime = true;
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 38:
              if (field.Type == TType.Bool) {
                IsManualBackupCTime = await iprot.ReadBoolAsync(cancellationToken);
                isset_isManualBackupCTime = true;
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 39:
              if (field.Type == TType.Bool) {
                IsManualOfficialFinishTime = await iprot.ReadBoolAsync(cancellationToken);
                isset_isManualOfficialFinishTime = true;
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 40:
              if (field.Type == TType.I64) {
                OriginalOfficialFinishTime = await iprot.ReadI64Async(cancellationToken);
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 41:
              if (field.Type == TType.I64) {
                OriginalStartReaction = await iprot.ReadI64Async(cancellationToken);
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 42:
              if (field.Type == TType.I64) {
                OriginalBackupATime = await iprot.ReadI64Async(cancellationToken);
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 43:
              if (field.Type == TType.I64) {
                OriginalBackupBTime = await iprot.ReadI64Async(cancellationToken);
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 44:
              if (field.Type == TType.I64) {
                OriginalBackupCTime = await iprot.ReadI64Async(cancellationToken);
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 45:
              if (field.Type == TType.Bool) {
                IsPromotedBackupTime = await iprot.ReadBoolAsync(cancellationToken);
                isset_IsPromotedBackupTime = true;
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            // Unknown field IDs are consumed and dropped, so input with fields this type does not
            // know can still be read.
            default: 
              await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              break;
          }

          // Must follow every field, whether it was read or skipped, to keep the protocol's
          // framing aligned.
          await iprot.ReadFieldEndAsync(cancellationToken);
        }

        await iprot.ReadStructEndAsync(cancellationToken);
        // The required checks run only after the whole struct has been consumed, so on failure the
        // protocol sits past this struct. Properties assigned before the throw keep their new
        // values.
        if (!isset_id)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_discardBackupATime)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_discardBackupBTime)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_discardBackupCTime)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_isActive)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_isDisqualified)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_isExhibition)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_isNoShow)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_laneNumber)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_laneOffReason)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_lengthsRequired)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_swimHeatId)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_isTurnedOff)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_athleteStatus)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_discardWatchATime)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_discardWatchBTime)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_discardWatchCTime)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_isManualStartReaction)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_isManualBackupATime)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_isManualBackupBTime)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_isManualBackupCTime)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_isManualOfficialFinishTime)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        // Last required check. If it passes, all 23 required fields were present in this read.
        if (!isset_IsPromotedBackupTime)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Writes fields in ascending ID order, 1 through 45. Required ones are always sent; optional
    /// ones are sent only when flagged, and reference-typed ones only when also non-null. The
    /// method ends with a Stop marker and the struct end.
    /// </summary>
    public async Task WriteAsync(TProtocol oprot, CancellationToken cancellationToken)
    {
      // Shares the recursion counter with nested WriteAsync calls on split times, relay athletes
      // and the athlete. The finally block restores it even if a write throws.
      oprot.IncrementRecursionDepth();
      try
      {
        // The struct name is handed to the protocol; the field IDs set below are what ReadAsync
        // dispatches on.
        TStruct struc = new TStruct("ThriftLane");
        await oprot.WriteStructBeginAsync(struc, cancellationToken);
        // One TField instance is reused for every field: its name, type and ID are overwritten
        // before each WriteFieldBeginAsync.
        TField field = new TField();
        field.Name = "id";
        field.Type = TType.I32;
        field.ID = 1;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        // Id has no presence flag, so it is written even when 0.
        await oprot.WriteI32Async(Id, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        // Optional fields are guarded by their flag alone, so a flagged 0 is written and an
        // unflagged value is left out.
        if (__isset.backupATime) {
          field.Name = "backupATime";
          field.Type = TType.I64;
          field.ID = 2;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI64Async(BackupATime, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.backupBTime) {
          field.Name = "backupBTime";
          field.Type = TType.I64;
          field.ID = 3;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI64Async(BackupBTime, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.backupCTime) {
          field.Name = "backupCTime";
          field.Type = TType.I64;
          field.ID = 4;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI64Async(BackupCTime, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.calculatedBackupTime) {
          field.Name = "calculatedBackupTime";
          field.Type = TType.I64;
          field.ID = 5;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI64Async(CalculatedBackupTime, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.calculatedWatchTime) {
          field.Name = "calculatedWatchTime";
          field.Type = TType.I64;
          field.ID = 6;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI64Async(CalculatedWatchTime, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        // Required bools are written unconditionally, keeping output readable by ReadAsync, which
        // demands them.
        field.Name = "discardBackupATime";
        field.Type = TType.Bool;
        field.ID = 7;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(DiscardBackupATime, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "discardBackupBTime";
        field.Type = TType.Bool;
        field.ID = 8;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(DiscardBackupBTime, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "discardBackupCTime";
        field.Type = TType.Bool;
        field.ID = 9;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(DiscardBackupCTime, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "isActive";
        field.Type = TType.Bool;
        field.ID = 10;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(IsActive, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "isDisqualified";
        field.Type = TType.Bool;
        field.ID = 11;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(IsDisqualified, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "isExhibition";
        field.Type = TType.Bool;
        field.ID = 12;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(IsExhibition, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "isNoShow";
        field.Type = TType.Bool;
        field.ID = 13;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(IsNoShow, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "laneNumber";
        field.Type = TType.Byte;
        field.ID = 14;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        // Written as one signed byte, matching the Byte type ReadAsync expects for field 14.
        await oprot.WriteByteAsync(LaneNumber, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "laneOffReason";
        field.Type = TType.I32;
        field.ID = 15;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        // The enum goes out as its underlying int. ReadAsync casts it back without any validation.
        await oprot.WriteI32Async((int)LaneOffReason, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "lengthsRequired";
        field.Type = TType.I32;
        field.ID = 16;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async(LengthsRequired, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        if (__isset.officialFinishTime) {
          field.Name = "officialFinishTime";
          field.Type = TType.I64;
          field.ID = 17;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI64Async(OfficialFinishTime, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.placeInHeatNumber) {
          field.Name = "placeInHeatNumber";
          field.Type = TType.I32;
          field.ID = 18;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI32Async(PlaceInHeatNumber, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        field.Name = "swimHeatId";
        field.Type = TType.I32;
        field.ID = 19;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async(SwimHeatId, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        if (__isset.startReaction) {
          field.Name = "startReaction";
          field.Type = TType.I64;
          field.ID = 20;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI64Async(StartReaction, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.watchATime) {
          field.Name = "watchATime";
          field.Type = TType.I64;
          field.ID = 21;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI64Async(WatchATime, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.watchBTime) {
          field.Name = "watchBTime";
          field.Type = TType.I64;
          field.ID = 22;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI64Async(WatchBTime, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.watchCTime) {
          field.Name = "watchCTime";
          field.Type = TType.I64;
          field.ID = 23;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI64Async(WatchCTime, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        field.Name = "isTurnedOff";
        field.Type = TType.Bool;
        field.ID = 24;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(IsTurnedOff, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        // Both checks are needed: a list assigned as null still has its flag raised, and writing
        // it would dereference null at the Count below.
        if (SplitTimes != null && __isset.splitTimes) {
          field.Name = "splitTimes";
          field.Type = TType.List;
          field.ID = 25;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          {
            // The list header gives the element type as Struct and the count from
            // SplitTimes.Count. An empty list is still written with count 0.
            await oprot.WriteListBeginAsync(new TList(TType.Struct, SplitTimes.Count), cancellationToken);
            foreach (ThriftSplitTimeSlim _iter77 in SplitTimes)
            {
              // Each element writes itself as a nested structure, in list order.
              await _iter77.WriteAsync(oprot, cancellationToken);
            }
            await oprot.WriteListEndAsync(cancellationToken);
          }
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.athleteId) {
          field.Name = "athleteId";
          field.Type = TType.I32;
          field.ID = 26;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI32Async(AthleteId, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        field.Name = "athleteStatus";
        field.Type = TType.I32;
        field.ID = 27;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        // Like LaneOffReason, written as the enum's underlying int.
        await oprot.WriteI32Async((int)AthleteStatus, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        if (__isset.placeInEvent) {
          field.Name = "placeInEvent";
          field.Type = TType.I32;
          field.ID = 28;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI32Async(PlaceInEvent, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        // The double is written whenever it is flagged, including 0.0.
        if (__isset.pointsScored) {
          field.Name = "pointsScored";
          field.Type = TType.Double;
          field.ID = 29;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteDoubleAsync(PointsScored, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        // Skipped when null even if flagged. Reading such output back leaves __isset.athlete false
        // on the receiving side.
        if (Athlete != null && __isset.athlete) {
          field.Name = "athlete";
          field.Type = TType.Struct;
          field.ID = 30;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          // The nested athlete writes its own fields and stop marker between this field's begin
          // and end.
          await Athlete.WriteAsync(oprot, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (RelayAthletes != null && __isset.relayAthletes) {
          field.Name = "relayAthletes";
          field.Type = TType.List;
          field.ID = 31;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          {
            // Same list layout as split times: a Struct element type and the element count.
            await oprot.WriteListBeginAsync(new TList(TType.Struct, RelayAthletes.Count), cancellationToken);
            foreach (ThriftRelayAthlete _iter78 in RelayAthletes)
            {
              await _iter78.WriteAsync(oprot, cancellationToken);
            }
            await oprot.WriteListEndAsync(cancellationToken);
          }
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        field.Name = "discardWatchATime";
        field.Type = TType.Bool;
        field.ID = 32;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(DiscardWatchATime, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "discardWatchBTime";
        field.Type = TType.Bool;
        field.ID = 33;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(DiscardWatchBTime, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "discardWatchCTime";
        field.Type = TType.Bool;
        field.ID = 34;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(DiscardWatchCTime, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "isManualStartReaction";
        field.Type = TType.Bool;
        field.ID = 35;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(IsManualStartReaction, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "isManualBackupATime";
        field.Type = TType.Bool;
        field.ID = 36;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(IsManualBackupATime, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "isManualBackupBTime";
        field.Type = TType.Bool;
        field.ID = 37;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(IsManualBackupBTime, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "isManualBackupCTime";
        field.Type = TType.Bool;
        field.ID = 38;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(IsManualBackupCTime, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "isManualOfficialFinishTime";
        field.Type = TType.Bool;
        field.ID = 39;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(IsManualOfficialFinishTime, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        // The Original times (fields 40 to 44) are each written only if their own flag is raised,
        // independent of their current-value counterparts.
        if (__isset.originalOfficialFinishTime) {
          field.Name = "originalOfficialFinishTime";
          field.Type = TType.I64;
          field.ID = 40;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI64Async(OriginalOfficialFinishTime, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.originalStartReaction) {
          field.Name = "originalStartReaction";
          field.Type = TType.I64;
          field.ID = 41;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI64Async(OriginalStartReaction, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.originalBackupATime) {
          field.Name = "originalBackupATime";
          field.Type = TType.I64;
          field.ID = 42;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI64Async(OriginalBackupATime, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.originalBackupBTime) {
          field.Name = "originalBackupBTime";
          field.Type = TType.I64;
          field.ID = 43;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI64Async(OriginalBackupBTime, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.originalBackupCTime) {
          field.Name = "originalBackupCTime";
          field.Type = TType.I64;
          field.ID = 44;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI64Async(OriginalBackupCTime, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        // The name string is spelled as shown. Readers here match on the ID 45, not the name.
        field.Name = "IsPromotedBackupTime";
        field.Type = TType.Bool;
        field.ID = 45;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(IsPromotedBackupTime, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        // The Stop marker is what ends ReadAsync's loop on the receiving side. Without it, readers
        // would take the next bytes as another field header.
        await oprot.WriteFieldStopAsync(cancellationToken);
        await oprot.WriteStructEndAsync(cancellationToken);
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Builds a new lane field by field. Required values are copied directly. An optional value is
    /// copied only when it is flagged and not the type's default, while its flag is always copied.
    /// </summary>
    public ThriftLane DeepCopy()
    {
      var tmp80 = new ThriftLane();
      tmp80.Id = this.Id;
      // The default-value test skips assigning 0, but the copy's backing field is already 0 and
      // its flag is copied on the next line. For example, BackupATime flagged with 0 gives a copy
      // with value 0 and flag true, the same as the source.
      if((BackupATime != default(long)) && __isset.backupATime)
      {
        tmp80.BackupATime = this.BackupATime;
      }
      // Copying the flag after the conditional assignment also copies a false flag. If the source
      // flag was cleared while the value was non-zero, the copy gets value 0, because the guarded
      // assignment is skipped.
      tmp80.__isset.backupATime = this.__isset.backupATime;
      if((BackupBTime != default(long)) && __isset.backupBTime)
      {
        tmp80.BackupBTime = this.BackupBTime;
      }
      tmp80.__isset.backupBTime = this.__isset.backupBTime;
      if((BackupCTime != default(long)) && __isset.backupCTime)
      {
        tmp80.BackupCTime = this.BackupCTime;
      }
      tmp80.__isset.backupCTime = this.__isset.backupCTime;
      if((CalculatedBackupTime != default(long)) && __isset.calculatedBackupTime)
      {
        tmp80.CalculatedBackupTime = this.CalculatedBackupTime;
      }
      tmp80.__isset.calculatedBackupTime = this.__isset.calculatedBackupTime;
      if((CalculatedWatchTime != default(long)) && __isset.calculatedWatchTime)
      {
        tmp80.CalculatedWatchTime = this.CalculatedWatchTime;
      }
      tmp80.__isset.calculatedWatchTime = this.__isset.calculatedWatchTime;
      tmp80.DiscardBackupATime = this.DiscardBackupATime;
      tmp80.DiscardBackupBTime = this.DiscardBackupBTime;
      tmp80.DiscardBackupCTime = this.DiscardBackupCTime;
      tmp80.IsActive = this.IsActive;
      tmp80.IsDisqualified = this.IsDisqualified;
      tmp80.IsExhibition = this.IsExhibition;
      tmp80.IsNoShow = this.IsNoShow;
      tmp80.LaneNumber = this.LaneNumber;
      tmp80.LaneOffReason = this.LaneOffReason;
      tmp80.LengthsRequired = this.LengthsRequired;
      if((OfficialFinishTime != default(long)) && __isset.officialFinishTime)
      {
        tmp80.OfficialFinishTime = this.OfficialFinishTime;
      }
      tmp80.__isset.officialFinishTime = this.__isset.officialFinishTime;
      if((PlaceInHeatNumber != default(int)) && __isset.placeInHeatNumber)
      {
        tmp80.PlaceInHeatNumber = this.PlaceInHeatNumber;
      }
      tmp80.__isset.placeInHeatNumber = this.__isset.placeInHeatNumber;
      tmp80.SwimHeatId = this.SwimHeatId;
      if((StartReaction != default(long)) && __isset.startReaction)
      {
        tmp80.StartReaction = this.StartReaction;
      }
      tmp80.__isset.startReaction = this.__isset.startReaction;
      if((WatchATime != default(long)) && __isset.watchATime)
      {
        tmp80.WatchATime = this.WatchATime;
      }
      tmp80.__isset.watchATime = this.__isset.watchATime;
      if((WatchBTime != default(long)) && __isset.watchBTime)
      {
        tmp80.WatchBTime = this.WatchBTime;
      }
      tmp80.__isset.watchBTime = this.__isset.watchBTime;
      if((WatchCTime != default(long)) && __isset.watchCTime)
      {
        tmp80.WatchCTime = this.WatchCTime;
      }
      tmp80.__isset.watchCTime = this.__isset.watchCTime;
      tmp80.IsTurnedOff = this.IsTurnedOff;
      if((SplitTimes != default(List<ThriftSplitTimeSlim>)) && __isset.splitTimes)
      {
        // When the source list is non-null and flagged, the copy gets whatever DeepCopy returns
        // for that list rather than the source reference.
        tmp80.SplitTimes = SplitTimes.DeepCopy();
      }
      // If SplitTimes was flagged but null, no list is assigned and the copy ends up with a null
      // list and a raised flag, matching the source.
      tmp80.__isset.splitTimes = this.__isset.splitTimes;
      if((AthleteId != default(int)) && __isset.athleteId)
      {
        tmp80.AthleteId = this.AthleteId;
      }
      tmp80.__isset.athleteId = this.__isset.athleteId;
      tmp80.AthleteStatus = this.AthleteStatus;
      if((PlaceInEvent != default(int)) && __isset.placeInEvent)
      {
        tmp80.PlaceInEvent = this.PlaceInEvent;
      }
      tmp80.__isset.placeInEvent = this.__isset.placeInEvent;
      // The only optional value not guarded by a default check, so a flagged 0.0 is assigned
      // directly.
      if(__isset.pointsScored)
      {
        tmp80.PointsScored = this.PointsScored;
      }
      tmp80.__isset.pointsScored = this.__isset.pointsScored;
      if((Athlete != default(ThriftAthlete)) && __isset.athlete)
      {
        // The nested athlete's DeepCopy result is cast back to ThriftAthlete before assignment.
        tmp80.Athlete = (ThriftAthlete)this.Athlete.DeepCopy();
      }
      tmp80.__isset.athlete = this.__isset.athlete;
      if((RelayAthletes != default(List<ThriftRelayAthlete>)) && __isset.relayAthletes)
      {
        tmp80.RelayAthletes = RelayAthletes.DeepCopy();
      }
      tmp80.__isset.relayAthletes = this.__isset.relayAthletes;
      tmp80.DiscardWatchATime = this.DiscardWatchATime;
      tmp80.DiscardWatchBTime = this.DiscardWatchBTime;
      tmp80.DiscardWatchCTime = this.DiscardWatchCTime;
      tmp80.IsManualStartReaction = this.IsManualStartReaction;
      tmp80.IsManualBackupATime = this.IsManualBackupATime;
      tmp80.IsManualBackupBTime = this.IsManualBackupBTime;
      tmp80.IsManualBackupCTime = this.IsManualBackupCTime;
      tmp80.IsManualOfficialFinishTime = this.IsManualOfficialFinishTime;
      if((OriginalOfficialFinishTime != default(long)) && __isset.originalOfficialFinishTime)
      {
        tmp80.OriginalOfficialFinishTime = this.OriginalOfficialFinishTime;
      }
      tmp80.__isset.originalOfficialFinishTime = this.__isset.originalOfficialFinishTime;
      if((OriginalStartReaction != default(long)) && __isset.originalStartReaction)
      {
        tmp80.OriginalStartReaction = this.OriginalStartReaction;
      }
      tmp80.__isset.originalStartReaction = this.__isset.originalStartReaction;
      if((OriginalBackupATime != default(long)) && __isset.originalBackupATime)
      {
        tmp80.OriginalBackupATime = this.OriginalBackupATime;
      }
      tmp80.__isset.originalBackupATime = this.__isset.originalBackupATime;
      if((OriginalBackupBTime != default(long)) && __isset.originalBackupBTime)
      {
        tmp80.OriginalBackupBTime = this.OriginalBackupBTime;
      }
      tmp80.__isset.originalBackupBTime = this.__isset.originalBackupBTime;
      if((OriginalBackupCTime != default(long)) && __isset.originalBackupCTime)
      {
        tmp80.OriginalBackupCTime = this.OriginalBackupCTime;
      }
      tmp80.__isset.originalBackupCTime = this.__isset.originalBackupCTime;
      // The last required field; after it, every one of the 45 fields has been handled and the
      // copy is returned.
      tmp80.IsPromotedBackupTime = this.IsPromotedBackupTime;
      return tmp80;
    }

    /// <summary>
    /// Two lanes are equal when every required field matches and, for each optional field, both
    /// have the same flag and, if it is raised, equal values. Values behind unraised flags are
    /// ignored.
    /// </summary>
    public override bool Equals(object that)
    {
      // Any non-ThriftLane argument, including null, returns false before any field is compared.
      if (!(that is ThriftLane other)) return false;
      if (ReferenceEquals(this, other)) return true;
      // For optional fields, differing flags make the lanes unequal even when the stored values
      // are equal. For example, one lane with BackupATime set to 0 and one never set to anything
      // are unequal. Lists are compared with TCollections.Equals, and the athlete with
      // Object.Equals, which handles null on either side.
      return System.Object.Equals(Id, other.Id)
        && ((__isset.backupATime == other.__isset.backupATime) && ((!__isset.backupATime) || (System.Object.Equals(BackupATime, other.BackupATime))))
        && ((__isset.backupBTime == other.__isset.backupBTime) && ((!__isset.backupBTime) || (System.Object.Equals(BackupBTime, other.BackupBTime))))
        && ((__isset.backupCTime == other.__isset.backupCTime) && ((!__isset.backupCTime) || (System.Object.Equals(BackupCTime, other.BackupCTime))))
        && ((__isset.calculatedBackupTime == other.__isset.calculatedBackupTime) && ((!__isset.calculatedBackupTime) || (System.Object.Equals(CalculatedBackupTime, other.CalculatedBackupTime))))
        && ((__isset.calculatedWatchTime == other.__isset.calculatedWatchTime) && ((!__isset.calculatedWatchTime) || (System.Object.Equals(CalculatedWatchTime, other.CalculatedWatchTime))))
        && System.Object.Equals(DiscardBackupATime, other.DiscardBackupATime)
        && System.Object.Equals(DiscardBackupBTime, other.DiscardBackupBTime)
        && System.Object.Equals(DiscardBackupCTime, other.DiscardBackupCTime)
        && System.Object.Equals(IsActive, other.IsActive)
        && System.Object.Equals(IsDisqualified, other.IsDisqualified)
        && System.Object.Equals(IsExhibition, other.IsExhibition)
        && System.Object.Equals(IsNoShow, other.IsNoShow)
        && System.Object.Equals(LaneNumber, other.LaneNumber)
        && System.Object.Equals(LaneOffReason, other.LaneOffReason)
        && System.Object.Equals(LengthsRequired, other.LengthsRequired)
        && ((__isset.officialFinishTime == other.__isset.officialFinishTime) && ((!__isset.officialFinishTime) || (System.Object.Equals(OfficialFinishTime, other.OfficialFinishTime))))
        && ((__isset.placeInHeatNumber == other.__isset.placeInHeatNumber) && ((!__isset.placeInHeatNumber) || (System.Object.Equals(PlaceInHeatNumber, other.PlaceInHeatNumber))))
        && System.Object.Equals(SwimHeatId, other.SwimHeatId)
        && ((__isset.startReaction == other.__isset.startReaction) && ((!__isset.startReaction) || (System.Object.Equals(StartReaction, other.StartReaction))))
        && ((__isset.watchATime == other.__isset.watchATime) && ((!__isset.watchATime) || (System.Object.Equals(WatchATime, other.WatchATime))))
        && ((__isset.watchBTime == other.__isset.watchBTime) && ((!__isset.watchBTime) || (System.Object.Equals(WatchBTime, other.WatchBTime))))
        && ((__isset.watchCTime == other.__isset.watchCTime) && ((!__isset.watchCTime) || (System.Object.Equals(WatchCTime, other.WatchCTime))))
        && System.Object.Equals(IsTurnedOff, other.IsTurnedOff)
        && ((__isset.splitTimes == other.__isset.splitTimes) && ((!__isset.splitTimes) || (TCollections.Equals(SplitTimes, other.SplitTimes))))
        && ((__isset.athleteId == other.__isset.athleteId) && ((!__isset.athleteId) || (System.Object.Equals(AthleteId, other.AthleteId))))
        && System.Object.Equals(AthleteStatus, other.AthleteStatus)
        && ((__isset.placeInEvent == other.__isset.placeInEvent) && ((!__isset.placeInEvent) || (System.Object.Equals(PlaceInEvent, other.PlaceInEvent))))
        && ((__isset.pointsScored == other.__isset.pointsScored) && ((!__isset.pointsScored) || (System.Object.Equals(PointsScored, other.PointsScored))))
        && ((__isset.athlete == other.__isset.athlete) && ((!__isset.athlete) || (System.Object.Equals(Athlete, other.Athlete))))
        && ((__isset.relayAthletes == other.__isset.relayAthletes) && ((!__isset.relayAthletes) || (TCollections.Equals(RelayAthletes, other.RelayAthletes))))
        && System.Object.Equals(DiscardWatchATime, other.DiscardWatchATime)
        && System.Object.Equals(DiscardWatchBTime, other.DiscardWatchBTime)
        && System.Object.Equals(DiscardWatchCTime, other.DiscardWatchCTime)
        && System.Object.Equals(IsManualStartReaction, other.IsManualStartReaction)
        && System.Object.Equals(IsManualBackupATime, other.IsManualBackupATime)
        && System.Object.Equals(IsManualBackupBTime, other.IsManualBackupBTime)
        && System.Object.Equals(IsManualBackupCTime, other.IsManualBackupCTime)
        && System.Object.Equals(IsManualOfficialFinishTime, other.IsManualOfficialFinishTime)
        && ((__isset.originalOfficialFinishTime == other.__isset.originalOfficialFinishTime) && ((!__isset.originalOfficialFinishTime) || (System.Object.Equals(OriginalOfficialFinishTime, other.OriginalOfficialFinishTime))))
        && ((__isset.originalStartReaction == other.__isset.originalStartReaction) && ((!__isset.originalStartReaction) || (System.Object.Equals(OriginalStartReaction, other.OriginalStartReaction))))
        && ((__isset.originalBackupATime == other.__isset.originalBackupATime) && ((!__isset.originalBackupATime) || (System.Object.Equals(OriginalBackupATime, other.OriginalBackupATime))))
        && ((__isset.originalBackupBTime == other.__isset.originalBackupBTime) && ((!__isset.originalBackupBTime) || (System.Object.Equals(OriginalBackupBTime, other.OriginalBackupBTime))))
        && ((__isset.originalBackupCTime == other.__isset.originalBackupCTime) && ((!__isset.originalBackupCTime) || (System.Object.Equals(OriginalBackupCTime, other.OriginalBackupCTime))))
        && System.Object.Equals(IsPromotedBackupTime, other.IsPromotedBackupTime);
    }

    /// <summary>
    /// Mixes the same fields Equals looks at, in the same order, starting from 157 and multiplying
    /// by 397 at each step. Optional fields take part only when flagged, so lanes that are equal
    /// under Equals produce the same hash.
    /// </summary>
    public override int GetHashCode() {
      int hashcode = 157;
      // Overflow wraps silently instead of throwing, which keeps the repeated multiplication
      // within int.
      unchecked {
        // For example, with Id 3 this step gives 157 × 397 + 3 = 62329 + 3 = 62332, because an
        // int's hash is its own value.
        hashcode = (hashcode * 397) + Id.GetHashCode();
        if(__isset.backupATime)
        {
          hashcode = (hashcode * 397) + BackupATime.GetHashCode();
        }
        if(__isset.backupBTime)
        {
          hashcode = (hashcode * 397) + BackupBTime.GetHashCode();
        }
        if(__isset.backupCTime)
        {
          hashcode = (hashcode * 397) + BackupCTime.GetHashCode();
        }
        if(__isset.calculatedBackupTime)
        {
          hashcode = (hashcode * 397) + CalculatedBackupTime.GetHashCode();
        }
        if(__isset.calculatedWatchTime)
        {
          hashcode = (hashcode * 397) + CalculatedWatchTime.GetHashCode();
        }
        hashcode = (hashcode * 397) + DiscardBackupATime.GetHashCode();
        hashcode = (hashcode * 397) + DiscardBackupBTime.GetHashCode();
        hashcode = (hashcode * 397) + DiscardBackupCTime.GetHashCode();
        hashcode = (hashcode * 397) + IsActive.GetHashCode();
        hashcode = (hashcode * 397) + IsDisqualified.GetHashCode();
        hashcode = (hashcode * 397) + IsExhibition.GetHashCode();
        hashcode = (hashcode * 397) + IsNoShow.GetHashCode();
        hashcode = (hashcode * 397) + LaneNumber.GetHashCode();
        hashcode = (hashcode * 397) + LaneOffReason.GetHashCode();
        hashcode = (hashcode * 397) + LengthsRequired.GetHashCode();
        if(__isset.officialFinishTime)
        {
          hashcode = (hashcode * 397) + OfficialFinishTime.GetHashCode();
        }
        if(__isset.placeInHeatNumber)
        {
          hashcode = (hashcode * 397) + PlaceInHeatNumber.GetHashCode();
        }
        hashcode = (hashcode * 397) + SwimHeatId.GetHashCode();
        if(__isset.startReaction)
        {
          hashcode = (hashcode * 397) + StartReaction.GetHashCode();
        }
        if(__isset.watchATime)
        {
          hashcode = (hashcode * 397) + WatchATime.GetHashCode();
        }
        if(__isset.watchBTime)
        {
          hashcode = (hashcode * 397) + WatchBTime.GetHashCode();
        }
        if(__isset.watchCTime)
        {
          hashcode = (hashcode * 397) + WatchCTime.GetHashCode();
        }
        hashcode = (hashcode * 397) + IsTurnedOff.GetHashCode();
        // Reference-typed optional fields also need to be non-null here, since calling a hash on a
        // null list would throw. Lists are hashed through TCollections.GetHashCode rather than by
        // reference.
        if((SplitTimes != default(List<ThriftSplitTimeSlim>)) && __isset.splitTimes)
        {
          hashcode = (hashcode * 397) + TCollections.GetHashCode(SplitTimes);
        }
        if(__isset.athleteId)
        {
          hashcode = (hashcode * 397) + AthleteId.GetHashCode();
        }
        hashcode = (hashcode * 397) + AthleteStatus.GetHashCode();
        if(__isset.placeInEvent)
        {
          hashcode = (hashcode * 397) + PlaceInEvent.GetHashCode();
        }
        if(__isset.pointsScored)
        {
          hashcode = (hashcode * 397) + PointsScored.GetHashCode();
        }
        // A flagged null athlete adds nothing, consistent with Equals treating two flagged null
        // athletes as equal.
        if((Athlete != default(ThriftAthlete)) && __isset.athlete)
        {
          hashcode = (hashcode * 397) + Athlete.GetHashCode();
        }
        if((RelayAthletes != default(List<ThriftRelayAthlete>)) && __isset.relayAthletes)
        {
          hashcode = (hashcode * 397) + TCollections.GetHashCode(RelayAthletes);
        }
        hashcode = (hashcode * 397) + DiscardWatchATime.GetHashCode();
        hashcode = (hashcode * 397) + DiscardWatchBTime.GetHashCode();
        hashcode = (hashcode * 397) + DiscardWatchCTime.GetHashCode();
        hashcode = (hashcode * 397) + IsManualStartReaction.GetHashCode();
        hashcode = (hashcode * 397) + IsManualBackupATime.GetHashCode();
        hashcode = (hashcode * 397) + IsManualBackupBTime.GetHashCode();
        hashcode = (hashcode * 397) + IsManualBackupCTime.GetHashCode();
        hashcode = (hashcode * 397) + IsManualOfficialFinishTime.GetHashCode();
        if(__isset.originalOfficialFinishTime)
        {
          hashcode = (hashcode * 397) + OriginalOfficialFinishTime.GetHashCode();
        }
        if(__isset.originalStartReaction)
        {
          hashcode = (hashcode * 397) + OriginalStartReaction.GetHashCode();
        }
        if(__isset.originalBackupATime)
        {
          hashcode = (hashcode * 397) + OriginalBackupATime.GetHashCode();
        }
        if(__isset.originalBackupBTime)
        {
          hashcode = (hashcode * 397) + OriginalBackupBTime.GetHashCode();
        }
        if(__isset.originalBackupCTime)
        {
          hashcode = (hashcode * 397) + OriginalBackupCTime.GetHashCode();
        }
        // The last step; the result depends on field order, so reordering these lines changes
        // every hash.
        hashcode = (hashcode * 397) + IsPromotedBackupTime.GetHashCode();
      }
      return hashcode;
    }

    /// <summary>
    /// Builds a readable dump as a run of name-and-value pairs, each appended with a leading comma
    /// and space. Required fields always appear; optional ones appear only when flagged, and
    /// reference-typed ones only when also non-null.
    /// </summary>
    public override string ToString()
    {
      var tmp81 = new StringBuilder("ThriftLane(");
      tmp81.Append(", Id: ");
      // The value is appended straight into the builder by the ToString(StringBuilder) helper
      // rather than building a separate string.
      Id.ToString(tmp81);
      // The presence rule follows WriteAsync, so the dump shows the same optional fields the wire
      // output would carry.
      if(__isset.backupATime)
      {
        tmp81.Append(", BackupATime: ");
        BackupATime.ToString(tmp81);
      }
      if(__isset.backupBTime)
      {
        tmp81.Append(", BackupBTime: ");
        BackupBTime.ToString(tmp81);
      }
      if(__isset.backupCTime)
      {
        tmp81.Append(", BackupCTime: ");
        BackupCTime.ToString(tmp81);
      }
      if(__isset.calculatedBackupTime)
      {
        tmp81.Append(", CalculatedBackupTime: ");
        CalculatedBackupTime.ToString(tmp81);
      }
      if(__isset.calculatedWatchTime)
      {
        tmp81.Append(", CalculatedWatchTime: ");
        CalculatedWatchTime.ToString(tmp81);
      }
      tmp81.Append(", DiscardBackupATime: ");
      DiscardBackupATime.ToString(tmp81);
      tmp81.Append(", DiscardBackupBTime: ");
      DiscardBackupBTime.ToString(tmp81);
      tmp81.Append(", DiscardBackupCTime: ");
      DiscardBackupCTime.ToString(tmp81);
      tmp81.Append(", IsActive: ");
      IsActive.ToString(tmp81);
      tmp81.Append(", IsDisqualified: ");
      IsDisqualified.ToString(tmp81);
      tmp81.Append(", IsExhibition: ");
      IsExhibition.ToString(tmp81);
      tmp81.Append(", IsNoShow: ");
      IsNoShow.ToString(tmp81);
      tmp81.Append(", LaneNumber: ");
      LaneNumber.ToString(tmp81);
      tmp81.Append(", LaneOffReason: ");
      LaneOffReason.ToString(tmp81);
      tmp81.Append(", LengthsRequired: ");
      LengthsRequired.ToString(tmp81);
      if(__isset.officialFinishTime)
      {
        tmp81.Append(", OfficialFinishTime: ");
        OfficialFinishTime.ToString(tmp81);
      }
      if(__isset.placeInHeatNumber)
      {
        tmp81.Append(", PlaceInHeatNumber: ");
        PlaceInHeatNumber.ToString(tmp81);
      }
      tmp81.Append(", SwimHeatId: ");
      SwimHeatId.ToString(tmp81);
      if(__isset.startReaction)
      {
        tmp81.Append(", StartReaction: ");
        StartReaction.ToString(tmp81);
      }
      if(__isset.watchATime)
      {
        tmp81.Append(", WatchATime: ");
        WatchATime.ToString(tmp81);
      }
      if(__isset.watchBTime)
      {
        tmp81.Append(", WatchBTime: ");
        WatchBTime.ToString(tmp81);
      }
      if(__isset.watchCTime)
      {
        tmp81.Append(", WatchCTime: ");
        WatchCTime.ToString(tmp81);
      }
      tmp81.Append(", IsTurnedOff: ");
      IsTurnedOff.ToString(tmp81);
      // Checks null and the flag, so a flagged null list is left out instead of throwing.
      if((SplitTimes != default(List<ThriftSplitTimeSlim>)) && __isset.splitTimes)
      {
        tmp81.Append(", SplitTimes: ");
        SplitTimes.ToString(tmp81);
      }
      if(__isset.athleteId)
      {
        tmp81.Append(", AthleteId: ");
        AthleteId.ToString(tmp81);
      }
      tmp81.Append(", AthleteStatus: ");
      AthleteStatus.ToString(tmp81);
      if(__isset.placeInEvent)
      {
        tmp81.Append(", PlaceInEvent: ");
        PlaceInEvent.ToString(tmp81);
      }
      if(__isset.pointsScored)
      {
        tmp81.Append(", PointsScored: ");
        PointsScored.ToString(tmp81);
      }
      // The nested athlete appends its own representation into the same builder.
      if((Athlete != default(ThriftAthlete)) && __isset.athlete)
      {
        tmp81.Append(", Athlete: ");
        Athlete.ToString(tmp81);
      }
      if((RelayAthletes != default(List<ThriftRelayAthlete>)) && __isset.relayAthletes)
      {
        tmp81.Append(", RelayAthletes: ");
        RelayAthletes.ToString(tmp81);
      }
      tmp81.Append(", DiscardWatchATime: ");
      DiscardWatchATime.ToString(tmp81);
      tmp81.Append(", DiscardWatchBTime: ");
      DiscardWatchBTime.ToString(tmp81);
      tmp81.Append(", DiscardWatchCTime: ");
      DiscardWatchCTime.ToString(tmp81);
      tmp81.Append(", IsManualStartReaction: ");
      IsManualStartReaction.ToString(tmp81);
      tmp81.Append(", IsManualBackupATime: ");
      IsManualBackupATime.ToString(tmp81);
      tmp81.Append(", IsManualBackupBTime: ");
      IsManualBackupBTime.ToString(tmp81);
      tmp81.Append(", IsManualBackupCTime: ");
      IsManualBackupCTime.ToString(tmp81);
      tmp81.Append(", IsManualOfficialFinishTime: ");
      IsManualOfficialFinishTime.ToString(tmp81);
      if(__isset.originalOfficialFinishTime)
      {
        tmp81.Append(", OriginalOfficialFinishTime: ");
        OriginalOfficialFinishTime.ToString(tmp81);
      }
      if(__isset.originalStartReaction)
      {
        tmp81.Append(", OriginalStartReaction: ");
        OriginalStartReaction.ToString(tmp81);
      }
      if(__isset.originalBackupATime)
      {
        tmp81.Append(", OriginalBackupATime: ");
        OriginalBackupATime.ToString(tmp81);
      }
      if(__isset.originalBackupBTime)
      {
        tmp81.Append(", OriginalBackupBTime: ");
        OriginalBackupBTime.ToString(tmp81);
      }
      if(__isset.originalBackupCTime)
      {
        tmp81.Append(", OriginalBackupCTime: ");
        OriginalBackupCTime.ToString(tmp81);
      }
      tmp81.Append(", IsPromotedBackupTime: ");
      IsPromotedBackupTime.ToString(tmp81);
      // Closes the parenthesis opened by the initial "ThriftLane(" text before returning the whole
      // string.
      tmp81.Append(')');
      return tmp81.ToString();
    }
  }

}
