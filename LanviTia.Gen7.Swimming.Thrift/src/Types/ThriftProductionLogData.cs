/*
 * Holds fifteen string identifiers for a device's radios, controllers and drive, and converts them
 * to and from a Thrift protocol stream. ReadAsync walks incoming fields by numeric ID and stores
 * each string it recognises. Only after the struct ends does it check that all fifteen arrived,
 * and it throws if any are missing. WriteAsync emits each non-null property under the same IDs 1
 * through 15, then a stop marker, so its output satisfies ReadAsync only when no property is null.
 * DeepCopy, Equals, GetHashCode and ToString all treat a null property as absent and visit fields
 * in that same ID order.
 */
using System;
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
using Thrift.Processor;
#nullable disable
#pragma warning disable CS1591 // Missing XML Comment


namespace LanviTia.Gen7.Swimming.Thrift.Types
{
  /// <summary>
  /// Implements the Thrift base interfaces through ReadAsync and WriteAsync. Every property is a
  /// plain auto-property, so nothing enforces the all-fields-required rule until a read.
  /// </summary>
  public class ThriftProductionLogData : TBase, TUnionBase
  {
    /// <summary>
    /// Leaves all fifteen properties null. ReadAsync fills them in place. A caller writing such an
    /// instance must set every property first, or the receiving ReadAsync will reject the data.
    /// </summary>
    public ThriftProductionLogData()
    {
    }

    /// <summary>
    /// Parameters follow the wire ID order (1 WiFiMacAddress through 15 SataSerialNumber), not the
    /// alphabetical order of the property declarations below, so positional callers must follow
    /// this list. Null arguments are stored as given and later cause that field to be left out by
    /// WriteAsync.
    /// </summary>
    public ThriftProductionLogData(string wiFiMacAddress, string ethernetMacAddress, string bluetoothMacAddress, string trdxSerialNumber, string trdxHardwareRev, string timingControllerHardwareRev, string timingControllerSerialNumber, string scoreboardControllerHardwareRev, string scoreboardControllerSerialNumber, string xBeeMacAddress, string xBeeHardwareRev, string xBeeFirmwareRev, string powerControllerHardwareRev, string sataModelNumber, string sataSerialNumber) : this()
    {
      this.WiFiMacAddress = wiFiMacAddress;
      this.EthernetMacAddress = ethernetMacAddress;
      this.BluetoothMacAddress = bluetoothMacAddress;
      this.TrdxSerialNumber = trdxSerialNumber;
      this.TrdxHardwareRev = trdxHardwareRev;
      this.TimingControllerHardwareRev = timingControllerHardwareRev;
      this.TimingControllerSerialNumber = timingControllerSerialNumber;
      this.ScoreboardControllerHardwareRev = scoreboardControllerHardwareRev;
      this.ScoreboardControllerSerialNumber = scoreboardControllerSerialNumber;
      this.XBeeMacAddress = xBeeMacAddress;
      this.XBeeHardwareRev = xBeeHardwareRev;
      this.XBeeFirmwareRev = xBeeFirmwareRev;
      this.PowerControllerHardwareRev = powerControllerHardwareRev;
      this.SataModelNumber = sataModelNumber;
      this.SataSerialNumber = sataSerialNumber;
    }

    /// <summary>
    /// Properties are declared alphabetically. The field ID each one uses on the wire is fixed only
    /// by the case labels in ReadAsync and the ID assignments in WriteAsync, not by this order.
    /// </summary>
    public string BluetoothMacAddress { get; set; }

    public string EthernetMacAddress { get; set; }

    public string PowerControllerHardwareRev { get; set; }

    public string SataModelNumber { get; set; }

    public string SataSerialNumber { get; set; }

    public string ScoreboardControllerHardwareRev { get; set; }

    public string ScoreboardControllerSerialNumber { get; set; }

    public string TimingControllerHardwareRev { get; set; }

    public string TimingControllerSerialNumber { get; set; }

    public string TrdxHardwareRev { get; set; }

    public string TrdxSerialNumber { get; set; }

    public string WiFiMacAddress { get; set; }

    public string XBeeFirmwareRev { get; set; }

    public string XBeeHardwareRev { get; set; }

    public string XBeeMacAddress { get; set; }

