/*
 * Identifies a firmware update target by CAN bus, CAN address and device id, and gives keys a
 * fixed order and field-wise equality. CompareTo and the static comparer both order by bus, then
 * address, then device id. Nullable.Compare places a missing bus or address before any value.
 * Equals and GetHashCode use the same three fields, and LegacyKey builds a key from the device id
 * alone with both CAN fields null.
 */
using System;
using System.Collections.Generic;

namespace LanviTia.Gen7.Swimming.Common.OtherModels
{
    public class FirmwareUpdateKey : IComparable<FirmwareUpdateKey>
    {
        #region Constructors
        public FirmwareUpdateKey(byte? canBus, byte? canAddress, ushort deviceId)
        {
            CanBus = canBus;
            CanAddress = canAddress;
            DeviceId = deviceId;
        }
        #endregion Constructors

        #region Properties
        public byte? CanAddress { get; set; }

        public byte? CanBus { get; set; }
        public ushort DeviceId { get; set; }

        /// <summary>
        /// Orders keys the same way as CompareTo, but it also accepts a null first argument, which
        /// sorts before any key.
        /// </summary>
        public static Comparer<FirmwareUpdateKey> CanBusCanAddressDeviceIdComparer { get; } = new CanBusCanAddressDeviceIdRelationalComparer();

        #endregion Properties

        /// <summary>
        /// Forwards to the public CompareTo, so both calls give the same order.
        /// </summary>
        int IComparable<FirmwareUpdateKey>.CompareTo(FirmwareUpdateKey other) => CompareTo(other);

        public int CompareTo(FirmwareUpdateKey other)
        {
            if (ReferenceEquals(this, other))
            {
                return 0;
            }

            // A null key sorts before this one.
            if (ReferenceEquals(null, other))
            {
                return 1;
            }

            // A null bus sorts below every value, so LegacyKey(5) comes before a key on bus 0;
            // equal buses fall through to the address and then to DeviceId.
            var canBusComparison = Nullable.Compare(CanBus, other.CanBus);
            if (canBusComparison != 0)
            {
                return canBusComparison;
            }

            var canAddressComparison = Nullable.Compare(CanAddress, other.CanAddress);
            return canAddressComparison == 0 ? DeviceId.CompareTo(other.DeviceId) : canAddressComparison;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Requires the exact same runtime type, so an instance of a derived type never equals
            // a base instance with the same fields.
            return obj.GetType() == GetType() && Equals((FirmwareUpdateKey)obj);
        }

        /// <summary>
        /// Lifted == on byte? treats two nulls as equal, so two legacy keys match on DeviceId
        /// alone; other must be non-null here.
        /// </summary>
        protected bool Equals(FirmwareUpdateKey other) =>
            CanBus == other.CanBus
            && CanAddress == other.CanAddress
            && DeviceId == other.DeviceId;

        /// <summary>
        /// Combines the same three fields by multiplying by 397 and XOR-ing, and a null CAN field
        /// hashes as 0. All three fields have public setters, so changing one while the key sits in
        /// a hashed collection changes its hash.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = CanBus.GetHashCode();
                hashCode = (hashCode * 397) ^ CanAddress.GetHashCode();
                hashCode = (hashCode * 397) ^ DeviceId.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// The default for byte? is null, so ToString prints this key as "Dev" followed by the id.
        /// </summary>
        public static FirmwareUpdateKey LegacyKey(ushort deviceId) => new(default, default, deviceId);

        /// <summary>
        /// The Node form needs both CAN fields: bus 1 with address 26 gives "Node 1A @ 1".
        /// Otherwise DeviceId 255 gives "Dev 00FF".
        /// </summary>
        public override string ToString() => CanBus != null && CanAddress != null ? $"Node {CanAddress:X2} @ {CanBus}" : $"Dev {DeviceId:X4}";

        /// <summary>
        /// Uses the same field-wise test and hash as the instance Equals and GetHashCode, but
        /// accepts null arguments.
        /// </summary>
        private sealed class CanBusCanAddressDeviceIdEqualityComparer : IEqualityComparer<FirmwareUpdateKey>
        {
            public bool Equals(FirmwareUpdateKey x, FirmwareUpdateKey y)
            {
                if (ReferenceEquals(x, y))
                {
                    return true;
                }

                if (ReferenceEquals(x, null))
                {
                    return false;
                }

                if (ReferenceEquals(y, null))
                {
                    return false;
                }

                if (x.GetType() != y.GetType())
                {
                    return false;
                }

                return x.CanBus == y.CanBus
                       && x.CanAddress == y.CanAddress
                       && x.DeviceId == y.DeviceId;
            }

            public int GetHashCode(FirmwareUpdateKey obj)
            {
                unchecked
                {
                    var hashCode = obj.CanBus.GetHashCode();
                    hashCode = (hashCode * 397) ^ obj.CanAddress.GetHashCode();
                    hashCode = (hashCode * 397) ^ obj.DeviceId.GetHashCode();
                    return hashCode;
                }
            }
        }

        /// <summary>
        /// Mirrors CompareTo, including null handling: a null y sorts first, and a null x sorts
        /// first.
        /// </summary>
        private sealed class CanBusCanAddressDeviceIdRelationalComparer : Comparer<FirmwareUpdateKey>
        {
            public override int Compare(FirmwareUpdateKey x, FirmwareUpdateKey y)
            {
                if (ReferenceEquals(x, y))
                {
                    return 0;
                }

                if (ReferenceEquals(null, y))
                {
                    return 1;
                }

                if (ReferenceEquals(null, x))
                {
                    return -1;
                }

                var canBusComparison = Nullable.Compare(x.CanBus, y.CanBus);
                if (canBusComparison != 0)
                {
                    return canBusComparison;
                }

                var canAddressComparison = Nullable.Compare(x.CanAddress, y.CanAddress);
                return canAddressComparison == 0 ? x.DeviceId.CompareTo(y.DeviceId) : canAddressComparison;
            }
        }
    }
}
