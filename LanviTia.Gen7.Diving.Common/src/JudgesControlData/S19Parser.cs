using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace LanviTia.JudgesControlData
{
    /// <summary>
    /// A firmware image read from a Motorola S-record file (.s19): the data bytes of the S1, S2
    /// and S3 records, in address order, cut into packets of PacketSize bytes for the update.
    /// Records whose checksum does not match are refused (InvalidDataException).
    /// </summary>
    public class S19Parser
    {
        private readonly SortedDictionary<long, byte> _image = new SortedDictionary<long, byte>();
        private int _packetSize = 32;

        public S19Parser(string fileName)
            : this(File.ReadAllLines(fileName))
        {
        }

        public S19Parser(IEnumerable<string> lines)
        {
            foreach (var line in lines.Select(l => l.Trim()).Where(l => l.Length > 0))
            {
                ParseRecord(line);
            }
        }

        /// <summary>The data bytes in address order.</summary>
        public IReadOnlyList<byte> Data => _image.Values.ToList();

        /// <summary>Lowest address of the image; 0 when it is empty.</summary>
        public long StartAddress => _image.Count > 0 ? _image.Keys.First() : 0;

        /// <summary>Bytes per update packet (at least 1).</summary>
        public int PacketSize
        {
            get => _packetSize;
            set => _packetSize = value > 0 ? value : throw new ArgumentOutOfRangeException(nameof(value));
        }

        /// <summary>Packets needed for the whole image: 100 bytes in packets of 64 make 2.</summary>
        public int PacketCount => (_image.Count + PacketSize - 1) / PacketSize;

        /// <summary>Packet number <paramref name="index"/> (0-based); the last may be short.</summary>
        public IList<byte> GetPacket(int index) => _image.Values.Skip(index * PacketSize).Take(PacketSize).ToList();

        private void ParseRecord(string line)
        {
            if (line.Length < 4 || line[0] != 'S' || line.Length % 2 != 0)
            {
                throw new InvalidDataException($"Not an S-record: {line}");
            }

            var type = line[1];
            var bytes = Enumerable.Range(0, (line.Length - 2) / 2)
                .Select(i => byte.Parse(line.Substring(2 + i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture))
                .ToArray();

            // The count byte covers address, data and checksum; the checksum is the one's
            // complement of the low byte of the sum of count, address and data.
            if (bytes[0] != bytes.Length - 1)
            {
                throw new InvalidDataException($"Bad S-record length: {line}");
            }

            var sum = bytes.Take(bytes.Length - 1).Sum(b => b);
            if ((byte)~sum != bytes[bytes.Length - 1])
            {
                throw new InvalidDataException($"Bad S-record checksum: {line}");
            }

            var addressLength = type switch
            {
                '1' => 2,
                '2' => 3,
                '3' => 4,
                _ => 0
            };

            // Header (S0), count (S5/S6) and start-address (S7–S9) records carry no image data.
            if (addressLength == 0)
            {
                return;
            }

            long address = 0;
            for (var i = 1; i <= addressLength; i++)
            {
                address = (address << 8) | bytes[i];
            }

            for (var i = 1 + addressLength; i < bytes.Length - 1; i++)
            {
                _image[address++] = bytes[i];
            }
        }
    }
}
