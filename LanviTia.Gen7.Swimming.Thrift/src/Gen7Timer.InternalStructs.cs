/*
 * Defines the Thrift wire structures for three timer-service calls: an argument struct for each
 * call, whose optional fields travel by numeric ID, and result structs that, as shown here, carry
 * no fields. Each property setter raises a matching flag in the public __isset struct. That flag,
 * not the stored value, decides whether WriteAsync emits a field, whether DeepCopy copies it, and
 * whether Equals, GetHashCode and ToString take it into account. The ReadAsync methods read fields
 * until a Stop marker, assign through the setters so the flags get raised, and skip any field
 * whose ID is unknown or whose wire type does not match.
 */
using Thrift.Protocol;
using Thrift.Protocol.Entities;
using Thrift.Protocol.Utilities;

namespace LanviTia.Gen7.Swimming.Thrift
{
public partial class Gen7Timer
{
  public partial class InternalStructs {

  public partial class SavedRaceSetBackupDiscardsArgs : TBase, TUnionBase
  {
    /// <summary>
    /// Two instances are equal only when each field has the same set flag on both sides and, where
    /// set, equal values. A value sitting behind a cleared flag is ignored, so instances that
    /// differ only in such stale values still compare equal. The null check also rejects objects of
    /// other types, because `as` yields null for them.
    /// </summary>
    public override bool Equals(object that) {
      var other = that as SavedRaceSetBackupDiscardsArgs;
      if (other == null) return false;
      if (ReferenceEquals(this, other)) return true;
      // System.Object.Equals boxes value-typed fields and compares them by value; for
      // reference-typed fields it returns true when both sides are null.
      return ((__isset.heatId == other.__isset.heatId) && ((!__isset.heatId) || (System.Object.Equals(HeatId, other.HeatId))))
        && ((__isset.laneId == other.__isset.laneId) && ((!__isset.laneId) || (System.Object.Equals(LaneId, other.LaneId))))
        && ((__isset.shouldDiscardA == other.__isset.shouldDiscardA) && ((!__isset.shouldDiscardA) || (System.Object.Equals(ShouldDiscardA, other.ShouldDiscardA))))
        && ((__isset.shouldDiscardB == other.__isset.shouldDiscardB) && ((!__isset.shouldDiscardB) || (System.Object.Equals(ShouldDiscardB, other.ShouldDiscardB))))
        && ((__isset.shouldDiscardC == other.__isset.shouldDiscardC) && ((!__isset.shouldDiscardC) || (System.Object.Equals(ShouldDiscardC, other.ShouldDiscardC))));
    }

    /// <summary>
    /// Starts from seed 157 and, for each set field in declaration order, multiplies by 397 and
    /// adds that field's hash, so the same values in different fields give different results. Unset
    /// fields add nothing, which keeps the hash consistent with Equals ignoring them.
    /// </summary>
    public override int GetHashCode() {
      int hashcode = 157;
      // After a few set fields the running product exceeds int range; unchecked makes it wrap
      // silently instead of throwing when the project builds with overflow checking.
      unchecked {
        if(__isset.heatId)
          hashcode = (hashcode * 397) + HeatId.GetHashCode();
        if(__isset.laneId)
          hashcode = (hashcode * 397) + LaneId.GetHashCode();
        if(__isset.shouldDiscardA)
          hashcode = (hashcode * 397) + ShouldDiscardA.GetHashCode();
        if(__isset.shouldDiscardB)
          hashcode = (hashcode * 397) + ShouldDiscardB.GetHashCode();
        if(__isset.shouldDiscardC)
          hashcode = (hashcode * 397) + ShouldDiscardC.GetHashCode();
      }
      return hashcode;
    }

