/*
 * Carries one team's score line for a heat: event and heat numbers as required strings, plus rank,
 * team name and abbreviation, and the score as text whose layout TeamScoreFormat gives.
 */
using System.ComponentModel.DataAnnotations;
using LanviTia.Gen7.Swimming.Common.Enums;

namespace LanviTia.Gen7.Swimming.NetworkModule.Models.MeetManagement.V1
{
    public class MeetManagementTeamScoreDto
    {
        [Required] public string EventNumber { get; set; }
        public string EventTitle { get; set; }
        [Required] public string HeatNumber { get; set; }
        public string Rank { get; set; }
        public string TeamAbbreviation { get; set; }
        public string TeamName { get; set; }
        public string TeamScore { get; set; }
        public TeamScoreFormat TeamScoreFormat { get; set; }
    }
}
