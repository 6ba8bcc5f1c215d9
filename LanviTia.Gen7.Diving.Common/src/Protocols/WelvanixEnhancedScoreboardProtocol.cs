using System;
using System.Collections.Generic;
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Interfaces;
using LanviTia.Gen7.Diving.Common.Models;
using LanviTia.Gen7.Diving.Common.Properties;
using LanviTia.Gen7.Diving.Common.Settings;

namespace LanviTia.Gen7.Diving.Common.Protocols
{
    /// <summary>
    /// The WELVANIX enhanced scoreboard protocol, unscrambled (the Encrypted wrapper packetizes and
    /// scrambles it). What the files show of it is the line (115200 baud, no parity, as the
    /// display opens its port) and the module frame the display parses: a module byte
    /// (0x80 | module, 0x40 universal, 0x20 horn) followed by digit/value pairs (digit &amp; 0x1F,
    /// 0x40 decimal point, 0x20 segment-mapped; value = character code). Which modules and digits
    /// of a diving board show the dive, awards, totals or time of day is in no file, so the messages
    /// that would need that layout are not sent: they throw NotSupportedException.
    /// </summary>
    public class WelvanixEnhancedScoreboardProtocol : IScoreboardProtocol
    {
        private IDictionary<int, int?> _moduleMappings = new Dictionary<int, int?>();

        public string Name => Resources.WelvanixEnhancedScoreboard;
        public int BaudRate => 115200;
        public string Parity => "None";
        public bool IsDefault => false;
        public bool CanScroll => false;
        public int? LeaderboardSlots => 0;
        public bool RequiresRegularUpdates => false;
        public bool SupportsRemapping => true;

        /// <summary>
        /// One module's frame: the module byte, then a digit/value pair per character of text
        /// (a space is value 0, which the display shows blank). Channels are sent to the module
        /// mapped to them, when mapped.
        /// </summary>
        public IList<byte> BuildModuleFrame(int channel, string text)
        {
            var module = _moduleMappings.TryGetValue(channel, out var mapped) && mapped.HasValue ? mapped.Value : channel;
            var frame = new List<byte> { (byte)(0x80 | (module & 0x1F)) };
            for (var digit = 0; digit < text.Length && digit < 0x1F; digit++)
            {
                frame.Add((byte)digit);
                frame.Add(text[digit] == ' ' ? (byte)0 : (byte)(text[digit] & 0x7F));
            }
            return frame;
        }

        public void SetModuleMappings(IDictionary<int, int?> mappings)
        {
            _moduleMappings = mappings ?? new Dictionary<int, int?>();
        }

        private static NotSupportedException LayoutNotKnown() =>
            new("The diving module layout of the WELVANIX enhanced scoreboard is not in the repository.");

        public IList<byte> ScrollLeaderboard(int startPosition, DiverSortOrder sortOrder, int count) => Array.Empty<byte>();
        public IList<byte> SendDiveResult(Dive dive) => throw LayoutNotKnown();
        public IList<byte> UpdateLeaderboard(DivingEvent divingEvent, DiverSortOrder sortOrder, DivingSettings settings) => throw LayoutNotKnown();
        /// <summary>
        /// Blanks every digit (value 0) of each mapped module, or of all 32 modules when none is
        /// mapped: clearing needs no layout.
        /// </summary>
        public IList<byte> ClearScoreboard()
        {
            var modules = new List<int>();
            foreach (var mapped in _moduleMappings.Values)
            {
                if (mapped.HasValue && !modules.Contains(mapped.Value)) modules.Add(mapped.Value);
            }
            if (modules.Count == 0)
            {
                for (var module = 0; module < 32; module++) modules.Add(module);
            }

            var data = new List<byte>();
            foreach (var module in modules)
            {
                data.Add((byte)(0x80 | (module & 0x1F)));
                for (var digit = 0; digit < 0x1F; digit++)
                {
                    data.Add((byte)digit);
                    data.Add(0);
                }
            }
            return data;
        }

        /// <summary>The protocol has no leaderboard slots, so there is nothing to clear.</summary>
        public IList<byte> ClearLeaderboard() => Array.Empty<byte>();
        public IList<byte> SendTimeOfDay(string timeString) => throw LayoutNotKnown();
        public IList<byte> SetLowIntensity() => throw LayoutNotKnown();
        public IList<byte> SetHighIntensity() => throw LayoutNotKnown();

        /// <summary>Shows each channel's number on the module it is mapped to.</summary>
        public IList<byte> ShowMappings(IDictionary<int, int?> mappings, DivingSettings settings)
        {
            var data = new List<byte>();
            foreach (var mapping in mappings)
            {
                if (mapping.Value.HasValue)
                {
                    var frame = BuildModuleFrame(mapping.Key, mapping.Key.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    frame[0] = (byte)(0x80 | (mapping.Value.Value & 0x1F));
                    data.AddRange(frame);
                }
            }
            return data;
        }
    }
}
