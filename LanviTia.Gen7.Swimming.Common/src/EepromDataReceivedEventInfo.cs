/*
 * Record of address, location and bytes; Data equality uses the list's own Equals, not a
 * byte-by-byte comparison.
 */
using System.Collections.Generic;

namespace LanviTia.Gen7.Swimming.Common
{
    public record EepromDataReceivedEventInfo(byte Address, ushort Location, IList<byte> Data);
}
