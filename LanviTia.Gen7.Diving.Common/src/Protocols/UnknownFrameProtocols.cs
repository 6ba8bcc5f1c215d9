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
    /// Base of the scoreboard protocols that the output devices offer (031 ComPort, SerialExtender)
    /// but whose frames are in no file of the repository: they can be chosen, and every message
    /// throws NotSupportedException rather than send invented bytes. The line settings are not in
    /// the repository either; SerialPort's defaults (9600 baud, no parity) stand for them.
    /// </summary>
    public abstract class UnknownFrameScoreboardProtocol : IScoreboardProtocol
    {
        public abstract string Name { get; }
        public int BaudRate => 9600;
        public string Parity => "None";
        public bool IsDefault => false;
        public bool CanScroll => false;
        public int? LeaderboardSlots => null;
        public bool RequiresRegularUpdates => false;
        public bool SupportsRemapping => false;

        private NotSupportedException FramesNotKnown() =>
            new($"The frames of the {Name} protocol are not in the repository.");

        public IList<byte> ScrollLeaderboard(int startPosition, DiverSortOrder sortOrder, int count) => throw FramesNotKnown();
        public IList<byte> SendDiveResult(Dive dive) => throw FramesNotKnown();
        public IList<byte> UpdateLeaderboard(DivingEvent divingEvent, DiverSortOrder sortOrder, DivingSettings settings) => throw FramesNotKnown();
        public IList<byte> ClearScoreboard() => throw FramesNotKnown();
        public IList<byte> ClearLeaderboard() => throw FramesNotKnown();
        public IList<byte> SendTimeOfDay(string timeString) => throw FramesNotKnown();
        public IList<byte> SetLowIntensity() => throw FramesNotKnown();
        public IList<byte> SetHighIntensity() => throw FramesNotKnown();
        public void SetModuleMappings(IDictionary<int, int?> mappings) { }
        public IList<byte> ShowMappings(IDictionary<int, int?> mappings, DivingSettings settings) => throw FramesNotKnown();
    }

    public class NorrevoStandardScoreboardProtocol : UnknownFrameScoreboardProtocol
    {
        public override string Name => Resources.WelvanixStandardScoreboard;
    }

    public class WelvanixDisplayLinkLeaderboardProtocol : UnknownFrameScoreboardProtocol
    {
        public override string Name => Resources.WelvanixDisplayLinkScoreboard;
    }

    /// <summary>Another maker's board, offered only with the alternate-scoreboard licence (as Omega).</summary>
    public class DaktronicsRtdScoreboardProtocol : UnknownFrameScoreboardProtocol, IScoreboardProtocolLicensed
    {
        public override string Name => Resources.DakRtdScoreboard;
    }
}
