/*
 * Maps a workout group record to and from the Thrift wire format, and gives it value equality,
 * hashing, copying and a text form. Id, WorkoutGroupState and WorkoutId are required: ReadAsync
 * throws if any is missing, and WriteAsync always emits them. Description, LaneNumbersString and
 * Sets are optional. Their setters raise flags in __isset, and WriteAsync, DeepCopy, Equals,
 * GetHashCode and ToString consult those flags. Sets entries are ThriftPaceClockSet records, which
 * read and write themselves in turn.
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


#pragma warning disable IDE0079  // remove unnecessary pragmas
#pragma warning disable IDE1006  // parts of the code use IDL spelling

namespace LanviTia.Gen7.Swimming.Thrift.Types
{
  public class ThriftPaceClockWorkoutGroup : TBase, TUnionBase
  {

    public ThriftPaceClockWorkoutGroup()
    {
    }

    /// <summary>
    /// Fills only the three required fields. The optional fields stay null and their __isset flags
    /// stay false, so WriteAsync leaves them out until a setter assigns them.
    /// </summary>
    public ThriftPaceClockWorkoutGroup(int id, ThriftPaceClockWorkoutGroupState workoutGroupState, int workoutId) : this()
    {
      this.Id = id;
      this.WorkoutGroupState = workoutGroupState;
      this.WorkoutId = workoutId;
    }

    private string _description;
    public string Description
    {
      get
      {
        return _description;
      }
      // The flag goes true on any assignment, including null. Writing, hashing, copying and
      // ToString also test for null, so a null value set this way is still skipped there.
      set
      {
        __isset.description = true;
        this._description = value;
      }
    }

    public int Id { get; set; }

    private string _laneNumbersString;
    public string LaneNumbersString
    {
      get
      {
        return _laneNumbersString;
      }
      set
      {
        __isset.laneNumbersString = true;
        this._laneNumbersString = value;
      }
    }

    private List<ThriftPaceClockSet> _sets;
    public List<ThriftPaceClockSet> Sets
    {
      get
      {
        return _sets;
      }
      set
      {
        __isset.sets = true;
        this._sets = value;
      }
    }

    public ThriftPaceClockWorkoutGroupState WorkoutGroupState { get; set; }

    public int WorkoutId { get; set; }

    /// <summary>
    /// Holds one flag per optional field, each raised by that field's setter. Required fields have
    /// no flag because ReadAsync tracks them in locals and WriteAsync always writes them.
    /// </summary>
    public struct Isset
    {
      public bool description;
      public bool laneNumbersString;
      public bool sets;
    }

    /// <summary>
    /// This field is public and mutable, so callers can clear a flag directly. That hides the value
    /// from WriteAsync and Equals without nulling it.
    /// </summary>
    public Isset __isset;

    public async Task ReadAsync(TProtocol iprot, CancellationToken cancellationToken)
    {
      // The increment is paired with the decrement in finally. The depth stays balanced even when
      // a read throws, so nested ThriftPaceClockSet reads are counted correctly.
      iprot.IncrementRecursionDepth();
      try
      {
        // These locals record which required fields have arrived. They are checked only after the
        // struct end, because fields may come in any order.
        bool isset_id = false;
        bool isset_workoutGroupState = false;
        bool isset_workoutId = false;
        await iprot.ReadStructBeginAsync(cancellationToken);
        while (true)
        {
          var field = await iprot.ReadFieldBeginAsync(cancellationToken);
          if (field.Type == TType.Stop)
          { 
            break;
          }
          int fieldTmp__;
          
          // Fields are matched by numeric ID, not by name. A known ID with an unexpected wire type
          // is skipped rather than rejected, so a required field sent with the wrong type ends up
          // counted as missing.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                fieldTmp__ = await iprot.ReadI32Async(cancellationToken);
                Id = fieldTmp__;
                isset_id = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 2:
              if (field.Type == TType.String)
              {
                var fieldTmp2__ = await iprot.ReadStringAsync(cancellationToken);
                // Assigning through the property rather than the backing field raises the matching
                // __isset flag. A later WriteAsync will then send the value back out.
                Description = fieldTmp2__;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 3:
              if (field.Type == TType.String)
              {
                var fieldTmp3__ = await iprot.ReadStringAsync(cancellationToken);
                LaneNumbersString = fieldTmp3__;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 4:
              if (field.Type == TType.I32)
              {
                fieldTmp__ = await iprot.ReadI32Async(cancellationToken);
                // The cast accepts any int read from the wire, with no range check against the
                // enum's members.
                WorkoutGroupState = (ThriftPaceClockWorkoutGroupState)fieldTmp__;
                isset_workoutGroupState = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 5:
              if (field.Type == TType.I32)
              {
                fieldTmp__ = await iprot.ReadI32Async(cancellationToken);
                WorkoutId = fieldTmp__;
                isset_workoutId = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 6:
              if (field.Type == TType.List)
              {
                {
                  TList _list135 = await iprot.ReadListBeginAsync(cancellationToken);
                  // The list is pre-sized from the count in the list header. Each element is then
                  // read by its own ReadAsync, and elements are appended in wire order.
                  Sets = new List<ThriftPaceClockSet>(_list135.Count);
                  for(int _i136 = 0; _i136 < _list135.Count; ++_i136)
                  {
                    ThriftPaceClockSet _elem137 = new ThriftPaceClockSet();
                    await _elem137.ReadAsync(iprot, cancellationToken);
                    Sets.Add(_elem137);
                  }
                  await iprot.ReadListEndAsync(cancellationToken);
                }
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            // Unknown field IDs are skipped whole, which lets the reader accept data carrying
            // fields it does not know.
            default: 
              await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              break;
          }

          await iprot.ReadFieldEndAsync(cancellationToken);
        }

        await iprot.ReadStructEndAsync(cancellationToken);
        // A struct that lacks id, workoutGroupState or workoutId fails with INVALID_DATA. Any
        // optional fields already assigned stay on the object.
        if (!isset_id)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_workoutGroupState)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_workoutId)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    public async Task WriteAsync(TProtocol oprot, CancellationToken cancellationToken)
    {
      oprot.IncrementRecursionDepth();
      try
      {
        var tmp138 = new TStruct("ThriftPaceClockWorkoutGroup");
        await oprot.WriteStructBeginAsync(tmp138, cancellationToken);
        // A single TField instance is reused for every field header. Each header rewrites Name,
        // Type and ID before being passed to WriteFieldBeginAsync.
        var tmp139 = new TField();
        tmp139.Name = "id";
        tmp139.Type = TType.I32;
        tmp139.ID = 1;
        await oprot.WriteFieldBeginAsync(tmp139, cancellationToken);
        await oprot.WriteI32Async(Id, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        // An optional field is emitted only when it is both non-null and flagged, so an unset
        // field produces no bytes at all.
        if (Description != null && __isset.description)
        {
          tmp139.Name = "description";
          tmp139.Type = TType.String;
          tmp139.ID = 2;
          await oprot.WriteFieldBeginAsync(tmp139, cancellationToken);
          await oprot.WriteStringAsync(Description, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (LaneNumbersString != null && __isset.laneNumbersString)
        {
          tmp139.Name = "laneNumbersString";
          tmp139.Type = TType.String;
          tmp139.ID = 3;
          await oprot.WriteFieldBeginAsync(tmp139, cancellationToken);
          await oprot.WriteStringAsync(LaneNumbersString, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        tmp139.Name = "workoutGroupState";
        tmp139.Type = TType.I32;
        tmp139.ID = 4;
        await oprot.WriteFieldBeginAsync(tmp139, cancellationToken);
        await oprot.WriteI32Async((int)WorkoutGroupState, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        tmp139.Name = "workoutId";
        tmp139.Type = TType.I32;
        tmp139.ID = 5;
        await oprot.WriteFieldBeginAsync(tmp139, cancellationToken);
        await oprot.WriteI32Async(WorkoutId, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        if (Sets != null && __isset.sets)
        {
          tmp139.Name = "sets";
          tmp139.Type = TType.List;
          tmp139.ID = 6;
          await oprot.WriteFieldBeginAsync(tmp139, cancellationToken);
          {
            // The list header declares a Struct element type and the current count. Each element
            // then writes itself as a nested struct.
            await oprot.WriteListBeginAsync(new TList(TType.Struct, Sets.Count), cancellationToken);
            foreach (ThriftPaceClockSet _iter140 in Sets)
            {
              await _iter140.WriteAsync(oprot, cancellationToken);
            }
            await oprot.WriteListEndAsync(cancellationToken);
          }
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        // The stop marker ends the field sequence, which ends the reader's loop on the other side.
        await oprot.WriteFieldStopAsync(cancellationToken);
        await oprot.WriteStructEndAsync(cancellationToken);
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Optional values are copied only when set and non-null. The flags are copied separately
    /// afterwards, so a flag that was set with a null value still survives the copy, and the
    /// setter's own flag change is overwritten.
    /// </summary>
    public ThriftPaceClockWorkoutGroup DeepCopy()
    {
      var tmp141 = new ThriftPaceClockWorkoutGroup();
      tmp141.Id = Id;
      if (Description != null && __isset.description)
      {
        tmp141.Description = Description;
      }
      tmp141.__isset.description = __isset.description;
      if (LaneNumbersString != null && __isset.laneNumbersString)
      {
        tmp141.LaneNumbersString = LaneNumbersString;
      }
      tmp141.__isset.laneNumbersString = __isset.laneNumbersString;
      tmp141.WorkoutGroupState = WorkoutGroupState;
      tmp141.WorkoutId = WorkoutId;
      if (Sets != null && __isset.sets)
      {
        // The list goes through DeepCopy instead of being assigned directly.
        tmp141.Sets = this.Sets.DeepCopy();
      }
      tmp141.__isset.sets = __isset.sets;
      return tmp141;
    }

    /// <summary>
    /// Required fields compare by value. An optional field matches only if both sides have the same
    /// __isset flag, and its values are compared only when that flag is set. Two objects with
    /// different unset values therefore still compare equal.
    /// </summary>
    public override bool Equals(object that)
    {
      if (!(that is ThriftPaceClockWorkoutGroup other)) return false;
      if (ReferenceEquals(this, other)) return true;
      return object.Equals(Id, other.Id)
        && ((__isset.description == other.__isset.description) && ((!__isset.description) || (object.Equals(Description, other.Description))))
        && ((__isset.laneNumbersString == other.__isset.laneNumbersString) && ((!__isset.laneNumbersString) || (object.Equals(LaneNumbersString, other.LaneNumbersString))))
        && object.Equals(WorkoutGroupState, other.WorkoutGroupState)
        && object.Equals(WorkoutId, other.WorkoutId)
        && ((__isset.sets == other.__isset.sets) && ((!__isset.sets) || (TCollections.Equals(Sets, other.Sets))));
    }

    public override int GetHashCode() {
      // Each field folds in as hash*397+fieldHash, in unchecked arithmetic so overflow wraps. The
      // first step gives 157*397 = 62329 plus Id's hash. Optional fields are added only when set
      // and non-null.
      int hashcode = 157;
      unchecked {
        hashcode = (hashcode * 397) + Id.GetHashCode();
        if (Description != null && __isset.description)
        {
          hashcode = (hashcode * 397) + Description.GetHashCode();
        }
        if (LaneNumbersString != null && __isset.laneNumbersString)
        {
          hashcode = (hashcode * 397) + LaneNumbersString.GetHashCode();
        }
        hashcode = (hashcode * 397) + WorkoutGroupState.GetHashCode();
        hashcode = (hashcode * 397) + WorkoutId.GetHashCode();
        if (Sets != null && __isset.sets)
        {
          hashcode = (hashcode * 397) + TCollections.GetHashCode(Sets);
        }
      }
      return hashcode;
    }

    public override string ToString()
    {
      // Optional fields appear only when set and non-null, and in field-ID order.
      var tmp142 = new StringBuilder("ThriftPaceClockWorkoutGroup(");
      tmp142.Append(", Id: ");
      Id.ToString(tmp142);
      if (Description != null && __isset.description)
      {
        tmp142.Append(", Description: ");
        Description.ToString(tmp142);
      }
      if (LaneNumbersString != null && __isset.laneNumbersString)
      {
        tmp142.Append(", LaneNumbersString: ");
        LaneNumbersString.ToString(tmp142);
      }
      tmp142.Append(", WorkoutGroupState: ");
      WorkoutGroupState.ToString(tmp142);
      tmp142.Append(", WorkoutId: ");
      WorkoutId.ToString(tmp142);
      if (Sets != null && __isset.sets)
      {
        tmp142.Append(", Sets: ");
        Sets.ToString(tmp142);
      }
      tmp142.Append(')');
      return tmp142.ToString();
    }
  }

}
