/*
 * Maps a swim-meet session record to and from the Thrift wire format, and gives it value equality,
 * hashing, text output and deep copying. Ten fields are required: they have no presence flags and
 * are always written, and ReadAsync throws if any is missing. The other seven are optional and are
 * tracked in the shared `__isset` struct. That struct is the one piece of state that ties the
 * members together. Property setters raise its flags, and WriteAsync, Equals, GetHashCode,
 * ToString and DeepCopy all use them to decide whether an optional field counts. ReadAsync fills
 * the object through those same setters.
 */
#pragma warning disable 1591

using System;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using Thrift;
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
  /// Implements the Thrift struct contract through ReadAsync and WriteAsync. Those two methods must
  /// agree on each field's ID and wire type, or data written by one will be skipped or rejected by
  /// the other.
  /// </summary>
  public class ThriftSession : TBase, TUnionBase
  {
    /// <summary>
    /// Presence flags for the seven optional fields. Isset is a struct, so a new instance starts
    /// with every flag false. Only the optional properties' setters, DeepCopy and direct assignment
    /// change it.
    /// </summary>
    public Isset __isset;
    /// <summary>
    /// Backing fields for the optional properties. Code that writes these directly bypasses the
    /// setters and leaves the matching `__isset` flag unchanged.
    /// </summary>
    private string _alwaysOffLanesString;
    private int _serialConfigId;
    private string _serialCourseConfigIdsString;
    private ThriftSessionSpecificSettings _Settings;
    private long _startDate;
    private List<ThriftSwimEvent> _swimEvents;
    private string _tag;

    /// <summary>
    /// The required fields below have no presence flag. A default value such as 0 cannot be told
    /// apart from "never assigned", and it is still written and compared.
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// Any assignment, including null, marks the field present. A present but null value is still
    /// left out by WriteAsync, GetHashCode and ToString.
    /// </summary>
    public string AlwaysOffLanesString
    {
      get
      {
        return _alwaysOffLanesString;
      }
      set
      {
        __isset.alwaysOffLanesString = true;
        this._alwaysOffLanesString = value;
      }
    }

    public int DayOfMeet { get; set; }

    public ThriftFirstLane FirstLane { get; set; }

    public ThriftLaneMapping LaneMapping { get; set; }

    public int LanesInPool { get; set; }

    public int PoolLength { get; set; }

    public ThriftPoolUnit PoolUnit { get; set; }

    public int SessionNumber { get; set; }

    /// <summary>
    /// Long is a value type, so presence depends only on the flag. Once assigned, even a value of 0
    /// is written as field 10.
    /// </summary>
    public long StartDate
    {
      get
      {
        return _startDate;
      }
      set
      {
        __isset.startDate = true;
        this._startDate = value;
      }
    }

    public string Tag
    {
      get
      {
        return _tag;
      }
      set
      {
        __isset.tag = true;
        this._tag = value;
      }
    }

    public int SwimMeetId { get; set; }

    /// <summary>
    /// The setter stores the given list reference as-is and marks the field present. Later changes
    /// to that list show up in this object's output and equality.
    /// </summary>
    public List<ThriftSwimEvent> SwimEvents
    {
      get
      {
        return _swimEvents;
      }
      set
      {
        __isset.swimEvents = true;
        this._swimEvents = value;
      }
    }

    /// <summary>
    /// Like StartDate, presence rests only on the flag, so assigning 0 still causes field 14 to be
    /// written.
    /// </summary>
    public int SerialConfigId
    {
      get
      {
        return _serialConfigId;
      }
      set
      {
        __isset.serialConfigId = true;
        this._serialConfigId = value;
      }
    }

    public ThriftLaneMapping FarEndLaneMapping { get; set; }

    public ThriftSessionSpecificSettings Settings
    {
      get
      {
        return _Settings;
      }
      set
      {
        __isset.Settings = true;
        this._Settings = value;
      }
    }

    public string SerialCourseConfigIdsString
    {
      get
      {
        return _serialCourseConfigIdsString;
      }
      set
      {
        __isset.serialCourseConfigIdsString = true;
        this._serialCourseConfigIdsString = value;
      }
    }

    /// <summary>
    /// Leaves all optional flags false and the required fields at their defaults. ReadAsync relies
    /// on this constructor when it builds nested list elements of its own kind.
    /// </summary>
    public ThriftSession()
    {
    }

    /// <summary>
    /// Sets all ten required fields but no optional ones. Optional data must be assigned afterwards
    /// through the properties so that their flags get raised.
    /// </summary>
    public ThriftSession(int id, int dayOfMeet, ThriftFirstLane firstLane, ThriftLaneMapping laneMapping, int lanesInPool, int poolLength, ThriftPoolUnit poolUnit, int sessionNumber, int swimMeetId, ThriftLaneMapping farEndLaneMapping) : this()
    {
      this.Id = id;
      this.DayOfMeet = dayOfMeet;
      this.FirstLane = firstLane;
      this.LaneMapping = laneMapping;
      this.LanesInPool = lanesInPool;
      this.PoolLength = poolLength;
      this.PoolUnit = poolUnit;
      this.SessionNumber = sessionNumber;
      this.SwimMeetId = swimMeetId;
      this.FarEndLaneMapping = farEndLaneMapping;
    }

    /// <summary>
    /// Reads one struct from the protocol. Each field header is matched by ID and wire type, and a
    /// header with the wrong type is skipped rather than read. Flags are only ever raised here and
    /// never cleared. When an already-filled instance is read into again, any optional field absent
    /// from the stream keeps its earlier value and flag.
    /// </summary>
    public async Task ReadAsync(TProtocol iprot, CancellationToken cancellationToken)
    {
      // Raises the protocol's nesting counter before the nested struct and list reads below. The
      // finally block lowers it again even when a read throws.
      iprot.IncrementRecursionDepth();
      try
      {
        // Local flags for the required fields. They exist only for this read and are separate from
        // `__isset`, because required fields have no persistent presence tracking.
        bool isset_id = false;
        bool isset_dayOfMeet = false;
        bool isset_firstLane = false;
        bool isset_laneMapping = false;
        bool isset_lanesInPool = false;
        bool isset_poolLength = false;
        bool isset_poolUnit = false;
        bool isset_sessionNumber = false;
        bool isset_swimMeetId = false;
        bool isset_farEndLaneMapping = false;
        TField field;
        await iprot.ReadStructBeginAsync(cancellationToken);
        while (true)
        {
          // A Stop header ends the struct. Every other header is followed by its value and then
          // ReadFieldEndAsync.
          field = await iprot.ReadFieldBeginAsync(cancellationToken);
          if (field.Type == TType.Stop) { 
            break;
          }

          // Field IDs here must match the IDs WriteAsync uses. For example, ID 6 with type I32
          // fills LanesInPool.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                Id = await iprot.ReadI32Async(cancellationToken);
                isset_id = true;
              } else { 
                // A required field sent with the wrong type is skipped, so its local flag stays
                // false and the checks after the loop throw INVALID_DATA.
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 2:
              if (field.Type == TType.String) {
                // Assigning through the property raises `__isset.alwaysOffLanesString`. Optional
                // fields therefore need no local flag.
                AlwaysOffLanesString = await iprot.ReadStringAsync(cancellationToken);
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 3:
              if (field.Type == TType.I32) {
                DayOfMeet = await iprot.ReadI32Async(cancellationToken);
                isset_dayOfMeet = true;
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 4:
              if (field.Type == TType.I32) {
                // The raw Int32 is cast straight to the enum. C# accepts any integer here,
                // including values that match no named member.
                FirstLane = (ThriftFirstLane)await iprot.ReadI32Async(cancellationToken);
                isset_firstLane = true;
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 5:
              if (field.Type == TType.I32) {
                LaneMapping = (ThriftLaneMapping)await iprot.ReadI32Async(cancellationToken);
                isset_laneMapping = true;
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 6:
              if (field.Type == TType.I32) {
                LanesInPool = await iprot.ReadI32Async(cancellationToken);
                isset_lanesInPool = true;
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 7:
              if (field.Type == TType.I32) {
                PoolLength = await iprot.ReadI32Async(cancellationToken);
                isset_poolLength = true;
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 8:
              if (field.Type == TType.I32) {
                PoolUnit = (ThriftPoolUnit)await iprot.ReadI32Async(cancellationToken);
                isset_poolUnit = true;
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 9:
              if (field.Type == TType.I32) {
                SessionNumber = await iprot.ReadI32Async(cancellationToken);
                isset_sessionNumber = true;
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 10:
              if (field.Type == TType.I64) {
                StartDate = await iprot.ReadI64Async(cancellationToken);
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 11:
              if (field.Type == TType.String) {
                Tag = await iprot.ReadStringAsync(cancellationToken);
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 12:
              if (field.Type == TType.I32) {
                SwimMeetId = await iprot.ReadI32Async(cancellationToken);
                isset_swimMeetId = true;
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 13:
              if (field.Type == TType.List) {
                {
                  // The list header gives the element count, which is also used as the new list's
                  // initial capacity. The list replaces any earlier SwimEvents instead of being
                  // appended to.
                  TList _list33 = await iprot.ReadListBeginAsync(cancellationToken);
                  SwimEvents = new List<ThriftSwimEvent>(_list33.Count);
                  for(int _i34 = 0; _i34 < _list33.Count; ++_i34)
                  {
                    ThriftSwimEvent _elem35 = new ThriftSwimEvent();
                    // Each element reads its own struct from the same protocol. The recursion
                    // counter raised above therefore counts this nesting level.
                    await _elem35.ReadAsync(iprot, cancellationToken);
                    SwimEvents.Add(_elem35);
                  }
                  await iprot.ReadListEndAsync(cancellationToken);
                }
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 14:
              if (field.Type == TType.I32) {
                SerialConfigId = await iprot.ReadI32Async(cancellationToken);
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 15:
              if (field.Type == TType.I32) {
                FarEndLaneMapping = (ThriftLaneMapping)await iprot.ReadI32Async(cancellationToken);
                isset_farEndLaneMapping = true;
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 16:
              if (field.Type == TType.Struct) {
                // A fresh settings object is created before reading, so nothing from a previous
                // Settings value carries over.
                Settings = new ThriftSessionSpecificSettings();
                await Settings.ReadAsync(iprot, cancellationToken);
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 17:
              if (field.Type == TType.String) {
                SerialCourseConfigIdsString = await iprot.ReadStringAsync(cancellationToken);
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            // Unknown field IDs are skipped by wire type. This lets readers accept data carrying
            // fields they do not know.
            default: 
              await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              break;
          }

          await iprot.ReadFieldEndAsync(cancellationToken);
        }

        // The required checks run only after the whole struct has been consumed, so the stream
        // sits at the struct end when an exception is thrown.
        await iprot.ReadStructEndAsync(cancellationToken);
        // Checks run in field order, so the first missing required field is the one that triggers
        // the exception. Every case throws the same INVALID_DATA code.
        if (!isset_id)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_dayOfMeet)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_firstLane)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_laneMapping)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_lanesInPool)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_poolLength)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_poolUnit)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_sessionNumber)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_swimMeetId)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_farEndLaneMapping)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
      }
      finally
      {
        // Runs on both success and exception, so the protocol's depth count stays balanced.
        iprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Writes fields in ascending ID order. Required fields are always emitted, even at default
    /// values such as Id 0. Optional reference fields need a set flag and a non-null value, and
    /// optional value fields need only their flag.
    /// </summary>
    public async Task WriteAsync(TProtocol oprot, CancellationToken cancellationToken)
    {
      oprot.IncrementRecursionDepth();
      try
      {
        // The struct name is passed to the protocol, and field names are set alongside numeric
        // IDs. Whether the names appear on the wire depends on the protocol in use.
        var struc = new TStruct("ThriftSession");
        await oprot.WriteStructBeginAsync(struc, cancellationToken);
        // One TField instance is reused for every field. Name, Type and ID are all reassigned
        // before each WriteFieldBeginAsync call.
        var field = new TField();
        field.Name = "id";
        field.Type = TType.I32;
        field.ID = 1;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        // Written unconditionally because Id is required, and ReadAsync rejects a struct without
        // field 1.
        await oprot.WriteI32Async(Id, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        // Both checks are needed: the flag can be true while the value is null, for example after
        // assigning null. Writing a null string would not be valid.
        if (AlwaysOffLanesString != null && __isset.alwaysOffLanesString) {
          field.Name = "alwaysOffLanesString";
          field.Type = TType.String;
          field.ID = 2;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteStringAsync(AlwaysOffLanesString, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        field.Name = "dayOfMeet";
        field.Type = TType.I32;
        field.ID = 3;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async(DayOfMeet, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "firstLane";
        field.Type = TType.I32;
        field.ID = 4;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)FirstLane, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "laneMapping";
        field.Type = TType.I32;
        field.ID = 5;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)LaneMapping, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "lanesInPool";
        field.Type = TType.I32;
        field.ID = 6;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async(LanesInPool, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "poolLength";
        field.Type = TType.I32;
        field.ID = 7;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async(PoolLength, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "poolUnit";
        field.Type = TType.I32;
        field.ID = 8;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)PoolUnit, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "sessionNumber";
        field.Type = TType.I32;
        field.ID = 9;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async(SessionNumber, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        // StartDate has no null check because it is a value type. With the flag set, a value of 0
        // is still written.
        if (__isset.startDate) {
          field.Name = "startDate";
          field.Type = TType.I64;
          field.ID = 10;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI64Async(StartDate, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        // Tag follows the same pattern as field 2: it is written only when present and non-null.
        if (Tag != null && __isset.tag) {
          field.Name = "tag";
          field.Type = TType.String;
          field.ID = 11;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteStringAsync(Tag, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        field.Name = "swimMeetId";
        field.Type = TType.I32;
        field.ID = 12;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async(SwimMeetId, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        // The list is written only when present and non-null. An empty present list is still
        // written, with a count of 0.
        if (SwimEvents != null && __isset.swimEvents) {
          field.Name = "swimEvents";
          field.Type = TType.List;
          field.ID = 13;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          {
            // Elements are declared as structs, and the count comes from the list's current size.
            // Each element then writes itself in order.
            await oprot.WriteListBeginAsync(new TList(TType.Struct, SwimEvents.Count), cancellationToken);
            foreach (ThriftSwimEvent _iter36 in SwimEvents)
            {
              await _iter36.WriteAsync(oprot, cancellationToken);
            }
            await oprot.WriteListEndAsync(cancellationToken);
          }
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        // SerialConfigId, like StartDate, depends only on its flag.
        if (__isset.serialConfigId) {
          field.Name = "serialConfigId";
          field.Type = TType.I32;
          field.ID = 14;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI32Async(SerialConfigId, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        // Required, so it is always written. The enum is cast to its Int32 value, matching the
        // cast done on read.
        field.Name = "farEndLaneMapping";
        field.Type = TType.I32;
        field.ID = 15;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)FarEndLaneMapping, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        // The nested settings struct writes its own fields within this field's begin and end
        // calls.
        if (Settings != null && __isset.Settings) {
          field.Name = "Settings";
          field.Type = TType.Struct;
          field.ID = 16;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await Settings.WriteAsync(oprot, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (SerialCourseConfigIdsString != null && __isset.serialCourseConfigIdsString) {
          field.Name = "serialCourseConfigIdsString";
          field.Type = TType.String;
          field.ID = 17;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteStringAsync(SerialCourseConfigIdsString, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        // The Stop marker is what ends ReadAsync's field loop on the receiving side. It must come
        // after the last field.
        await oprot.WriteFieldStopAsync(cancellationToken);
        await oprot.WriteStructEndAsync(cancellationToken);
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Value equality. Required fields are compared directly. An optional field counts only if both
    /// sides agree on its flag, and its values are compared only when that flag is set.
    /// </summary>
    public override bool Equals(object that)
    {
      var other = that as ThriftSession;
      if (other == null) return false;
      if (ReferenceEquals(this, other)) return true;
      // Because the flag check comes first, two sessions with Tag unset but different stored Tag
      // values compare equal. A session with Tag set to null differs from one with Tag unset.
      return System.Object.Equals(Id, other.Id)
        && ((__isset.alwaysOffLanesString == other.__isset.alwaysOffLanesString) && ((!__isset.alwaysOffLanesString) || (System.Object.Equals(AlwaysOffLanesString, other.AlwaysOffLanesString))))
        && System.Object.Equals(DayOfMeet, other.DayOfMeet)
        && System.Object.Equals(FirstLane, other.FirstLane)
        && System.Object.Equals(LaneMapping, other.LaneMapping)
        && System.Object.Equals(LanesInPool, other.LanesInPool)
        && System.Object.Equals(PoolLength, other.PoolLength)
        && System.Object.Equals(PoolUnit, other.PoolUnit)
        && System.Object.Equals(SessionNumber, other.SessionNumber)
        && ((__isset.startDate == other.__isset.startDate) && ((!__isset.startDate) || (System.Object.Equals(StartDate, other.StartDate))))
        && ((__isset.tag == other.__isset.tag) && ((!__isset.tag) || (System.Object.Equals(Tag, other.Tag))))
        && System.Object.Equals(SwimMeetId, other.SwimMeetId)
        && ((__isset.swimEvents == other.__isset.swimEvents) && ((!__isset.swimEvents) || (TCollections.Equals(SwimEvents, other.SwimEvents))))
        && ((__isset.serialConfigId == other.__isset.serialConfigId) && ((!__isset.serialConfigId) || (System.Object.Equals(SerialConfigId, other.SerialConfigId))))
        && System.Object.Equals(FarEndLaneMapping, other.FarEndLaneMapping)
        && ((__isset.Settings == other.__isset.Settings) && ((!__isset.Settings) || (System.Object.Equals(Settings, other.Settings))))
        && ((__isset.serialCourseConfigIdsString == other.__isset.serialCourseConfigIdsString) && ((!__isset.serialCourseConfigIdsString) || (System.Object.Equals(SerialCourseConfigIdsString, other.SerialCourseConfigIdsString))));
    }

    /// <summary>
    /// Folds fields in the same order as Equals. Each step multiplies the running total by 397 and
    /// adds the field's hash. For example, Id 1 gives 157 × 397 + 1 = 62330. With
    /// AlwaysOffLanesString unset and DayOfMeet 2, the next step gives 62330 × 397 + 2 = 24745012.
    /// </summary>
    public override int GetHashCode() {
      int hashcode = 157;
      // Unchecked lets the products wrap around silently. The next multiply, 24745012 × 397, is
      // already past the Int32 range and wraps instead of throwing.
      unchecked {
        hashcode = (hashcode * 397) + Id.GetHashCode();
        // Optional fields add to the hash only when present and non-null, so equal objects under
        // Equals produce the same hash here.
        if (AlwaysOffLanesString != null && __isset.alwaysOffLanesString) {
          hashcode = (hashcode * 397) + AlwaysOffLanesString.GetHashCode();
        }
        hashcode = (hashcode * 397) + DayOfMeet.GetHashCode();
        hashcode = (hashcode * 397) + FirstLane.GetHashCode();
        hashcode = (hashcode * 397) + LaneMapping.GetHashCode();
        hashcode = (hashcode * 397) + LanesInPool.GetHashCode();
        hashcode = (hashcode * 397) + PoolLength.GetHashCode();
        hashcode = (hashcode * 397) + PoolUnit.GetHashCode();
        hashcode = (hashcode * 397) + SessionNumber.GetHashCode();
        if (__isset.startDate) {
          hashcode = (hashcode * 397) + StartDate.GetHashCode();
        }
        if (Tag != null && __isset.tag) {
          hashcode = (hashcode * 397) + Tag.GetHashCode();
        }
        hashcode = (hashcode * 397) + SwimMeetId.GetHashCode();
        if (SwimEvents != null && __isset.swimEvents) {
          hashcode = (hashcode * 397) + TCollections.GetHashCode(SwimEvents);
        }
        if (__isset.serialConfigId) {
          hashcode = (hashcode * 397) + SerialConfigId.GetHashCode();
        }
        hashcode = (hashcode * 397) + FarEndLaneMapping.GetHashCode();
        if (Settings != null && __isset.Settings) {
          hashcode = (hashcode * 397) + Settings.GetHashCode();
        }
        if (SerialCourseConfigIdsString != null && __isset.serialCourseConfigIdsString) {
          hashcode = (hashcode * 397) + SerialCourseConfigIdsString.GetHashCode();
        }
      }
      return hashcode;
    }

    /// <summary>
    /// Builds a readable one-line dump. Required fields are always shown, and optional ones only
    /// when present and non-null, in the same order as WriteAsync.
    /// </summary>
    public override string ToString()
    {
      // The builder is shared by every append and by the ToString(StringBuilder) extension calls
      // below, which append into it rather than return a string.
      var __sb = new StringBuilder("ThriftSession(");
      __sb.Append(", Id: ");
      // Called on an int, so this resolves to the Thrift extension that appends to the builder
      // rather than to Int32.ToString.
      Id.ToString(__sb);
      if (AlwaysOffLanesString != null && __isset.alwaysOffLanesString) {
        __sb.Append(", AlwaysOffLanesString: ");
        AlwaysOffLanesString.ToString(__sb);
      }
      __sb.Append(", DayOfMeet: ");
      DayOfMeet.ToString(__sb);
      __sb.Append(", FirstLane: ");
      FirstLane.ToString(__sb);
      __sb.Append(", LaneMapping: ");
      LaneMapping.ToString(__sb);
      __sb.Append(", LanesInPool: ");
      LanesInPool.ToString(__sb);
      __sb.Append(", PoolLength: ");
      PoolLength.ToString(__sb);
      __sb.Append(", PoolUnit: ");
      PoolUnit.ToString(__sb);
      __sb.Append(", SessionNumber: ");
      SessionNumber.ToString(__sb);
      if (__isset.startDate) {
        __sb.Append(", StartDate: ");
        StartDate.ToString(__sb);
      }
      if (Tag != null && __isset.tag) {
        __sb.Append(", Tag: ");
        Tag.ToString(__sb);
      }
      __sb.Append(", SwimMeetId: ");
      SwimMeetId.ToString(__sb);
      if (SwimEvents != null && __isset.swimEvents) {
        __sb.Append(", SwimEvents: ");
        SwimEvents.ToString(__sb);
      }
      if (__isset.serialConfigId) {
        __sb.Append(", SerialConfigId: ");
        SerialConfigId.ToString(__sb);
      }
      __sb.Append(", FarEndLaneMapping: ");
      FarEndLaneMapping.ToString(__sb);
      if (Settings != null && __isset.Settings) {
        __sb.Append(", Settings: ");
        Settings.ToString(__sb);
      }
      if (SerialCourseConfigIdsString != null && __isset.serialCourseConfigIdsString) {
        __sb.Append(", SerialCourseConfigIdsString: ");
        SerialCourseConfigIdsString.ToString(__sb);
      }
      // The closing parenthesis is added once, after all fields, whether or not any optional field
      // was shown.
      __sb.Append(')');
      return __sb.ToString();
    }

    /// <summary>
    /// One flag per optional field, named after its wire field. It is kept as a nested value type
    /// so that copying a session's flags copies their values.
    /// </summary>
    public struct Isset {
      public bool alwaysOffLanesString;
      public bool startDate;
      public bool tag;
      public bool swimEvents;
      public bool serialConfigId;
      public bool Settings;
      public bool serialCourseConfigIdsString;
    }

    /// <summary>
    /// Builds a new session field by field. Optional values are copied only when present and
    /// non-null, and each flag is then copied explicitly from this instance.
    /// </summary>
    public ThriftSession DeepCopy()
    {
      var tmp25 = new ThriftSession();
      tmp25.Id = this.Id;
      // The setter call raises the flag on the copy. The explicit flag copy that follows then
      // overrides it, so a present-but-null source stays present-but-null in the copy.
      if((AlwaysOffLanesString != null) && __isset.alwaysOffLanesString)
      {
        tmp25.AlwaysOffLanesString = this.AlwaysOffLanesString;
      }
      // Copying the flag after the conditional assignment makes the copy's flags match the
      // source's whatever the stored value is.
      tmp25.__isset.alwaysOffLanesString = this.__isset.alwaysOffLanesString;
      tmp25.DayOfMeet = this.DayOfMeet;
      tmp25.FirstLane = this.FirstLane;
      tmp25.LaneMapping = this.LaneMapping;
      tmp25.LanesInPool = this.LanesInPool;
      tmp25.PoolLength = this.PoolLength;
      tmp25.PoolUnit = this.PoolUnit;
      tmp25.SessionNumber = this.SessionNumber;
      // StartDate is copied only when its flag is set. An unset source leaves the copy at 0 with
      // its flag false.
      if (__isset.startDate) {
        tmp25.StartDate = this.StartDate;
      }
      tmp25.__isset.startDate = this.__isset.startDate;
      if((Tag != null) && __isset.tag)
      {
        tmp25.Tag = this.Tag;
      }
      tmp25.__isset.tag = this.__isset.tag;
      tmp25.SwimMeetId = this.SwimMeetId;
      if((SwimEvents != null) && __isset.swimEvents)
      {
        // Calls the list's DeepCopy rather than assigning the list reference.
        tmp25.SwimEvents = this.SwimEvents.DeepCopy();
      }
      tmp25.__isset.swimEvents = this.__isset.swimEvents;
      if (__isset.serialConfigId) {
        tmp25.SerialConfigId = this.SerialConfigId;
      }
      tmp25.__isset.serialConfigId = this.__isset.serialConfigId;
      tmp25.FarEndLaneMapping = this.FarEndLaneMapping;
      if((Settings != null) && __isset.Settings)
      {
        // The settings struct's own DeepCopy returns its result through the cast.
        tmp25.Settings = (ThriftSessionSpecificSettings)this.Settings.DeepCopy();
      }
      tmp25.__isset.Settings = this.__isset.Settings;
      if((SerialCourseConfigIdsString != null) && __isset.serialCourseConfigIdsString)
      {
        tmp25.SerialCourseConfigIdsString = this.SerialCourseConfigIdsString;
      }
      tmp25.__isset.serialCourseConfigIdsString = this.__isset.serialCourseConfigIdsString;
      // The copy is a fresh object with its own Isset value. Changing its flags later does not
      // affect this instance.
      return tmp25;
    }

  }

}
