/*
 * Holds one split-time record with two required values, Length and IsDummy, and six optional ones,
 * and moves it to and from a Thrift protocol. Each optional property's setter raises a matching
 * flag in __isset. ReadAsync fills the properties through those setters. WriteAsync, DeepCopy,
 * Equals, GetHashCode and ToString then check the flags to decide which optional values exist. The
 * required pair has no flag, so it is always written, compared, hashed and printed, even when it
 * was never assigned.
 */
#pragma warning disable 1591

using Thrift.Protocol;

namespace LanviTia.Gen7.Swimming.Thrift.Types {
public class ThriftSplitTimeSlim : global::Thrift.Protocol.TBase, global::Thrift.Protocol.TUnionBase
{
  /// <summary>
  /// These backing fields are reached only through the properties below, so every assignment also
  /// sets the matching __isset flag. An optional value that was never assigned keeps its default
  /// and stays unflagged.
  /// </summary>
  private long _padTime;
  private long _relayTime;
  private long _lapTime;
  private int _index;
  private bool _DisregardThisSplit;
  private long _SubtractiveTime;

  /// <summary>
  /// Required field with no isset flag. WriteAsync always emits it, and ReadAsync rejects input
  /// that lacks it. An instance made with the parameterless constructor therefore writes Length as
  /// 0.
  /// </summary>
  public int Length { get; set; }

  /// <summary>
  /// The setter flags the field even for the default value, so setting PadTime = 0 puts field 2 on
  /// the wire, while never setting it leaves the field out. The other optional properties follow
  /// the same pattern.
  /// </summary>
  public long PadTime
  {
    get
    {
      return _padTime;
    }
    set
    {
      __isset.padTime = true;
      this._padTime = value;
    }
  }

  public long RelayTime
  {
    get
    {
      return _relayTime;
    }
    set
    {
      __isset.relayTime = true;
      this._relayTime = value;
    }
  }

  public long LapTime
  {
    get
    {
      return _lapTime;
    }
    set
    {
      __isset.lapTime = true;
      this._lapTime = value;
    }
  }

  public int Index
  {
    get
    {
      return _index;
    }
    set
    {
      __isset.index = true;
      this._index = value;
    }
  }

  /// <summary>
  /// Like Length, IsDummy is required and has no flag, so false is written when it was never set.
  /// </summary>
  public bool IsDummy { get; set; }

  public bool DisregardThisSplit
  {
    get
    {
      return _DisregardThisSplit;
    }
    set
    {
      __isset.DisregardThisSplit = true;
      this._DisregardThisSplit = value;
    }
  }

  public long SubtractiveTime
  {
    get
    {
      return _SubtractiveTime;
    }
    set
    {
      __isset.SubtractiveTime = true;
      this._SubtractiveTime = value;
    }
  }

  #region Isset
  /// <summary>
  /// Public mutable struct. Setting a flag here without assigning the property makes WriteAsync
  /// emit that field's default value. Clearing a flag hides a stored value from writing, equality,
  /// hashing and printing.
  /// </summary>
  public Isset __isset;
  public struct Isset
  {
    public bool padTime;
    public bool relayTime;
    public bool lapTime;
    public bool index;
    public bool DisregardThisSplit;
    public bool SubtractiveTime;
  }
  #endregion

  /// <summary>
  /// Leaves both required fields at their defaults (0 and false) and every optional flag cleared.
  /// </summary>
  public ThriftSplitTimeSlim()
  {
  }

  /// <summary>
  /// Sets only the two required fields. Optional fields stay unflagged until their properties are
  /// assigned.
  /// </summary>
  public ThriftSplitTimeSlim(int Length, bool IsDummy) : this()
  {
    this.Length = Length;
    this.IsDummy = IsDummy;
  }

