using System.Linq;
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Helpers;
using LanviTia.Gen7.Diving.Common.Models;

namespace LanviTia.JudgesControlData
{
    /// <summary>
    /// Turns the diving model into what the judges' terminals show: the diver on the board, a
    /// dive's result and a panel's judges' call. Names use the scoreboard name settings.
    /// </summary>
    public static class JudgesControlDataConverters
    {
        /// <summary>
        /// The diver and dive; the dive's DD, the name and the team are left blank when their
        /// setting is off.
        /// </summary>
        public static DiverInfo GetDiverInfo(Diver diver, Dive dive, bool showDd, bool showName, bool showTeam) =>
            new DiverInfo
            {
                Name = showName ? diver?.GetNameForScoreboard(diver.DivingEvent?.IsSynchro == true) ?? string.Empty : string.Empty,
                Team = showTeam ? diver?.Athlete?.Team?.AbbrevOrName ?? string.Empty : string.Empty,
                Order = diver?.Order ?? 0,
                Place = diver?.CurrentRank ?? 0,
                Round = dive?.Order ?? 0,
                DiveNumber = dive?.DiveNumber,
                DegreeOfDifficulty = showDd ? dive?.DegreeOfDifficulty ?? 0 : 0,
                Score = dive?.Score,
                TotalScore = diver?.TotalScore
            };

        /// <summary>The same for the second athlete of a synchro pair.</summary>
        public static DiverInfo GetSynchroDiverInfo(Diver diver, Dive dive, bool showDd, bool showName, bool showTeam)
        {
            var info = GetDiverInfo(diver, dive, showDd, showName, showTeam);
            info.Name = showName ? diver?.GetSynchroNameForScoreboard(true) ?? string.Empty : string.Empty;
            info.Team = showTeam ? diver?.SynchroAthlete?.Team?.AbbrevOrName ?? string.Empty : string.Empty;
            return info;
        }

        /// <summary>A blank line for a dive without a dive number: order and round only.</summary>
        public static DiverInfo GetNullDiverInfo(Diver diver, Dive dive) =>
            new DiverInfo
            {
                Name = string.Empty,
                Team = string.Empty,
                Order = diver?.Order ?? 0,
                Round = dive?.Order ?? 0,
                DiveNumber = string.Empty
            };

        /// <summary>The dive's awards in judge order (the event's panel size), cast-outs and scores.</summary>
        public static ResultsInfo GetResultsInfo(DivingEvent divingEvent, Dive dive)
        {
            var judges = divingEvent?.JudgePattern?.NumberOfJudges ?? 0;
            var awards = dive?.Awards.Where(a => a.JudgeNumber <= judges).OrderBy(a => a.JudgeNumber).ToList()
                         ?? new System.Collections.Generic.List<JudgesAward>();
            return new ResultsInfo
            {
                Name = dive?.Diver?.GetNameForScoreboard(divingEvent?.IsSynchro == true) ?? string.Empty,
                DiveNumber = dive?.DiveNumber,
                DegreeOfDifficulty = dive?.DegreeOfDifficulty ?? 0,
                Awards = awards.Select(a => a.Award).ToList(),
                CastOut = awards.Select(a => a.CastOutStatus != CastOutStatus.None).ToList(),
                Score = dive?.Score,
                TotalScore = dive?.Diver?.TotalScore,
                Place = dive?.Diver?.CurrentRank ?? 0
            };
        }

        /// <summary>The judges of panel A or B with the event's title.</summary>
        public static JudgesCallInfo GetJudgesCallInfo(DivingEvent divingEvent, bool isPanelB) =>
            new JudgesCallInfo
            {
                EventTitle = divingEvent?.TitleForScoreboard ?? string.Empty,
                Judges = (isPanelB ? divingEvent?.PanelBJudges : divingEvent?.PanelAJudges)?
                    .Select(j => new JudgesCallEntry { JudgeNumber = j.Number, Name = j.Name, Team = j.Team })
                    .ToList() ?? new System.Collections.Generic.List<JudgesCallEntry>()
            };
    }
}
