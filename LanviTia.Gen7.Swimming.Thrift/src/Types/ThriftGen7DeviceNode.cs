/*
 * Holds one device node record as a Thrift struct and moves it to and from any TProtocol. Six
 * fields (deviceId, firmwareVersion, productType, isSerial, isHarness and isConnect) are plain
 * auto-properties that ReadAsync requires. The other fourteen are optional, and each of their
 * setters raises a matching flag in __isset. ReadAsync fills the object through those setters, so
 * every optional field present on the wire comes out flagged. WriteAsync, DeepCopy, Equals,
 * GetHashCode and ToString all check the same flags to decide whether an optional field takes
 * part. Fields travel by numeric ID, not by name, so the IDs used in ReadAsync and WriteAsync must
 * stay paired.
 */
using System.Text;
using System.Threading.Tasks;
using System.Threading;
using System.Linq;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Protocol.Entities;
using Thrift.Protocol.Utilities;
using Thrift.Transport;
using Thrift.Transport.Client;
using Thrift.Transport.Server;
using Thrift.Processor;


#pragma warning disable IDE0079  // remove unnecessary pragmas
#pragma warning disable IDE1006  // parts of the code use IDL spelling
#pragma warning disable IDE0083  // pattern matching "that is not SomeType" requires net5.0 but we still support .NET Framework 4.6.2

namespace LanviTia.Gen7.Swimming.Thrift.Types
{
  /// <summary>
  /// Implements TBase, so generic Thrift code can read and write a node through ReadAsync and
  /// WriteAsync without knowing its fields.
  /// </summary>
  public class ThriftGen7DeviceNode : TBase
  {
    /// <summary>
    /// Backing fields for the optional members. A value here only counts when its __isset flag is
    /// true; otherwise a stored 0, false or null cannot be told apart from a field that was never
    /// set.
    /// </summary>
    private sbyte _address;
    private sbyte _bus;
    private byte[] _connectedNodes;
    private sbyte _courseOwner;
    private string _hardwareBuildVersion;
    private ThriftTimingEventEnd _harnessEnd;
    private bool _harnessHasStart;
    private bool _harnessIsBackup;
    private sbyte _harnessLaneCount;
    private bool _isPlugConnected;
    private sbyte _laneNumber;
    private string _pcbVersion;
    private byte[] _serialNumberList;
    private sbyte _startingLaneNumber;

    /// <summary>
    /// Assigning any value, even 0, marks field 6 present. WriteAsync then emits it although it
    /// equals the type default.
    /// </summary>
    public sbyte Address
    {
      get
      {
        return _address;
      }
      set
      {
        // The flag is raised before the value is stored, and it is never lowered here. To unset
        // the field, clear __isset.address directly.
        __isset.address = true;
        this._address = value;
      }
    }

    public sbyte Bus
    {
      get
      {
        return _bus;
      }
      set
      {
        __isset.bus = true;
        this._bus = value;
      }
    }

    /// <summary>
    /// The setter keeps the caller's array reference as it is, so later edits to that array show up
    /// here; only DeepCopy makes a separate array. Setting null still raises the flag, but
    /// WriteAsync, DeepCopy, GetHashCode and ToString all skip a null array.
    /// </summary>
    public byte[] ConnectedNodes
    {
      get
      {
        return _connectedNodes;
      }
      set
      {
        __isset.connectedNodes = true;
        this._connectedNodes = value;
      }
    }

    /// <summary>
    /// Field 10, a signed byte, so values range from -128 to 127. Setting it marks it present for
    /// WriteAsync.
    /// </summary>
    public sbyte CourseOwner
    {
      get
      {
        return _courseOwner;
      }
      set
      {
        __isset.courseOwner = true;
        this._courseOwner = value;
      }
    }

    /// <summary>
    /// Required field 1, a 16-bit value with no presence flag. WriteAsync always sends it, and
    /// ReadAsync throws when the wire lacks it.
    /// </summary>
    public short DeviceId { get; set; }

    /// <summary>
    /// Required field 2. ReadAsync throws if the wire lacks it, and WriteAsync writes it only while
    /// it is non-null.
    /// </summary>
    public string FirmwareVersion { get; set; }