  /// <summary>
  /// Reads fields in whatever order the stream gives them, until a Stop field. Each field is
  /// matched by ID and wire type, and the required pair is checked only after the struct ends.
  /// Values and flags already on this instance are not cleared first, so an optional field missing
  /// from the stream keeps any earlier value and flag.
  /// </summary>
  public async global::System.Threading.Tasks.Task ReadAsync(global::Thrift.Protocol.TProtocol iprot, global::System.Threading.CancellationToken cancellationToken)
  {
    // Raises the protocol's nesting counter for this struct. The finally block lowers it again
    // even when reading throws.
    iprot.IncrementRecursionDepth();
    try
    {
      // Local trackers for the two required fields. They are needed because Length and IsDummy
      // have no __isset flags to record arrival.
      bool isset_Length = false;
      bool isset_IsDummy = false;
      global::Thrift.Protocol.Entities.TField field;
      await iprot.ReadStructBeginAsync(cancellationToken);
      while (true)
      {
        field = await iprot.ReadFieldBeginAsync(cancellationToken);
        // A Stop field marks the end of the struct, so the loop exits without calling
        // ReadFieldEndAsync for it.
        if (field.Type == global::Thrift.Protocol.Entities.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            // A field with the right ID but a different wire type is skipped, not converted. For
            // field 1 this leaves isset_Length false, so the read later fails.
            if (field.Type == global::Thrift.Protocol.Entities.TType.I32) {
              Length = await iprot.ReadI32Async(cancellationToken);
              isset_Length = true;
            } else { 
              await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
            }
            break;
          case 2:
            if (field.Type == global::Thrift.Protocol.Entities.TType.I64) {
              // Assigning through the property sets __isset.padTime, so a value read from the
              // stream counts as present.
              PadTime = await iprot.ReadI64Async(cancellationToken);
            } else { 
              await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
            }
            break;
          case 3:
            if (field.Type == global::Thrift.Protocol.Entities.TType.I64) {
              RelayTime = await iprot.ReadI64Async(cancellationToken);
            } else { 
              await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
            }
            break;
          case 4:
            if (field.Type == global::Thrift.Protocol.Entities.TType.I64) {
              LapTime = await iprot.ReadI64Async(cancellationToken);
            } else { 
              await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
            }
            break;
          case 5:
            if (field.Type == global::Thrift.Protocol.Entities.TType.I32) {
              Index = await iprot.ReadI32Async(cancellationToken);
            } else { 
              await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
            }
            break;
          case 6:
            if (field.Type == global::Thrift.Protocol.Entities.TType.Bool) {
              IsDummy = await iprot.ReadBoolAsync(cancellationToken);
              isset_IsDummy = true;
            } else { 
              await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
            }
            break;
          case 7:
            if (field.Type == global::Thrift.Protocol.Entities.TType.Bool) {
              DisregardThisSplit = await iprot.ReadBoolAsync(cancellationToken);
            } else { 
              await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
            }
            break;
          case 8:
            if (field.Type == global::Thrift.Protocol.Entities.TType.I64) {
              SubtractiveTime = await iprot.ReadI64Async(cancellationToken);
            } else { 
              await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
            }
            break;
          // Field IDs this type does not know are skipped, so input with extra fields still reads.
          default: 
            await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
            break;
        }

        await iprot.ReadFieldEndAsync(cancellationToken);
      }

      await iprot.ReadStructEndAsync(cancellationToken);
      // Both required fields must have arrived with the expected types, or the read fails with
      // INVALID_DATA. By then the fields that were read are already stored on this instance.
      if (!isset_Length)
        throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
      if (!isset_IsDummy)
        throw new global::Thrift.Protocol.TProtocolException(global::Thrift.Protocol.TProtocolException.INVALID_DATA);
    }
    finally
    {
      // Runs on both success and exception, keeping the protocol's depth count balanced.
      iprot.DecrementRecursionDepth();
    }
  }

