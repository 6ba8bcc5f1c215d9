using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Welvanix.DisplayLink.Inputs.SelreRen;
using Welvanix.DisplayLink.Interfaces.DataInput;
using Welvanix.DisplayLink.Interfaces.Inputs;
using Xunit;

namespace Plugins.Tests
{
    /// <summary>
    /// 039's serial parser (behind SelreRen's key gate): scrambled enhanced-protocol packets in,
    /// formatted scoreboard values out.
    /// </summary>
    public class EnhancedScoreboardParserTests
    {
        private const byte Bad = 0xFF;

        public static IEnumerable<object[]> Cases()
        {
            // name, packets (header + digit/value pairs; a leading Bad spoils that packet's checksum),
            // code, format, module, first digit, digit count, decimal point position, expected text
            yield return new object[] { "digit values", new[] { new byte[] { 0x81, 0, (byte)'1', 1, (byte)'2' } },
                "MSD_WP_HomeScore", TemplateDataFormat.Number, 1, 0, 2, -1, "12" };
            yield return new object[] { "time on module 0", new[] { new byte[] { 0x80, 0, (byte)'1', 1, (byte)'2', 2, (byte)'3', 3, (byte)'4' } },
                "MSD_WP_GameTime", TemplateDataFormat.ColonNumber, 0, 0, 4, -1, "12:34" };
            yield return new object[] { "lit decimal point", new[] { new byte[] { 0x83, 0, (byte)'1', 0x41, (byte)'2', 2, (byte)'5' } },
                "MSD_X_Decimal", TemplateDataFormat.DecimalPointNumber, 3, 0, 3, 1, "12.5" };
            yield return new object[] { "bad checksum drops the packet", new[] { new byte[] { 0x81, 0, (byte)'1', 1, (byte)'2' }, new byte[] { Bad, 0x81, 0, (byte)'3', 1, (byte)'4' } },
                "MSD_WP_HomeScore", TemplateDataFormat.Number, 1, 0, 2, -1, "12" };
            yield return new object[] { "water polo command, taken at the next header", new[] { new byte[] { 0x85, 0x1F, 0x05, 0x15 }, new byte[] { 0x81, 0, (byte)'1' } },
                "MSD_HIDDEN_SPORT", TemplateDataFormat.PlainNumber, 1, 0, 1, -1, "WaterPolo" };
        }

        [Theory]
        [MemberData(nameof(Cases))]
        public void Packets_are_descrambled_checked_and_formatted(string name, byte[][] packets, string code,
            TemplateDataFormat format, int module, int startDigit, int digitCount, int decimalPoint, string expected)
        {
            var scoreboard = new WelvanixEnhancedScoreboard(string.Empty);
            var keys = (uint[])typeof(WelvanixEnhancedScoreboard)
                .GetField("_mappings", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(scoreboard);

            foreach (var packet in packets)
            {
                var spoil = packet[0] == Bad;
                scoreboard.ReceiveBytes(Scramble(Frame(spoil ? packet.Skip(1).ToArray() : packet, spoil), keys));
            }

            var item = new TemplateDataItem(name, false, "WaterPolo", string.Empty, false, module, startDigit, digitCount, format)
            {
                DecimalPointPosition = decimalPoint
            };
            Assert.Equal(expected, scoreboard.GetDataItem(0, code, null, null, null, item));
        }

        [Fact]
        public void Data_received_on_a_closed_port_reads_nothing()
        {
            var scoreboard = new WelvanixEnhancedScoreboard(string.Empty);
            var dataReceived = typeof(WelvanixEnhancedScoreboard).GetMethod("DataRcvd", BindingFlags.Instance | BindingFlags.NonPublic);

            dataReceived.Invoke(scoreboard, new object[] { null, null });
        }

        [Fact]
        public void Prefix_text_and_a_packed_items_repeat_pattern_survive_a_save_and_load()
        {
            var digit = new DataItem { ItemType = DataItemType.DigitDataItem, DefaultValue = "0", PrefixText = "P" };
            var packed = new DataItem { ItemType = DataItemType.PackedDigitDataItem,
                RepeatPattern = new RepeatPattern { RepeatMode = RepeatMode.ByDigitOffset, DigitOffset = 4 } };

            Assert.Equal("P", DataItem.LoadFromXml(digit.ToXml()).PrefixText);
            var pattern = DataItem.LoadFromXml(packed.ToXml()).RepeatPattern;
            Assert.Equal(RepeatMode.ByDigitOffset, pattern.RepeatMode);
            Assert.Equal(4, pattern.DigitOffset);
        }

        /// <summary>
        /// header, length, data, then the low 7 bits of the byte sum of all of them.
        /// </summary>
        private static byte[] Frame(byte[] packet, bool spoilChecksum)
        {
            var framed = new List<byte> { packet[0], (byte)(packet.Length - 1) };
            framed.AddRange(packet.Skip(1));
            var checksum = (byte)(framed.Aggregate(0, (sum, b) => sum + b) & 0x7F);
            framed.Add(spoilChecksum ? (byte)((checksum + 1) & 0x7F) : checksum);
            return framed.ToArray();
        }

        /// <summary>
        /// The protocol's scrambling, as the controller applies it: the header picks a key word by
        /// its low 5 bits; the length is XORed with the key's low 7 bits, and data byte n with the
        /// key rotated by length * n bits (right for odd headers, left for even).
        /// </summary>
        private static byte[] Scramble(byte[] framed, uint[] keys)
        {
            var header = framed[0];
            var key = keys[header & 0x1F];
            var length = framed[1];
            var output = new byte[framed.Length];
            output[0] = header;
            output[1] = (byte)(length ^ (key & 0x7F));
            for (var n = 1; n < framed.Length - 1; n++)
            {
                var rotated = header % 2 == 1 ? key.RotateRight(length * n) : key.RotateLeft(length * n);
                output[n + 1] = (byte)(framed[n + 1] ^ rotated.GetLowest7F());
            }

            return output;
        }
    }
}
