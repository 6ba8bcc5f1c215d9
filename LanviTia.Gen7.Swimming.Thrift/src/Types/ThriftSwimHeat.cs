/*
 * Models one swim heat as a Thrift struct with 32 numbered fields. Of these, 24 are required
 * scalars and enums held in auto-properties, and 8 are optional values (start date, performance
 * metrics id, three strings, lower and upper age, and the lane list) whose setters mark presence
 * in the shared __isset struct. ReadAsync fills the object from a protocol field by field,
 * skipping unknown or mistyped fields, and throws when any required field is missing. WriteAsync
 * emits the fields in ID order and leaves out optional ones that are not flagged. DeepCopy,
 * Equals, GetHashCode and ToString consult the same presence flags, so an optional value only
 * counts when its flag is set.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Protocol.Entities;
using Thrift.Protocol.Utilities;
using Thrift.Transport;
using Thrift.Transport.Client;
using Thrift.Transport.Server;
using Microsoft.Extensions.Logging;
namespace LanviTia.Gen7.Swimming.Thrift.Types
{
  /// <summary>
  /// Implements the Thrift TBase contract through ReadAsync and WriteAsync. Instances are mutable
  /// and no member takes a lock, so concurrent mutation and serialization of the same heat need
  /// outside coordination.
  /// </summary>
  public class ThriftSwimHeat :
    TBase,
    TUnionBase
  {
    /// <summary>
    /// Backing fields for the eight optional members. They are changed through their properties so
    /// that each assignment also raises the matching __isset flag, which the serialization, copy,
    /// equality, hashing and ToString code checks before using the value.
    /// </summary>
    private string _CustomAgeGroupString;
    private string _CustomString;
    private string _EventTag;
    /// <summary>
    /// Null until assigned. ReadAsync replaces it with a fresh list sized from the wire count and
    /// never appends to an existing list.
    /// </summary>
    private List<ThriftLane> _lanes;
    private int _LowerAge;
    private int _performanceMetricsId;
    private long _startDate;
    private int _UpperAge;

    /// <summary>
    /// Presence flags for the optional fields only. The field is public and mutable, so clearing a
    /// flag directly drops that value from writing, equality, hashing and ToString while the stored
    /// value stays in place.
    /// </summary>
    public Isset __isset;

    /// <summary>
    /// Leaves every required field at its type default (0, false or the enum's zero value) and
    /// every optional flag false. WriteAsync still emits those required defaults, because it does
    /// not check whether they were ever assigned.
    /// </summary>
    public ThriftSwimHeat()
    {
    }

    /// <summary>
    /// Assigns all 24 required fields. Optional ones keep their flags false until their properties
    /// are set, so a heat built here serializes without fields 16 to 20, 23, 24 and 29.
    /// </summary>
    public ThriftSwimHeat(int id, int swimEventId, int heatNumber, int distance, bool falseStart, ThriftFirstLane firstLane, long backupTimeAdjustment, bool isFinished, bool isRelay, int poolLength, ThriftPoolUnit poolUnit, int raceNumber, ThriftRaceOptions raceOptions, ThriftTimingResolution timingResolution, bool isRunning, ThriftGender Gender, bool IsCustom, int NumberOfRelaySwimmers, ThriftEventRound Round, ThriftStroke Stroke, ThriftEventHeatStatus HeatStatus, ThriftTimingEventEnd StartEnd, ThriftTimingEventEnd FinishEnd, long backupComparisonInterval) : this()
    {
      this.Id = id;
      this.SwimEventId = swimEventId;
      this.HeatNumber = heatNumber;
      this.Distance = distance;
      this.FalseStart = falseStart;
      this.FirstLane = firstLane;
      this.BackupTimeAdjustment = backupTimeAdjustment;
      this.IsFinished = isFinished;
      this.IsRelay = isRelay;
      this.PoolLength = poolLength;
      this.PoolUnit = poolUnit;
      this.RaceNumber = raceNumber;
      this.RaceOptions = raceOptions;
      this.TimingResolution = timingResolution;
      this.IsRunning = isRunning;
      // Several parameters share names with properties (Gender, IsCustom, NumberOfRelaySwimmers,
      // Round and others). The this. prefix is what makes each assignment target the property
      // rather than the parameter itself.
      this.Gender = Gender;
      this.IsCustom = IsCustom;
      this.NumberOfRelaySwimmers = NumberOfRelaySwimmers;
      this.Round = Round;
      this.Stroke = Stroke;
      this.HeatStatus = HeatStatus;
      this.StartEnd = StartEnd;
      this.FinishEnd = FinishEnd;
      this.BackupComparisonInterval = backupComparisonInterval;
    }

    /// <summary>
    /// Required I64 field 32, written unconditionally. It has no presence flag, so on the writing
    /// side 0 cannot be told apart from never assigned.
    /// </summary>
    public long BackupComparisonInterval { get; set; }

    public long BackupTimeAdjustment { get; set; }

    /// <summary>
    /// Optional field 19. Assigning any value, including null, marks it present. A null value is
    /// still left out by WriteAsync, DeepCopy, GetHashCode and ToString, because those also test
    /// for null.
    /// </summary>
    public string CustomAgeGroupString
    {
      get
      {
        return _CustomAgeGroupString;
      }
      set
      {
        __isset.CustomAgeGroupString = true;
        this._CustomAgeGroupString = value;
      }
    }

    /// <summary>
    /// Optional field 18 with the same rule: setting it raises __isset.CustomString even for null,
    /// and only a non-null flagged value reaches the wire.
    /// </summary>
    public string CustomString
    {
      get
      {
        return _CustomString;
      }
      set
      {
        __isset.CustomString = true;
        this._CustomString = value;
      }
    }

    public int Distance { get; set; }

    /// <summary>
    /// Optional field 20. Like the other two strings, it is written only when both flagged and
    /// non-null.
    /// </summary>
    public string EventTag
    {
      get
      {
        return _EventTag;
      }
      set
      {
        __isset.EventTag = true;
        this._EventTag = value;
      }
    }

    public bool FalseStart { get; set; }

    public ThriftTimingEventEnd FinishEnd { get; set; }

    public ThriftFirstLane FirstLane { get; set; }

    public ThriftGender Gender { get; set; }

    public int HeatNumber { get; set; }

    public ThriftEventHeatStatus HeatStatus { get; set; }

    public int Id { get; set; }

    public bool IsCustom { get; set; }

    public bool IsFinished { get; set; }

    public bool IsRelay { get; set; }

    public bool IsRunning { get; set; }

    /// <summary>
    /// Optional list field 29. The flag is raised only by assigning the list. Changes to its
    /// contents afterwards need no extra step, because WriteAsync reads Lanes at write time.
    /// </summary>
    public List<ThriftLane> Lanes
    {
      get
      {
        return _lanes;
      }
      set
      {
        __isset.lanes = true;
        this._lanes = value;
      }
    }

    /// <summary>
    /// Optional field 23. The flag, not the value, decides presence: setting 0 still causes 0 to be
    /// written, while an unset LowerAge is left out even though the getter returns 0.
    /// </summary>
    public int LowerAge
    {
      get
      {
        return _LowerAge;
      }
      set
      {
        __isset.LowerAge = true;
        this._LowerAge = value;
      }
    }

    public int NumberOfRelaySwimmers { get; set; }

    /// <summary>
    /// Optional field 17. Its presence follows the same flag rule as LowerAge, so an explicitly set
    /// 0 is written.
    /// </summary>
    public int PerformanceMetricsId
    {
      get
      {
        return _performanceMetricsId;
      }
      set
      {
        __isset.performanceMetricsId = true;
        this._performanceMetricsId = value;
      }
    }

    public int PoolLength { get; set; }

    public ThriftPoolUnit PoolUnit { get; set; }

    public int RaceNumber { get; set; }

    public ThriftRaceOptions RaceOptions { get; set; }

    public ThriftEventRound Round { get; set; }

    /// <summary>
    /// Optional I64 field 16. Only the flag decides whether it is written; the getter returns 0
    /// when it was never set.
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

    public ThriftTimingEventEnd StartEnd { get; set; }

    public ThriftStroke Stroke { get; set; }

    public int SwimEventId { get; set; }

    public ThriftTimingResolution TimingResolution { get; set; }

    /// <summary>
    /// Optional field 24. Nothing ties it to LowerAge, so any pair of ints is accepted and written
    /// as given.
    /// </summary>
    public int UpperAge
    {
      get
      {
        return _UpperAge;
      }
      set
      {
        __isset.UpperAge = true;
        this._UpperAge = value;
      }
    }

    /// <summary>
    /// Reads one ThriftSwimHeat struct from iprot into this instance, overwriting whatever it held.
    /// Fields may arrive in any order because each is dispatched by its ID, and the loop ends at
    /// the Stop marker that WriteAsync emits last.
    /// </summary>
    public async global::System.Threading.Tasks.Task ReadAsync(TProtocol iprot, CancellationToken cancellationToken)
    {
      // Paired with DecrementRecursionDepth in the finally block, so the protocol's nesting
      // counter is restored whether reading completes or throws. Each nested ThriftLane read adds
      // its own level.
      iprot.IncrementRecursionDepth();
      try
      {
        // Local flags for the 24 required fields. Unlike __isset, they record only what arrived
        // during this read, and they are checked once after the struct ends.
        bool isset_id = false;
        bool isset_swimEventId = false;
        bool isset_heatNumber = false;
        bool isset_distance = false;
        bool isset_falseStart = false;
        bool isset_firstLane = false;
        bool isset_backupTimeAdjustment = false;
        bool isset_isFinished = false;
        bool isset_isRelay = false;
        bool isset_poolLength = false;
        bool isset_poolUnit = false;
        bool isset_raceNumber = false;
        bool isset_raceOptions = false;
        bool isset_timingResolution = false;
        bool isset_isRunning = false;
        bool isset_Gender = false;
        bool isset_IsCustom = false;
        bool isset_NumberOfRelaySwimmers = false;
        bool isset_Round = false;
        bool isset_Stroke = false;
        bool isset_HeatStatus = false;
        bool isset_StartEnd = false;
        bool isset_FinishEnd = false;
        bool isset_backupComparisonInterval = false;
        // Opens the struct framing, which ReadStructEndAsync closes after the Stop marker is seen.
        await iprot.ReadStructBeginAsync(cancellationToken);
        TField field;
        while (true)
        {
          // Each iteration consumes one field header. Its ID selects the target member, and its
          // wire type must match before the value is read.
          field = await iprot.ReadFieldBeginAsync(cancellationToken);
          // Stop marks the end of this struct's fields; anything after it belongs to the enclosing
          // data, not to this heat.
          if (field.Type == TType.Stop)
          { 
            break;
          }
          // A repeated ID simply overwrites the earlier value, so the last occurrence wins.
          switch (field.ID)
          {
            case 1:
              // Example of the type guard: if field 1 arrives as I64, it is skipped, isset_id
              // stays false, and the read ends with INVALID_DATA even though an id was sent.
              if (field.Type == TType.I32)
              {
                Id = await iprot.ReadI32Async(cancellationToken);
                isset_id = true;
              }
              else
              {
                // Skipping consumes the mistyped value so the stream stays aligned for the next
                // field header.
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                SwimEventId = await iprot.ReadI32Async(cancellationToken);
                isset_swimEventId = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                HeatNumber = await iprot.ReadI32Async(cancellationToken);
                isset_heatNumber = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 4:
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
            case 5:
              if (field.Type == TType.Bool)
              {
                FalseStart = await iprot.ReadBoolAsync(cancellationToken);
                isset_falseStart = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 6:
              if (field.Type == TType.I32)
              {
                // The I32 is cast to the enum without any range check, so an unknown number is
                // stored as-is and written back unchanged.
                FirstLane = (ThriftFirstLane)await iprot.ReadI32Async(cancellationToken);
                isset_firstLane = true;
              }
              else
              { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 7:
              if (field.Type == TType.I64)
              {
                // A 64-bit field. A sender that encodes it as I32 has it skipped, which then fails
                // the required check for backupTimeAdjustment.
                BackupTimeAdjustment = await iprot.ReadI64Async(cancellationToken);
                isset_backupTimeAdjustment = true;
              }
              else
              { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 8:
              if (field.Type == TType.Bool)
              {
                IsFinished = await iprot.ReadBoolAsync(cancellationToken);
                isset_isFinished = true;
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
                PoolLength = await iprot.ReadI32Async(cancellationToken);
                isset_poolLength = true;
              }
              else
              { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 11:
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
            case 12:
              if (field.Type == TType.I32)
              {
                RaceNumber = await iprot.ReadI32Async(cancellationToken);
                isset_raceNumber = true;
              }
              else
              { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 13:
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
            case 14:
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
            case 15:
              if (field.Type == TType.Bool)
              {
                IsRunning = await iprot.ReadBoolAsync(cancellationToken);
                isset_isRunning = true;
              }
              else
              { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 16:
              if (field.Type == TType.I64)
              {
                // Optional fields are read through their properties, so the setter raises
                // __isset.startDate. No local flag is kept, because absence is allowed.
                StartDate = await iprot.ReadI64Async(cancellationToken);
              }
              else
              { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 17:
              if (field.Type == TType.I32)
              {
                PerformanceMetricsId = await iprot.ReadI32Async(cancellationToken);
              }
              else
              { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 18:
              if (field.Type == TType.String)
              {
                // A string read here marks CustomString present through the setter. A later
                // WriteAsync writes it back when it is non-null.
                CustomString = await iprot.ReadStringAsync(cancellationToken);
              }
              else
              { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 19:
              if (field.Type == TType.String)
              {
                CustomAgeGroupString = await iprot.ReadStringAsync(cancellationToken);
              }
              else
              { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 20:
              if (field.Type == TType.String)
              {
                EventTag = await iprot.ReadStringAsync(cancellationToken);
              }
              else
              { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 21:
              if (field.Type == TType.I32)
              {
                Gender = (ThriftGender)await iprot.ReadI32Async(cancellationToken);
                isset_Gender = true;
              }
              else
              { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 22:
              if (field.Type == TType.Bool)
              {
                IsCustom = await iprot.ReadBoolAsync(cancellationToken);
                isset_IsCustom = true;
              }
              else
              { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 23:
              if (field.Type == TType.I32)
              {
                LowerAge = await iprot.ReadI32Async(cancellationToken);
              }
              else
              { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 24:
              if (field.Type == TType.I32)
              {
                UpperAge = await iprot.ReadI32Async(cancellationToken);
              }
              else
              { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 25:
              if (field.Type == TType.I32)
              {
                // Required fields resume here: 25 to 28 and 30 to 32 each set their local flag.
                NumberOfRelaySwimmers = await iprot.ReadI32Async(cancellationToken);
                isset_NumberOfRelaySwimmers = true;
              }
              else
              { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 26:
              if (field.Type == TType.I32)
              {
                Round = (ThriftEventRound)await iprot.ReadI32Async(cancellationToken);
                isset_Round = true;
              }
              else
              { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 27:
              if (field.Type == TType.I32)
              {
                Stroke = (ThriftStroke)await iprot.ReadI32Async(cancellationToken);
                isset_Stroke = true;
              }
              else
              { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 28:
              if (field.Type == TType.I32)
              {
                HeatStatus = (ThriftEventHeatStatus)await iprot.ReadI32Async(cancellationToken);
                isset_HeatStatus = true;
              }
              else
              { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 29:
              if (field.Type == TType.List)
              {
                {
                  // The list header gives the element count. Elements are then read one by one as
                  // ThriftLane structs, each through its own ReadAsync.
                  TList _list61 = await iprot.ReadListBeginAsync(cancellationToken);
                  // Assigning through the property raises __isset.lanes before any element is
                  // read. An empty list (count 0) therefore still marks lanes present and is
                  // written back as an empty list, and if an element read throws, Lanes keeps the
                  // elements added so far.
                  Lanes = new List<ThriftLane>(_list61.Count);
                  for(int _i62 = 0; _i62 < _list61.Count; ++_i62)
                  {
                    // A fresh ThriftLane is created per element and added in wire order, so the
                    // list order matches the input.
                    ThriftLane _elem63 = new ThriftLane();
                    await _elem63.ReadAsync(iprot, cancellationToken);
                    Lanes.Add(_elem63);
                  }
                  // Closes the list framing before the field framing, mirroring the order in which
                  // WriteAsync opened them.
                  await iprot.ReadListEndAsync(cancellationToken);
                }
              }
              else
              { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 30:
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
            case 31:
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
            case 32:
              if (field.Type == TType.I64)
              {
                // This is the last required field. Being I64 like BackupTimeAdjustment, an I32
                // encoding is skipped and then fails the check below.
                BackupComparisonInterval = await iprot.ReadI64Async(cancellationToken);
                isset_backupComparisonInterval = true;
              }
              else
              { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            default:
              // Unknown IDs are skipped rather than rejected, so input carrying IDs outside 1 to
              // 32 still reads and only loses those fields.
              await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              break;
          }

          // Called after every field, including skipped ones, to keep the protocol's field framing
          // balanced.
          await iprot.ReadFieldEndAsync(cancellationToken);
        }

        // Required checks run only after the whole struct is consumed. Properties already assigned
        // during this read therefore remain on the object when one of the checks throws.
        await iprot.ReadStructEndAsync(cancellationToken);
        // A required field that is missing, or was sent with the wrong wire type, ends the read
        // here with INVALID_DATA. The exception does not name which field failed, and the checks
        // stop at the first one.
        if (!isset_id)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_swimEventId)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_heatNumber)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_distance)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_falseStart)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_firstLane)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_backupTimeAdjustment)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_isFinished)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_isRelay)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_poolLength)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_poolUnit)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_raceNumber)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_raceOptions)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_timingResolution)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_isRunning)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_Gender)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_IsCustom)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_NumberOfRelaySwimmers)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_Round)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_Stroke)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_HeatStatus)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_StartEnd)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_FinishEnd)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_backupComparisonInterval)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Serializes this heat to oprot, emitting fields in ascending ID order from 1 to 32. Required
    /// fields are always written from their current values. Optional ones are written only when
    /// flagged, and the three strings and the lane list also only when non-null.
    /// </summary>
    public async global::System.Threading.Tasks.Task WriteAsync(TProtocol oprot, CancellationToken cancellationToken)
    {
      // Balanced by the decrement in the finally block, so a failed write does not leave the
      // protocol's nesting counter raised.
      oprot.IncrementRecursionDepth();
      try
      {
        // The struct name goes to the protocol, but ReadAsync dispatches on field IDs, so the IDs
        // set below are what must stay stable.
        TStruct struc = new TStruct("ThriftSwimHeat");
        await oprot.WriteStructBeginAsync(struc, cancellationToken);
        // One TField instance is reused. Its name, type and ID are overwritten before each
        // WriteFieldBeginAsync, so every field header must set all three.
        TField field = new TField();
        field.Name = "id";
        field.Type = TType.I32;
        field.ID = 1;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async(Id, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "swimEventId";
        field.Type = TType.I32;
        field.ID = 2;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async(SwimEventId, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "heatNumber";
        field.Type = TType.I32;
        field.ID = 3;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async(HeatNumber, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "distance";
        field.Type = TType.I32;
        field.ID = 4;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async(Distance, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "falseStart";
        field.Type = TType.Bool;
        field.ID = 5;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(FalseStart, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "firstLane";
        field.Type = TType.I32;
        field.ID = 6;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        // Enums go out as their underlying int under wire type I32, mirroring the casts in
        // ReadAsync.
        await oprot.WriteI32Async((int)FirstLane, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "backupTimeAdjustment";
        field.Type = TType.I64;
        field.ID = 7;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI64Async(BackupTimeAdjustment, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "isFinished";
        field.Type = TType.Bool;
        field.ID = 8;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(IsFinished, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "isRelay";
        field.Type = TType.Bool;
        field.ID = 9;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(IsRelay, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "poolLength";
        field.Type = TType.I32;
        field.ID = 10;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async(PoolLength, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "poolUnit";
        field.Type = TType.I32;
        field.ID = 11;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)PoolUnit, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "raceNumber";
        field.Type = TType.I32;
        field.ID = 12;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async(RaceNumber, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "raceOptions";
        field.Type = TType.I32;
        field.ID = 13;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)RaceOptions, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "timingResolution";
        field.Type = TType.I32;
        field.ID = 14;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)TimingResolution, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "isRunning";
        field.Type = TType.Bool;
        field.ID = 15;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(IsRunning, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        // For optional value fields the flag alone decides, so a flagged StartDate of 0 is
        // written.
        if (__isset.startDate)
        {
          field.Name = "startDate";
          field.Type = TType.I64;
          field.ID = 16;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI64Async(StartDate, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.performanceMetricsId)
        {
          field.Name = "performanceMetricsId";
          field.Type = TType.I32;
          field.ID = 17;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI32Async(PerformanceMetricsId, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        // Both tests are needed because the flag can be true while the value is null, since the
        // setter accepts null. A flagged null string is left out rather than written.
        if (CustomString != null && __isset.CustomString)
        {
          field.Name = "CustomString";
          field.Type = TType.String;
          field.ID = 18;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteStringAsync(CustomString, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (CustomAgeGroupString != null && __isset.CustomAgeGroupString)
        {
          field.Name = "CustomAgeGroupString";
          field.Type = TType.String;
          field.ID = 19;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteStringAsync(CustomAgeGroupString, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (EventTag != null && __isset.EventTag)
        {
          field.Name = "EventTag";
          field.Type = TType.String;
          field.ID = 20;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteStringAsync(EventTag, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        // Required fields resume. Their position between optional ones follows ID order, not
        // whether they are required.
        field.Name = "Gender";
        field.Type = TType.I32;
        field.ID = 21;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)Gender, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "IsCustom";
        field.Type = TType.Bool;
        field.ID = 22;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(IsCustom, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        if (__isset.LowerAge)
        {
          field.Name = "LowerAge";
          field.Type = TType.I32;
          field.ID = 23;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI32Async(LowerAge, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.UpperAge)
        {
          field.Name = "UpperAge";
          field.Type = TType.I32;
          field.ID = 24;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI32Async(UpperAge, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        field.Name = "NumberOfRelaySwimmers";
        field.Type = TType.I32;
        field.ID = 25;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async(NumberOfRelaySwimmers, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "Round";
        field.Type = TType.I32;
        field.ID = 26;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)Round, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "Stroke";
        field.Type = TType.I32;
        field.ID = 27;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)Stroke, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "HeatStatus";
        field.Type = TType.I32;
        field.ID = 28;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)HeatStatus, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        // Writes the list header with element type Struct and the current count, then each lane
        // through its own WriteAsync. An empty list becomes a header with count 0.
        if (Lanes != null && __isset.lanes)
        {
          field.Name = "lanes";
          field.Type = TType.List;
          field.ID = 29;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteListBeginAsync(new TList(TType.Struct, Lanes.Count), cancellationToken);
          foreach (ThriftLane _iter64 in Lanes)
          {
            await _iter64.WriteAsync(oprot, cancellationToken);
          }
          await oprot.WriteListEndAsync(cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        field.Name = "StartEnd";
        field.Type = TType.I32;
        field.ID = 30;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)StartEnd, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "FinishEnd";
        field.Type = TType.I32;
        field.ID = 31;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)FinishEnd, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "backupComparisonInterval";
        field.Type = TType.I64;
        field.ID = 32;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI64Async(BackupComparisonInterval, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        // The Stop marker is what ends the field loop in ReadAsync. Without it, a reader would go
        // on treating whatever follows as more fields of this heat.
        await oprot.WriteFieldStopAsync(cancellationToken);
        await oprot.WriteStructEndAsync(cancellationToken);
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Builds a new heat with the same field values and the same presence flags. Required fields
    /// are copied through plain property sets. Optional ones go through their setters only when
    /// present, and the flags are then copied explicitly so the copy reports presence exactly as
    /// the source does.
    /// </summary>
    public ThriftSwimHeat DeepCopy()
    {
      var tmp20 = new ThriftSwimHeat();
      tmp20.Id = this.Id;
      tmp20.SwimEventId = this.SwimEventId;
      tmp20.HeatNumber = this.HeatNumber;
      tmp20.Distance = this.Distance;
      tmp20.FalseStart = this.FalseStart;
      tmp20.FirstLane = this.FirstLane;
      tmp20.BackupTimeAdjustment = this.BackupTimeAdjustment;
      tmp20.IsFinished = this.IsFinished;
      tmp20.IsRelay = this.IsRelay;
      tmp20.PoolLength = this.PoolLength;
      tmp20.PoolUnit = this.PoolUnit;
      tmp20.RaceNumber = this.RaceNumber;
      tmp20.RaceOptions = this.RaceOptions;
      tmp20.TimingResolution = this.TimingResolution;
      tmp20.IsRunning = this.IsRunning;
      if(__isset.startDate)
      {
        tmp20.StartDate = this.StartDate;
      }
      // Copying the flag after the guarded set keeps an unset source unset in the copy, because
      // the setter was never called for it.
      tmp20.__isset.startDate = this.__isset.startDate;
      if(__isset.performanceMetricsId)
      {
        tmp20.PerformanceMetricsId = this.PerformanceMetricsId;
      }
      tmp20.__isset.performanceMetricsId = this.__isset.performanceMetricsId;
      if((CustomString != null) && __isset.CustomString)
      {
        // Strings are assigned by reference, which is enough because .NET strings are immutable.
        tmp20.CustomString = this.CustomString;
      }
      // If CustomString is flagged but null in the source, the setter is skipped yet this line
      // still sets the flag. The copy therefore stays Equal to the source.
      tmp20.__isset.CustomString = this.__isset.CustomString;
      if((CustomAgeGroupString != null) && __isset.CustomAgeGroupString)
      {
        tmp20.CustomAgeGroupString = this.CustomAgeGroupString;
      }
      tmp20.__isset.CustomAgeGroupString = this.__isset.CustomAgeGroupString;
      if((EventTag != null) && __isset.EventTag)
      {
        tmp20.EventTag = this.EventTag;
      }
      tmp20.__isset.EventTag = this.__isset.EventTag;
      tmp20.Gender = this.Gender;
      tmp20.IsCustom = this.IsCustom;
      if(__isset.LowerAge)
      {
        tmp20.LowerAge = this.LowerAge;
      }
      tmp20.__isset.LowerAge = this.__isset.LowerAge;
      if(__isset.UpperAge)
      {
        tmp20.UpperAge = this.UpperAge;
      }
      tmp20.__isset.UpperAge = this.__isset.UpperAge;
      tmp20.NumberOfRelaySwimmers = this.NumberOfRelaySwimmers;
      tmp20.Round = this.Round;
      tmp20.Stroke = this.Stroke;
      tmp20.HeatStatus = this.HeatStatus;
      if((Lanes != null) && __isset.lanes)
      {
        // The list is copied through a DeepCopy extension on List<ThriftLane> rather than by
        // assigning the same reference to the copy.
        tmp20.Lanes = this.Lanes.DeepCopy();
      }
      tmp20.__isset.lanes = this.__isset.lanes;
      tmp20.StartEnd = this.StartEnd;
      tmp20.FinishEnd = this.FinishEnd;
      tmp20.BackupComparisonInterval = this.BackupComparisonInterval;
      return tmp20;
    }

    /// <summary>
    /// Value equality over every field. Required fields always take part. An optional field must
    /// have matching flags in both objects, and its value is compared only when both are set, so
    /// values behind false flags never affect the result.
    /// </summary>
    public override bool Equals(object that)
    {
      // Returns false for null or any other type, since the pattern match fails in both cases.
      if (!(that is ThriftSwimHeat other)) return false;
      // Shortcut for the same instance, which skips comparing all 32 fields.
      if (ReferenceEquals(this, other)) return true;
      // Object.Equals compares boxed values, so enums compare by underlying value and strings by
      // content. The lane lists are compared with TCollections.Equals rather than Object.Equals.
      return global::System.Object.Equals(Id, other.Id)
        && global::System.Object.Equals(SwimEventId, other.SwimEventId)
        && global::System.Object.Equals(HeatNumber, other.HeatNumber)
        && global::System.Object.Equals(Distance, other.Distance)
        && global::System.Object.Equals(FalseStart, other.FalseStart)
        && global::System.Object.Equals(FirstLane, other.FirstLane)
        && global::System.Object.Equals(BackupTimeAdjustment, other.BackupTimeAdjustment)
        && global::System.Object.Equals(IsFinished, other.IsFinished)
        && global::System.Object.Equals(IsRelay, other.IsRelay)
        && global::System.Object.Equals(PoolLength, other.PoolLength)
        && global::System.Object.Equals(PoolUnit, other.PoolUnit)
        && global::System.Object.Equals(RaceNumber, other.RaceNumber)
        && global::System.Object.Equals(RaceOptions, other.RaceOptions)
        && global::System.Object.Equals(TimingResolution, other.TimingResolution)
        && global::System.Object.Equals(IsRunning, other.IsRunning)
        && ((__isset.startDate == other.__isset.startDate) && ((!__isset.startDate) || (global::System.Object.Equals(StartDate, other.StartDate))))
        && ((__isset.performanceMetricsId == other.__isset.performanceMetricsId) && ((!__isset.performanceMetricsId) || (global::System.Object.Equals(PerformanceMetricsId, other.PerformanceMetricsId))))
        && ((__isset.CustomString == other.__isset.CustomString) && ((!__isset.CustomString) || (global::System.Object.Equals(CustomString, other.CustomString))))
        && ((__isset.CustomAgeGroupString == other.__isset.CustomAgeGroupString) && ((!__isset.CustomAgeGroupString) || (global::System.Object.Equals(CustomAgeGroupString, other.CustomAgeGroupString))))
        && ((__isset.EventTag == other.__isset.EventTag) && ((!__isset.EventTag) || (global::System.Object.Equals(EventTag, other.EventTag))))
        && global::System.Object.Equals(Gender, other.Gender)
        && global::System.Object.Equals(IsCustom, other.IsCustom)
        && ((__isset.LowerAge == other.__isset.LowerAge) && ((!__isset.LowerAge) || (global::System.Object.Equals(LowerAge, other.LowerAge))))
        && ((__isset.UpperAge == other.__isset.UpperAge) && ((!__isset.UpperAge) || (global::System.Object.Equals(UpperAge, other.UpperAge))))
        && global::System.Object.Equals(NumberOfRelaySwimmers, other.NumberOfRelaySwimmers)
        && global::System.Object.Equals(Round, other.Round)
        && global::System.Object.Equals(Stroke, other.Stroke)
        && global::System.Object.Equals(HeatStatus, other.HeatStatus)
        && ((__isset.lanes == other.__isset.lanes) && ((!__isset.lanes) || (TCollections.Equals(Lanes, other.Lanes))))
        && global::System.Object.Equals(StartEnd, other.StartEnd)
        && global::System.Object.Equals(FinishEnd, other.FinishEnd)
        && global::System.Object.Equals(BackupComparisonInterval, other.BackupComparisonInterval);
    }

    /// <summary>
    /// Folds each included field into an int by multiplying by 397 and adding, starting from 157.
    /// Optional fields are included only under presence tests that match Equals, so heats that
    /// compare equal produce the same hash.
    /// </summary>
    public override int GetHashCode() {
      int hashcode = 157;
      // unchecked lets the running product wrap on overflow instead of throwing, which happens
      // after only a few fields.
      unchecked {
        // Worked start: with Id 1 the value becomes 157 * 397 + 1 = 62330, and with SwimEventId 2
        // next it becomes 62330 * 397 + 2 = 24745012.
        hashcode = (hashcode * 397) + Id.GetHashCode();
        hashcode = (hashcode * 397) + SwimEventId.GetHashCode();
        hashcode = (hashcode * 397) + HeatNumber.GetHashCode();
        hashcode = (hashcode * 397) + Distance.GetHashCode();
        hashcode = (hashcode * 397) + FalseStart.GetHashCode();
        hashcode = (hashcode * 397) + FirstLane.GetHashCode();
        hashcode = (hashcode * 397) + BackupTimeAdjustment.GetHashCode();
        hashcode = (hashcode * 397) + IsFinished.GetHashCode();
        hashcode = (hashcode * 397) + IsRelay.GetHashCode();
        hashcode = (hashcode * 397) + PoolLength.GetHashCode();
        hashcode = (hashcode * 397) + PoolUnit.GetHashCode();
        hashcode = (hashcode * 397) + RaceNumber.GetHashCode();
        hashcode = (hashcode * 397) + RaceOptions.GetHashCode();
        hashcode = (hashcode * 397) + TimingResolution.GetHashCode();
        hashcode = (hashcode * 397) + IsRunning.GetHashCode();
        if(__isset.startDate)
        {
          hashcode = (hashcode * 397) + StartDate.GetHashCode();
        }
        if(__isset.performanceMetricsId)
        {
          hashcode = (hashcode * 397) + PerformanceMetricsId.GetHashCode();
        }
        if((CustomString != null) && __isset.CustomString)
        {
          hashcode = (hashcode * 397) + CustomString.GetHashCode();
        }
        if((CustomAgeGroupString != null) && __isset.CustomAgeGroupString)
        {
          hashcode = (hashcode * 397) + CustomAgeGroupString.GetHashCode();
        }
        if((EventTag != null) && __isset.EventTag)
        {
          hashcode = (hashcode * 397) + EventTag.GetHashCode();
        }
        hashcode = (hashcode * 397) + Gender.GetHashCode();
        hashcode = (hashcode * 397) + IsCustom.GetHashCode();
        if(__isset.LowerAge)
        {
          hashcode = (hashcode * 397) + LowerAge.GetHashCode();
        }
        if(__isset.UpperAge)
        {
          hashcode = (hashcode * 397) + UpperAge.GetHashCode();
        }
        hashcode = (hashcode * 397) + NumberOfRelaySwimmers.GetHashCode();
        hashcode = (hashcode * 397) + Round.GetHashCode();
        hashcode = (hashcode * 397) + Stroke.GetHashCode();
        hashcode = (hashcode * 397) + HeatStatus.GetHashCode();
        if((Lanes != null) && __isset.lanes)
        {
          hashcode = (hashcode * 397) + TCollections.GetHashCode(Lanes);
        }
        hashcode = (hashcode * 397) + StartEnd.GetHashCode();
        hashcode = (hashcode * 397) + FinishEnd.GetHashCode();
        hashcode = (hashcode * 397) + BackupComparisonInterval.GetHashCode();
      }
      // Every input is a mutable property, so a heat changed after being placed in a hash-based
      // collection will hash differently and may no longer be found there.
      return hashcode;
    }

    /// <summary>
    /// Produces a single-line dump: the type name and an opening parenthesis, then ', Name: value'
    /// for each required field and for each optional field that is present, then a closing
    /// parenthesis.
    /// </summary>
    public override string ToString()
    {
      var tmp21 = new StringBuilder("ThriftSwimHeat(");
      tmp21.Append(", Id: ");
      // The ToString overload taking the StringBuilder appends the value into tmp21, which is why
      // its return value is not used.
      Id.ToString(tmp21);
      tmp21.Append(", SwimEventId: ");
      SwimEventId.ToString(tmp21);
      tmp21.Append(", HeatNumber: ");
      HeatNumber.ToString(tmp21);
      tmp21.Append(", Distance: ");
      Distance.ToString(tmp21);
      tmp21.Append(", FalseStart: ");
      FalseStart.ToString(tmp21);
      tmp21.Append(", FirstLane: ");
      FirstLane.ToString(tmp21);
      tmp21.Append(", BackupTimeAdjustment: ");
      BackupTimeAdjustment.ToString(tmp21);
      tmp21.Append(", IsFinished: ");
      IsFinished.ToString(tmp21);
      tmp21.Append(", IsRelay: ");
      IsRelay.ToString(tmp21);
      tmp21.Append(", PoolLength: ");
      PoolLength.ToString(tmp21);
      tmp21.Append(", PoolUnit: ");
      PoolUnit.ToString(tmp21);
      tmp21.Append(", RaceNumber: ");
      RaceNumber.ToString(tmp21);
      tmp21.Append(", RaceOptions: ");
      RaceOptions.ToString(tmp21);
      tmp21.Append(", TimingResolution: ");
      TimingResolution.ToString(tmp21);
      tmp21.Append(", IsRunning: ");
      IsRunning.ToString(tmp21);
      // Optional entries use the same tests as WriteAsync, so the dump lists exactly the optional
      // fields that would be written.
      if(__isset.startDate)
      {
        tmp21.Append(", StartDate: ");
        StartDate.ToString(tmp21);
      }
      if(__isset.performanceMetricsId)
      {
        tmp21.Append(", PerformanceMetricsId: ");
        PerformanceMetricsId.ToString(tmp21);
      }
      if((CustomString != null) && __isset.CustomString)
      {
        tmp21.Append(", CustomString: ");
        CustomString.ToString(tmp21);
      }
      if((CustomAgeGroupString != null) && __isset.CustomAgeGroupString)
      {
        tmp21.Append(", CustomAgeGroupString: ");
        CustomAgeGroupString.ToString(tmp21);
      }
      if((EventTag != null) && __isset.EventTag)
      {
        tmp21.Append(", EventTag: ");
        EventTag.ToString(tmp21);
      }
      tmp21.Append(", Gender: ");
      Gender.ToString(tmp21);
      tmp21.Append(", IsCustom: ");
      IsCustom.ToString(tmp21);
      if(__isset.LowerAge)
      {
        tmp21.Append(", LowerAge: ");
        LowerAge.ToString(tmp21);
      }
      if(__isset.UpperAge)
      {
        tmp21.Append(", UpperAge: ");
        UpperAge.ToString(tmp21);
      }
      tmp21.Append(", NumberOfRelaySwimmers: ");
      NumberOfRelaySwimmers.ToString(tmp21);
      tmp21.Append(", Round: ");
      Round.ToString(tmp21);
      tmp21.Append(", Stroke: ");
      Stroke.ToString(tmp21);
      tmp21.Append(", HeatStatus: ");
      HeatStatus.ToString(tmp21);
      if((Lanes != null) && __isset.lanes)
      {
        tmp21.Append(", Lanes: ");
        Lanes.ToString(tmp21);
      }
      tmp21.Append(", StartEnd: ");
      StartEnd.ToString(tmp21);
      tmp21.Append(", FinishEnd: ");
      FinishEnd.ToString(tmp21);
      tmp21.Append(", BackupComparisonInterval: ");
      BackupComparisonInterval.ToString(tmp21);
      // The closing parenthesis is appended last, after the final required field,
      // BackupComparisonInterval.
      tmp21.Append(')');
      return tmp21.ToString();
    }

    /// <summary>
    /// One flag per optional field. Required fields have no entry, because ReadAsync tracks them in
    /// locals and WriteAsync always emits them.
    /// </summary>
    public struct Isset
    {
      /// <summary>
      /// Within this type it only goes from false to true, except in DeepCopy, where a new copy
      /// takes the source's value.
      /// </summary>
      public bool startDate;
      public bool performanceMetricsId;
      public bool CustomString;
      public bool CustomAgeGroupString;
      public bool EventTag;
      public bool LowerAge;
      public bool UpperAge;
      /// <summary>
      /// Raised by assigning Lanes, including when ReadAsync begins a received list, even one with
      /// no elements.
      /// </summary>
      public bool lanes;
    }
  }

}
