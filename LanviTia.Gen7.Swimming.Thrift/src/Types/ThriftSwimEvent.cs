/*
 * Maps one swimming event record to and from the Thrift wire format, and gives it value equality,
 * hashing, deep copying and a readable string form. Eighteen fields are required: the full
 * constructor takes them, ReadAsync rejects input that lacks any of them, and WriteAsync always
 * emits them. Eight members are optional, and the nested Isset struct tracks them. Their setters
 * raise the matching flag, and the writer, copier, comparer, hasher and string builder all consult
 * that flag before touching the value. Nested record times and heats are read and written by
 * delegating to those types' own ReadAsync and WriteAsync on the same protocol.
 */
using System;
using Thrift;
using Thrift.Collections;
using System.Collections.Generic;
using Thrift.Protocol;
using Thrift.Protocol.Entities;
using Thrift.Protocol.Utilities;
using Thrift.Transport;
using Thrift.Transport.Client;
using Thrift.Transport.Server;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace LanviTia.Gen7.Swimming.Thrift.Types
{
  /// <summary>
  /// Serializable event struct that takes part in the Thrift TBase contract, so it can be nested in
  /// other structs or passed to service calls through any TProtocol. Required members are plain
  /// auto-properties. Optional members use a private backing field plus a presence flag in __isset.
  /// A default value such as 0 or null therefore cannot be told apart from "not sent" without
  /// checking the flag.
  /// </summary>
  public class ThriftSwimEvent : TBase, TUnionBase
  {
    /// <summary>
    /// Presence flags for the eight optional members. Each setter turns its flag on; nothing in
    /// this class turns one off. Because the field is public, callers may clear a flag directly to
    /// stop WriteAsync from emitting that member, without changing the stored value.
    /// </summary>
    public Isset __isset;
    /// <summary>
    /// Backing fields for the optional members. Their values only count when the matching __isset
    /// flag is true; otherwise Equals, GetHashCode, ToString, DeepCopy and WriteAsync ignore them.
    /// </summary>
    private string _customAgeGroupString;
    private string _customString;
    private List<ThriftSwimHeat> _heats;
    /// <summary>
    /// Defaults to 0 when unset, so a reader has to test __isset.lowerAge, not compare with 0, to
    /// learn whether an age bound was supplied. The same holds for the other optional int fields
    /// below.
    /// </summary>
    private int _lowerAge;
    private int _nextSegmentEventId;
    private int _previousSegmentEventId;
    private string _tag;
    private int _upperAge;

    /// <summary>
    /// Leaves every field at its default and every presence flag false. ReadAsync uses this state
    /// before it fills the object in from the wire.
    /// </summary>
    public ThriftSwimEvent()
    {
    }

    /// <summary>
    /// Sets all eighteen required members in one call, in the same order as their wire IDs apart
    /// from the optional gaps. No optional member is touched, so all __isset flags stay false until
    /// the matching property is assigned.
    /// </summary>
    public ThriftSwimEvent(int id, int sessionId, int distance, int eventNumber, ThriftGender gender, bool isCustom, bool isRelay, int order, int poolLength, ThriftPoolUnit poolUnit, ThriftRaceOptions raceOptions, List<ThriftRecordTime> recordTimes, ThriftEventRound round, ThriftStroke stroke, int numberOfRelaySwimmers, ThriftEventHeatStatus EventStatus, ThriftTimingEventEnd StartEnd, ThriftTimingEventEnd FinishEnd) : this()
    {
      this.Id = id;
      this.SessionId = sessionId;
      this.Distance = distance;
      this.EventNumber = eventNumber;
      this.Gender = gender;
      this.IsCustom = isCustom;
      this.IsRelay = isRelay;
      this.Order = order;
      this.PoolLength = poolLength;
      this.PoolUnit = poolUnit;
      this.RaceOptions = raceOptions;
      this.RecordTimes = recordTimes;
      this.Round = round;
      this.Stroke = stroke;
      this.NumberOfRelaySwimmers = numberOfRelaySwimmers;
      // Parameters named EventStatus, StartEnd and FinishEnd share the property names, so the
      // this. prefix is what makes these lines assign the property rather than assign each
      // parameter to itself.
      this.EventStatus = EventStatus;
      this.StartEnd = StartEnd;
      this.FinishEnd = FinishEnd;
    }

    public string CustomAgeGroupString
    {
      get
      {
        return _customAgeGroupString;
      }
      set
      {
        // The flag is raised before the null check that WriteAsync does, so assigning null still
        // marks the field present. The writer, DeepCopy, GetHashCode and ToString then skip it
        // because they require both a non-null value and the flag, while Equals still compares it
        // as present.
        __isset.customAgeGroupString = true;
        this._customAgeGroupString = value;
      }
    }

    public string CustomString
    {
      get
      {
        return _customString;
      }
      set
      {
        // Same rule as CustomAgeGroupString: any assignment, null included, marks field 4 as
        // present.
        __isset.customString = true;
        this._customString = value;
      }
    }

    /// <summary>
    /// Required members from here on have no presence flag. Their current value, default or not, is
    /// always written and always compared.
    /// </summary>
    public int Distance { get; set; }

    public int EventNumber { get; set; }

    public ThriftEventHeatStatus EventStatus { get; set; }

    public ThriftTimingEventEnd FinishEnd { get; set; }

    public ThriftGender Gender { get; set; }

    /// <summary>
    /// Optional list of heats, field 24. Assigning through this setter, as ReadAsync does, raises
    /// __isset.heats. Without the flag the writer leaves the list out even when it is non-null.
    /// </summary>
    public List<ThriftSwimHeat> Heats
    {
      get
      {
        return _heats;
      }
      set
      {
        // Mutating the returned list in place does not touch the flag. Only assigning a list
        // object through this setter does.
        __isset.heats = true;
        this._heats = value;
      }
    }

    public int Id { get; set; }

    public bool IsCustom { get; set; }

    public bool IsRelay { get; set; }

    /// <summary>
    /// Any assignment marks the field present, including 0. So LowerAge = 0 causes field 10 to be
    /// written with value 0, whereas never assigning it leaves field 10 off the wire.
    /// </summary>
    public int LowerAge
    {
      get
      {
        return _lowerAge;
      }
      set
      {
        __isset.lowerAge = true;
        this._lowerAge = value;
      }
    }

    /// <summary>
    /// Optional link to another event by ID, field 22. As with the age bounds, presence depends
    /// only on the flag and not on the value.
    /// </summary>
    public int NextSegmentEventId
    {
      get
      {
        return _nextSegmentEventId;
      }
      set
      {
        __isset.nextSegmentEventId = true;
        this._nextSegmentEventId = value;
      }
    }

    public int NumberOfRelaySwimmers { get; set; }

    public int Order { get; set; }

    public int PoolLength { get; set; }

    public ThriftPoolUnit PoolUnit { get; set; }

    public int PreviousSegmentEventId
    {
      get
      {
        return _previousSegmentEventId;
      }
      set
      {
        __isset.previousSegmentEventId = true;
        this._previousSegmentEventId = value;
      }
    }

    public ThriftRaceOptions RaceOptions { get; set; }

    /// <summary>
    /// Required list, field 15, with no presence flag. WriteAsync emits it only when non-null, and
    /// ReadAsync throws if field 15 is missing. So it must be non-null for the written output to be
    /// readable by ReadAsync.
    /// </summary>
    public List<ThriftRecordTime> RecordTimes { get; set; }

    public ThriftEventRound Round { get; set; }

    public int SessionId { get; set; }

    public ThriftTimingEventEnd StartEnd { get; set; }

    public ThriftStroke Stroke { get; set; }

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

    public int UpperAge
    {
      get
      {
        return _upperAge;
      }
      set
      {
        __isset.upperAge = true;
        this._upperAge = value;
      }
    }

    /// <summary>
    /// Fills this instance from one struct on the protocol. It loops over field headers until a
    /// Stop marker, dispatches on the numeric field ID, and checks that every required ID arrived
    /// with the expected wire type. Field order on the wire does not matter. A field that repeats
    /// overwrites the earlier value.
    /// </summary>
    public async Task ReadAsync(TProtocol iprot, CancellationToken cancellationToken)
    {
      // Paired with the decrement in the finally block, so the protocol's nesting counter is
      // restored whether the read returns normally or throws. Nested ThriftRecordTime and
      // ThriftSwimHeat reads raise the counter again.
      iprot.IncrementRecursionDepth();
      try
      {
        // One local flag per required field. These are separate from __isset, which only covers
        // optional members, and they decide whether the struct is rejected once the Stop marker is
        // reached.
        bool isset_id = false;
        bool isset_sessionId = false;
        bool isset_distance = false;
        bool isset_eventNumber = false;
        bool isset_gender = false;
        bool isset_isCustom = false;
        bool isset_isRelay = false;
        bool isset_order = false;
        bool isset_poolLength = false;
        bool isset_poolUnit = false;
        bool isset_raceOptions = false;
        bool isset_recordTimes = false;
        bool isset_round = false;
        bool isset_stroke = false;
        bool isset_numberOfRelaySwimmers = false;
        bool isset_EventStatus = false;
        bool isset_StartEnd = false;
        bool isset_FinishEnd = false;
        TField field;
        await iprot.ReadStructBeginAsync(cancellationToken);
        while (true)
        {
          // Each header gives the field's ID and wire type. A Stop type ends the struct, and its
          // ID is not consulted.
          field = await iprot.ReadFieldBeginAsync(cancellationToken);
          if (field.Type == TType.Stop)
          {
            break;
          }

          // An ID is only accepted with its declared wire type. With any other type the value is
          // skipped, the local flag stays false, and a required field sent with the wrong type
          // therefore ends in INVALID_DATA just like a missing one.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                Id = await iprot.ReadI32Async(cancellationToken);
                isset_id = true;
              }
              else
              {
                // SkipAsync consumes the value by its declared type, including nested containers,
                // so the stream stays aligned on the next field header.
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                SessionId = await iprot.ReadI32Async(cancellationToken);
                isset_sessionId = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 3:
              if (field.Type == TType.String)
              {
                // Optional fields are assigned through their property setters, which raise the
                // __isset flag. No local flag is kept because their absence is allowed.
                CustomAgeGroupString = await iprot.ReadStringAsync(cancellationToken);
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 4:
              if (field.Type == TType.String)
              {
                CustomString = await iprot.ReadStringAsync(cancellationToken);
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 5:
              if (field.Type == TType.I32)
              {
                Distance = await iprot.ReadI32Async(cancellationToken);
                isset_distance = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 6:
              if (field.Type == TType.I32)
              {
                EventNumber = await iprot.ReadI32Async(cancellationToken);
                isset_eventNumber = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 7:
              if (field.Type == TType.I32)
              {
                // The 32-bit value is cast without a range check. A number that no ThriftGender
                // member defines is stored as that raw number, and WriteAsync sends it back out
                // unchanged. The same applies to every enum field below.
                Gender = (ThriftGender)await iprot.ReadI32Async(cancellationToken);
                isset_gender = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 8:
              if (field.Type == TType.Bool)
              {
                IsCustom = await iprot.ReadBoolAsync(cancellationToken);
                isset_isCustom = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 9:
              if (field.Type == TType.Bool)
              {
                IsRelay = await iprot.ReadBoolAsync(cancellationToken);
                isset_isRelay = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 10:
              if (field.Type == TType.I32)
              {
                LowerAge = await iprot.ReadI32Async(cancellationToken);
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 11:
              if (field.Type == TType.I32)
              {
                Order = await iprot.ReadI32Async(cancellationToken);
                isset_order = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 12:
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
            case 13:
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
            case 14:
              if (field.Type == TType.I32)
              {
                RaceOptions = (ThriftRaceOptions)await iprot.ReadI32Async(cancellationToken);
                isset_raceOptions = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 15:
              if (field.Type == TType.List)
              {
                {
                  // The list header gives the element count and element type. Elements are then
                  // read as structs one after another, with ReadListEndAsync closing the
                  // container.
                  TList _list47 = await iprot.ReadListBeginAsync(cancellationToken);
                  // Capacity is preset from the header count. For example, a header count of 3
                  // allocates room for three record times before any element is read. A count of 0
                  // yields an empty but non-null list.
                  RecordTimes = new List<ThriftRecordTime>(_list47.Count);
                  for (int _i48 = 0; _i48 < _list47.Count; ++_i48)
                  {
                    ThriftRecordTime _elem49 = new ThriftRecordTime();
                    // Each element reads its own nested struct, from its opening marker to its
                    // Stop marker, on the same protocol before the loop moves on.
                    await _elem49.ReadAsync(iprot, cancellationToken);
                    RecordTimes.Add(_elem49);
                  }

                  await iprot.ReadListEndAsync(cancellationToken);
                }
                // Field 15 is only counted as present after the whole list is read. A failure part
                // way through throws out of this method before the required checks run.
                isset_recordTimes = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 16:
              if (field.Type == TType.I32)
              {
                Round = (ThriftEventRound)await iprot.ReadI32Async(cancellationToken);
                isset_round = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 17:
              if (field.Type == TType.I32)
              {
                Stroke = (ThriftStroke)await iprot.ReadI32Async(cancellationToken);
                isset_stroke = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 18:
              if (field.Type == TType.String)
              {
                Tag = await iprot.ReadStringAsync(cancellationToken);
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 19:
              if (field.Type == TType.I32)
              {
                UpperAge = await iprot.ReadI32Async(cancellationToken);
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 20:
              if (field.Type == TType.I32)
              {
                NumberOfRelaySwimmers = await iprot.ReadI32Async(cancellationToken);
                isset_numberOfRelaySwimmers = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 21:
              if (field.Type == TType.I32)
              {
                PreviousSegmentEventId = await iprot.ReadI32Async(cancellationToken);
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 22:
              if (field.Type == TType.I32)
              {
                NextSegmentEventId = await iprot.ReadI32Async(cancellationToken);
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 23:
              if (field.Type == TType.I32)
              {
                EventStatus = (ThriftEventHeatStatus)await iprot.ReadI32Async(cancellationToken);
                isset_EventStatus = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 24:
              if (field.Type == TType.List)
              {
                {
                  TList _list47 = await iprot.ReadListBeginAsync(cancellationToken);
                  // Assigning through the Heats setter raises __isset.heats. A decoded list, even
                  // an empty one, is therefore written back out by WriteAsync.
                  Heats = new List<ThriftSwimHeat>(_list47.Count);
                  for (int _i50 = 0; _i50 < _list47.Count; ++_i50)
                  {
                    ThriftSwimHeat _elem52 = new ThriftSwimHeat();
                    await _elem52.ReadAsync(iprot, cancellationToken);
                    Heats.Add(_elem52);
                  }

                  await iprot.ReadListEndAsync(cancellationToken);
                }
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 25:
              if (field.Type == TType.I32)
              {
                StartEnd = (ThriftTimingEventEnd)await iprot.ReadI32Async(cancellationToken);
                isset_StartEnd = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 26:
              if (field.Type == TType.I32)
              {
                FinishEnd = (ThriftTimingEventEnd)await iprot.ReadI32Async(cancellationToken);
                isset_FinishEnd = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            // IDs this class does not know are skipped, not rejected. A sender with extra fields
            // can still be read, and those fields are dropped.
            default:
              await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              break;
          }

          // Closes the current field before the next header is read. This pairing must stay inside
          // the loop for protocols that track field boundaries.
          await iprot.ReadFieldEndAsync(cancellationToken);
        }

        // Required checks run only after the whole struct is consumed, so the stream stays
        // positioned after this struct even when validation then fails.
        await iprot.ReadStructEndAsync(cancellationToken);
        // Checks go in ID order, so the first missing field decides which check throws. For
        // example, a struct with only fields 1 and 5 fails at the SessionId check. All checks
        // throw the same INVALID_DATA type.
        if (!isset_id)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_sessionId)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_distance)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_eventNumber)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_gender)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_isCustom)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_isRelay)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_order)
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
        if (!isset_raceOptions)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_recordTimes)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_round)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_stroke)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_numberOfRelaySwimmers)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_EventStatus)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_StartEnd)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_FinishEnd)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
      }
      finally
      {
        // Runs on both success and exception so that depth accounting stays balanced for the
        // caller's outer struct.
        iprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Writes the struct in ascending field ID order, 1 to 26. Required fields are always emitted.
    /// Optional ones are emitted only when their __isset flag is true, and for reference types only
    /// when the value is also non-null. The output ends with a Stop marker so that ReadAsync knows
    /// where the struct ends.
    /// </summary>
    public async Task WriteAsync(TProtocol oprot, CancellationToken cancellationToken)
    {
      // Same depth bracketing as ReadAsync, covering the nested record time and heat writes.
      oprot.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("ThriftSwimEvent");
        await oprot.WriteStructBeginAsync(struc, cancellationToken);
        // One field descriptor is reused. Name, Type and ID are all reset before every
        // WriteFieldBeginAsync call, so a new field block must set all three or it inherits the
        // previous field's values.
        TField field = new TField();
        field.Name = "id";
        field.Type = TType.I32;
        field.ID = 1;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async(Id, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "sessionId";
        field.Type = TType.I32;
        field.ID = 2;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async(SessionId, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        // Both conditions are required. A flagged null would otherwise reach WriteStringAsync, and
        // an unflagged string is treated as absent even when it holds text.
        if (CustomAgeGroupString != null && __isset.customAgeGroupString)
        {
          field.Name = "customAgeGroupString";
          field.Type = TType.String;
          field.ID = 3;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteStringAsync(CustomAgeGroupString, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (CustomString != null && __isset.customString)
        {
          field.Name = "customString";
          field.Type = TType.String;
          field.ID = 4;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteStringAsync(CustomString, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        field.Name = "distance";
        field.Type = TType.I32;
        field.ID = 5;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async(Distance, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "eventNumber";
        field.Type = TType.I32;
        field.ID = 6;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async(EventNumber, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "gender";
        field.Type = TType.I32;
        field.ID = 7;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        // Enums travel as their underlying 32-bit value, matching the I32 type declared for the
        // field and the cast in ReadAsync.
        await oprot.WriteI32Async((int)Gender, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "isCustom";
        field.Type = TType.Bool;
        field.ID = 8;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(IsCustom, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "isRelay";
        field.Type = TType.Bool;
        field.ID = 9;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(IsRelay, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        // Value types can't be null, so only the flag decides. For example, LowerAge never
        // assigned leaves field 10 out, while LowerAge = 0 writes field 10 with value 0.
        if (__isset.lowerAge)
        {
          field.Name = "lowerAge";
          field.Type = TType.I32;
          field.ID = 10;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI32Async(LowerAge, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        field.Name = "order";
        field.Type = TType.I32;
        field.ID = 11;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async(Order, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "poolLength";
        field.Type = TType.I32;
        field.ID = 12;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async(PoolLength, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "poolUnit";
        field.Type = TType.I32;
        field.ID = 13;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)PoolUnit, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "raceOptions";
        field.Type = TType.I32;
        field.ID = 14;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)RaceOptions, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        // Only a null check applies here, because RecordTimes has no presence flag. A non-null
        // empty list writes a header with count 0 and no elements.
        if (RecordTimes != null)
        {
          field.Name = "recordTimes";
          field.Type = TType.List;
          field.ID = 15;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          // The header announces the element type and count before any element. The count is taken
          // from RecordTimes.Count at this point, so the list must not change while it is being
          // written.
          await oprot.WriteListBeginAsync(new TList(TType.Struct, RecordTimes.Count), cancellationToken);
          foreach (ThriftRecordTime _iter53 in RecordTimes)
          {
            await _iter53.WriteAsync(oprot, cancellationToken);
          }

          await oprot.WriteListEndAsync(cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        field.Name = "round";
        field.Type = TType.I32;
        field.ID = 16;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)Round, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "stroke";
        field.Type = TType.I32;
        field.ID = 17;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)Stroke, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        if (Tag != null && __isset.tag)
        {
          field.Name = "tag";
          field.Type = TType.String;
          field.ID = 18;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteStringAsync(Tag, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.upperAge)
        {
          field.Name = "upperAge";
          field.Type = TType.I32;
          field.ID = 19;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI32Async(UpperAge, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        field.Name = "numberOfRelaySwimmers";
        field.Type = TType.I32;
        field.ID = 20;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async(NumberOfRelaySwimmers, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        if (__isset.previousSegmentEventId)
        {
          field.Name = "previousSegmentEventId";
          field.Type = TType.I32;
          field.ID = 21;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI32Async(PreviousSegmentEventId, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.nextSegmentEventId)
        {
          field.Name = "nextSegmentEventId";
          field.Type = TType.I32;
          field.ID = 22;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI32Async(NextSegmentEventId, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        field.Name = "EventStatus";
        field.Type = TType.I32;
        field.ID = 23;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)EventStatus, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        // Unlike RecordTimes, the heat list also needs its flag. A list that was obtained and
        // filled in place without ever being assigned through Heats is not written.
        if (Heats != null && __isset.heats)
        {
          field.Name = "heats";
          field.Type = TType.List;
          field.ID = 24;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteListBeginAsync(new TList(TType.Struct, Heats.Count), cancellationToken);
          foreach (ThriftSwimHeat _iter54 in Heats)
          {
            await _iter54.WriteAsync(oprot, cancellationToken);
          }

          await oprot.WriteListEndAsync(cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        field.Name = "StartEnd";
        field.Type = TType.I32;
        field.ID = 25;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)StartEnd, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "FinishEnd";
        field.Type = TType.I32;
        field.ID = 26;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)FinishEnd, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        // The Stop marker is what ends ReadAsync's field loop on the other side, so it must come
        // after the last field and before the struct end.
        await oprot.WriteFieldStopAsync(cancellationToken);
        await oprot.WriteStructEndAsync(cancellationToken);
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Builds an independent instance. It copies value fields directly and strings by reference,
    /// and copies the two lists through DeepCopy instead of assigning the references. Optional
    /// members go through their setters and then have their flags copied explicitly.
    /// </summary>
    public ThriftSwimEvent DeepCopy()
    {
      var tmp61 = new ThriftSwimEvent();
      tmp61.Id = this.Id;
      tmp61.SessionId = this.SessionId;
      if ((CustomAgeGroupString != null) && __isset.customAgeGroupString)
      {
        tmp61.CustomAgeGroupString = this.CustomAgeGroupString;
      }
      // The flag copy comes after the guarded assignment so the result mirrors the source exactly.
      // For example, a source with the flag true and a null value skips the if, then gets its flag
      // set to true here. An unflagged source yields an unflagged copy.
      tmp61.__isset.customAgeGroupString = this.__isset.customAgeGroupString;
      if ((CustomString != null) && __isset.customString)
      {
        tmp61.CustomString = this.CustomString;
      }
      tmp61.__isset.customString = this.__isset.customString;
      tmp61.Distance = this.Distance;
      tmp61.EventNumber = this.EventNumber;
      tmp61.Gender = this.Gender;
      tmp61.IsCustom = this.IsCustom;
      tmp61.IsRelay = this.IsRelay;
      if (__isset.lowerAge)
      {
        // Setting this through the property raises the copy's flag, but the next line overwrites
        // that flag with the source's, so the two always match afterwards.
        tmp61.LowerAge = this.LowerAge;
      }
      tmp61.__isset.lowerAge = this.__isset.lowerAge;
      tmp61.Order = this.Order;
      tmp61.PoolLength = this.PoolLength;
      tmp61.PoolUnit = this.PoolUnit;
      tmp61.RaceOptions = this.RaceOptions;
      if (RecordTimes != null)
      {
        // Copied whenever non-null, with no flag to mirror. A null source leaves the copy's
        // RecordTimes null.
        tmp61.RecordTimes = RecordTimes.DeepCopy();
      }
      tmp61.Round = this.Round;
      tmp61.Stroke = this.Stroke;
      if ((Tag != null) && __isset.tag)
      {
        tmp61.Tag = this.Tag;
      }
      tmp61.__isset.tag = this.__isset.tag;
      if (__isset.upperAge)
      {
        tmp61.UpperAge = this.UpperAge;
      }
      tmp61.__isset.upperAge = this.__isset.upperAge;
      tmp61.NumberOfRelaySwimmers = this.NumberOfRelaySwimmers;
      if (__isset.previousSegmentEventId)
      {
        tmp61.PreviousSegmentEventId = this.PreviousSegmentEventId;
      }
      tmp61.__isset.previousSegmentEventId = this.__isset.previousSegmentEventId;
      if (__isset.nextSegmentEventId)
      {
        tmp61.NextSegmentEventId = this.NextSegmentEventId;
      }
      tmp61.__isset.nextSegmentEventId = this.__isset.nextSegmentEventId;
      tmp61.EventStatus = this.EventStatus;
      if ((Heats != null) && __isset.heats)
      {
        tmp61.Heats = Heats.DeepCopy();
      }
      tmp61.__isset.heats = this.__isset.heats;
      tmp61.StartEnd = this.StartEnd;
      tmp61.FinishEnd = this.FinishEnd;
      return tmp61;
    }

    /// <summary>
    /// Value equality over every member. Required fields and RecordTimes are always compared. Each
    /// optional field is compared only when both sides agree on its flag and the flag is set. Lists
    /// are compared element by element through TCollections.Equals, not by reference.
    /// </summary>
    public override bool Equals(object that)
    {
      // Rejects null and any object that is not a ThriftSwimEvent before member comparison. The
      // pattern variable gives typed access to the other side's fields.
      if (!(that is ThriftSwimEvent other)) return false;
      // Shortcut for the same instance. The result is the same as the full comparison, which would
      // find every member equal.
      if (ReferenceEquals(this, other)) return true;
      // For an optional field, differing flags make the two unequal even when the stored values
      // match. Two unset flags make them equal whatever the stored values are. For example,
      // LowerAge 5 unflagged and LowerAge 9 unflagged compare as equal.
      return System.Object.Equals(Id, other.Id)
        && System.Object.Equals(SessionId, other.SessionId)
        && ((__isset.customAgeGroupString == other.__isset.customAgeGroupString) && ((!__isset.customAgeGroupString) || (System.Object.Equals(CustomAgeGroupString, other.CustomAgeGroupString))))
        && ((__isset.customString == other.__isset.customString) && ((!__isset.customString) || (System.Object.Equals(CustomString, other.CustomString))))
        && System.Object.Equals(Distance, other.Distance)
        && System.Object.Equals(EventNumber, other.EventNumber)
        && System.Object.Equals(Gender, other.Gender)
        && System.Object.Equals(IsCustom, other.IsCustom)
        && System.Object.Equals(IsRelay, other.IsRelay)
        && ((__isset.lowerAge == other.__isset.lowerAge) && ((!__isset.lowerAge) || (System.Object.Equals(LowerAge, other.LowerAge))))
        && System.Object.Equals(Order, other.Order)
        && System.Object.Equals(PoolLength, other.PoolLength)
        && System.Object.Equals(PoolUnit, other.PoolUnit)
        && System.Object.Equals(RaceOptions, other.RaceOptions)
        && TCollections.Equals(RecordTimes, other.RecordTimes)
        && System.Object.Equals(Round, other.Round)
        && System.Object.Equals(Stroke, other.Stroke)
        && ((__isset.tag == other.__isset.tag) && ((!__isset.tag) || (System.Object.Equals(Tag, other.Tag))))
        && ((__isset.upperAge == other.__isset.upperAge) && ((!__isset.upperAge) || (System.Object.Equals(UpperAge, other.UpperAge))))
        && System.Object.Equals(NumberOfRelaySwimmers, other.NumberOfRelaySwimmers)
        && ((__isset.previousSegmentEventId == other.__isset.previousSegmentEventId) && ((!__isset.previousSegmentEventId) || (System.Object.Equals(PreviousSegmentEventId, other.PreviousSegmentEventId))))
        && ((__isset.nextSegmentEventId == other.__isset.nextSegmentEventId) && ((!__isset.nextSegmentEventId) || (System.Object.Equals(NextSegmentEventId, other.NextSegmentEventId))))
        && System.Object.Equals(EventStatus, other.EventStatus)
        && ((__isset.heats == other.__isset.heats) && ((!__isset.heats) || (TCollections.Equals(Heats, other.Heats))))
        && System.Object.Equals(StartEnd, other.StartEnd)
        && System.Object.Equals(FinishEnd, other.FinishEnd);
    }

    /// <summary>
    /// Mixes each included member into a running value with multiplier 397, starting from 157.
    /// Optional members contribute only when present, and unset ones are skipped, which keeps the
    /// hash consistent with Equals. For example, with Id 5, the first step gives 157*397 + 5 =
    /// 62334, because an int hashes to its own value.
    /// </summary>
    public override int GetHashCode() {
      int hashcode = 157;
      // Overflow during the repeated multiply-and-add is expected and wraps around instead of
      // throwing, whatever the project's overflow-checking setting.
      unchecked {
        hashcode = (hashcode * 397) + Id.GetHashCode();
        hashcode = (hashcode * 397) + SessionId.GetHashCode();
        // Same guard as WriteAsync and ToString. Note that Equals checks only the flag for this
        // member, so a flagged null leaves the hash unchanged instead of throwing.
        if ((CustomAgeGroupString != null) && __isset.customAgeGroupString)
        {
          hashcode = (hashcode * 397) + CustomAgeGroupString.GetHashCode();
        }
        if ((CustomString != null) && __isset.customString)
        {
          hashcode = (hashcode * 397) + CustomString.GetHashCode();
        }
          hashcode = (hashcode * 397) + Distance.GetHashCode();
          hashcode = (hashcode * 397) + EventNumber.GetHashCode();
          hashcode = (hashcode * 397) + Gender.GetHashCode();
          hashcode = (hashcode * 397) + IsCustom.GetHashCode();
          hashcode = (hashcode * 397) + IsRelay.GetHashCode();
        if (__isset.lowerAge)
        {
          hashcode = (hashcode * 397) + LowerAge.GetHashCode();
        }
          hashcode = (hashcode * 397) + Order.GetHashCode();
          hashcode = (hashcode * 397) + PoolLength.GetHashCode();
          hashcode = (hashcode * 397) + PoolUnit.GetHashCode();
          hashcode = (hashcode * 397) + RaceOptions.GetHashCode();
        if (RecordTimes != null)
        {
          // Hashes the list contents through TCollections, so two lists with equal elements in the
          // same order give the same contribution, matching the TCollections.Equals check.
          hashcode = (hashcode * 397) + TCollections.GetHashCode(RecordTimes);
        }
          hashcode = (hashcode * 397) + Round.GetHashCode();
          hashcode = (hashcode * 397) + Stroke.GetHashCode();
        if ((Tag != null) && __isset.tag)
        {
          hashcode = (hashcode * 397) + Tag.GetHashCode();
        }
        if (__isset.upperAge)
        {
          hashcode = (hashcode * 397) + UpperAge.GetHashCode();
        }
          hashcode = (hashcode * 397) + NumberOfRelaySwimmers.GetHashCode();
        if (__isset.previousSegmentEventId)
        {
          hashcode = (hashcode * 397) + PreviousSegmentEventId.GetHashCode();
        }
        if (__isset.nextSegmentEventId)
        {
          hashcode = (hashcode * 397) + NextSegmentEventId.GetHashCode();
        }
          hashcode = (hashcode * 397) + EventStatus.GetHashCode();
        if ((Heats != null) && __isset.heats)
        {
          hashcode = (hashcode * 397) + TCollections.GetHashCode(Heats);
        }
          hashcode = (hashcode * 397) + StartEnd.GetHashCode();
          hashcode = (hashcode * 397) + FinishEnd.GetHashCode();
      }
      return hashcode;
    }

    /// <summary>
    /// Builds a one-line description with the type name, then each included member as ", Name:
    /// value". Optional members appear only under the same conditions WriteAsync uses for them, and
    /// nested lists are rendered through their own ToString extensions.
    /// </summary>
    public override string ToString()
    {
      var __sb = new StringBuilder("ThriftSwimEvent(");
      __sb.Append(", Id: ");
      Id.ToString(__sb);
      __sb.Append(", SessionId: ");
      SessionId.ToString(__sb);
      if (CustomAgeGroupString != null && __isset.customAgeGroupString)
      {
        __sb.Append(", CustomAgeGroupString: ");
        CustomAgeGroupString.ToString(__sb);
      }
      if (CustomString != null && __isset.customString)
      {
        __sb.Append(", CustomString: ");
        CustomString.ToString(__sb);
      }
      __sb.Append(", Distance: ");
      Distance.ToString(__sb);
      __sb.Append(", EventNumber: ");
      EventNumber.ToString(__sb);
      __sb.Append(", Gender: ");
      Gender.ToString(__sb);
      __sb.Append(", IsCustom: ");
      IsCustom.ToString(__sb);
      __sb.Append(", IsRelay: ");
      IsRelay.ToString(__sb);
      if (__isset.lowerAge)
      {
        __sb.Append(", LowerAge: ");
        LowerAge.ToString(__sb);
      }
      __sb.Append(", Order: ");
      Order.ToString(__sb);
      __sb.Append(", PoolLength: ");
      PoolLength.ToString(__sb);
      __sb.Append(", PoolUnit: ");
      PoolUnit.ToString(__sb);
      __sb.Append(", RaceOptions: ");
      RaceOptions.ToString(__sb);
      // RecordTimes appears whenever non-null, matching its lack of a presence flag elsewhere.
      if (RecordTimes != null)
      {
        __sb.Append(", RecordTimes: ");
        RecordTimes.ToString(__sb);
      }
      __sb.Append(", Round: ");
      Round.ToString(__sb);
      __sb.Append(", Stroke: ");
      Stroke.ToString(__sb);
      if (Tag != null && __isset.tag)
      {
        __sb.Append(", Tag: ");
        Tag.ToString(__sb);
      }
      if (__isset.upperAge)
      {
        __sb.Append(", UpperAge: ");
        UpperAge.ToString(__sb);
      }
      __sb.Append(", NumberOfRelaySwimmers: ");
      NumberOfRelaySwimmers.ToString(__sb);
      if (__isset.previousSegmentEventId)
      {
        __sb.Append(", PreviousSegmentEventId: ");
        PreviousSegmentEventId.ToString(__sb);
      }
      if (__isset.nextSegmentEventId)
      {
        __sb.Append(", NextSegmentEventId: ");
        NextSegmentEventId.ToString(__sb);
      }
      __sb.Append(", EventStatus: ");
      EventStatus.ToString(__sb);
      if (Heats != null && __isset.heats)
      {
        __sb.Append(", Heats: ");
        Heats.ToString(__sb);
      }
      __sb.Append(", StartEnd: ");
      StartEnd.ToString(__sb);
      __sb.Append(", FinishEnd: ");
      FinishEnd.ToString(__sb);
      // Closes the parenthesis opened in the constructor call for the builder, so the text always
      // ends with ')'.
      __sb.Append(')');
      return __sb.ToString();
    }

    /// <summary>
    /// One bool per optional member, all false by default. Being a struct embedded in the event, it
    /// is copied as a whole whenever __isset is assigned, and DeepCopy copies it field by field
    /// instead.
    /// </summary>
    public struct Isset
    {
      public bool customAgeGroupString;
      public bool customString;
      public bool lowerAge;
      public bool tag;
      public bool upperAge;
      public bool previousSegmentEventId;
      public bool nextSegmentEventId;
      /// <summary>
      /// Governs field 24. Like the others, it is raised only by the property setter and read by
      /// every member that formats, copies, compares or hashes the heats.
      /// </summary>
      public bool heats;
    }
  }
}
