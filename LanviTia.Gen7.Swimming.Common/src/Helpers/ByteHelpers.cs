using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace LanviTia.Gen7.Swimming.Common.Helpers
{
    /// <summary>
    /// Byte helpers for the bus messages of the timer boards: words are sent high byte first.
    /// </summary>
    public static class ByteHelpers
    {
        /// <summary>
        /// High byte of a word: 0x1234 gives 0x12.
        /// </summary>
        public static byte Hi(this ushort value) => (byte)(value >> 8);

        /// <summary>
        /// Low byte of a word: 0x1234 gives 0x34.
        /// </summary>
        public static byte Lo(this ushort value) => (byte)(value & 0xFF);

        /// <summary>
        /// The big-endian word at index: { 0x12, 0x34 } at 0 gives 0x1234.
        /// </summary>
        public static ushort GetUShortFromArray(this IList<byte> data, int index) =>
            (ushort)((data[index] << 8) | data[index + 1]);

        /// <summary>
        /// A 12-bit reading sent as a big-endian word whose top four bits are flags: { 0xF1, 0x23 } gives 0x123.
        /// </summary>
        public static ushort GetUShort12FromArray(this IList<byte> data, int index) =>
            (ushort)(data.GetUShortFromArray(index) & 0x0FFF);

        /// <summary>
        /// The bytes as ASCII text; bytes above 0x7F read as '?'.
        /// </summary>
        public static string ToStringAscii(this IEnumerable<byte> data) => Encoding.ASCII.GetString(data.ToArray());

        /// <summary>
        /// Hex text, two digits per byte, to bytes: "0AFF" gives { 0x0A, 0xFF }. Throws FormatException on
        /// an odd length or a non-hex digit.
        /// </summary>
        public static byte[] ToByteArray(this string hex) => Convert.FromHexString(hex);
    }
}
