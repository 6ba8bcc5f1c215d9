/*
 * Reads and writes a power-state record as a Thrift struct, and supports copying, comparing,
 * hashing and printing it. IsOnExternalPower, IsCharging and BatteryPercent are required fields 1
 * to 3, always written and checked on read. Voltage, Current, RawCharge, Temperature, IsLow and
 * Capacity are optional fields 4 to 9, tracked by the public __isset flags. Each optional setter
 * raises its flag, and WriteAsync, DeepCopy, Equals, GetHashCode and ToString consult those flags.
 * So an optional value counts as present only once something has assigned it through its property,
 * either a caller or ReadAsync.
 */
using Thrift.Protocol;
using Thrift.Protocol.Entities;
using Thrift.Protocol.Utilities;

namespace LanviTia.Gen7.Swimming.Thrift.Types
{
    /// <summary>
    /// Exchanged through TBase's ReadAsync and WriteAsync; an instance is plain mutable state with
    /// no locking.
    /// </summary>
    public class ThriftPowerState : global::Thrift.Protocol.TBase, global::Thrift.Protocol.TUnionBase
    {
        /// <summary>
        /// Required fields are plain auto-properties with no presence flag, so a default false or
        /// 0.0 is indistinguishable from a value that was never assigned.
        /// </summary>
        public bool IsOnExternalPower { get; set; }

        public bool IsCharging { get; set; }

        public double BatteryPercent { get; set; }

        /// <summary>
        /// Backing field for optional field 4; writing it directly bypasses the presence flag, so
        /// the value would not be serialized, compared or printed.
        /// </summary>
        private double _voltage;
        /// <summary>
        /// Assigning this property, even the value 0.0, marks the field as present for every later
        /// write, comparison and copy.
        /// </summary>
        public double Voltage
        {
            get
            {
                return _voltage;
            }
            set
            {
                __isset.voltage = true;
                this._voltage = value;
            }
        }

        private double _current;
        public double Current
        {
            get
            {
                return _current;
            }
            set
            {
                __isset.current = true;
                this._current = value;
            }
        }

        private int _rawCharge;
        /// <summary>
        /// Optional field 6, carried on the wire as a 32-bit integer rather than a double, unlike
        /// the other numeric optionals.
        /// </summary>
        public int RawCharge
        {
            get
            {
                return _rawCharge;
            }
            set
            {
                __isset.rawCharge = true;
                this._rawCharge = value;
            }
        }

        private double _temperature;
        public double Temperature
        {
            get
            {
                return _temperature;
            }
            set
            {
                __isset.temperature = true;
                this._temperature = value;
            }
        }

        private bool _IsLow;
        /// <summary>
        /// Optional field 8; its flag in Isset shares the property's name, unlike the lower-case
        /// flags of the other optionals.
        /// </summary>
        public bool IsLow
        {
            get
            {
                return _IsLow;
            }
            set
            {
                __isset.IsLow = true;
                this._IsLow = value;
            }
        }

        private double _capacity;
        public double Capacity
        {
            get
            {
                return _capacity;
            }
            set
            {
                __isset.capacity = true;
                this._capacity = value;
            }
        }


        /// <summary>
        /// Presence flags for the optional fields, one per field. They are public, so a caller can
        /// clear one to drop a field from output without touching its stored value. Nothing in this
        /// class ever resets a flag to false.
        /// </summary>
        public Isset __isset;
        public struct Isset
        {
            public bool voltage;
            public bool current;
            public bool rawCharge;
            public bool temperature;
            public bool IsLow;
            public bool capacity;
        }

        /// <summary>
        /// Leaves every field at its default and every presence flag false; used by DeepCopy and by
        /// readers before ReadAsync fills the instance.
        /// </summary>
        public ThriftPowerState()
        {
        }

        /// <summary>
        /// Sets only the three required fields, so a record built this way serializes with no
        /// optional fields until their properties are assigned.
        /// </summary>
        public ThriftPowerState(bool IsOnExternalPower, bool IsCharging, double BatteryPercent) : this()
        {
            this.IsOnExternalPower = IsOnExternalPower;
            this.IsCharging = IsCharging;
            this.BatteryPercent = BatteryPercent;
        }

