/*
 * Holds the state of one Wi-Fi network and packs it into a versioned byte list and back. ToBinary
 * writes version 1, and FromBinary reads the same layout: a version byte, four flag bytes and a
 * 4-byte signal strength. Then come the SSID and the password, each as a 4-byte length followed by
 * UTF-8 bytes. The 4-byte values go through BitConverter, so byte order follows the host on both
 * sides. ServiceName is not part of the binary form.
 */
using System;
using System.Collections.Generic;
using LanviTia.Gen7.Swimming.Common.BaseClasses;

namespace LanviTia.Gen7.Swimming.Common.OtherModels
{
    public class SsidInfo : ModelBase
    {
        private string _encryptedPassword;

        private bool _isConfigured;

        private bool _isConnected;

        private bool _isOnline;

        private bool _isSecured;

        private int _signalStrength;

        private string _ssidName;

        public string EncryptedPassword
        {
            get => _encryptedPassword;
            set => SetProperty(ref _encryptedPassword, value);
        }

        public bool IsConfigured
        {
            get => _isConfigured;
            set => SetProperty(ref _isConfigured, value);
        }

        public bool IsConnected
        {
            get => _isConnected;
            set => SetProperty(ref _isConnected, value);
        }

        public bool IsOnline
        {
            get => _isOnline;
            set => SetProperty(ref _isOnline, value);
        }

        public bool IsSecured
        {
            get => _isSecured;
            set => SetProperty(ref _isSecured, value);
        }

        public string ServiceName { get; set; }

        public int SignalStrength
        {
            get => _signalStrength;
            set => SetProperty(ref _signalStrength, value);
        }

        public string SsidName
        {
            get => _ssidName;
            set => SetProperty(ref _ssidName, value);
        }

        /// <summary>
        /// Offsets follow ToBinary: flags at 1 to 4, signal strength at 5, SSID length at 9, SSID
        /// at 13, password length at 13+n and password at 17+n, where n is the SSID byte count. For
        /// example, SSID "abc" puts the password length at 16.
        /// </summary>
        public static SsidInfo FromBinary(List<byte> b)
        {
            var bArr = b.ToArray();

            var ssidInfo = new SsidInfo();

            // A first byte of 0 yields a default SsidInfo, and an empty list throws on b[0].
            if (b[0] >= 1) // only version 1 defined at this time
            {
                // A flag is true only when its byte is exactly 1.
                ssidInfo.IsSecured = b[1] == 1;
                ssidInfo.IsConnected = b[2] == 1;
                ssidInfo.IsOnline = b[3] == 1;
                ssidInfo.IsConfigured = b[4] == 1;

                ssidInfo.SignalStrength = BitConverter.ToInt32(bArr, 5);

                var ssidStrLength = BitConverter.ToInt32(bArr, 9);

                // A length of 0 leaves the string null, so an empty or null SsidName comes back as
                // null.
                if (ssidStrLength > 0)
                {
                    ssidInfo.SsidName = System.Text.Encoding.UTF8.GetString(bArr, 13, ssidStrLength);
                }

                var passwordStrLength = BitConverter.ToInt32(bArr, 13 + ssidStrLength);

                if (passwordStrLength > 0)
                {
                    ssidInfo.EncryptedPassword = System.Text.Encoding.UTF8.GetString(bArr, 17 + ssidStrLength, passwordStrLength);
                }
            }

            return ssidInfo;
        }

        public List<byte> ToBinary()
        {
            var retVal = new List<byte>();

            // message version
            retVal.Add(1);

            retVal.Add((byte)(IsSecured ? 1 : 0));

            retVal.Add((byte)(IsConnected ? 1 : 0));

            retVal.Add((byte)(IsOnline ? 1 : 0));

            retVal.Add((byte)(IsConfigured ? 1 : 0));

            retVal.AddRange(BitConverter.GetBytes(SignalStrength));

            var ssidNameArr = System.Text.Encoding.UTF8.GetBytes(SsidName ?? string.Empty);

            retVal.AddRange(BitConverter.GetBytes(ssidNameArr.Length));

            retVal.AddRange(ssidNameArr);

            // string length
            if (string.IsNullOrWhiteSpace(EncryptedPassword))
            {
                // Blank or whitespace-only passwords are written as length 0 with no bytes, so
                // FromBinary returns them as null.
                retVal.AddRange(BitConverter.GetBytes(0));
            }
            else
            {
                var pwdStrArr = System.Text.Encoding.UTF8.GetBytes(EncryptedPassword);

                retVal.AddRange(BitConverter.GetBytes(pwdStrArr.Length));

                retVal.AddRange(pwdStrArr);
            }

            return retVal;
        }
    }
}
