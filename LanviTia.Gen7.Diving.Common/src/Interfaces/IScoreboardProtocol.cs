/*
 * Each byte-building method returns the bytes for one display action as an IList<byte> without
 * sending them. That is the same type IScoreboardOutputDevice.Write takes, so the caller passes
 * the result on to a device. The remaining properties state the protocol's serial settings and
 * what it can do, such as scrolling or remapping. IScoreboardProtocolLicensed declares no members
 * of its own and works only as a marker type.
 */
using System.Collections.Generic;
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Models;
using LanviTia.Gen7.Diving.Common.Settings;

namespace LanviTia.Gen7.Diving.Common.Interfaces
{
    /// <summary>
    /// Encodes scoreboard data into the bytes a display understands.
    /// </summary>
    public interface IScoreboardProtocol
    {
        string Name { get; }
        int BaudRate { get; }
        string Parity { get; }
        bool IsDefault { get; }
        bool CanScroll { get; }
        int? LeaderboardSlots { get; }
        bool RequiresRegularUpdates { get; }
        bool SupportsRemapping { get; }

        IList<byte> ScrollLeaderboard(int startPosition, DiverSortOrder sortOrder, int count);
        IList<byte> SendDiveResult(Dive dive);
        IList<byte> UpdateLeaderboard(DivingEvent divingEvent, DiverSortOrder sortOrder, DivingSettings settings);
        IList<byte> ClearScoreboard();
        IList<byte> ClearLeaderboard();
        IList<byte> SendTimeOfDay(string timeString);
        IList<byte> SetLowIntensity();
        IList<byte> SetHighIntensity();
        /// <summary>
        /// This is the one member that returns no bytes, so it can only change state kept inside
        /// the protocol rather than produce output.
        /// </summary>
        void SetModuleMappings(IDictionary<int, int?> mappings);
        IList<byte> ShowMappings(IDictionary<int, int?> mappings, DivingSettings settings);
    }

    /// <summary>
    /// A protocol offered only when IFeatureToggle.IsAlternateScoreboardAvailable.
    /// </summary>
    public interface IScoreboardProtocolLicensed : IScoreboardProtocol
    {
    }
}
