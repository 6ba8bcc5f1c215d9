/*
 * One scoreboard, made of two parts. An IScoreboardProtocol turns diving data into bytes, and an
 * IScoreboardOutputDevice carries those bytes. Both properties have setters, so an output can be
 * given a different protocol or device after it is built. Dive results and leaderboard updates are
 * awaited as tasks; the other actions return at once.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Models;
using LanviTia.Gen7.Diving.Common.Settings;

namespace LanviTia.Gen7.Diving.Common.Interfaces
{
    /// <summary>
    /// One scoreboard: a device plus the protocol that feeds it.
    /// </summary>
    public interface IScoreboardOutput : IDisposable
    {
        string Name { get; set; }
        Guid Guid { get; set; }
        string SerialNumber { get; set; }
        IScoreboardProtocol Protocol { get; set; }
        IScoreboardOutputDevice OutputDevice { get; set; }
        bool IsInitialized { get; }
        Task SendDiveResultAsync(Dive dive);
        Task UpdateLeaderboardAsync(DivingEvent divingEvent, DiverSortOrder sortOrder, DivingSettings settings);
        void ScrollTimerTick();
        void ClearScoreboard();
        void ClearLeaderboard();
        void SendTimeOfDay(string obj);
        void ShowMappings(IDictionary<int, int?> mappings, DivingSettings settings);
    }
}
