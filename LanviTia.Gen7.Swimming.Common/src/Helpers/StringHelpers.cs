using System.Collections.Generic;
using System.Linq;

namespace LanviTia.Gen7.Swimming.Common.Helpers
{
    /// <summary>
    /// String helpers shared by the swimming parts.
    /// </summary>
    public static partial class StringHelpers
    {
        /// <summary>
        /// Two upper-case hex digits per byte, in order: { 0x0A, 0xFF } gives "0AFF"; null gives "".
        /// </summary>
        public static string ToHexString(this IEnumerable<byte> bytes)
        {
            return string.Concat(bytes?.Select(b => b.ToString("X2")) ?? []);
        }

        /// <summary>
        /// Two upper-case hex digits per byte with the separator between bytes: { 0x0A, 0xFF } and
        /// ' ' give "0A FF".
        /// </summary>
        public static string ToHexString(this IEnumerable<byte> bytes, char separator)
        {
            return string.Join(separator.ToString(), bytes.Select(b => b.ToString("X2")));
        }
    }
}
