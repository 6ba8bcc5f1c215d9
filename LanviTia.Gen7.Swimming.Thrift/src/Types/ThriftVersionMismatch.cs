/*
 * Carries a device id and three version strings, actual, minimum and maximum, and moves them to
 * and from a Thrift protocol. All four are required when reading. ReadAsync records each one's
 * arrival in a local flag and throws INVALID_DATA after the struct end if any is missing. No
 * __isset struct exists, so WriteAsync, DeepCopy, GetHashCode and ToString use null alone to
 * decide whether a string is present, while the short DevId is always written and compared.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using System.Threading;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Protocol.Entities;
using Thrift.Protocol.Utilities;

#pragma warning disable IDE0079  // remove unnecessary pragmas
#pragma warning disable IDE0017  // object init can be simplified
#pragma warning disable IDE0028  // collection init can be simplified
#pragma warning disable IDE1006  // parts of the code use IDL spelling
#pragma warning disable CA1822   // member can be static
#pragma warning disable CS0168   // variable is declared but never used

namespace LanviTia.Gen7.Swimming.Thrift.Types
{
  /// <summary>
  /// Has no __isset struct; presence of each string is judged only by whether it is null.
  /// </summary>
  public class ThriftVersionMismatch : TBase, TUnionBase
  {

    public ThriftVersionMismatch()
    {
    }

    /// <summary>
    /// Sets all four fields that ReadAsync requires on input.
    /// </summary>
    public ThriftVersionMismatch(short devId, string actualVersion, string minVersion, string maxVersion) : this()
    {
      this.DevId = devId;
      this.ActualVersion = actualVersion;
      this.MinVersion = minVersion;
      this.MaxVersion = maxVersion;
    }

    public string ActualVersion { get; set; }

    public short DevId { get; set; }

    public string MaxVersion { get; set; }

    public string MinVersion { get; set; }

    public async global::System.Threading.Tasks.Task ReadAsync(global::Thrift.Protocol.TProtocol iprot, CancellationToken cancellationToken)
    {
      // Balanced by the decrement in finally, so the depth count is restored even if a required
      // check throws.
      iprot.IncrementRecursionDepth();
      try
      {
        // Each required field has its own local flag, set only when that field arrives with the
        // expected wire type.
        bool isset_devId = false;
        bool isset_actualVersion = false;
        bool isset_minVersion = false;
        bool isset_maxVersion = false;
        TField field;
        await iprot.ReadStructBeginAsync(cancellationToken);
        while (true)
        {
          field = await iprot.ReadFieldBeginAsync(cancellationToken);
          if (field.Type == TType.Stop)
          {
            break;
          }

          switch (field.ID)
          {
            case 1:
              // DevId must arrive as I16; any other type for ID 1 is skipped and the read fails
              // after the loop.
              if (field.Type == TType.I16)
              {
                DevId = await iprot.ReadI16Async(cancellationToken);
                isset_devId = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 2:
              // Fields 2 to 4 must be strings; a field of another type is skipped and leaves its
              // flag false.
              if (field.Type == TType.String)
              {
                ActualVersion = await iprot.ReadStringAsync(cancellationToken);
                isset_actualVersion = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 3:
              if (field.Type == TType.String)
              {
                MinVersion = await iprot.ReadStringAsync(cancellationToken);
                isset_minVersion = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 4:
              if (field.Type == TType.String)
              {
                MaxVersion = await iprot.ReadStringAsync(cancellationToken);
                isset_maxVersion = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            default:
              // Unknown IDs are skipped, so input with extra fields still reads.
              await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              break;
          }

          await iprot.ReadFieldEndAsync(cancellationToken);
        }

        await iprot.ReadStructEndAsync(cancellationToken);
        // The checks run in field order after the struct end, so a struct missing several fields
        // fails on the first one missing, always with INVALID_DATA.
        if (!isset_devId)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_actualVersion)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_minVersion)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_maxVersion)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    public async global::System.Threading.Tasks.Task WriteAsync(global::Thrift.Protocol.TProtocol oprot, CancellationToken cancellationToken)
    {
      oprot.IncrementRecursionDepth();
      try
      {
        var struc = new TStruct("ThriftVersionMismatch");
        await oprot.WriteStructBeginAsync(struc, cancellationToken);
        // One TField is reused, and each block sets Name, Type and ID before writing its header.
        var field = new TField();
        field.Name = "devId";
        field.Type = TType.I16;
        field.ID = 1;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI16Async(DevId, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        // A null string is left out of the output entirely; only non-null strings get a field
        // header.
        if (ActualVersion != null)
        {
          field.Name = "actualVersion";
          field.Type = TType.String;
          field.ID = 2;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteStringAsync(ActualVersion, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (MinVersion != null)
        {
          field.Name = "minVersion";
          field.Type = TType.String;
          field.ID = 3;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteStringAsync(MinVersion, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (MaxVersion != null)
        {
          field.Name = "maxVersion";
          field.Type = TType.String;
          field.ID = 4;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteStringAsync(MaxVersion, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        // The Stop marker ends the field loop in ReadAsync.
        await oprot.WriteFieldStopAsync(cancellationToken);
        await oprot.WriteStructEndAsync(cancellationToken);
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    public ThriftVersionMismatch DeepCopy()
    {
      var tmp18 = new ThriftVersionMismatch();
      tmp18.DevId = this.DevId;
      // Strings are shared by reference; a null source value is left as null in the copy by
      // skipping the assignment.
      if ((ActualVersion != null))
      {
        tmp18.ActualVersion = this.ActualVersion;
      }
      if ((MinVersion != null))
      {
        tmp18.MinVersion = this.MinVersion;
      }
      if ((MaxVersion != null))
      {
        tmp18.MaxVersion = this.MaxVersion;
      }
      return tmp18;
    }

    public override bool Equals(object that)
    {
      var other = that as ThriftVersionMismatch;
      if (other == null) return false;
      if (ReferenceEquals(this, other)) return true;
      // System.Object.Equals treats two nulls as equal and a null and a non-null string as
      // different, so no presence flags are needed here.
      return System.Object.Equals(DevId, other.DevId)
        && System.Object.Equals(ActualVersion, other.ActualVersion)
        && System.Object.Equals(MinVersion, other.MinVersion)
        && System.Object.Equals(MaxVersion, other.MaxVersion);
    }

    public override int GetHashCode() {
      int hashcode = 157;
      unchecked {
        // Seed 157, then hash*397+value per field with wrapping arithmetic; null strings
        // contribute nothing.
        hashcode = (hashcode * 397) + DevId.GetHashCode();
        if ((ActualVersion != null))
        {
          hashcode = (hashcode * 397) + ActualVersion.GetHashCode();
        }
        if ((MinVersion != null))
        {
          hashcode = (hashcode * 397) + MinVersion.GetHashCode();
        }
        if ((MaxVersion != null))
        {
          hashcode = (hashcode * 397) + MaxVersion.GetHashCode();
        }
      }
      return hashcode;
    }

    public override string ToString() {
      var tmp19 = new StringBuilder("ThriftVersionMismatch(");
      // Text opens with a separator right after "ThriftVersionMismatch(", and null strings are
      // omitted from the output.
      tmp19.Append(", DevId: ");
      DevId.ToString(tmp19);
      if ((ActualVersion != null))
      {
        tmp19.Append(", ActualVersion: ");
        ActualVersion.ToString(tmp19);
      }
      if ((MinVersion != null))
      {
        tmp19.Append(", MinVersion: ");
        MinVersion.ToString(tmp19);
      }
      if ((MaxVersion != null))
      {
        tmp19.Append(", MaxVersion: ");
        MaxVersion.ToString(tmp19);
      }
      tmp19.Append(')');
      return tmp19.ToString();
    }
  }

}
