/*
 * Wraps the WELVANIX enhanced scoreboard protocol. Each command the wrapped protocol builds,
 * except scrolling, is split into packets. Each packet gets a length byte and a 7-bit checksum,
 * and the result passes through a Mapper before it is returned. Baud rate, parity, capabilities
 * and leaderboard slots are read straight from the wrapped protocol, and module mappings are
 * forwarded to it.
 */
using System.Collections.Generic;
using System.Linq;
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Interfaces;
using LanviTia.Gen7.Diving.Common.Models;
using LanviTia.Gen7.Diving.Common.Properties;
using LanviTia.Gen7.Diving.Common.Settings;
using LanviTia.Gen7.Diving.SharedData;

namespace LanviTia.Gen7.Diving.Common.Protocols
{
    /// <summary>
    /// Describes the encrypted WELVANIX Enhanced Scoreboard protocol for Gen7
    /// </summary>
    public class WelvanixEnhancedScoreboardProtocolEncrypted : IScoreboardProtocol
    {
        /// <summary>
        /// Produces the raw, unpacketized command bytes that every packetized method here starts
        /// from.
        /// </summary>
        private readonly WelvanixEnhancedScoreboardProtocol _baseProtocol;
        /// <summary>
        /// Applied to the full packetized stream as the final step of Packetize.
        /// </summary>
        private readonly Mapper _mapper;
       
        public WelvanixEnhancedScoreboardProtocolEncrypted()
        {
            _mapper = new Mapper();
            _baseProtocol = new WelvanixEnhancedScoreboardProtocol();
        }

        public string Name => Resources.WelvanixEnhancedScoreboard;
        public int BaudRate => _baseProtocol.BaudRate;
        public string Parity => _baseProtocol.Parity;
        public bool IsDefault => _baseProtocol.IsDefault;

        public bool CanScroll => _baseProtocol.CanScroll;
        public int? LeaderboardSlots => _baseProtocol.LeaderboardSlots;
        public bool RequiresRegularUpdates => _baseProtocol.RequiresRegularUpdates;

        public IList<byte> ScrollLeaderboard(int startPosition, DiverSortOrder sortOrder, int count)
        {
            // Scrolling is not passed to the wrapped protocol; an empty list is returned.
            return new byte[0];
        }

        public IList<byte> SendDiveResult(Dive dive)
        {
            return Packetize(_baseProtocol.SendDiveResult(dive));
        }

        public IList<byte> UpdateLeaderboard(DivingEvent divingEvent, DiverSortOrder sortOrder, DivingSettings settings)
        {
            return Packetize(_baseProtocol.UpdateLeaderboard(divingEvent, sortOrder, settings));
        }

        public IList<byte> ClearScoreboard()
        {
            return Packetize(_baseProtocol.ClearScoreboard());
        }

        public IList<byte> ClearLeaderboard()
        {
            return Packetize(_baseProtocol.ClearLeaderboard());
        }

        public IList<byte> SendTimeOfDay(string timeString)
        {
            return Packetize(_baseProtocol.SendTimeOfDay(timeString));
        }

        public IList<byte> SetLowIntensity()
        {
            return Packetize(_baseProtocol.SetLowIntensity());
        }

        public IList<byte> SetHighIntensity()
        {
            return Packetize(_baseProtocol.SetHighIntensity());
        }

        public void SetModuleMappings(IDictionary<int, int?> mappings)
        {
            _baseProtocol.SetModuleMappings(mappings);
        }

        public bool SupportsRemapping => _baseProtocol.SupportsRemapping;

        public IList<byte> ShowMappings(IDictionary<int, int?> mappings, DivingSettings settings)
        {
            return Packetize(_baseProtocol.ShowMappings(mappings,settings));
        }

        /// <summary>
        /// Groups the raw bytes into packets and closes each one when the next start byte arrives.
        /// For example, 0x81, 0x10, 0x20 becomes 0x81, 0x02, 0x10, 0x20, 0x33, because the sum
        /// 0x81+0x02+0x10+0x20 is 0xB3 and masking it gives 0x33. A packet holding only its start
        /// byte and placeholder is not closed on its own.
        /// </summary>
        private IList<byte> Packetize(IList<byte> data)
        {
            var output = new List<byte>();
            var packetBytes = new List<byte>();
            foreach (var item in data)
            {
                // A byte with the high bit set marks the start of a packet, and all other bytes
                // are data.
                if (item >= 0x80)
                {
                    // Start a new packet
                    if (packetBytes.Count > 2)
                    {
                        // The current packet has meat
                        var length = (byte)(packetBytes.Count - 2);
                        // Length counts only the data bytes after the start byte and placeholder,
                        // and the cast wraps it above 255.
                        packetBytes[1] = length;
                        var sum = (byte)packetBytes.Sum(x=>x);
                        // The sum covers the start, length and data bytes and is cut to a byte,
                        // then to 7 bits, so the checksum can never look like a start byte.
                        packetBytes.Add((byte)(sum & 0x7f));
                        output.AddRange(packetBytes);
                        packetBytes.Clear();
                    }

                    packetBytes.Add(item);
                    // Placeholder for the length, which is filled in when the packet is closed.
                    packetBytes.Add(0);
                }
                else
                {
                    packetBytes.Add(item);
                }
            }

            // Take care of the last packet
            if (packetBytes.Count > 2)
            {
                // The current packet has meat
                var length = (byte)(packetBytes.Count - 2);
                // No later start byte closes the last packet, so it is closed here the same way.
                packetBytes[1] = length;
                var sum = (byte)packetBytes.Sum(x => x);
                packetBytes.Add((byte)(sum & 0x7f));
                output.AddRange(packetBytes);
                packetBytes.Clear();
            }
            // Mapping runs once over the whole stream, after every checksum has been computed on
            // the unmapped bytes.
            return _mapper.MapArray(output);
        }

    }
}
