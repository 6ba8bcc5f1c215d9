/*
 * Models one device node reached over a serial bus: its bus position, course and lane placement,
 * power state and version texts. Each property stores its value through the base SetProperty.
 * Equality and hashing rest only on address, bus and ProductType, so two nodes with different
 * serial numbers or lanes compare equal when those three match. The four-argument constructor
 * builds a node from the fields of an inventory reply.
 */
using System.Linq;
using System.Diagnostics;
using LanviTia.Gen7.Swimming.Common.Enums;

namespace LanviTia.Gen7.Swimming.Common.OtherModels
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public class Gen7DeviceNodeSerial : Gen7DeviceNode
    {
        private byte _address;
        private byte _bus;
        private byte? _courseOwner;
        private byte? _eepRomAddress;
        private TimingEventEnd _end;
        private string _hardwareBuildVersion;
        private bool _isPowerOn;
        private int? _laneNumber;
        private string _pCbVersion;

        public byte Address
        {
            get => _address;
            set => SetProperty(ref _address, value);
        }

        public byte Bus
        {
            get => _bus;
            set => SetProperty(ref _bus, value);
        }

        public byte? CourseOwner
        {
            get => _courseOwner;
            set => SetProperty(ref _courseOwner, value);
        }

        /// <summary>
        /// For example, DeviceId 0x12 shows as "0012", then the product type, then the bus and the
        /// address as two hex digits, such as "1:0A".
        /// </summary>
        private string DebuggerDisplay => $"{DeviceId:X4}, {ProductType}, {Bus}:{Address:X2}";

        public byte? EepRomAddress
        {
            get => _eepRomAddress;
            set => SetProperty(ref _eepRomAddress, value);
        }

        public TimingEventEnd End
        {
            get => _end;
            set => SetProperty(ref _end, value);
        }

        public string HardwareBuildVersion
        {
            get => _hardwareBuildVersion;
            set => SetProperty(ref _hardwareBuildVersion, value);
        }

        public bool IsPowerOn
        {
            get => _isPowerOn;
            set => SetProperty(ref _isPowerOn, value);
        }

        public int? LaneNumber
        {
            get => _laneNumber;
            set => SetProperty(ref _laneNumber, value);
        }

        public string PCBVersion
        {
            get => _pCbVersion;
            set => SetProperty(ref _pCbVersion, value);
        }

        #region Equality members

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Because the exact runtime types must match, an instance of a derived type never
            // equals an instance of this type, even when the fields agree.
            if (obj.GetType() != GetType()) return false;
            return Equals((Gen7DeviceNodeSerial) obj);
        }

        protected bool Equals(Gen7DeviceNodeSerial other)
        {
            // Lane, serial numbers, versions and power state do not affect equality.
            return _address == other._address && _bus == other._bus && ProductType == other.ProductType;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Mixes the same three values that Equals compares, so equal nodes get equal
                // hashes. The unchecked block lets the multiply by 397 wrap on overflow instead of
                // throwing, even in a checked build.
                var hashCode = _address.GetHashCode();
                hashCode = (hashCode * 397) ^ _bus.GetHashCode();
                hashCode = (hashCode * 397) ^ (ushort) ProductType;
                return hashCode;
            }
        }

        #endregion


        public Gen7DeviceNodeSerial()
        {
            
        }

        /// <summary>
        /// A node from an inventory reply: its address, unique id as space separated hex bytes, PCB
        /// version text and hardware build version.
        /// </summary>
        public Gen7DeviceNodeSerial(byte address, string serialNumber, string pcbVersion, string hardwareBuildVersion)
        {
            Address = address;
            // The text "0A 1F" becomes the bytes 0x0A and 0x1F, and repeated spaces are skipped. A
            // token that is not hex makes Convert.ToByte throw. Bus is not set here, so it keeps
            // its default of 0.
            SerialNumberList = serialNumber.Split(' ', System.StringSplitOptions.RemoveEmptyEntries)
                .Select(b => System.Convert.ToByte(b, 16)).ToList();
            PCBVersion = pcbVersion;
            HardwareBuildVersion = hardwareBuildVersion;
        }
    }
}