        /// <summary>
        /// Fills this instance from the protocol, field by field, until the stop marker. Values
        /// from earlier use are not cleared, so reading into a reused instance keeps old optional
        /// values and flags for any field absent from the input. Throws TProtocolException after
        /// the struct end if any required field never arrived.
        /// </summary>
        public async global::System.Threading.Tasks.Task ReadAsync(global::Thrift.Protocol.TProtocol iprot, global::System.Threading.CancellationToken cancellationToken)
        {
            // Counts nesting depth on the protocol so deeply nested input fails instead of
            // recursing without bound; the finally block undoes it.
            iprot.IncrementRecursionDepth();
            try
            {
                // Local flags for the required fields, since those fields have no entries in
                // __isset to record that they arrived.
                bool isset_IsOnExternalPower = false;
                bool isset_IsCharging = false;
                bool isset_BatteryPercent = false;
                TField field;
                await iprot.ReadStructBeginAsync(cancellationToken);
                // Fields may come in any order. A repeated field ID is read again, and its last
                // value wins.
                while (true)
                {
                    field = await iprot.ReadFieldBeginAsync(cancellationToken);
                    if (field.Type == TType.Stop)
                    {
                        break;
                    }

                    // Dispatch is by numeric field ID alone; the field name on the wire plays no
                    // part.
                    switch (field.ID)
                    {
                        case 1:
                            if (field.Type == TType.Bool) {
                                IsOnExternalPower = await iprot.ReadBoolAsync(cancellationToken);
                                isset_IsOnExternalPower = true;
                            } else { 
                                // A known ID with an unexpected wire type is skipped whole,
                                // leaving the property unchanged and, for required fields, still
                                // counted as missing.
                                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                            }
                            break;
                        case 2:
                            if (field.Type == TType.Bool) {
                                IsCharging = await iprot.ReadBoolAsync(cancellationToken);
                                isset_IsCharging = true;
                            } else { 
                                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                            }
                            break;
                        case 3:
                            if (field.Type == TType.Double) {
                                BatteryPercent = await iprot.ReadDoubleAsync(cancellationToken);
                                isset_BatteryPercent = true;
                            } else { 
                                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                            }
                            break;
                        case 4:
                            if (field.Type == TType.Double) {
                                // Assigning through the property rather than the backing field is
                                // what raises __isset.voltage, so a value read here is written
                                // back out by WriteAsync.
                                Voltage = await iprot.ReadDoubleAsync(cancellationToken);
                            } else { 
                                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                            }
                            break;
                        case 5:
                            if (field.Type == TType.Double) {
                                Current = await iprot.ReadDoubleAsync(cancellationToken);
                            } else { 
                                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                            }
                            break;
                        case 6:
                            if (field.Type == TType.I32) {
                                RawCharge = await iprot.ReadI32Async(cancellationToken);
                            } else { 
                                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                            }
                            break;
                        case 7:
                            if (field.Type == TType.Double) {
                                Temperature = await iprot.ReadDoubleAsync(cancellationToken);
                            } else { 
                                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                            }
                            break;
                        case 8:
                            if (field.Type == TType.Bool) {
                                IsLow = await iprot.ReadBoolAsync(cancellationToken);
                            } else { 
                                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                            }
                            break;
                        case 9:
                            if (field.Type == TType.Double) {
                                Capacity = await iprot.ReadDoubleAsync(cancellationToken);
                            } else { 
                                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                            }
                            break;
                        // Unknown IDs are skipped, so input carrying fields beyond 9 still parses.
                        default: 
                            await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                            break;
                    }

                    // Runs after every field, including skipped ones, to keep the protocol's field
                    // framing balanced.
                    await iprot.ReadFieldEndAsync(cancellationToken);
                }

                await iprot.ReadStructEndAsync(cancellationToken);
                // Checked only after the whole struct is consumed, so the stream position is past
                // this struct when the exception is thrown.
                if (!isset_IsOnExternalPower)
                {
                    throw new TProtocolException(TProtocolException.INVALID_DATA);
                }
                if (!isset_IsCharging)
                {
                    throw new TProtocolException(TProtocolException.INVALID_DATA);
                }
                if (!isset_BatteryPercent)
                {
                    throw new TProtocolException(TProtocolException.INVALID_DATA);
                }
            }
            finally
            {
                // Runs on success and on every exception path, so a failed read does not leave the
                // protocol's depth count raised.
                iprot.DecrementRecursionDepth();
            }
        }

