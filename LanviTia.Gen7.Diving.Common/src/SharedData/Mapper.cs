using System.Collections.Generic;
using System.Globalization;
using System.Numerics;

namespace LanviTia.Gen7.Diving.SharedData
{
    /// <summary>
    /// The scramble of the WELVANIX enhanced scoreboard line: the exact inverse of the display's
    /// de-scrambler (039 WelvanixEnhancedScoreboard.RemapByte), with the same 32 key words.
    /// A header byte (0x80 and up) passes unchanged and selects key word header &amp; 0x1F and the
    /// rotation direction (right for odd headers, left for even). The length byte after it is
    /// XORed with the low 7 bits of the key; every later byte n of the packet (the checksum too)
    /// with the low 7 bits of the key rotated by length × n bits.
    /// </summary>
    public class Mapper
    {
        // The display's four key strings, joined in the order 2, 1, 4, 3 as it joins them.
        private const string DigitMapping1 = "178C9A44414B16BC351AE48C30EA2D3839F009BCBC7F3AE4DECACED82AA0D794";
        private const string DigitMapping2 = "F37C65B454BD061AC3E2161EEBB26E8EEC95883E5CAB118EF3D7D3ACC6DA3754";
        private const string DigitMapping3 = "FB0805F6E18DC550B61F577EC4FAEF9C9395C310EF23508067C46C28843F4A36";
        private const string DigitMapping4 = "7A02E6B088BA6B4EA63D2E4463E1780A574169B4D0258F42023E04D0D0D19CF6";

        private readonly uint[] _mappings = new uint[32];

        public Mapper()
        {
            var combined = DigitMapping2 + DigitMapping1 + DigitMapping4 + DigitMapping3;
            for (var i = 0; i < 16; i++)
            {
                // Words 0-15 fill the odd slots and words 16-31 the even slots.
                _mappings[i * 2 + 1] = uint.Parse(combined.Substring(i * 8, 8), NumberStyles.HexNumber);
                _mappings[i * 2] = uint.Parse(combined.Substring(i * 8 + 128, 8), NumberStyles.HexNumber);
            }
        }

        /// <summary>Scrambles a stream of packets (header, length, data, checksum).</summary>
        public IList<byte> MapArray(IList<byte> data)
        {
            var output = new List<byte>(data.Count);
            uint key = 0;
            var isOdd = false;
            var count = 0;
            var length = 0;
            foreach (var item in data)
            {
                if (item > 0x7F)
                {
                    key = _mappings[item & 0x1F];
                    isOdd = item % 2 == 1;
                    count = 0;
                    output.Add(item);
                    continue;
                }

                if (count == 0)
                {
                    length = item;
                    output.Add((byte)(item ^ (key & 0x7F)));
                    count++;
                    continue;
                }

                var rotation = (length * count) % 32;
                var rotated = isOdd ? BitOperations.RotateRight(key, rotation) : BitOperations.RotateLeft(key, rotation);
                output.Add((byte)(item ^ (rotated & 0x7F)));
                count++;
            }
            return output;
        }

        /// <summary>
        /// The RS-232 unlock answer for one byte of a hub's challenge. The unlock is a licensed
        /// feature (IFeatureToggle.Is232UnlockAvailable) and its mapping is not in the repository,
        /// so no answer is made.
        /// </summary>
        public static byte MapAtLocation(byte value, int index, int position, int location) =>
            throw new System.NotSupportedException("The RS-232 unlock mapping is not in the repository.");
    }
}