    /// <summary>
    /// Field 20, an optional string. It is written only when its flag is set and the value is
    /// non-null.
    /// </summary>
    public string HardwareBuildVersion
    {
      get
      {
        return _hardwareBuildVersion;
      }
      set
      {
        __isset.hardwareBuildVersion = true;
        this._hardwareBuildVersion = value;
      }
    }

    /// <summary>
    /// Field 12, sent as a 32-bit integer. The cast on read accepts any int, even one that matches
    /// no named ThriftTimingEventEnd member.
    /// </summary>
    public ThriftTimingEventEnd HarnessEnd
    {
      get
      {
        return _harnessEnd;
      }
      set
      {
        __isset.harnessEnd = true;
        this._harnessEnd = value;
      }
    }

    /// <summary>
    /// Field 15. Once flagged, false is sent as a real value, not treated as absent.
    /// </summary>
    public bool HarnessHasStart
    {
      get
      {
        return _harnessHasStart;
      }
      set
      {
        __isset.harnessHasStart = true;
        this._harnessHasStart = value;
      }
    }

    public bool HarnessIsBackup
    {
      get
      {
        return _harnessIsBackup;
      }
      set
      {
        __isset.harnessIsBackup = true;
        this._harnessIsBackup = value;
      }
    }

    /// <summary>
    /// Field 14, a signed byte like the other lane numbers. Setting it flags it for output.
    /// </summary>
    public sbyte HarnessLaneCount
    {
      get
      {
        return _harnessLaneCount;
      }
      set
      {
        __isset.harnessLaneCount = true;
        this._harnessLaneCount = value;
      }
    }

    /// <summary>
    /// Required field 8, with no flag. WriteAsync always sends it, so false is transmitted rather
    /// than omitted.
    /// </summary>
    public bool IsConnect { get; set; }

    /// <summary>
    /// Required field 7, always written and demanded by ReadAsync.
    /// </summary>
    public bool IsHarness { get; set; }

    public bool IsPlugConnected
    {
      get
      {
        return _isPlugConnected;
      }
      set
      {
        __isset.isPlugConnected = true;
        this._isPlugConnected = value;
      }
    }

    /// <summary>
    /// Required field 5, always written and demanded by ReadAsync.
    /// </summary>
    public bool IsSerial { get; set; }

    public sbyte LaneNumber
    {
      get
      {
        return _laneNumber;
      }
      set
      {
        __isset.laneNumber = true;
        this._laneNumber = value;
      }
    }

    public string PcbVersion
    {
      get
      {
        return _pcbVersion;
      }
      set
      {
        __isset.pcbVersion = true;
        this._pcbVersion = value;
      }
    }

    /// <summary>
    /// 
    /// <seealso cref="ThriftProductType"/>
    /// </summary>
    public ThriftProductType ProductType { get; set; }

    /// <summary>
    /// Field 4, carried as Thrift binary. Like ConnectedNodes, it holds the caller's array
    /// reference until DeepCopy duplicates it.
    /// </summary>
    public byte[] SerialNumberList
    {
      get
      {
        return _serialNumberList;
      }
      set
      {
        __isset.serialNumberList = true;
        this._serialNumberList = value;
      }
    }

    /// <summary>
    /// Field 18, another signed byte. Setting it marks it present.
    /// </summary>
    public sbyte StartingLaneNumber
    {
      get
      {
        return _startingLaneNumber;
      }
      set
      {
        __isset.startingLaneNumber = true;
        this._startingLaneNumber = value;
      }
    }


    /// <summary>
    /// Public and mutable, so callers can lower a flag to drop an optional field from output
    /// without changing its value. They can also raise a flag without assigning a value, which
    /// sends the field's current default.
    /// </summary>
    public Isset __isset;
    /// <summary>
    /// One flag per optional field; the required fields have none. Being a struct field of the
    /// node, it starts with every flag false, and DeepCopy copies it flag by flag.
    /// </summary>
    public struct Isset
    {
      public bool serialNumberList;
      public bool address;
      public bool bus;
      public bool courseOwner;
      public bool isPlugConnected;
      public bool harnessEnd;
      public bool connectedNodes;
      public bool harnessLaneCount;
      public bool harnessHasStart;
      public bool laneNumber;
      public bool harnessIsBackup;
      public bool startingLaneNumber;
      public bool pcbVersion;
      public bool hardwareBuildVersion;
    }