        /// <summary>
        /// Writes the three required fields unconditionally as IDs 1 to 3, then each optional field
        /// whose presence flag is set, in ID order, then the stop marker. The names written here
        /// are the IDL names, lower-case for most optionals, not the property names.
        /// </summary>
        public async global::System.Threading.Tasks.Task WriteAsync(global::Thrift.Protocol.TProtocol oprot, global::System.Threading.CancellationToken cancellationToken)
        {
            oprot.IncrementRecursionDepth();
            try
            {
                var struc = new TStruct("ThriftPowerState");
                await oprot.WriteStructBeginAsync(struc, cancellationToken);
                // One TField instance is reused for every field; each block overwrites its name,
                // type and ID before writing the field header.
                var field = new TField();
                field.Name = "IsOnExternalPower";
                field.Type = TType.Bool;
                field.ID = 1;
                await oprot.WriteFieldBeginAsync(field, cancellationToken);
                await oprot.WriteBoolAsync(IsOnExternalPower, cancellationToken);
                await oprot.WriteFieldEndAsync(cancellationToken);
                field.Name = "IsCharging";
                field.Type = TType.Bool;
                field.ID = 2;
                await oprot.WriteFieldBeginAsync(field, cancellationToken);
                await oprot.WriteBoolAsync(IsCharging, cancellationToken);
                await oprot.WriteFieldEndAsync(cancellationToken);
                field.Name = "BatteryPercent";
                field.Type = TType.Double;
                field.ID = 3;
                await oprot.WriteFieldBeginAsync(field, cancellationToken);
                await oprot.WriteDoubleAsync(BatteryPercent, cancellationToken);
                await oprot.WriteFieldEndAsync(cancellationToken);
                // An optional field left unassigned is omitted entirely rather than written as
                // 0.0, so a reader sees it as absent.
                if (__isset.voltage)
                {
                    field.Name = "voltage";
                    field.Type = TType.Double;
                    field.ID = 4;
                    await oprot.WriteFieldBeginAsync(field, cancellationToken);
                    await oprot.WriteDoubleAsync(Voltage, cancellationToken);
                    await oprot.WriteFieldEndAsync(cancellationToken);
                }
                if (__isset.current)
                {
                    field.Name = "current";
                    field.Type = TType.Double;
                    field.ID = 5;
                    await oprot.WriteFieldBeginAsync(field, cancellationToken);
                    await oprot.WriteDoubleAsync(Current, cancellationToken);
                    await oprot.WriteFieldEndAsync(cancellationToken);
                }
                if (__isset.rawCharge)
                {
                    field.Name = "rawCharge";
                    field.Type = TType.I32;
                    field.ID = 6;
                    await oprot.WriteFieldBeginAsync(field, cancellationToken);
                    await oprot.WriteI32Async(RawCharge, cancellationToken);
                    await oprot.WriteFieldEndAsync(cancellationToken);
                }
                if (__isset.temperature)
                {
                    field.Name = "temperature";
                    field.Type = TType.Double;
                    field.ID = 7;
                    await oprot.WriteFieldBeginAsync(field, cancellationToken);
                    await oprot.WriteDoubleAsync(Temperature, cancellationToken);
                    await oprot.WriteFieldEndAsync(cancellationToken);
                }
                if (__isset.IsLow)
                {
                    field.Name = "IsLow";
                    field.Type = TType.Bool;
                    field.ID = 8;
                    await oprot.WriteFieldBeginAsync(field, cancellationToken);
                    await oprot.WriteBoolAsync(IsLow, cancellationToken);
                    await oprot.WriteFieldEndAsync(cancellationToken);
                }
                if (__isset.capacity)
                {
                    field.Name = "capacity";
                    field.Type = TType.Double;
                    field.ID = 9;
                    await oprot.WriteFieldBeginAsync(field, cancellationToken);
                    await oprot.WriteDoubleAsync(Capacity, cancellationToken);
                    await oprot.WriteFieldEndAsync(cancellationToken);
                }
                // The stop marker is what ends the read loop in ReadAsync; without it a reader
                // would go on consuming bytes past this struct.
                await oprot.WriteFieldStopAsync(cancellationToken);
                await oprot.WriteStructEndAsync(cancellationToken);
            }
            finally
            {
                oprot.DecrementRecursionDepth();
            }
        }

        /// <summary>
        /// Returns a new instance with the same field values and presence flags. Every member is a
        /// value type, so the copy shares nothing with the original.
        /// </summary>
        public ThriftPowerState DeepCopy()
        {
            var tmp239 = new ThriftPowerState();
            tmp239.IsOnExternalPower = this.IsOnExternalPower;
            tmp239.IsCharging = this.IsCharging;
            tmp239.BatteryPercent = this.BatteryPercent;
            if(__isset.voltage)
            {
                tmp239.Voltage = this.Voltage;
            }
            // Copies the flag separately because the setter only ever sets it to true. This also
            // keeps a cleared flag cleared even when the source holds a stale value.
            tmp239.__isset.voltage = this.__isset.voltage;
            if(__isset.current)
            {
                tmp239.Current = this.Current;
            }
            tmp239.__isset.current = this.__isset.current;
            if(__isset.rawCharge)
            {
                tmp239.RawCharge = this.RawCharge;
            }
            tmp239.__isset.rawCharge = this.__isset.rawCharge;
            if(__isset.temperature)
            {
                tmp239.Temperature = this.Temperature;
            }
            tmp239.__isset.temperature = this.__isset.temperature;
            if(__isset.IsLow)
            {
                tmp239.IsLow = this.IsLow;
            }
            tmp239.__isset.IsLow = this.__isset.IsLow;
            if(__isset.capacity)
            {
                tmp239.Capacity = this.Capacity;
            }
            tmp239.__isset.capacity = this.__isset.capacity;
            return tmp239;
        }

