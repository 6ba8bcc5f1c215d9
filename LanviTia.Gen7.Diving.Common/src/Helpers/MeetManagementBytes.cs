using System;
using System.Text;

namespace LanviTia.Gen7.Diving.Common.Helpers
{
    /// <summary>
    /// Reads the fixed fields of a meet-management packet (031 DivingMeetManagement): text fields
    /// padded with spaces, scores as little-endian words in hundredths, degrees of difficulty as
    /// one byte in tenths.
    /// </summary>
    public static class MeetManagementBytes
    {
        /// <summary>A text field (UTF-8); NUL padding is dropped, space padding is left to the caller.</summary>
        public static string ExtractString(this byte[] data, int offset, int length) =>
            Encoding.UTF8.GetString(data, offset, length).TrimEnd('\0');

        /// <summary>
        /// A protocol 1/2 text field (7-bit): the high bit of a byte is a flag (on the first byte
        /// of a name it marks a cut diver), so it is dropped.
        /// </summary>
        public static string ExtractStringProtocol1(this byte[] data, int offset, int length)
        {
            var chars = new char[length];
            for (var i = 0; i < length; i++)
            {
                chars[i] = (char)(data[offset + i] & 0x7F);
            }

            return new string(chars).TrimEnd('\0');
        }

        /// <summary>A score: two bytes, low first, in hundredths; 0x30 0x75 gives 300.00.</summary>
        public static decimal ExtractDecimal(this byte[] data, int offset) =>
            (data[offset] | (data[offset + 1] << 8)) / 100m;

        /// <summary>A degree of difficulty: one byte in tenths; 32 gives 3.2.</summary>
        public static decimal ExtractSingleDecimal(this byte[] data, int offset) =>
            data[offset] / 10m;

        /// <summary>The 2-bit position code of a dive number: 0 to 3 give A (straight) to D (free).</summary>
        public static char DiveBitFieldToChar(this int positionCode) =>
            positionCode is >= 0 and <= 3
                ? (char)('A' + positionCode)
                : throw new ArgumentOutOfRangeException(nameof(positionCode));
    }
}