    /// <summary>
    /// Lists only the set fields, in declaration order; with only LaneId and ShouldDiscardC set,
    /// the text has the shape "SavedRaceSetBackupDiscards_args(LaneId: …, ShouldDiscardC: …)". With
    /// nothing set, it prints just the name and empty parentheses.
    /// </summary>
    public override string ToString() {
      var __sb = new System.Text.StringBuilder("SavedRaceSetBackupDiscards_args(");
      int __first = 0;
      if (__isset.heatId) {
        // __first is post-incremented, so the first set field sees 0 and gets no separator, and
        // every later set field sees at least 1 and is preceded by ", ".
        if(0 < __first++) { __sb.Append(", "); }
        __sb.Append("HeatId: ");
        HeatId.ToString(__sb);
      }
      if (__isset.laneId) {
        if(0 < __first++) { __sb.Append(", "); }
        __sb.Append("LaneId: ");
        LaneId.ToString(__sb);
      }
      if (__isset.shouldDiscardA) {
        if(0 < __first++) { __sb.Append(", "); }
        __sb.Append("ShouldDiscardA: ");
        ShouldDiscardA.ToString(__sb);
      }
      if (__isset.shouldDiscardB) {
        if(0 < __first++) { __sb.Append(", "); }
        __sb.Append("ShouldDiscardB: ");
        ShouldDiscardB.ToString(__sb);
      }
      if (__isset.shouldDiscardC) {
        if(0 < __first++) { __sb.Append(", "); }
        __sb.Append("ShouldDiscardC: ");
        ShouldDiscardC.ToString(__sb);
      }
      __sb.Append(')');
      return __sb.ToString();
    }

    /// <summary>
    /// One flag per field. Because __isset is a public field, callers can also clear a flag
    /// directly to mark a field absent without touching its stored value.
    /// </summary>
    public struct Isset {
      public bool heatId;
      public bool laneId;
      public bool shouldDiscardA;
      public bool shouldDiscardB;
      public bool shouldDiscardC;
    }
  }


  /// <summary>
  /// Result of the backup-discards call, with no fields of its own. It only moves an empty struct
  /// over the wire, and all its instances are interchangeable: they compare equal, hash alike and
  /// print the same text.
  /// </summary>
  public class SavedRaceSetBackupDiscardsResult : TBase, TUnionBase
  {

    public SavedRaceSetBackupDiscardsResult() {
    }
    