        /// <summary>
        /// Records are equal when the required fields match, each optional flag matches, and values
        /// match only where both flags are set. For example, a record with Voltage assigned 0.0
        /// differs from a fresh one, even though both Voltage properties return 0.0.
        /// </summary>
        public override bool Equals(object that)
        {
            var other = that as ThriftPowerState;
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            // Object.Equals on boxed doubles uses Double.Equals, so two NaN values compare equal
            // here, unlike the == operator.
            return global::System.Object.Equals(IsOnExternalPower, other.IsOnExternalPower)
                && global::System.Object.Equals(IsCharging, other.IsCharging)
                && global::System.Object.Equals(BatteryPercent, other.BatteryPercent)
                && ((__isset.voltage == other.__isset.voltage) && ((!__isset.voltage) || (global::System.Object.Equals(Voltage, other.Voltage))))
                && ((__isset.current == other.__isset.current) && ((!__isset.current) || (global::System.Object.Equals(Current, other.Current))))
                && ((__isset.rawCharge == other.__isset.rawCharge) && ((!__isset.rawCharge) || (global::System.Object.Equals(RawCharge, other.RawCharge))))
                && ((__isset.temperature == other.__isset.temperature) && ((!__isset.temperature) || (global::System.Object.Equals(Temperature, other.Temperature))))
                && ((__isset.IsLow == other.__isset.IsLow) && ((!__isset.IsLow) || (global::System.Object.Equals(IsLow, other.IsLow))))
                && ((__isset.capacity == other.__isset.capacity) && ((!__isset.capacity) || (global::System.Object.Equals(Capacity, other.Capacity))));
        }

        /// <summary>
        /// Mixes the required fields and only the present optional fields, matching Equals so that
        /// equal records hash alike. Absent optional values are ignored even when they hold stale
        /// data.
        /// </summary>
        public override int GetHashCode() {
            int hashcode = 157;
            unchecked {
                // Starting from 157, each step multiplies by 397 and adds the next hash. After
                // IsOnExternalPower = false, whose hash is 0, the value is 62329, and after
                // IsCharging it is already 24744613 plus 1. The unchecked block lets later steps
                // wrap around past Int32 limits instead of throwing.
                hashcode = (hashcode * 397) + IsOnExternalPower.GetHashCode();
                hashcode = (hashcode * 397) + IsCharging.GetHashCode();
                hashcode = (hashcode * 397) + BatteryPercent.GetHashCode();
                if(__isset.voltage)
                {
                    hashcode = (hashcode * 397) + Voltage.GetHashCode();
                }
                if(__isset.current)
                {
                    hashcode = (hashcode * 397) + Current.GetHashCode();
                }
                if(__isset.rawCharge)
                {
                    hashcode = (hashcode * 397) + RawCharge.GetHashCode();
                }
                if(__isset.temperature)
                {
                    hashcode = (hashcode * 397) + Temperature.GetHashCode();
                }
                if(__isset.IsLow)
                {
                    hashcode = (hashcode * 397) + IsLow.GetHashCode();
                }
                if(__isset.capacity)
                {
                    hashcode = (hashcode * 397) + Capacity.GetHashCode();
                }
            }
            return hashcode;
        }

        /// <summary>
        /// Builds a one-line description: the type name, the required fields, then each optional
        /// field only if its flag is set.
        /// </summary>
        public override string ToString()
        {
            var tmp240 = new System.Text.StringBuilder(nameof(ThriftPowerState));
            tmp240.Append('(');
            tmp240.Append(", IsOnExternalPower: ");
            IsOnExternalPower.ToString(tmp240);
            tmp240.Append(", IsCharging: ");
            IsCharging.ToString(tmp240);
            tmp240.Append(", BatteryPercent: ");
            BatteryPercent.ToString(tmp240);
            // Optional fields that were never assigned are left out of the text rather than
            // printed with their default values.
            if(__isset.voltage)
            {
                tmp240.Append(", Voltage: ");
                Voltage.ToString(tmp240);
            }
            if(__isset.current)
            {
                tmp240.Append(", Current: ");
                Current.ToString(tmp240);
            }
            if(__isset.rawCharge)
            {
                tmp240.Append(", RawCharge: ");
                RawCharge.ToString(tmp240);
            }
            if(__isset.temperature)
            {
                tmp240.Append(", Temperature: ");
                Temperature.ToString(tmp240);
            }
            if(__isset.IsLow)
            {
                tmp240.Append(", IsLow: ");
                IsLow.ToString(tmp240);
            }
            if(__isset.capacity)
            {
                tmp240.Append(", Capacity: ");
                Capacity.ToString(tmp240);
            }
            tmp240.Append(')');
            return tmp240.ToString();
        }
    }
}
