/*
 * Row shape of an athlete in the legacy diving database; OldDivingContext requires every athlete
 * to belong to one team through TeamId.
 */
using LanviTia.CommonData.Enums;

namespace DatabaseMigrator.Diving.Models
{
    public class OldAthlete
    {
        public int TeamId { get; set; }
        public int DivingMeetId { get; set; }
        public AthleteStatus AthleteStatus { get; set; }
        public string FamilyName { get; set; }
        public Gender Gender { get; set; }
        public string GivenName { get; set; }
        public int Id { get; set; }

        public virtual OldTeam Team { get; set; }
    }
}