    /// <summary>
    /// No case matches any field ID, so every incoming field is skipped. The loop still consumes
    /// the whole struct up to the Stop marker, which leaves the protocol positioned at whatever
    /// follows.
    /// </summary>
    public async global::System.Threading.Tasks.Task ReadAsync(TProtocol iprot, System.Threading.CancellationToken cancellationToken)
    {
      // The protocol counts nesting depth as structs are read. The matching decrement sits in
      // finally so the count stays balanced even when reading throws or is cancelled.
      iprot.IncrementRecursionDepth();
      try
      {
        TField field;
        await iprot.ReadStructBeginAsync(cancellationToken);
        while (true)
        {
          field = await iprot.ReadFieldBeginAsync(cancellationToken);
          // A Stop-typed field marks the end of the field list, and no ID or body follows it.
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            default: 
              // SkipAsync uses the wire type alone to consume the field's bytes, including nested
              // containers or structs.
              await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              break;
          }

          await iprot.ReadFieldEndAsync(cancellationToken);
        }

        await iprot.ReadStructEndAsync(cancellationToken);
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Writes only the struct header, the Stop marker and the struct end, which is exactly what
    /// ReadAsync on the other side expects to consume.
    /// </summary>
    public async global::System.Threading.Tasks.Task WriteAsync(TProtocol oprot, System.Threading.CancellationToken cancellationToken)
    {
      oprot.IncrementRecursionDepth();
      try
      {
        var struc = new TStruct("SavedRaceSetBackupDiscards_result");
        await oprot.WriteStructBeginAsync(struc, cancellationToken);
        await oprot.WriteFieldStopAsync(cancellationToken);
        await oprot.WriteStructEndAsync(cancellationToken);
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// With no state to copy, a fresh instance is already a full copy.
    /// </summary>
    public SavedRaceSetBackupDiscardsResult DeepCopy()
    {
      var retval = new SavedRaceSetBackupDiscardsResult();
      return retval;
    }

    /// <summary>
    /// Any non-null instance of this type equals any other, since no field exists to differ.
    /// </summary>
    public override bool Equals(object that) {
      var other = that as SavedRaceSetBackupDiscardsResult;
      if (other == null) return false;
      if (ReferenceEquals(this, other)) return true;
      return true;
    }

    /// <summary>
    /// Always returns the seed 157, because the unchecked block adds nothing; this matches Equals
    /// treating all instances as equal.
    /// </summary>
    public override int GetHashCode() {
      int hashcode = 157;
      unchecked {
      }
      return hashcode;
    }

    /// <summary>
    /// Always produces "SavedRaceSetBackupDiscards_result()".
    /// </summary>
    public override string ToString() {
      var __sb = new System.Text.StringBuilder("SavedRaceSetBackupDiscards_result(");
      __sb.Append(')');
      return __sb.ToString();
    }

  }


  /// <summary>
  /// Arguments for the log-replay call: a signed-byte course ID as field 1 and a log file name
  /// string as field 2, both optional.
  /// </summary>
  public class ReplayLogArgs : TBase, TUnionBase
  {
    /// <summary>
    /// These backing fields hold values but not presence; code that needs to know whether a value
    /// was supplied must check __isset.
    /// </summary>
    private sbyte _courseId;
    private string _logFileName;

    public Isset __isset;

    public ReplayLogArgs() {
    }
    
    /// <summary>
    /// Setting CourseId to 0 still marks it set, so 0 is sent on the wire; only a property that was
    /// never assigned is left out.
    /// </summary>
    public sbyte CourseId
    {
      get
      {
        return _courseId;
      }
      set
      {
        __isset.courseId = true;
        this._courseId = value;
      }
    }

    public string LogFileName
    {
      get
      {
        return _logFileName;
      }
      // Assigning null here still raises the flag. WriteAsync, DeepCopy, GetHashCode and ToString
      // treat a null name as absent, but Equals treats it as present, so such an instance prints,
      // hashes and serializes like a fresh one yet does not compare equal to it.
      set
      {
        __isset.logFileName = true;
        this._logFileName = value;
      }
    }
    
    public async global::System.Threading.Tasks.Task ReadAsync(TProtocol iprot, System.Threading.CancellationToken cancellationToken)
    {
      iprot.IncrementRecursionDepth();
      try
      {
        TField field;
        await iprot.ReadStructBeginAsync(cancellationToken);
        while (true)
        {
          field = await iprot.ReadFieldBeginAsync(cancellationToken);
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            // ID 1 is accepted only with the Byte wire type. Any other type under that ID is
            // skipped, and CourseId stays unset.
            case 1:
              if (field.Type == TType.Byte) {
                // Assigning through the property rather than the backing field raises the flag, so
                // a value that arrived from the wire is written again by a later WriteAsync or
                // copied by DeepCopy.
                CourseId = await iprot.ReadByteAsync(cancellationToken);
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 2:
              if (field.Type == TType.String) {
                LogFileName = await iprot.ReadStringAsync(cancellationToken);
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            // Unrecognized IDs are skipped by their wire type, so extra fields from a peer with a
            // wider definition do not stop the read.
            default: 
              await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              break;
          }

          // Called after every field, skipped ones included, to keep the begin and end calls
          // paired.
          await iprot.ReadFieldEndAsync(cancellationToken);
        }

        await iprot.ReadStructEndAsync(cancellationToken);
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    public async global::System.Threading.Tasks.Task WriteAsync(TProtocol oprot, System.Threading.CancellationToken cancellationToken)
    {
      oprot.IncrementRecursionDepth();
      try
      {
        var struc = new TStruct("ReplayLog_args");
        await oprot.WriteStructBeginAsync(struc, cancellationToken);
        // A single TField is reused. Name, Type and ID are all reassigned before each
        // WriteFieldBeginAsync, so nothing from the previous field carries over.
        var field = new TField();
        if (__isset.courseId) {
          field.Name = "courseId";
          field.Type = TType.Byte;
          field.ID = 1;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteByteAsync(CourseId, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        // Both conditions are required: a name that was set but is null is left off the wire
        // rather than handed to WriteStringAsync.
        if (LogFileName != null && __isset.logFileName) {
          field.Name = "logFileName";
          field.Type = TType.String;
          field.ID = 2;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteStringAsync(LogFileName, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        // The Stop marker is what makes the reader's loop break; without it a reader would treat
        // the following bytes as more fields.
        await oprot.WriteFieldStopAsync(cancellationToken);
        await oprot.WriteStructEndAsync(cancellationToken);
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Copies each set value, then mirrors each flag explicitly. The explicit flag copy matters
    /// when LogFileName was set to null: the guarded assignment is skipped, yet the copy still ends
    /// up flagged, as the source is. The string reference is shared, which is enough because .NET
    /// strings are immutable.
    /// </summary>
    public ReplayLogArgs DeepCopy()
    {
      var retval = new ReplayLogArgs();
      if (__isset.courseId) {
        retval.CourseId = CourseId;
      }
      retval.__isset.courseId = __isset.courseId;
      if (LogFileName != null && __isset.logFileName) {
        retval.LogFileName = LogFileName;
      }
      retval.__isset.logFileName = __isset.logFileName;
      return retval;
    }

    public override bool Equals(object that) {
      var other = that as ReplayLogArgs;
      if (other == null) return false;
      if (ReferenceEquals(this, other)) return true;
      return ((__isset.courseId == other.__isset.courseId) && ((!__isset.courseId) || (System.Object.Equals(CourseId, other.CourseId))))
        && ((__isset.logFileName == other.__isset.logFileName) && ((!__isset.logFileName) || (System.Object.Equals(LogFileName, other.LogFileName))));
    }

    public override int GetHashCode() {
      int hashcode = 157;
      unchecked {
        if(__isset.courseId)
          hashcode = (hashcode * 397) + CourseId.GetHashCode();
        // A null name adds nothing even when flagged, so the hash never calls GetHashCode on null.
        if (LogFileName != null && __isset.logFileName)
          hashcode = (hashcode * 397) + LogFileName.GetHashCode();
      }
      return hashcode;
    }

    /// <summary>
    /// With only CourseId = 3 assigned, this produces "ReplayLog_args(CourseId: 3)"; the name
    /// appears only when it is both flagged and non-null.
    /// </summary>
    public override string ToString() {
      var __sb = new System.Text.StringBuilder("ReplayLog_args(");
      int __first = 0;
      if (__isset.courseId) {
        if(0 < __first++) { __sb.Append(", "); }
        __sb.Append("CourseId: ");
        CourseId.ToString(__sb);
      }
      if (LogFileName != null && __isset.logFileName) {
        if(0 < __first++) { __sb.Append(", "); }
        __sb.Append("LogFileName: ");
        LogFileName.ToString(__sb);
      }
      __sb.Append(')');
      return __sb.ToString();
    }

    public struct Isset {
      public bool courseId;
      public bool logFileName;
    }
  }


  /// <summary>
  /// Result of the log-replay call, with no fields. It follows the same empty pattern as the
  /// backup-discards result and differs only in the struct name it writes and prints.
  /// </summary>
  public class ReplayLogResult : TBase, TUnionBase
  {

    public ReplayLogResult() {
    }
    
    /// <summary>
    /// Every field is skipped, since no ID is recognized, and the read runs to the Stop marker so
    /// the stream stays aligned.
    /// </summary>
    public async global::System.Threading.Tasks.Task ReadAsync(TProtocol iprot, System.Threading.CancellationToken cancellationToken)
    {
      iprot.IncrementRecursionDepth();
      try
      {
        TField field;
        await iprot.ReadStructBeginAsync(cancellationToken);
        while (true)
        {
          field = await iprot.ReadFieldBeginAsync(cancellationToken);
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            default: 
              await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              break;
          }

          await iprot.ReadFieldEndAsync(cancellationToken);
        }

        await iprot.ReadStructEndAsync(cancellationToken);
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Emits an empty struct: header, Stop marker and end, with no fields between them.
    /// </summary>
    public async global::System.Threading.Tasks.Task WriteAsync(TProtocol oprot, System.Threading.CancellationToken cancellationToken)
    {
      oprot.IncrementRecursionDepth();
      try
      {
        var struc = new TStruct("ReplayLog_result");
        await oprot.WriteStructBeginAsync(struc, cancellationToken);
        await oprot.WriteFieldStopAsync(cancellationToken);
        await oprot.WriteStructEndAsync(cancellationToken);
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// No state exists, so a new instance serves as the copy.
    /// </summary>
    public ReplayLogResult DeepCopy()
    {
      var retval = new ReplayLogResult();
      return retval;
    }

    /// <summary>
    /// Any two non-null instances of this type are equal.
    /// </summary>
    public override bool Equals(object that) {
      var other = that as ReplayLogResult;
      if (other == null) return false;
      if (ReferenceEquals(this, other)) return true;
      return true;
    }

    /// <summary>
    /// Constant 157, matching Equals treating all instances as equal.
    /// </summary>
    public override int GetHashCode() {
      int hashcode = 157;
      unchecked {
      }
      return hashcode;
    }

    /// <summary>
    /// Always yields "ReplayLog_result()".
    /// </summary>
    public override string ToString() {
      var __sb = new System.Text.StringBuilder("ReplayLog_result(");
      __sb.Append(')');
      return __sb.ToString();
    }

  }


  /// <summary>
  /// Arguments for setting pool defaults, with seven optional fields by wire ID: first lane (1),
  /// lanes in pool (2), pool length (3), pool unit (4), lane mapping (5), far-end lane mapping (6)
  /// and the always-off lanes string (7).
  /// </summary>
  public class SetPoolDefaultsArgs : TBase, TUnionBase
  {
    /// <summary>
    /// The backing fields are declared alphabetically, while serialization, equality, hashing and
    /// printing all follow wire-ID order, so reordering these declarations changes none of them.
    /// </summary>
    private string _alwaysOffLanesString;
    private global::LanviTia.Gen7.Swimming.Thrift.Types.ThriftLaneMapping _farEndLaneMapping;
    private global::LanviTia.Gen7.Swimming.Thrift.Types.ThriftFirstLane _firstLane;
    private global::LanviTia.Gen7.Swimming.Thrift.Types.ThriftLaneMapping _laneMapping;
    private int _lanesInPool;
    private int _poolLength;
    private global::LanviTia.Gen7.Swimming.Thrift.Types.ThriftPoolUnit _poolUnit;

    public Isset __isset;

    public SetPoolDefaultsArgs() {
    }
    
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

    public global::LanviTia.Gen7.Swimming.Thrift.Types.ThriftLaneMapping FarEndLaneMapping
    {
      get
      {
        return _farEndLaneMapping;
      }
      set
      {
        __isset.farEndLaneMapping = true;
        this._farEndLaneMapping = value;
      }
    }

    public global::LanviTia.Gen7.Swimming.Thrift.Types.ThriftFirstLane FirstLane
    {
      get
      {
        return _firstLane;
      }
      set
      {
        __isset.firstLane = true;
        this._firstLane = value;
      }
    }

    public global::LanviTia.Gen7.Swimming.Thrift.Types.ThriftLaneMapping LaneMapping
    {
      get
      {
        return _laneMapping;
      }
      set
      {
        __isset.laneMapping = true;
        this._laneMapping = value;
      }
    }

    /// <summary>
    /// No range check is made: zero, negative or oversized counts are stored and flagged as given.
    /// </summary>
    public int LanesInPool
    {
      get
      {
        return _lanesInPool;
      }
      set
      {
        __isset.lanesInPool = true;
        this._lanesInPool = value;
      }
    }

    public int PoolLength
    {
      get
      {
        return _poolLength;
      }
      set
      {
        __isset.poolLength = true;
        this._poolLength = value;
      }
    }

    public global::LanviTia.Gen7.Swimming.Thrift.Types.ThriftPoolUnit PoolUnit
    {
      get
      {
        return _poolUnit;
      }
      set
      {
        __isset.poolUnit = true;
        this._poolUnit = value;
      }
    }
    
    public async global::System.Threading.Tasks.Task ReadAsync(TProtocol iprot, System.Threading.CancellationToken cancellationToken)
    {
      iprot.IncrementRecursionDepth();
      try
      {
        TField field;
        await iprot.ReadStructBeginAsync(cancellationToken);
        while (true)
        {
          field = await iprot.ReadFieldBeginAsync(cancellationToken);
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            // The enum-typed fields (IDs 1, 4, 5 and 6) travel as I32. The C# cast accepts any
            // integer, including one that matches no named member, and stores it unchanged.
            case 1:
              if (field.Type == TType.I32) {
                FirstLane = (global::LanviTia.Gen7.Swimming.Thrift.Types.ThriftFirstLane)await iprot.ReadI32Async(cancellationToken);
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 2:
              // Plain integers are read straight into the property; a value sent under a different
              // wire type is skipped, and the field stays unset.
              if (field.Type == TType.I32) {
                LanesInPool = await iprot.ReadI32Async(cancellationToken);
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 3:
              if (field.Type == TType.I32) {
                PoolLength = await iprot.ReadI32Async(cancellationToken);
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 4:
              if (field.Type == TType.I32) {
                PoolUnit = (global::LanviTia.Gen7.Swimming.Thrift.Types.ThriftPoolUnit)await iprot.ReadI32Async(cancellationToken);
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 5:
              if (field.Type == TType.I32) {
                LaneMapping = (global::LanviTia.Gen7.Swimming.Thrift.Types.ThriftLaneMapping)await iprot.ReadI32Async(cancellationToken);
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 6:
              if (field.Type == TType.I32) {
                FarEndLaneMapping = (global::LanviTia.Gen7.Swimming.Thrift.Types.ThriftLaneMapping)await iprot.ReadI32Async(cancellationToken);
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 7:
              // ID 7 is the only string in this struct and is accepted only with the String wire
              // type.
              if (field.Type == TType.String) {
                AlwaysOffLanesString = await iprot.ReadStringAsync(cancellationToken);
              } else { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            default: 
              await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              break;
          }

          await iprot.ReadFieldEndAsync(cancellationToken);
        }

        await iprot.ReadStructEndAsync(cancellationToken);
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Writes fields in ID order 1 through 7, each only when its flag is raised, followed by the
    /// Stop marker.
    /// </summary>
    public async global::System.Threading.Tasks.Task WriteAsync(TProtocol oprot, System.Threading.CancellationToken cancellationToken)
    {
      oprot.IncrementRecursionDepth();
      try
      {
        var struc = new TStruct("SetPoolDefaults_args");
        await oprot.WriteStructBeginAsync(struc, cancellationToken);
        var field = new TField();
        if (__isset.firstLane) {
          field.Name = "firstLane";
          field.Type = TType.I32;
          field.ID = 1;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          // Enums are written as their underlying int, the inverse of the cast in ReadAsync, so
          // any value round-trips unchanged, even one outside the named members.
          await oprot.WriteI32Async((int)FirstLane, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.lanesInPool) {
          field.Name = "lanesInPool";
          field.Type = TType.I32;
          field.ID = 2;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI32Async(LanesInPool, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.poolLength) {
          field.Name = "poolLength";
          field.Type = TType.I32;
          field.ID = 3;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI32Async(PoolLength, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.poolUnit) {
          field.Name = "poolUnit";
          field.Type = TType.I32;
          field.ID = 4;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI32Async((int)PoolUnit, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.laneMapping) {
          field.Name = "laneMapping";
          field.Type = TType.I32;
          field.ID = 5;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI32Async((int)LaneMapping, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.farEndLaneMapping) {
          field.Name = "farEndLaneMapping";
          field.Type = TType.I32;
          field.ID = 6;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteI32Async((int)FarEndLaneMapping, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        // As in ReplayLogArgs, a string that is flagged but null is omitted rather than written.
        if (AlwaysOffLanesString != null && __isset.alwaysOffLanesString) {
          field.Name = "alwaysOffLanesString";
          field.Type = TType.String;
          field.ID = 7;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteStringAsync(AlwaysOffLanesString, cancellationToken);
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
    /// The int and enum fields are value types and copy fully by assignment; the string reference
    /// is shared, which suffices because strings are immutable. Each flag is mirrored after its
    /// guarded copy, so the copy's presence state matches the source's.
    /// </summary>
    public SetPoolDefaultsArgs DeepCopy()
    {
      var retval = new SetPoolDefaultsArgs();
      if (__isset.firstLane) {
        retval.FirstLane = FirstLane;
      }
      retval.__isset.firstLane = __isset.firstLane;
      if (__isset.lanesInPool) {
        retval.LanesInPool = LanesInPool;
      }
      retval.__isset.lanesInPool = __isset.lanesInPool;
      if (__isset.poolLength) {
        retval.PoolLength = PoolLength;
      }
      retval.__isset.poolLength = __isset.poolLength;
      if (__isset.poolUnit) {
        retval.PoolUnit = PoolUnit;
      }
      retval.__isset.poolUnit = __isset.poolUnit;
      if (__isset.laneMapping) {
        retval.LaneMapping = LaneMapping;
      }
      retval.__isset.laneMapping = __isset.laneMapping;
      if (__isset.farEndLaneMapping) {
        retval.FarEndLaneMapping = FarEndLaneMapping;
      }
      retval.__isset.farEndLaneMapping = __isset.farEndLaneMapping;
      if (AlwaysOffLanesString != null && __isset.alwaysOffLanesString) {
        retval.AlwaysOffLanesString = AlwaysOffLanesString;
      }
      retval.__isset.alwaysOffLanesString = __isset.alwaysOffLanesString;
      return retval;
    }

    /// <summary>
    /// Compares all seven fields the same way as the other argument structs: flags must match, and
    /// values matter only where the flag is set.
    /// </summary>
    public override bool Equals(object that) {
      var other = that as SetPoolDefaultsArgs;
      if (other == null) return false;
      if (ReferenceEquals(this, other)) return true;
      return ((__isset.firstLane == other.__isset.firstLane) && ((!__isset.firstLane) || (System.Object.Equals(FirstLane, other.FirstLane))))
        && ((__isset.lanesInPool == other.__isset.lanesInPool) && ((!__isset.lanesInPool) || (System.Object.Equals(LanesInPool, other.LanesInPool))))
        && ((__isset.poolLength == other.__isset.poolLength) && ((!__isset.poolLength) || (System.Object.Equals(PoolLength, other.PoolLength))))
        && ((__isset.poolUnit == other.__isset.poolUnit) && ((!__isset.poolUnit) || (System.Object.Equals(PoolUnit, other.PoolUnit))))
        && ((__isset.laneMapping == other.__isset.laneMapping) && ((!__isset.laneMapping) || (System.Object.Equals(LaneMapping, other.LaneMapping))))
        && ((__isset.farEndLaneMapping == other.__isset.farEndLaneMapping) && ((!__isset.farEndLaneMapping) || (System.Object.Equals(FarEndLaneMapping, other.FarEndLaneMapping))))
        && ((__isset.alwaysOffLanesString == other.__isset.alwaysOffLanesString) && ((!__isset.alwaysOffLanesString) || (System.Object.Equals(AlwaysOffLanesString, other.AlwaysOffLanesString))));
    }

    /// <summary>
    /// With only LanesInPool = 8 set, the result is 157 × 397 + 8 = 62337, since an int hashes to
    /// itself. Also setting PoolLength = 25 gives 62337 × 397 + 25 = 24747814.
    /// </summary>
    public override int GetHashCode() {
      int hashcode = 157;
      unchecked {
        if(__isset.firstLane)
          hashcode = (hashcode * 397) + FirstLane.GetHashCode();
        if(__isset.lanesInPool)
          hashcode = (hashcode * 397) + LanesInPool.GetHashCode();
        if(__isset.poolLength)
          hashcode = (hashcode * 397) + PoolLength.GetHashCode();
        if(__isset.poolUnit)
          hashcode = (hashcode * 397) + PoolUnit.GetHashCode();
        if(__isset.laneMapping)
          hashcode = (hashcode * 397) + LaneMapping.GetHashCode();
        if(__isset.farEndLaneMapping)
          hashcode = (hashcode * 397) + FarEndLaneMapping.GetHashCode();
        if (AlwaysOffLanesString != null && __isset.alwaysOffLanesString)
          hashcode = (hashcode * 397) + AlwaysOffLanesString.GetHashCode();
      }
      return hashcode;
    }

    /// <summary>
    /// Prints set fields in ID order, with enum fields shown by their ToString text, so a value
    /// outside the named members appears as its number.
    /// </summary>
    public override string ToString() {
      var __sb = new System.Text.StringBuilder("SetPoolDefaults_args(");
      int __first = 0;
      if (__isset.firstLane) {
        if(0 < __first++) { __sb.Append(", "); }
        __sb.Append("FirstLane: ");
        FirstLane.ToString(__sb);
      }
      if (__isset.lanesInPool) {
        if(0 < __first++) { __sb.Append(", "); }
        __sb.Append("LanesInPool: ");
        LanesInPool.ToString(__sb);
      }
      if (__isset.poolLength) {
        if(0 < __first++) { __sb.Append(", "); }
        __sb.Append("PoolLength: ");
        PoolLength.ToString(__sb);
      }
      if (__isset.poolUnit) {
        if(0 < __first++) { __sb.Append(", "); }
        __sb.Append("PoolUnit: ");
        PoolUnit.ToString(__sb);
      }
      if (__isset.laneMapping) {
        if(0 < __first++) { __sb.Append(", "); }
        __sb.Append("LaneMapping: ");
        LaneMapping.ToString(__sb);
      }
      if (__isset.farEndLaneMapping) {
        if(0 < __first++) { __sb.Append(", "); }
        __sb.Append("FarEndLaneMapping: ");
        FarEndLaneMapping.ToString(__sb);
      }
      if (AlwaysOffLanesString != null && __isset.alwaysOffLanesString) {
        if(0 < __first++) { __sb.Append(", "); }
        __sb.Append("AlwaysOffLanesString: ");
        AlwaysOffLanesString.ToString(__sb);
      }
      __sb.Append(')');
      return __sb.ToString();
    }

    /// <summary>
    /// Seven flags, one per field, all false in a new instance, so a fresh struct writes nothing
    /// but the Stop marker.
    /// </summary>
    public struct Isset {
      public bool firstLane;
      public bool lanesInPool;
      public bool poolLength;
      public bool poolUnit;
      public bool laneMapping;
      public bool farEndLaneMapping;
      public bool alwaysOffLanesString;
    }
  }


  public partial class SetPoolDefaultsResult : TBase, TUnionBase
  {

    /// <summary>
    /// Creates an instance with every field left at its default value.
    /// </summary>
    public SetPoolDefaultsResult() {
    }
  }


  }
}
}
