/*
 * Row shape of a team in a legacy meet; OldDivingContext requires each team's meet through
 * DivingMeetId and each athlete's team through TeamId.
 */
using System.Collections.Generic;
using LanviTia.CommonData.Enums;

namespace DatabaseMigrator.Diving.Models
{
    public class OldTeam
    {
        public int DivingMeetId { get; set; }
        public string Abbreviation { get; set; }
        public string Name { get; set; }
        public int Id { get; set; }

        public virtual ICollection<OldAthlete> Athletes { get; set; }
        public virtual OldDivingMeet DivingMeet { get; set; }
    }
}
