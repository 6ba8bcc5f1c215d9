using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace LanviTia.Gen7.Swimming.RaceControlModule.Controllers;

/// <summary>
/// Small conversions the race-control and pace-clock controllers use for scoreboard text and the
/// pace-clock workout bytes.
/// </summary>
internal static class ControllerExtensions
{
    /// <summary>
    /// Exactly length characters: padded with spaces on the right or cut ("A" to 2 gives "A ").
    /// </summary>
    public static string ExactPad(this string str, int length)
    {
        str ??= string.Empty;
        return str.Length > length ? str.Substring(0, length) : str.PadRight(length);
    }

    /// <summary>
    /// A packed BCD byte as a number: 0x59 gives 59.
    /// </summary>
    public static int BcdToInt(this byte value) => (value >> 4) * 10 + (value & 0x0F);

    /// <summary>
    /// A number from 0 to 99 as a packed BCD byte: 59 gives 0x59.
    /// </summary>
    public static byte IntToBcd(this int value) => (byte)(((value / 10) % 10 << 4) | (value % 10));

    /// <summary>
    /// ASCII text of the bytes up to the first zero byte.
    /// </summary>
    public static string ByteListToAscii(this IEnumerable<byte> bytes) =>
        Encoding.ASCII.GetString(bytes.TakeWhile(b => b != 0).ToArray());

    /// <summary>
    /// The big-endian 32-bit value at index: { 0, 0, 0x01, 0x02 } at 0 gives 0x102.
    /// </summary>
    public static uint GetUIntFromArray(this IList<byte> data, int index) =>
        (uint)(data[index] << 24 | data[index + 1] << 16 | data[index + 2] << 8 | data[index + 3]);
}