  /// <summary>
  /// Writes the fields in ID order, 1 through 8. IDs 1 and 6 are written unconditionally, and the
  /// rest only when their flags are set. A single TField object is reused by overwriting its name,
  /// type and ID before each field.
  /// </summary>
  public async global::System.Threading.Tasks.Task WriteAsync(global::Thrift.Protocol.TProtocol oprot, global::System.Threading.CancellationToken cancellationToken)
  {
    oprot.IncrementRecursionDepth();
    try
    {
      var struc = new global::Thrift.Protocol.Entities.TStruct("ThriftSplitTimeSlim");
      await oprot.WriteStructBeginAsync(struc, cancellationToken);
      var field = new global::Thrift.Protocol.Entities.TField();
      field.Name = "Length";
      field.Type = global::Thrift.Protocol.Entities.TType.I32;
      field.ID = 1;
      await oprot.WriteFieldBeginAsync(field, cancellationToken);
      // Length is written unconditionally because it has no flag to check.
      await oprot.WriteI32Async(Length, cancellationToken);
      await oprot.WriteFieldEndAsync(cancellationToken);
      // The flag alone decides whether the field is written. The value is not compared with its
      // default.
      if (__isset.padTime) {
        field.Name = "padTime";
        field.Type = global::Thrift.Protocol.Entities.TType.I64;
        field.ID = 2;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI64Async(PadTime, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
      }
      if (__isset.relayTime) {
        field.Name = "relayTime";
        field.Type = global::Thrift.Protocol.Entities.TType.I64;
        field.ID = 3;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI64Async(RelayTime, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
      }
      if (__isset.lapTime) {
        field.Name = "lapTime";
        field.Type = global::Thrift.Protocol.Entities.TType.I64;
        field.ID = 4;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI64Async(LapTime, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
      }
      if (__isset.index) {
        field.Name = "index";
        field.Type = global::Thrift.Protocol.Entities.TType.I32;
        field.ID = 5;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async(Index, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
      }
      // IsDummy is written unconditionally, between the optional index and DisregardThisSplit
      // fields, to keep ID order.
      field.Name = "IsDummy";
      field.Type = global::Thrift.Protocol.Entities.TType.Bool;
      field.ID = 6;
      await oprot.WriteFieldBeginAsync(field, cancellationToken);
      await oprot.WriteBoolAsync(IsDummy, cancellationToken);
      await oprot.WriteFieldEndAsync(cancellationToken);
      if (__isset.DisregardThisSplit) {
        field.Name = "DisregardThisSplit";
        field.Type = global::Thrift.Protocol.Entities.TType.Bool;
        field.ID = 7;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(DisregardThisSplit, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
      }
      if (__isset.SubtractiveTime) {
        field.Name = "SubtractiveTime";
        field.Type = global::Thrift.Protocol.Entities.TType.I64;
        field.ID = 8;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI64Async(SubtractiveTime, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
      }
      // The Stop marker is what ends ReadAsync's field loop on the reading side.
      await oprot.WriteFieldStopAsync(cancellationToken);
      await oprot.WriteStructEndAsync(cancellationToken);
    }
    finally
    {
      oprot.DecrementRecursionDepth();
    }
  }

  /// <summary>
  /// Copies the required values directly. Optional values are copied through their setters only
  /// when flagged, and then each flag is copied explicitly, so an unflagged field stays at its
  /// default in the copy.
  /// </summary>
  public ThriftSplitTimeSlim DeepCopy()
  {
    var tmp383 = new ThriftSplitTimeSlim();
    tmp383.Length = this.Length;
    if((this.__isset.padTime == true))
    {
      tmp383.PadTime = this.PadTime;
    }
    tmp383.__isset.padTime = this.__isset.padTime;
    if((this.__isset.relayTime == true))
    {
      tmp383.RelayTime = this.RelayTime;
    }
    tmp383.__isset.relayTime = this.__isset.relayTime;
    if((this.__isset.lapTime == true))
    {
      tmp383.LapTime = this.LapTime;
    }
    tmp383.__isset.lapTime = this.__isset.lapTime;
    if((this.__isset.index == true))
    {
      tmp383.Index = this.Index;
    }
    tmp383.__isset.index = this.__isset.index;
    tmp383.IsDummy = this.IsDummy;
    if((this.__isset.DisregardThisSplit == true))
    {
      tmp383.DisregardThisSplit = this.DisregardThisSplit;
    }
    tmp383.__isset.DisregardThisSplit = this.__isset.DisregardThisSplit;
    if((this.__isset.SubtractiveTime == true))
    {
      tmp383.SubtractiveTime = this.SubtractiveTime;
    }
    tmp383.__isset.SubtractiveTime = this.__isset.SubtractiveTime;
    return tmp383;
  }

  public override bool Equals(object that)
  {
    if (!(that is ThriftSplitTimeSlim other)) return false;
    if (ReferenceEquals(this, other)) return true;
    // Required values must match. For each optional field, both flags must match, and the values
    // are compared only when the field is set. So an unset PadTime equals another unset PadTime
    // whatever the stored numbers, but PadTime set to 0 differs from PadTime unset.
    return System.Object.Equals(Length, other.Length)
      && ((__isset.padTime == other.__isset.padTime) && ((!__isset.padTime) || (System.Object.Equals(PadTime, other.PadTime))))
      && ((__isset.relayTime == other.__isset.relayTime) && ((!__isset.relayTime) || (System.Object.Equals(RelayTime, other.RelayTime))))
      && ((__isset.lapTime == other.__isset.lapTime) && ((!__isset.lapTime) || (System.Object.Equals(LapTime, other.LapTime))))
      && ((__isset.index == other.__isset.index) && ((!__isset.index) || (System.Object.Equals(Index, other.Index))))
      && System.Object.Equals(IsDummy, other.IsDummy)
      && ((__isset.DisregardThisSplit == other.__isset.DisregardThisSplit) && ((!__isset.DisregardThisSplit) || (System.Object.Equals(DisregardThisSplit, other.DisregardThisSplit))))
      && ((__isset.SubtractiveTime == other.__isset.SubtractiveTime) && ((!__isset.SubtractiveTime) || (System.Object.Equals(SubtractiveTime, other.SubtractiveTime))));
  }

  /// <summary>
  /// Mixes the required values and the flagged optional ones, in field order, with a
  /// multiply-by-397 step and unchecked overflow. Unset fields add nothing, which keeps the hash
  /// consistent with Equals.
  /// </summary>
  public override int GetHashCode() {
    unchecked {
      // Example: Length 3 and IsDummy false with nothing else set gives 157*397+3 = 62332, then
      // 62332*397+0 = 24745804.
      int hashcode = 157;
      hashcode = (hashcode * 397) + Length.GetHashCode();
      if(__isset.padTime == true)
      {
        hashcode = (hashcode * 397) + PadTime.GetHashCode();
      }
      if(__isset.relayTime == true)
      {
        hashcode = (hashcode * 397) + RelayTime.GetHashCode();
      }
      if(__isset.lapTime == true)
      {
        hashcode = (hashcode * 397) + LapTime.GetHashCode();
      }
      if(__isset.index == true)
      {
        hashcode = (hashcode * 397) + Index.GetHashCode();
      }
      hashcode = (hashcode * 397) + IsDummy.GetHashCode();
      if(__isset.DisregardThisSplit == true)
      {
        hashcode = (hashcode * 397) + DisregardThisSplit.GetHashCode();
      }
      if(__isset.SubtractiveTime == true)
      {
        hashcode = (hashcode * 397) + SubtractiveTime.GetHashCode();
      }
      return hashcode;
    }
  }

  /// <summary>
  /// Builds a one-line summary that shows the required values always and each optional value only
  /// when its flag is set.
  /// </summary>
  public override string ToString()
  {
    var __sb = new global::System.Text.StringBuilder("ThriftSplitTimeSlim(");
    __sb.Append(", Length: ");
    Length.ToString(__sb);
    if(__isset.padTime == true)
    {
      __sb.Append(", PadTime: ");
      PadTime.ToString(__sb);
    }
    if(__isset.relayTime == true)
    {
      __sb.Append(", RelayTime: ");
      RelayTime.ToString(__sb);
    }
    if(__isset.lapTime == true)
    {
      __sb.Append(", LapTime: ");
      LapTime.ToString(__sb);
    }
    if(__isset.index == true)
    {
      __sb.Append(", Index: ");
      Index.ToString(__sb);
    }
    __sb.Append(", IsDummy: ");
    IsDummy.ToString(__sb);
    if(__isset.DisregardThisSplit == true)
    {
      __sb.Append(", DisregardThisSplit: ");
      DisregardThisSplit.ToString(__sb);
    }
    if(__isset.SubtractiveTime == true)
    {
      __sb.Append(", SubtractiveTime: ");
      SubtractiveTime.ToString(__sb);
    }
    __sb.Append(')');
    return __sb.ToString();
  }

}
}
