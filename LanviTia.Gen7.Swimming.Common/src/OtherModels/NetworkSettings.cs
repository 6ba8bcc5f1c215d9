/*
 * Holds one device's IPv4 network configuration as dotted strings, plus four state flags and a MAC
 * address, and converts it to and from a fixed binary layout. FromBinary decodes the layout into a
 * new instance through the public setters. ToBinary writes the same layout back, so the two must
 * change together. Each address setter validates the value and records a resource message in the
 * base class's ErrorsContainer on failure, but still stores the value. ValidateAllSettings re-runs
 * those checks for the five addresses, or clears their errors when the settings are dynamic.
 */
namespace LanviTia.Gen7.Swimming.Common.OtherModels
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Text;
    using BaseClasses;
    using Properties;

    public class NetworkSettings : ModelBase
    {
        private string _defaultGateway;
        private string _ipAddress;
        private bool _isConnected;
        private bool _isDynamic;
        private bool _isOnline;
        private bool _isStatic;
        /// <summary>
        /// Stored as raw bytes with its length carried in the binary header, so the array can be
        /// any length that fits in one byte.
        /// </summary>
        private byte[] _macAddress;
        private string _nameServer1;
        private string _nameServer2;
        private string _subnetMask;

        public NetworkSettings()
        {
            // Default of 8 zero bytes. FromBinary leaves this in place when it rejects its input,
            // and ToBinary writes a length byte of 8 for it.
            MacAddress = new byte[8];
        }

        public string DefaultGateway
        {
            get { return _defaultGateway; }
            set
            {
                // Skips validation and SetProperty when the value is unchanged, so assigning the
                // same value leaves any existing error entry for the property in place.
                if (value == _defaultGateway)
                {
                    return;
                }

                // CallerMemberName supplies "DefaultGateway" here. ValidateIpAddress uses that
                // name as the error key and to look up the Required attribute. An invalid value is
                // still stored on the next line.
                ValidateIpAddress(value);
                SetProperty(ref _defaultGateway, value);
            }
        }

        /// <summary>
        /// The setter does not enforce Required by itself. ValidateIpAddress reads it by
        /// reflection, so an empty IpAddress is reported as an error while the optional addresses
        /// accept empty.
        /// </summary>
        [Required]
        public string IpAddress
        {
            get { return _ipAddress; }
            set
            {
                if (value == _ipAddress)
                {
                    return;
                }

                ValidateIpAddress(value);
                SetProperty(ref _ipAddress, value);
            }
        }

        public bool IsConnected
        {
            get { return _isConnected; }
            set { SetProperty(ref _isConnected, value); }
        }

        public bool IsDynamic
        {
            get { return _isDynamic; }
            set { SetProperty(ref _isDynamic, value); }
        }

        public bool IsOnline
        {
            get { return _isOnline; }
            set { SetProperty(ref _isOnline, value); }
        }

        public bool IsStatic
        {
            get { return _isStatic; }
            set { SetProperty(ref _isStatic, value); }
        }

        public byte[] MacAddress
        {
            get { return _macAddress; }
            set { SetProperty(ref _macAddress, value); }
        }

        public string NameServer1
        {
            get { return _nameServer1; }
            set
            {
                if (value == _nameServer1)
                {
                    return;
                }

                ValidateIpAddress(value);
                SetProperty(ref _nameServer1, value);
            }
        }

        public string NameServer2
        {
            get { return _nameServer2; }
            set
            {
                if (value == _nameServer2)
                {
                    return;
                }

                ValidateIpAddress(value);
                SetProperty(ref _nameServer2, value);
            }
        }

        [Required]
        public string SubnetMask
        {
            get { return _subnetMask; }
            set
            {
                if (value == _subnetMask)
                {
                    return;
                }

                ValidateIpAddress(value);
                SetProperty(ref _subnetMask, value);
            }
        }

        private static string CreateIPv4(int ip)
        {
            var part1 = (ip & 0xff000000) >> 24;
            var part2 = (ip & 0x00ff0000) >> 16;
            var part3 = (ip & 0x0000ff00) >> 8;
            var part4 = ip & 0x000000ff;

            return string.Format("{0}.{1}.{2}.{3}", part1, part2, part3, part4);
        }

        public static NetworkSettings FromBinary(List<byte> b)
        {
            var arr = b.ToArray();
            var result = new NetworkSettings();
            // Accepts the buffer only when it holds the 26-byte header, the leading version byte
            // is at least 1, and enough bytes follow for the MAC length given in byte 25;
            // otherwise a default instance is returned. For example, a 34-byte buffer with byte 25
            // set to 8 passes.
            if (b.Count >= 26 && b[0] >= 1 && b.Count - 26 >= b[25])
            {
                // Each address is four bytes in BitConverter's machine byte order, matching
                // ToBinary, at offsets 1, 5, 9, 13 and 17.
                var ip = BitConverter.ToInt32(arr, 1);
                if (ip != 0)
                {
                    result.IpAddress = CreateIPv4(ip);
                }

                var subnetMask = BitConverter.ToInt32(arr, 5);
                if (subnetMask != 0)
                {
                    result.SubnetMask = CreateIPv4(subnetMask);
                }

                var gw = BitConverter.ToInt32(arr, 9);
                if (gw != 0)
                {
                    result.DefaultGateway = CreateIPv4(gw);
                }

                var ns1 = BitConverter.ToInt32(arr, 13);
                if (ns1 != 0)
                {
                    result.NameServer1 = CreateIPv4(ns1);
                }

                var ns2 = BitConverter.ToInt32(arr, 17);
                if (ns2 != 0)
                {
                    result.NameServer2 = CreateIPv4(ns2);
                }

                // The flags sit at offsets 21 to 24, and only a byte of exactly 1 counts as true.
                result.IsDynamic = b[21] == 1;
                result.IsStatic = b[22] == 1;
                result.IsOnline = b[23] == 1;
                result.IsConnected = b[24] == 1;
                var macAddrSize = b[25];
                result.MacAddress = new byte[macAddrSize];
                // Copies exactly macAddrSize bytes starting at offset 26; any bytes after that are
                // ignored.
                Array.Copy(b.ToArray(), 26, result.MacAddress, 0, macAddrSize);
            }

            return result;
        }

        /// <summary>
        /// Packs a dotted address into an int with the first octet in the high byte, the inverse of
        /// CreateIPv4. Null, blank, a count of parts other than four, or any part outside 0 to 255
        /// all give 0, which FromBinary reads back as unset.
        /// </summary>
        private static int ParseIPv4(string ipString)
        {
            if (string.IsNullOrWhiteSpace(ipString))
            {
                return 0;
            }

            var bits = ipString.Split('.');

            if (bits.Length != 4)
            {
                return 0;
            }

            try
            {
                var parsedBits = bits.Select(byte.Parse).ToList();

                return (parsedBits[0] << 24) | (parsedBits[1] << 16) | (parsedBits[2] << 8) | parsedBits[3];
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public List<byte> ToBinary()
        {
            // Version byte, which FromBinary requires to be at least 1.
            var x = new List<byte>
            {
                0x01
            };

            x.AddRange(BitConverter.GetBytes(ParseIPv4(IpAddress)));
            x.AddRange(BitConverter.GetBytes(ParseIPv4(SubnetMask)));
            x.AddRange(BitConverter.GetBytes(ParseIPv4(DefaultGateway)));
            x.AddRange(BitConverter.GetBytes(ParseIPv4(NameServer1)));
            x.AddRange(BitConverter.GetBytes(ParseIPv4(NameServer2)));
            x.Add((byte)(IsDynamic ? 1 : 0));
            x.Add((byte)(IsStatic ? 1 : 0));
            x.Add((byte)(IsOnline ? 1 : 0));
            x.Add((byte)(IsConnected ? 1 : 0));
            // The length byte comes before the MAC so FromBinary knows how many bytes to copy. The
            // total size is 26 plus the MAC length, for example 34 for the default.
            x.Add((byte)MacAddress.Length);
            x.AddRange(MacAddress);
            return x;
        }

        public override string ToString()
        {
            // In dynamic mode the address values are left out of the text.
            if (IsDynamic)
            {
                return "NetSet: DHCP";
            }

            return "NetSet: " + IpAddress +
                   ", " + SubnetMask +
                   ", " + DefaultGateway +
                   ", " + NameServer1 +
                   ", " + NameServer2;
        }

        /// <summary>
        /// Passes explicit property names because CallerMemberName would otherwise supply this
        /// method's name. In dynamic mode the addresses are not checked, and earlier errors are
        /// only cleared.
        /// </summary>
        public void ValidateAllSettings()
        {
            if (IsDynamic)
            {
                ErrorsContainer.ClearErrors(nameof(IpAddress));
                ErrorsContainer.ClearErrors(nameof(SubnetMask));
                ErrorsContainer.ClearErrors(nameof(DefaultGateway));
                ErrorsContainer.ClearErrors(nameof(NameServer1));
                ErrorsContainer.ClearErrors(nameof(NameServer2));
            }
            else
            {
                ValidateIpAddress(IpAddress, nameof(IpAddress));
                ValidateIpAddress(SubnetMask, nameof(SubnetMask));
                ValidateIpAddress(DefaultGateway, nameof(DefaultGateway));
                ValidateIpAddress(NameServer1, nameof(NameServer1));
                ValidateIpAddress(NameServer2, nameof(NameServer2));
            }
        }

        private void ValidateIpAddress(string value, [CallerMemberName] string propertyName = null)
        {
            // Clearing first means a value that is now valid removes an earlier error.
            ErrorsContainer.ClearErrors(propertyName);
            // propertyName must name a public property of NetworkSettings, because the Required
            // lookup goes through that property.
            var isRequired = typeof(NetworkSettings).GetRuntimeProperty(propertyName).GetCustomAttribute(typeof(RequiredAttribute)) as RequiredAttribute;
            if (ValidateIPv4(value, isRequired != null))
            {
                return;
            }
            this.ErrorsContainer.SetErrors(propertyName, new List<ValidationResult> { new ValidationResult(Resources.UnableToParseSet) });
        }

        private bool ValidateIPv4(string ipString, bool required)
        {
            // Removes the dots so that input such as "..." counts as empty: it is rejected when
            // required and accepted when optional.
            var empty = ipString?.Replace(".", string.Empty, StringComparison.OrdinalIgnoreCase);
            if (required)
            {
                if (string.IsNullOrWhiteSpace(empty))
                {
                    return false;
                }
            }
            else if (string.IsNullOrWhiteSpace(empty))
            {
                return true;
            }

            var bits = ipString.Split('.');

            return bits.Length == 4 && bits.All(r => byte.TryParse(r, out var _));
        }
    }
}
