/*
 * Holds one start-list record and moves it to and from a Thrift protocol. Its required fields are
 * the event number, heat number and session id. Its optional fields are a title, two record times
 * and a list of lane entries. Optional properties mark themselves in __isset when assigned.
 * ReadAsync assigns through those setters and reads each lane with ThriftStartListLane.ReadAsync,
 * and WriteAsync writes each lane with its own WriteAsync. For the two reference-typed fields,
 * title and lanes, writing, hashing, copying and printing need both the flag and a non-null value.
 */
#pragma warning disable 1591

using Thrift.Protocol;

namespace LanviTia.Gen7.Swimming.Thrift.Types {
public class ThriftStartList : global::Thrift.Protocol.TBase, global::Thrift.Protocol.TUnionBase
{
  /// <summary>
  /// These backing fields are reached only through the properties below, so each assignment also
  /// sets the matching __isset flag.
  /// </summary>
  private string _eventTitle;
  private long _recordTime1;
  private long _recordTime2;
  private global::System.Collections.Generic.List<ThriftStartListLane> _lanes;

  /// <summary>
  /// EventNumber, HeatNumber and SessionId are required auto-properties without flags. They are
  /// always written, and ReadAsync rejects input that lacks any of them.
  /// </summary>
  public int EventNumber { get; set; }

  public int HeatNumber { get; set; }

  /// <summary>
  /// Assigning null still sets the flag. WriteAsync, GetHashCode and ToString then leave the title
  /// out, but Equals still treats it as set.
  /// </summary>
  public string EventTitle
  {
    get
    {
      return _eventTitle;
    }
    set
    {
      __isset.eventTitle = true;
      this._eventTitle = value;
    }
  }

  public int SessionId { get; set; }

  public long RecordTime1
  {
    get
    {
      return _recordTime1;
    }
    set
    {
      __isset.recordTime1 = true;
      this._recordTime1 = value;
    }
  }

  public long RecordTime2
  {
    get
    {
      return _recordTime2;
    }
    set
    {
      __isset.recordTime2 = true;
      this._recordTime2 = value;
    }
  }

  /// <summary>
  /// Stores the given list reference, not a copy, so later changes to that list show up when this
  /// object is written or compared.
  /// </summary>
  public global::System.Collections.Generic.List<ThriftStartListLane> Lanes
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

  #region Isset
  /// <summary>
  /// Public mutable struct. A lanes or eventTitle flag counts only when the value is also non-null,
  /// while the record-time flags alone decide presence.
  /// </summary>
  public Isset __isset;
  public struct Isset
  {
    public bool eventTitle;
    public bool recordTime1;
    public bool recordTime2;
    public bool lanes;
  }
  #endregion

  public ThriftStartList()
  {
  }

  /// <summary>
  /// Sets the three required fields. Title, record times and lanes stay unflagged.
  /// </summary>
  public ThriftStartList(int eventNumber, int heatNumber, int SessionId) : this()
  {
    this.EventNumber = eventNumber;
    this.HeatNumber = heatNumber;
    this.SessionId = SessionId;
  }