    /// <summary>
    /// Leaves every optional flag false and the required properties at their defaults (0, null or
    /// false). ReadAsync or the setters must fill them before WriteAsync produces a complete
    /// message.
    /// </summary>
    public ThriftGen7DeviceNode()
    {
    }

    /// <summary>
    /// Sets the six required fields only. Optional fields stay unflagged until their setters run.
    /// </summary>
    public ThriftGen7DeviceNode(short deviceId, string firmwareVersion, ThriftProductType productType, bool isSerial, bool isHarness, bool isConnect) : this()
    {
      this.DeviceId = deviceId;
      this.FirmwareVersion = firmwareVersion;
      this.ProductType = productType;
      this.IsSerial = isSerial;
      this.IsHarness = isHarness;
      this.IsConnect = isConnect;
    }

    /// <summary>
    /// Reads header after header until a Stop marker arrives, accepting fields in any order. It
    /// assigns through the setters, so the optional flags follow the wire. It does not clear
    /// earlier state first, so reading into a reused node keeps any values and flags the new
    /// message lacks.
    /// </summary>
    public async Task ReadAsync(TProtocol iprot, CancellationToken cancellationToken)
    {
      // Counts one level of struct nesting on the protocol. The finally block undoes the count
      // even when a read or a required-field check throws, so depth does not accumulate across
      // calls.
      iprot.IncrementRecursionDepth();
      try
      {
        // These local flags track the six required fields for this call only. Optional fields rely
        // on their setters updating __isset.
        bool isset_deviceId = false;
        bool isset_firmwareVersion = false;
        bool isset_productType = false;
        bool isset_isSerial = false;
        bool isset_isHarness = false;
        bool isset_isConnect = false;
        TField field;
        await iprot.ReadStructBeginAsync(cancellationToken);
        // The loop exits only at a Stop field. Each pass reads one header, dispatches on its
        // numeric ID, then closes the field with ReadFieldEndAsync.
        while (true)
        {
          field = await iprot.ReadFieldBeginAsync(cancellationToken);
          if (field.Type == TType.Stop) { 
            break;
          }
          // A field whose wire type differs from the expected one is skipped rather than
          // converted. For a required field, its local flag then stays false and the checks after
          // the loop throw. If an ID arrives twice, the later value overwrites the earlier one.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I16)
              {
                DeviceId = await iprot.ReadI16Async(cancellationToken);
                isset_deviceId = true;
              }
              else
              { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 2:
              if (field.Type == TType.String)
              {
                FirmwareVersion = await iprot.ReadStringAsync(cancellationToken);
                isset_firmwareVersion = true;
              }
              else
              { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                // The cast accepts any 32-bit value, including ones with no named
                // ThriftProductType member. No range check happens here.
                ProductType = (ThriftProductType)await iprot.ReadI32Async(cancellationToken);
                isset_productType = true;
              }
              else
              { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 4:
              // Thrift binary data shares the String wire type, so the check uses TType.String
              // while ReadBinaryAsync returns raw bytes.
              if (field.Type == TType.String)
              {
                SerialNumberList = await iprot.ReadBinaryAsync(cancellationToken);
              }
              else
              { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 5:
              if (field.Type == TType.Bool)
              {
                IsSerial = await iprot.ReadBoolAsync(cancellationToken);
                isset_isSerial = true;
              }
              else
              { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 6:
              if (field.Type == TType.Byte)
              {
                // Assigning through the property raises __isset.address, so a node read from the
                // wire writes this field back out unchanged.
                Address = await iprot.ReadByteAsync(cancellationToken);
              }
              else
              { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 7:
              if (field.Type == TType.Bool)
              {
                IsHarness = await iprot.ReadBoolAsync(cancellationToken);
                isset_isHarness = true;
              }
              else
              { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 8:
              if (field.Type == TType.Bool)
              {
                IsConnect = await iprot.ReadBoolAsync(cancellationToken);
                isset_isConnect = true;
              }
              else
              { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 9:
              if (field.Type == TType.Byte)
              {
                Bus = await iprot.ReadByteAsync(cancellationToken);
              }
              else
              { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 10:
              if (field.Type == TType.Byte)
              {
                CourseOwner = await iprot.ReadByteAsync(cancellationToken);
              }
              else
              { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 11:
              if (field.Type == TType.Bool)
              {
                IsPlugConnected = await iprot.ReadBoolAsync(cancellationToken);
              }
              else
              { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 12:
              if (field.Type == TType.I32)
              {
                // The integer is cast to the enum without validation. The setter also flags the
                // field, so WriteAsync will emit it.
                HarnessEnd = (ThriftTimingEventEnd)await iprot.ReadI32Async(cancellationToken);
              }
              else
              { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 13:
              if (field.Type == TType.String)
              {
                ConnectedNodes = await iprot.ReadBinaryAsync(cancellationToken);
              }
              else
              { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 14:
              if (field.Type == TType.Byte)
              {
                HarnessLaneCount = await iprot.ReadByteAsync(cancellationToken);
              }
              else
              { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 15:
              if (field.Type == TType.Bool)
              {
                HarnessHasStart = await iprot.ReadBoolAsync(cancellationToken);
              }
              else
              { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 16:
              if (field.Type == TType.Byte)
              {
                LaneNumber = await iprot.ReadByteAsync(cancellationToken);
              }
              else
              { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 17:
              if (field.Type == TType.Bool)
              {
                HarnessIsBackup = await iprot.ReadBoolAsync(cancellationToken);
              }
              else
              { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 18:
              if (field.Type == TType.Byte)
              {
                StartingLaneNumber = await iprot.ReadByteAsync(cancellationToken);
              }
              else
              { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 19:
              if (field.Type == TType.String)
              {
                PcbVersion = await iprot.ReadStringAsync(cancellationToken);
              }
              else
              { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 20:
              if (field.Type == TType.String)
              {
                HardwareBuildVersion = await iprot.ReadStringAsync(cancellationToken);
              }
              else
              { 
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            // Unknown IDs are skipped whole, so a message carrying fields beyond 20 still parses
            // and those extra fields are dropped.
            default: 
              await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              break;
          }

          // Every ReadFieldBeginAsync that did not return Stop is paired with this call, including
          // skipped fields, so the protocol stays aligned.
          await iprot.ReadFieldEndAsync(cancellationToken);
        }

        // The required checks run only after the struct end is consumed. When one fails, the node
        // keeps whatever was already assigned.
        await iprot.ReadStructEndAsync(cancellationToken);
        // Example: a message with fields 1, 2, 3, 5 and 7 but no 8 reads to the end, passes the
        // first five checks, then throws INVALID_DATA at the isConnect check.
        if (!isset_deviceId)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_firmwareVersion)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_productType)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_isSerial)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_isHarness)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_isConnect)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Writes fields in ascending ID order. Required value fields are always sent, and optional
    /// fields are sent only when flagged (and non-null for references). A Stop marker then closes
    /// the struct.
    /// </summary>
    public async Task WriteAsync(TProtocol oprot, CancellationToken cancellationToken)
    {
      // Mirrors ReadAsync: raises the nesting count, and the finally block restores it even if the
      // transport throws mid-write.
      oprot.IncrementRecursionDepth();
      try
      {
        var struc = new TStruct("ThriftGen7DeviceNode");
        await oprot.WriteStructBeginAsync(struc, cancellationToken);
        // A single TField instance is reused. Each block must set Name, Type and ID before
        // WriteFieldBeginAsync, or it would carry over the previous field's values.
        var field = new TField();
        field.Name = "deviceId";
        field.Type = TType.I16;
        field.ID = 1;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI16Async(DeviceId, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        // Although required, the firmware string is written only while it is non-null.
        if (FirmwareVersion != null)
        {
          field.Name = "firmwareVersion";
          field.Type = TType.String;
          field.ID = 2;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteStringAsync(FirmwareVersion, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        field.Name = "productType";
        field.Type = TType.I32;
        field.ID = 3;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async((int)ProductType, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        // Optional reference fields need both a raised flag and a non-null value. Optional value
        // fields, such as address below, need only the flag.
        if (SerialNumberList != null && __isset.serialNumberList)
        {
          field.Name = "serialNumberList";
          field.Type = TType.String;
          field.ID = 4;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteBinaryAsync(SerialNumberList, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        field.Name = "isSerial";
        field.Type = TType.Bool;
        field.ID = 5;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(IsSerial, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        // Written whenever flagged, even when the value is 0.
        if (__isset.address)
        {
          field.Name = "address";
          field.Type = TType.Byte;
          field.ID = 6;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteByteAsync(Address, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        field.Name = "isHarness";
        field.Type = TType.Bool;
        field.ID = 7;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(IsHarness, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        field.Name = "isConnect";
        field.Type = TType.Bool;
        field.ID = 8;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteBoolAsync(IsConnect, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        if (__isset.bus)
        {
          field.Name = "bus";
          field.Type = TType.Byte;
          field.ID = 9;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteByteAsync(Bus, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.courseOwner)
        {
          field.Name = "courseOwner";
          field.Type = TType.Byte;
          field.ID = 10;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteByteAsync(CourseOwner, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.isPlugConnected)
        {
          field.Name = "isPlugConnected";
          field.Type = TType.Bool;
          field.ID = 11;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteBoolAsync(IsPlugConnected, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.harnessEnd)
        {
          field.Name = "harnessEnd";
          field.Type = TType.I32;
          field.ID = 12;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          // The enum goes out as its underlying int, matching the I32 read in ReadAsync.
          await oprot.WriteI32Async((int)HarnessEnd, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (ConnectedNodes != null && __isset.connectedNodes)
        {
          field.Name = "connectedNodes";
          field.Type = TType.String;
          field.ID = 13;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteBinaryAsync(ConnectedNodes, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.harnessLaneCount)
        {
          field.Name = "harnessLaneCount";
          field.Type = TType.Byte;
          field.ID = 14;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteByteAsync(HarnessLaneCount, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.harnessHasStart)
        {
          field.Name = "harnessHasStart";
          field.Type = TType.Bool;
          field.ID = 15;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteBoolAsync(HarnessHasStart, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.laneNumber)
        {
          field.Name = "laneNumber";
          field.Type = TType.Byte;
          field.ID = 16;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteByteAsync(LaneNumber, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.harnessIsBackup)
        {
          field.Name = "harnessIsBackup";
          field.Type = TType.Bool;
          field.ID = 17;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteBoolAsync(HarnessIsBackup, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (__isset.startingLaneNumber)
        {
          field.Name = "startingLaneNumber";
          field.Type = TType.Byte;
          field.ID = 18;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteByteAsync(StartingLaneNumber, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (PcbVersion != null && __isset.pcbVersion)
        {
          field.Name = "pcbVersion";
          field.Type = TType.String;
          field.ID = 19;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteStringAsync(PcbVersion, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (HardwareBuildVersion != null && __isset.hardwareBuildVersion)
        {
          field.Name = "hardwareBuildVersion";
          field.Type = TType.String;
          field.ID = 20;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteStringAsync(HardwareBuildVersion, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        // The Stop marker is what ends the loop in ReadAsync. The struct end that follows
        // completes the pairing with WriteStructBeginAsync.
        await oprot.WriteFieldStopAsync(cancellationToken);
        await oprot.WriteStructEndAsync(cancellationToken);
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Builds a new node field by field. Byte arrays are duplicated with ToArray, so editing the
    /// copy's bytes leaves this node alone, while strings are shared because they are immutable.
    /// Value fields are copied only when flagged, and every flag is then copied explicitly.
    /// </summary>
    public ThriftGen7DeviceNode DeepCopy()
    {
      var tmp212 = new ThriftGen7DeviceNode();
      tmp212.DeviceId = this.DeviceId;
      if((FirmwareVersion != null))
      {
        tmp212.FirmwareVersion = this.FirmwareVersion;
      }
      tmp212.ProductType = this.ProductType;
      if((SerialNumberList != null) && __isset.serialNumberList)
      {
        // ToArray gives a new array with the same contents, so the two nodes no longer share
        // storage.
        tmp212.SerialNumberList = this.SerialNumberList.ToArray();
      }
      // The flag is copied after the conditional value copy. A source whose flag is set but whose
      // array is null yields a copy with the flag set and a null array, the same state as the
      // source.
      tmp212.__isset.serialNumberList = this.__isset.serialNumberList;
      tmp212.IsSerial = this.IsSerial;
      // When the flag is false, the copy keeps the default and never calls the setter, so its flag
      // also stays false before the explicit copy below.
      if (__isset.address)
      {
        tmp212.Address = this.Address;
      }
      tmp212.__isset.address = this.__isset.address;
      tmp212.IsHarness = this.IsHarness;
      tmp212.IsConnect = this.IsConnect;
      if (__isset.bus)
      {
        tmp212.Bus = this.Bus;
      }
      tmp212.__isset.bus = this.__isset.bus;
      if (__isset.courseOwner)
      {
        tmp212.CourseOwner = this.CourseOwner;
      }
      tmp212.__isset.courseOwner = this.__isset.courseOwner;
      if (__isset.isPlugConnected)
      {
        tmp212.IsPlugConnected = this.IsPlugConnected;
      }
      tmp212.__isset.isPlugConnected = this.__isset.isPlugConnected;
      if (__isset.harnessEnd)
      {
        tmp212.HarnessEnd = this.HarnessEnd;
      }
      tmp212.__isset.harnessEnd = this.__isset.harnessEnd;
      if((ConnectedNodes != null) && __isset.connectedNodes)
      {
        tmp212.ConnectedNodes = this.ConnectedNodes.ToArray();
      }
      tmp212.__isset.connectedNodes = this.__isset.connectedNodes;
      if (__isset.harnessLaneCount)
      {
        tmp212.HarnessLaneCount = this.HarnessLaneCount;
      }
      tmp212.__isset.harnessLaneCount = this.__isset.harnessLaneCount;
      if (__isset.harnessHasStart)
      {
        tmp212.HarnessHasStart = this.HarnessHasStart;
      }
      tmp212.__isset.harnessHasStart = this.__isset.harnessHasStart;
      if (__isset.laneNumber)
      {
        tmp212.LaneNumber = this.LaneNumber;
      }
      tmp212.__isset.laneNumber = this.__isset.laneNumber;
      if (__isset.harnessIsBackup)
      {
        tmp212.HarnessIsBackup = this.HarnessIsBackup;
      }
      tmp212.__isset.harnessIsBackup = this.__isset.harnessIsBackup;
      if (__isset.startingLaneNumber)
      {
        tmp212.StartingLaneNumber = this.StartingLaneNumber;
      }
      tmp212.__isset.startingLaneNumber = this.__isset.startingLaneNumber;
      if((PcbVersion != null) && __isset.pcbVersion)
      {
        tmp212.PcbVersion = this.PcbVersion;
      }
      tmp212.__isset.pcbVersion = this.__isset.pcbVersion;
      if((HardwareBuildVersion != null) && __isset.hardwareBuildVersion)
      {
        tmp212.HardwareBuildVersion = this.HardwareBuildVersion;
      }
      tmp212.__isset.hardwareBuildVersion = this.__isset.hardwareBuildVersion;
      return tmp212;
    }

    /// <summary>
    /// Required fields are compared unconditionally. Each optional field matches only when both
    /// flags agree and, if set, the values are equal, so two nodes that differ only in an unset
    /// field's stored value still compare equal.
    /// </summary>
    public override bool Equals(object that)
    {
      // Null or any other type is unequal. The pattern also gives a typed reference for the
      // comparisons below.
      if (!(that is ThriftGen7DeviceNode other)) return false;
      if (ReferenceEquals(this, other)) return true;
      // System.Object.Equals handles null strings on either side. The byte arrays go through
      // TCollections.Equals instead of a plain reference comparison.
      return System.Object.Equals(DeviceId, other.DeviceId)
        && System.Object.Equals(FirmwareVersion, other.FirmwareVersion)
        && System.Object.Equals(ProductType, other.ProductType)
        && ((__isset.serialNumberList == other.__isset.serialNumberList) && ((!__isset.serialNumberList) || (TCollections.Equals(SerialNumberList, other.SerialNumberList))))
        && System.Object.Equals(IsSerial, other.IsSerial)
        && ((__isset.address == other.__isset.address) && ((!__isset.address) || (System.Object.Equals(Address, other.Address))))
        && System.Object.Equals(IsHarness, other.IsHarness)
        && System.Object.Equals(IsConnect, other.IsConnect)
        && ((__isset.bus == other.__isset.bus) && ((!__isset.bus) || (System.Object.Equals(Bus, other.Bus))))
        && ((__isset.courseOwner == other.__isset.courseOwner) && ((!__isset.courseOwner) || (System.Object.Equals(CourseOwner, other.CourseOwner))))
        && ((__isset.isPlugConnected == other.__isset.isPlugConnected) && ((!__isset.isPlugConnected) || (System.Object.Equals(IsPlugConnected, other.IsPlugConnected))))
        && ((__isset.harnessEnd == other.__isset.harnessEnd) && ((!__isset.harnessEnd) || (System.Object.Equals(HarnessEnd, other.HarnessEnd))))
        && ((__isset.connectedNodes == other.__isset.connectedNodes) && ((!__isset.connectedNodes) || (TCollections.Equals(ConnectedNodes, other.ConnectedNodes))))
        && ((__isset.harnessLaneCount == other.__isset.harnessLaneCount) && ((!__isset.harnessLaneCount) || (System.Object.Equals(HarnessLaneCount, other.HarnessLaneCount))))
        && ((__isset.harnessHasStart == other.__isset.harnessHasStart) && ((!__isset.harnessHasStart) || (System.Object.Equals(HarnessHasStart, other.HarnessHasStart))))
        && ((__isset.laneNumber == other.__isset.laneNumber) && ((!__isset.laneNumber) || (System.Object.Equals(LaneNumber, other.LaneNumber))))
        && ((__isset.harnessIsBackup == other.__isset.harnessIsBackup) && ((!__isset.harnessIsBackup) || (System.Object.Equals(HarnessIsBackup, other.HarnessIsBackup))))
        && ((__isset.startingLaneNumber == other.__isset.startingLaneNumber) && ((!__isset.startingLaneNumber) || (System.Object.Equals(StartingLaneNumber, other.StartingLaneNumber))))
        && ((__isset.pcbVersion == other.__isset.pcbVersion) && ((!__isset.pcbVersion) || (System.Object.Equals(PcbVersion, other.PcbVersion))))
        && ((__isset.hardwareBuildVersion == other.__isset.hardwareBuildVersion) && ((!__isset.hardwareBuildVersion) || (System.Object.Equals(HardwareBuildVersion, other.HardwareBuildVersion))));
    }

    /// <summary>
    /// Folds fields in the same order as Equals, multiplying the running value by 397 before adding
    /// each field's hash. Unflagged optional fields, and null references, add nothing.
    /// </summary>
    public override int GetHashCode() {
      // Example: if DeviceId hashes to h, the first step gives 157 * 397 + h = 62329 + h. Each
      // later included field repeats the multiply-then-add on that result.
      int hashcode = 157;
      // unchecked lets the products wrap around on overflow instead of throwing, even in a build
      // with checked arithmetic enabled.
      unchecked {
        hashcode = (hashcode * 397) + DeviceId.GetHashCode();
        if((FirmwareVersion != null))
        {
          hashcode = (hashcode * 397) + FirmwareVersion.GetHashCode();
        }
        hashcode = (hashcode * 397) + ProductType.GetHashCode();
        if((SerialNumberList != null) && __isset.serialNumberList)
        {
          hashcode = (hashcode * 397) + SerialNumberList.GetHashCode();
        }
        hashcode = (hashcode * 397) + IsSerial.GetHashCode();
        if (__isset.address)
        {
          hashcode = (hashcode * 397) + Address.GetHashCode();
        }
        hashcode = (hashcode * 397) + IsHarness.GetHashCode();
        hashcode = (hashcode * 397) + IsConnect.GetHashCode();
        if (__isset.bus)
        {
          hashcode = (hashcode * 397) + Bus.GetHashCode();
        }
        if (__isset.courseOwner)
        {
          hashcode = (hashcode * 397) + CourseOwner.GetHashCode();
        }
        if (__isset.isPlugConnected)
        {
          hashcode = (hashcode * 397) + IsPlugConnected.GetHashCode();
        }
        if (__isset.harnessEnd)
        {
          hashcode = (hashcode * 397) + HarnessEnd.GetHashCode();
        }
        if((ConnectedNodes != null) && __isset.connectedNodes)
        {
          hashcode = (hashcode * 397) + ConnectedNodes.GetHashCode();
        }
        if (__isset.harnessLaneCount)
        {
          hashcode = (hashcode * 397) + HarnessLaneCount.GetHashCode();
        }
        if (__isset.harnessHasStart)
        {
          hashcode = (hashcode * 397) + HarnessHasStart.GetHashCode();
        }
        if (__isset.laneNumber)
        {
          hashcode = (hashcode * 397) + LaneNumber.GetHashCode();
        }
        if (__isset.harnessIsBackup)
        {
          hashcode = (hashcode * 397) + HarnessIsBackup.GetHashCode();
        }
        if (__isset.startingLaneNumber)
        {
          hashcode = (hashcode * 397) + StartingLaneNumber.GetHashCode();
        }
        if((PcbVersion != null) && __isset.pcbVersion)
        {
          hashcode = (hashcode * 397) + PcbVersion.GetHashCode();
        }
        if((HardwareBuildVersion != null) && __isset.hardwareBuildVersion)
        {
          hashcode = (hashcode * 397) + HardwareBuildVersion.GetHashCode();
        }
      }
      return hashcode;
    }

    /// <summary>
    /// Builds one line of text: the type name, then a name and value pair for each required field
    /// and for each flagged, non-null optional field, closed by ')'. Values are appended into the
    /// same builder through Thrift's ToString(StringBuilder) extension.
    /// </summary>
    public override string ToString() {
      var tmp215 = new StringBuilder(nameof(ThriftGen7DeviceNode));
      tmp215.Append('(');
      // Every pair, the first one included, begins with a comma, so output reads like
      // ThriftGen7DeviceNode(, DeviceId: 5, FirmwareVersion: ...).
      tmp215.Append(", DeviceId: ");
      DeviceId.ToString(tmp215);
      if((FirmwareVersion != null))
      {
        tmp215.Append(", FirmwareVersion: ");
        FirmwareVersion.ToString(tmp215);
      }
      tmp215.Append(", ProductType: ");
      ProductType.ToString(tmp215);
      // Reference fields need both a flag and a non-null value to appear, the same rule WriteAsync
      // uses.
      if((SerialNumberList != null) && __isset.serialNumberList)
      {
        tmp215.Append(", SerialNumberList: ");
        SerialNumberList.ToString(tmp215);
      }
      tmp215.Append(", IsSerial: ");
      IsSerial.ToString(tmp215);
      // Value fields appear whenever flagged, so a flagged 0 is printed rather than hidden.
      if (__isset.address)
      {
        tmp215.Append(", Address: ");
        Address.ToString(tmp215);
      }
      tmp215.Append(", IsHarness: ");
      IsHarness.ToString(tmp215);
      tmp215.Append(", IsConnect: ");
      IsConnect.ToString(tmp215);
      if (__isset.bus)
      {
        tmp215.Append(", Bus: ");
        Bus.ToString(tmp215);
      }
      if (__isset.courseOwner)
      {
        tmp215.Append(", CourseOwner: ");
        CourseOwner.ToString(tmp215);
      }
      if (__isset.isPlugConnected)
      {
        tmp215.Append(", IsPlugConnected: ");
        IsPlugConnected.ToString(tmp215);
      }
      if (__isset.harnessEnd)
      {
        tmp215.Append(", HarnessEnd: ");
        HarnessEnd.ToString(tmp215);
      }
      if((ConnectedNodes != null) && __isset.connectedNodes)
      {
        tmp215.Append(", ConnectedNodes: ");
        ConnectedNodes.ToString(tmp215);
      }
      if (__isset.harnessLaneCount)
      {
        tmp215.Append(", HarnessLaneCount: ");
        HarnessLaneCount.ToString(tmp215);
      }
      if (__isset.harnessHasStart)
      {
        tmp215.Append(", HarnessHasStart: ");
        HarnessHasStart.ToString(tmp215);
      }
      if (__isset.laneNumber)
      {
        tmp215.Append(", LaneNumber: ");
        LaneNumber.ToString(tmp215);
      }
      if (__isset.harnessIsBackup)
      {
        tmp215.Append(", HarnessIsBackup: ");
        HarnessIsBackup.ToString(tmp215);
      }
      if (__isset.startingLaneNumber)
      {
        tmp215.Append(", StartingLaneNumber: ");
        StartingLaneNumber.ToString(tmp215);
      }
      if((PcbVersion != null) && __isset.pcbVersion)
      {
        tmp215.Append(", PcbVersion: ");
        PcbVersion.ToString(tmp215);
      }
      if((HardwareBuildVersion != null) && __isset.hardwareBuildVersion)
      {
        tmp215.Append(", HardwareBuildVersion: ");
        HardwareBuildVersion.ToString(tmp215);
      }
      // Closes the parenthesis opened after the type name, whether or not any optional field was
      // appended.
      tmp215.Append(')');
      return tmp215.ToString();
    }
  }

}