    /// <summary>
    /// Reads one struct from iprot into this instance, overwriting any properties already set. It
    /// does not reset properties whose fields are absent, though an absent field makes the call
    /// throw anyway.
    /// </summary>
    public async Task ReadAsync(TProtocol iprot, CancellationToken cancellationToken)
    {
      // Raises the protocol's nesting counter. The finally block lowers it again even when reading
      // throws, so the counter stays balanced for the caller's later reads.
      iprot.IncrementRecursionDepth();
      try
      {
        // One local flag per field records whether that ID arrived with string type. The
        // properties can't serve this purpose, because a value set before the call would otherwise
        // count as received.
        bool isset_wiFiMacAddress = false;
        bool isset_ethernetMacAddress = false;
        bool isset_bluetoothMacAddress = false;
        bool isset_trdxSerialNumber = false;
        bool isset_trdxHardwareRev = false;
        bool isset_timingControllerHardwareRev = false;
        bool isset_timingControllerSerialNumber = false;
        bool isset_scoreboardControllerHardwareRev = false;
        bool isset_scoreboardControllerSerialNumber = false;
        bool isset_xBeeMacAddress = false;
        bool isset_xBeeHardwareRev = false;
        bool isset_xBeeFirmwareRev = false;
        bool isset_powerControllerHardwareRev = false;
        bool isset_sataModelNumber = false;
        bool isset_sataSerialNumber = false;
        TField field;
        await iprot.ReadStructBeginAsync(cancellationToken);
        // Fields may arrive in any order. The loop runs until the protocol reports a field of type
        // Stop, which WriteAsync emits after its last field.
        while (true)
        {
          field = await iprot.ReadFieldBeginAsync(cancellationToken);
          // Stop carries no ID or value, so the loop exits before the switch and without calling
          // ReadFieldEndAsync.
          if (field.Type == TType.Stop)
          {
            break;
          }

          // Dispatch uses the numeric ID only; the field name is never consulted. If the same ID
          // appears twice, the later string overwrites the earlier one.
          switch (field.ID)
          {
            case 1:
              // A field with a known ID but a non-string type is skipped rather than read, which
              // leaves its flag false and makes the read fail the required check below. Example:
              // ID 1 sent as an i32 is consumed by SkipAsync, and the final check for
              // WiFiMacAddress throws.
              if (field.Type == TType.String)
              {
                // An empty string still sets the flag and passes the required check; only absence
                // counts as missing.
                WiFiMacAddress = await iprot.ReadStringAsync(cancellationToken);
                isset_wiFiMacAddress = true;
              }
              else
              {
                // SkipAsync consumes the value so the stream stays positioned at the next field
                // header.
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 2:
              if (field.Type == TType.String)
              {
                EthernetMacAddress = await iprot.ReadStringAsync(cancellationToken);
                isset_ethernetMacAddress = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 3:
              if (field.Type == TType.String)
              {
                BluetoothMacAddress = await iprot.ReadStringAsync(cancellationToken);
                isset_bluetoothMacAddress = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 4:
              if (field.Type == TType.String)
              {
                TrdxSerialNumber = await iprot.ReadStringAsync(cancellationToken);
                isset_trdxSerialNumber = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 5:
              if (field.Type == TType.String)
              {
                TrdxHardwareRev = await iprot.ReadStringAsync(cancellationToken);
                isset_trdxHardwareRev = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 6:
              if (field.Type == TType.String)
              {
                TimingControllerHardwareRev = await iprot.ReadStringAsync(cancellationToken);
                isset_timingControllerHardwareRev = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 7:
              if (field.Type == TType.String)
              {
                TimingControllerSerialNumber = await iprot.ReadStringAsync(cancellationToken);
                isset_timingControllerSerialNumber = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 8:
              if (field.Type == TType.String)
              {
                ScoreboardControllerHardwareRev = await iprot.ReadStringAsync(cancellationToken);
                isset_scoreboardControllerHardwareRev = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 9:
              if (field.Type == TType.String)
              {
                ScoreboardControllerSerialNumber = await iprot.ReadStringAsync(cancellationToken);
                isset_scoreboardControllerSerialNumber = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 10:
              if (field.Type == TType.String)
              {
                XBeeMacAddress = await iprot.ReadStringAsync(cancellationToken);
                isset_xBeeMacAddress = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 11:
              if (field.Type == TType.String)
              {
                XBeeHardwareRev = await iprot.ReadStringAsync(cancellationToken);
                isset_xBeeHardwareRev = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 12:
              if (field.Type == TType.String)
              {
                XBeeFirmwareRev = await iprot.ReadStringAsync(cancellationToken);
                isset_xBeeFirmwareRev = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 13:
              if (field.Type == TType.String)
              {
                PowerControllerHardwareRev = await iprot.ReadStringAsync(cancellationToken);
                isset_powerControllerHardwareRev = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 14:
              if (field.Type == TType.String)
              {
                SataModelNumber = await iprot.ReadStringAsync(cancellationToken);
                isset_sataModelNumber = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 15:
              if (field.Type == TType.String)
              {
                SataSerialNumber = await iprot.ReadStringAsync(cancellationToken);
                isset_sataSerialNumber = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            // IDs outside 1 to 15 are skipped the same way, so extra fields from a sender do not
            // stop the read.
            default: 
              await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              break;
          }

          // Each field is closed before the next header is read, as the protocol's read sequence
          // requires.
          await iprot.ReadFieldEndAsync(cancellationToken);
        }

        // The required checks run only after the whole struct is consumed, so the stream is
        // already past this struct when one of them throws.
        await iprot.ReadStructEndAsync(cancellationToken);
        // All fifteen fields are required. The first missing one, checked in ID order, throws
        // TProtocolException with INVALID_DATA. Properties already read stay assigned, so after a
        // throw this instance holds a partial record.
        if (!isset_wiFiMacAddress)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_ethernetMacAddress)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_bluetoothMacAddress)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_trdxSerialNumber)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_trdxHardwareRev)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_timingControllerHardwareRev)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_timingControllerSerialNumber)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_scoreboardControllerHardwareRev)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_scoreboardControllerSerialNumber)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_xBeeMacAddress)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_xBeeHardwareRev)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_xBeeFirmwareRev)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_powerControllerHardwareRev)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_sataModelNumber)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
        if (!isset_sataSerialNumber)
        {
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        }
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Writes this instance as one struct. Null properties are silently omitted rather than
    /// rejected here, so the rejection happens at the reader.
    /// </summary>
    public async Task WriteAsync(TProtocol oprot, CancellationToken cancellationToken)
    {
      // Mirrors ReadAsync: the counter is raised before writing and lowered in finally, whatever
      // the outcome.
      oprot.IncrementRecursionDepth();
      try
      {
        // The struct name is handed to the protocol as metadata. ReadAsync matches fields by ID,
        // not by this name.
        var struc = new TStruct("ThriftProductionLogData");
        await oprot.WriteStructBeginAsync(struc, cancellationToken);
        // A single TField is reused for every field. Each block sets Name, Type and ID before
        // WriteFieldBeginAsync, so no value carries over from the previous field.
        var field = new TField();
        // Each ID here must match the case label in ReadAsync. Changing only one side makes the
        // reader skip the value and then throw on the required check.
        if (WiFiMacAddress != null)
        {
          // Field names are lowerCamel forms of the property names. ReadAsync dispatches on the ID
          // set below, not on this name.
          field.Name = "wiFiMacAddress";
          field.Type = TType.String;
          field.ID = 1;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteStringAsync(WiFiMacAddress, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (EthernetMacAddress != null)
        {
          field.Name = "ethernetMacAddress";
          field.Type = TType.String;
          field.ID = 2;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteStringAsync(EthernetMacAddress, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (BluetoothMacAddress != null)
        {
          field.Name = "bluetoothMacAddress";
          field.Type = TType.String;
          field.ID = 3;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteStringAsync(BluetoothMacAddress, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (TrdxSerialNumber != null)
        {
          field.Name = "trdxSerialNumber";
          field.Type = TType.String;
          field.ID = 4;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteStringAsync(TrdxSerialNumber, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (TrdxHardwareRev != null)
        {
          field.Name = "trdxHardwareRev";
          field.Type = TType.String;
          field.ID = 5;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteStringAsync(TrdxHardwareRev, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (TimingControllerHardwareRev != null)
        {
          field.Name = "timingControllerHardwareRev";
          field.Type = TType.String;
          field.ID = 6;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteStringAsync(TimingControllerHardwareRev, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (TimingControllerSerialNumber != null)
        {
          field.Name = "timingControllerSerialNumber";
          field.Type = TType.String;
          field.ID = 7;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteStringAsync(TimingControllerSerialNumber, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (ScoreboardControllerHardwareRev != null)
        {
          field.Name = "scoreboardControllerHardwareRev";
          field.Type = TType.String;
          field.ID = 8;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteStringAsync(ScoreboardControllerHardwareRev, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (ScoreboardControllerSerialNumber != null)
        {
          field.Name = "scoreboardControllerSerialNumber";
          field.Type = TType.String;
          field.ID = 9;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteStringAsync(ScoreboardControllerSerialNumber, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (XBeeMacAddress != null)
        {
          field.Name = "xBeeMacAddress";
          field.Type = TType.String;
          field.ID = 10;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteStringAsync(XBeeMacAddress, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (XBeeHardwareRev != null)
        {
          field.Name = "xBeeHardwareRev";
          field.Type = TType.String;
          field.ID = 11;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteStringAsync(XBeeHardwareRev, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (XBeeFirmwareRev != null)
        {
          field.Name = "xBeeFirmwareRev";
          field.Type = TType.String;
          field.ID = 12;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteStringAsync(XBeeFirmwareRev, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (PowerControllerHardwareRev != null)
        {
          field.Name = "powerControllerHardwareRev";
          field.Type = TType.String;
          field.ID = 13;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteStringAsync(PowerControllerHardwareRev, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (SataModelNumber != null)
        {
          field.Name = "sataModelNumber";
          field.Type = TType.String;
          field.ID = 14;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteStringAsync(SataModelNumber, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (SataSerialNumber != null)
        {
          field.Name = "sataSerialNumber";
          field.Type = TType.String;
          field.ID = 15;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteStringAsync(SataSerialNumber, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        // The stop marker ends ReadAsync's loop. Without it, a reader would treat the following
        // bytes as another field header.
        await oprot.WriteFieldStopAsync(cancellationToken);
        await oprot.WriteStructEndAsync(cancellationToken);
      }
      finally
      {
        // Runs even when a write throws, keeping the nesting counter balanced.
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Builds a new instance with the same values. Strings are immutable in .NET, so sharing the
    /// references gives a copy whose fields cannot change through the original.
    /// </summary>
    public ThriftProductionLogData DeepCopy()
    {
      var copy = new ThriftProductionLogData();
      // A null property stays null in the copy, matching what the default constructor already
      // leaves there.
      if((WiFiMacAddress != null))
      {
        copy.WiFiMacAddress = this.WiFiMacAddress;
      }
      if((EthernetMacAddress != null))
      {
        copy.EthernetMacAddress = this.EthernetMacAddress;
      }
      if((BluetoothMacAddress != null))
      {
        copy.BluetoothMacAddress = this.BluetoothMacAddress;
      }
      if((TrdxSerialNumber != null))
      {
        copy.TrdxSerialNumber = this.TrdxSerialNumber;
      }
      if((TrdxHardwareRev != null))
      {
        copy.TrdxHardwareRev = this.TrdxHardwareRev;
      }
      if((TimingControllerHardwareRev != null))
      {
        copy.TimingControllerHardwareRev = this.TimingControllerHardwareRev;
      }
      if((TimingControllerSerialNumber != null))
      {
        copy.TimingControllerSerialNumber = this.TimingControllerSerialNumber;
      }
      if((ScoreboardControllerHardwareRev != null))
      {
        copy.ScoreboardControllerHardwareRev = this.ScoreboardControllerHardwareRev;
      }
      if((ScoreboardControllerSerialNumber != null))
      {
        copy.ScoreboardControllerSerialNumber = this.ScoreboardControllerSerialNumber;
      }
      if((XBeeMacAddress != null))
      {
        copy.XBeeMacAddress = this.XBeeMacAddress;
      }
      if((XBeeHardwareRev != null))
      {
        copy.XBeeHardwareRev = this.XBeeHardwareRev;
      }
      if((XBeeFirmwareRev != null))
      {
        copy.XBeeFirmwareRev = this.XBeeFirmwareRev;
      }
      if((PowerControllerHardwareRev != null))
      {
        copy.PowerControllerHardwareRev = this.PowerControllerHardwareRev;
      }
      if((SataModelNumber != null))
      {
        copy.SataModelNumber = this.SataModelNumber;
      }
      if((SataSerialNumber != null))
      {
        copy.SataSerialNumber = this.SataSerialNumber;
      }
      // The copy is independent of this instance, and Equals on the two returns true.
      return copy;
    }

    /// <summary>
    /// Two instances are equal when every one of the fifteen property pairs is either both null or
    /// equal strings. String equality here is ordinal and case-sensitive.
    /// </summary>
    public override bool Equals(object that)
    {
      // Returns false for null or for any other type; the pattern match also provides the typed
      // reference.
      if (!(that is ThriftProductionLogData other)) return false;
      // Same instance: equal without comparing fields.
      if (ReferenceEquals(this, other)) return true;
      // The && chain stops at the first differing field in ID order.
      return System.Object.Equals(WiFiMacAddress, other.WiFiMacAddress)
        && System.Object.Equals(EthernetMacAddress, other.EthernetMacAddress)
        && System.Object.Equals(BluetoothMacAddress, other.BluetoothMacAddress)
        && System.Object.Equals(TrdxSerialNumber, other.TrdxSerialNumber)
        && System.Object.Equals(TrdxHardwareRev, other.TrdxHardwareRev)
        && System.Object.Equals(TimingControllerHardwareRev, other.TimingControllerHardwareRev)
        && System.Object.Equals(TimingControllerSerialNumber, other.TimingControllerSerialNumber)
        && System.Object.Equals(ScoreboardControllerHardwareRev, other.ScoreboardControllerHardwareRev)
        && System.Object.Equals(ScoreboardControllerSerialNumber, other.ScoreboardControllerSerialNumber)
        && System.Object.Equals(XBeeMacAddress, other.XBeeMacAddress)
        && System.Object.Equals(XBeeHardwareRev, other.XBeeHardwareRev)
        && System.Object.Equals(XBeeFirmwareRev, other.XBeeFirmwareRev)
        && System.Object.Equals(PowerControllerHardwareRev, other.PowerControllerHardwareRev)
        && System.Object.Equals(SataModelNumber, other.SataModelNumber)
        && System.Object.Equals(SataSerialNumber, other.SataSerialNumber);
    }

    /// <summary>
    /// Combines the non-null fields in ID order, so instances that Equals calls equal always get
    /// equal codes. Null fields are skipped rather than mixed in as zero. As a result, an instance
    /// with only WiFiMacAddress set and one with only EthernetMacAddress set to the same string get
    /// the same code, though Equals still tells them apart.
    /// </summary>
    public override int GetHashCode() {
      // Seed 157, and each present field multiplies the running value by 397 and adds its string
      // hash. With only WiFiMacAddress set to s, the result is 157 * 397 + hash(s) = 62329 +
      // hash(s).
      int hashcode = 157;
      // unchecked lets the multiply-add wrap on overflow instead of throwing, even in a build with
      // overflow checking enabled.
      unchecked {
        if((WiFiMacAddress != null))
        {
          // String hash codes can differ between process runs on .NET Core and later, so these
          // codes are only meaningful within one process.
          hashcode = (hashcode * 397) + WiFiMacAddress.GetHashCode();
        }
        if((EthernetMacAddress != null))
        {
          hashcode = (hashcode * 397) + EthernetMacAddress.GetHashCode();
        }
        if((BluetoothMacAddress != null))
        {
          hashcode = (hashcode * 397) + BluetoothMacAddress.GetHashCode();
        }
        if((TrdxSerialNumber != null))
        {
          hashcode = (hashcode * 397) + TrdxSerialNumber.GetHashCode();
        }
        if((TrdxHardwareRev != null))
        {
          hashcode = (hashcode * 397) + TrdxHardwareRev.GetHashCode();
        }
        if((TimingControllerHardwareRev != null))
        {
          hashcode = (hashcode * 397) + TimingControllerHardwareRev.GetHashCode();
        }
        if((TimingControllerSerialNumber != null))
        {
          hashcode = (hashcode * 397) + TimingControllerSerialNumber.GetHashCode();
        }
        if((ScoreboardControllerHardwareRev != null))
        {
          hashcode = (hashcode * 397) + ScoreboardControllerHardwareRev.GetHashCode();
        }
        if((ScoreboardControllerSerialNumber != null))
        {
          hashcode = (hashcode * 397) + ScoreboardControllerSerialNumber.GetHashCode();
        }
        if((XBeeMacAddress != null))
        {
          hashcode = (hashcode * 397) + XBeeMacAddress.GetHashCode();
        }
        if((XBeeHardwareRev != null))
        {
          hashcode = (hashcode * 397) + XBeeHardwareRev.GetHashCode();
        }
        if((XBeeFirmwareRev != null))
        {
          hashcode = (hashcode * 397) + XBeeFirmwareRev.GetHashCode();
        }
        if((PowerControllerHardwareRev != null))
        {
          hashcode = (hashcode * 397) + PowerControllerHardwareRev.GetHashCode();
        }
        if((SataModelNumber != null))
        {
          hashcode = (hashcode * 397) + SataModelNumber.GetHashCode();
        }
        if((SataSerialNumber != null))
        {
          hashcode = (hashcode * 397) + SataSerialNumber.GetHashCode();
        }
      }
      return hashcode;
    }

    /// <summary>
    /// Lists only non-null properties, in ID order, for diagnostics. The output is not a format
    /// that ReadAsync or any parser in this file reads back.
    /// </summary>
    public override string ToString()
    {
      // Each present field below is prefixed with ", ", including the first. An instance with only
      // WiFiMacAddress set therefore renders as "ThriftProductionLogData(, WiFiMacAddress: "
      // followed by the value and ")".
      var sb = new StringBuilder("ThriftProductionLogData(");
      if((WiFiMacAddress != null))
      {
        sb.Append(", WiFiMacAddress: ");
        // string has no instance ToString(StringBuilder), so this calls an extension method in
        // scope that appends the value into sb instead of returning a new string.
        WiFiMacAddress.ToString(sb);
      }
      if((EthernetMacAddress != null))
      {
        sb.Append(", EthernetMacAddress: ");
        EthernetMacAddress.ToString(sb);
      }
      if((BluetoothMacAddress != null))
      {
        sb.Append(", BluetoothMacAddress: ");
        BluetoothMacAddress.ToString(sb);
      }
      if((TrdxSerialNumber != null))
      {
        sb.Append(", TrdxSerialNumber: ");
        TrdxSerialNumber.ToString(sb);
      }
      if((TrdxHardwareRev != null))
      {
        sb.Append(", TrdxHardwareRev: ");
        TrdxHardwareRev.ToString(sb);
      }
      if((TimingControllerHardwareRev != null))
      {
        sb.Append(", TimingControllerHardwareRev: ");
        TimingControllerHardwareRev.ToString(sb);
      }
      if((TimingControllerSerialNumber != null))
      {
        sb.Append(", TimingControllerSerialNumber: ");
        TimingControllerSerialNumber.ToString(sb);
      }
      if((ScoreboardControllerHardwareRev != null))
      {
        sb.Append(", ScoreboardControllerHardwareRev: ");
        ScoreboardControllerHardwareRev.ToString(sb);
      }
      if((ScoreboardControllerSerialNumber != null))
      {
        sb.Append(", ScoreboardControllerSerialNumber: ");
        ScoreboardControllerSerialNumber.ToString(sb);
      }
      if((XBeeMacAddress != null))
      {
        sb.Append(", XBeeMacAddress: ");
        XBeeMacAddress.ToString(sb);
      }
      if((XBeeHardwareRev != null))
      {
        sb.Append(", XBeeHardwareRev: ");
        XBeeHardwareRev.ToString(sb);
      }
      if((XBeeFirmwareRev != null))
      {
        sb.Append(", XBeeFirmwareRev: ");
        XBeeFirmwareRev.ToString(sb);
      }
      if((PowerControllerHardwareRev != null))
      {
        sb.Append(", PowerControllerHardwareRev: ");
        PowerControllerHardwareRev.ToString(sb);
      }
      if((SataModelNumber != null))
      {
        sb.Append(", SataModelNumber: ");
        SataModelNumber.ToString(sb);
      }
      if((SataSerialNumber != null))
      {
        sb.Append(", SataSerialNumber: ");
        SataSerialNumber.ToString(sb);
      }
      // With every property null, the result is "ThriftProductionLogData()".
      sb.Append(')');
      return sb.ToString();
    }
  }

}