  /// <summary>
  /// Loops over incoming fields until Stop, matching each by ID and wire type and skipping unknown
  /// IDs or mismatched types. The three required fields are checked only after the struct ends.
  /// Existing values and flags are not reset first.
  /// </summary>
  public async global::System.Threading.Tasks.Task ReadAsync(global::Thrift.Protocol.TProtocol iprot, global::System.Threading.CancellationToken cancellationToken)
  {
    iprot.IncrementRecursionDepth();
    try
    {
      // Local trackers for the required fields, which have no __isset flags of their own.
      bool isset_eventNumber = false;
      bool isset_heatNumber = false;
      bool isset_SessionId = false;
      global::Thrift.Protocol.Entities.TField field;
      await iprot.ReadStructBeginAsync(cancellationToken);
      while (true)
      {
        field = await iprot.ReadFieldBeginAsync(cancellationToken);
        if (field.Type == global::Thrift.Protocol.Entities.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == global::Thrift.Protocol.Entities.TType.I32) {
              EventNumber = await iprot.ReadI32Async(cancellationToken);
              isset_eventNumber = true;
            } else { 
              await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
            }
            break;
          case 2:
            if (field.Type == global::Thrift.Protocol.Entities.TType.I32) {
              HeatNumber = await iprot.ReadI32Async(cancellationToken);
              isset_heatNumber = true;
            } else { 
              await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
            }
            break;
          case 3:
            // Assigning through EventTitle sets __isset.eventTitle for the title read from the
            // stream.
            if (field.Type == global::Thrift.Protocol.Entities.TType.String) {
              EventTitle = await iprot.ReadStringAsync(cancellationToken);
            } else { 
              await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
            }
            break;
          case 4:
            if (field.Type == global::Thrift.Protocol.Entities.TType.I32) {
              SessionId = await iprot.ReadI32Async(cancellationToken);
              isset_SessionId = true;
            } else { 
              await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
            }
            break;
          case 5:
            if (field.Type == global::Thrift.Protocol.Entities.TType.I64) {
              RecordTime1 = await iprot.ReadI64Async(cancellationToken);
            } else { 
              await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
            }
            break;
          case 6:
            if (field.Type == global::Thrift.Protocol.Entities.TType.I64) {
              RecordTime2 = await iprot.ReadI64Async(cancellationToken);
            } else { 
              await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
            }
            break;
          case 7:
            // The list is read as a header giving an element count, then that many lane structs,
            // then the list end. A list read this way replaces any earlier Lanes reference.
            if (field.Type == global::Thrift.Protocol.Entities.TType.List) {
              {
                var _list9 = await iprot.ReadListBeginAsync(cancellationToken);
                // Pre-sizes the list from the header count. A count of 0 yields an empty but
                // flagged list.
                Lanes = new global::System.Collections.Generic.List<ThriftStartListLane>(_list9.Count);
                for(int _i10 = 0; _i10 < _list9.Count; ++_i10)
                {
                  ThriftStartListLane _elem11;
                  _elem11 = new ThriftStartListLane();
                  // Each lane reads its own struct through the same protocol. This nests another
                  // recursion-depth increment inside this one.
                  await _elem11.ReadAsync(iprot, cancellationToken);
                  Lanes.Add(_elem11);
                }
                await iprot.ReadListEndAsync(cancellationToken);
              }
            } else { 
              await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
            }
            break;
          default: 
            await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
            break;
        }

        await iprot.ReadFieldEndAsync(cancellationToken);
      }

      await iprot.ReadStructEndAsync(cancellationToken);
      // Fails with INVALID_DATA if any required field was missing or had the wrong wire type.
      // Fields read before the failure remain on this instance.
      if (!isset_eventNumber)
        throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
      if (!isset_heatNumber)
        throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
      if (!isset_SessionId)
        throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
    }
    finally
    {
      iprot.DecrementRecursionDepth();
    }
  }

  /// <summary>
  /// Writes fields in ID order 1 through 7. Fields 1, 2 and 4 are written unconditionally. One
  /// TField object is reused for every field by overwriting its name, type and ID.
  /// </summary>
  public async global::System.Threading.Tasks.Task WriteAsync(global::Thrift.Protocol.TProtocol oprot, global::System.Threading.CancellationToken cancellationToken)
  {
    oprot.IncrementRecursionDepth();
    try
    {
      var struc = new global::Thrift.Protocol.Entities.TStruct("ThriftStartList");
      await oprot.WriteStructBeginAsync(struc, cancellationToken);
      var field = new global::Thrift.Protocol.Entities.TField();
      field.Name = "eventNumber";
      field.Type = global::Thrift.Protocol.Entities.TType.I32;
      field.ID = 1;
      await oprot.WriteFieldBeginAsync(field, cancellationToken);
      await oprot.WriteI32Async(EventNumber, cancellationToken);
      await oprot.WriteFieldEndAsync(cancellationToken);
      field.Name = "heatNumber";
      field.Type = global::Thrift.Protocol.Entities.TType.I32;
      field.ID = 2;
      await oprot.WriteFieldBeginAsync(field, cancellationToken);
      await oprot.WriteI32Async(HeatNumber, cancellationToken);
      await oprot.WriteFieldEndAsync(cancellationToken);
      // A flagged but null title is left out of the output, not written as empty.
      if (EventTitle != null && __isset.eventTitle) {
        field.Name = "eventTitle";
        field.Type = global::Thrift.Protocol.Entities.TType.String;
        field.ID = 3;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteStringAsync(EventTitle, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
      }
      field.Name = "SessionId";
      field.Type = global::Thrift.Protocol.Entities.TType.I32;
      field.ID = 4;
      await oprot.WriteFieldBeginAsync(field, cancellationToken);
      await oprot.WriteI32Async(SessionId, cancellationToken);
      await oprot.WriteFieldEndAsync(cancellationToken);
      if (__isset.recordTime1) {
        field.Name = "recordTime1";
        field.Type = global::Thrift.Protocol.Entities.TType.I64;
        field.ID = 5;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI64Async(RecordTime1, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
      }
      if (__isset.recordTime2) {
        field.Name = "recordTime2";
        field.Type = global::Thrift.Protocol.Entities.TType.I64;
        field.ID = 6;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI64Async(RecordTime2, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
      }
      // Lanes are written only when the list exists and is flagged. A flagged empty list is
      // written as a list of zero elements.
      if (Lanes != null && __isset.lanes) {
        field.Name = "lanes";
        field.Type = global::Thrift.Protocol.Entities.TType.List;
        field.ID = 7;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        {
          // The header declares the elements as structs with the list's current count. Each lane
          // then writes its own fields and Stop marker.
          await oprot.WriteListBeginAsync(new global::Thrift.Protocol.Entities.TList(global::Thrift.Protocol.Entities.TType.Struct, Lanes.Count), cancellationToken);
          foreach (ThriftStartListLane _iter12 in Lanes)
          {
            await _iter12.WriteAsync(oprot, cancellationToken);
          }
          await oprot.WriteListEndAsync(cancellationToken);
        }
        await oprot.WriteFieldEndAsync(cancellationToken);
      }
      await oprot.WriteFieldStopAsync(cancellationToken);
      await oprot.WriteStructEndAsync(cancellationToken);
    }
    finally
    {
      oprot.DecrementRecursionDepth();
    }
  }

  /// <summary>
  /// Copies required values directly and optional ones only when they would be written, then copies
  /// each flag. A flagged null title or lanes list therefore arrives in the copy with its flag set
  /// and its value null.
  /// </summary>
  public ThriftStartList DeepCopy()
  {
    var tmp184 = new ThriftStartList();
    tmp184.EventNumber = this.EventNumber;
    tmp184.HeatNumber = this.HeatNumber;
    if((this.EventTitle != null) && __isset.eventTitle)
    {
      tmp184.EventTitle = this.EventTitle;
    }
    tmp184.__isset.eventTitle = this.__isset.eventTitle;
    tmp184.SessionId = this.SessionId;
    if((this.__isset.recordTime1 == true))
    {
      tmp184.RecordTime1 = this.RecordTime1;
    }
    tmp184.__isset.recordTime1 = this.__isset.recordTime1;
    if((this.__isset.recordTime2 == true))
    {
      tmp184.RecordTime2 = this.RecordTime2;
    }
    tmp184.__isset.recordTime2 = this.__isset.recordTime2;
    if((this.Lanes != null) && __isset.lanes)
    {
      // Calls DeepCopy on the list instead of assigning the same reference, so the copy does not
      // share the source's list object.
      tmp184.Lanes = this.Lanes.DeepCopy();
    }
    tmp184.__isset.lanes = this.__isset.lanes;
    return tmp184;
  }

  /// <summary>
  /// Required fields must be equal. Each optional field must have matching flags, and its value is
  /// compared only when it is set. Lanes are compared with TCollections.Equals rather than by list
  /// reference.
  /// </summary>
  public override bool Equals(object that)
  {
    if (!(that is ThriftStartList other)) return false;
    if (ReferenceEquals(this, other)) return true;
    return System.Object.Equals(EventNumber, other.EventNumber)
      && System.Object.Equals(HeatNumber, other.HeatNumber)
      && ((__isset.eventTitle == other.__isset.eventTitle) && ((!__isset.eventTitle) || (System.Object.Equals(EventTitle, other.EventTitle))))
      && System.Object.Equals(SessionId, other.SessionId)
      && ((__isset.recordTime1 == other.__isset.recordTime1) && ((!__isset.recordTime1) || (System.Object.Equals(RecordTime1, other.RecordTime1))))
      && ((__isset.recordTime2 == other.__isset.recordTime2) && ((!__isset.recordTime2) || (System.Object.Equals(RecordTime2, other.RecordTime2))))
      && ((__isset.lanes == other.__isset.lanes) && ((!__isset.lanes) || (global::Thrift.Collections.TCollections.Equals(Lanes, other.Lanes))));
  }

  public override int GetHashCode() {
    unchecked {
      // Example: EventNumber 4 and HeatNumber 2 give 157*397+4 = 62333, then 62333*397+2 =
      // 24746203, before SessionId and the set optional fields are mixed in under unchecked
      // overflow.
      int hashcode = 157;
      hashcode = (hashcode * 397) + EventNumber.GetHashCode();
      hashcode = (hashcode * 397) + HeatNumber.GetHashCode();
      if(EventTitle != null && __isset.eventTitle)
      {
        hashcode = (hashcode * 397) + EventTitle.GetHashCode();
      }
      hashcode = (hashcode * 397) + SessionId.GetHashCode();
      if(__isset.recordTime1 == true)
      {
        hashcode = (hashcode * 397) + RecordTime1.GetHashCode();
      }
      if(__isset.recordTime2 == true)
      {
        hashcode = (hashcode * 397) + RecordTime2.GetHashCode();
      }
      if(Lanes != null && __isset.lanes)
      {
        // The lane list contributes through TCollections.GetHashCode, to match the
        // TCollections.Equals comparison.
        hashcode = (hashcode * 397) + global::Thrift.Collections.TCollections.GetHashCode(Lanes);
      }
      return hashcode;
    }
  }

  /// <summary>
  /// Builds a one-line summary that always includes the three required values. It adds the title
  /// and lanes only when flagged and non-null, and the record times only when flagged.
  /// </summary>
  public override string ToString()
  {
    var __sb = new global::System.Text.StringBuilder("ThriftStartList(");
    __sb.Append(", EventNumber: ");
    EventNumber.ToString(__sb);
    __sb.Append(", HeatNumber: ");
    HeatNumber.ToString(__sb);
    if(EventTitle != null && __isset.eventTitle)
    {
      __sb.Append(", EventTitle: ");
      EventTitle.ToString(__sb);
    }
    __sb.Append(", SessionId: ");
    SessionId.ToString(__sb);
    if(__isset.recordTime1 == true)
    {
      __sb.Append(", RecordTime1: ");
      RecordTime1.ToString(__sb);
    }
    if(__isset.recordTime2 == true)
    {
      __sb.Append(", RecordTime2: ");
      RecordTime2.ToString(__sb);
    }
    if(Lanes != null && __isset.lanes)
    {
      __sb.Append(", Lanes: ");
      Lanes.ToString(__sb);
    }
    __sb.Append(')');
    return __sb.ToString();
  }

}
}
