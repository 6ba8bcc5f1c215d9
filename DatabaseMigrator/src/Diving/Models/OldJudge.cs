/*
 * Row shape of a judge. DivingEventId is nullable, so a judge can exist without an event, and
 * deleting an event deletes its judges.
 */
namespace DatabaseMigrator.Diving.Models
{
    public class OldJudge
    {
        public int? DivingEventId { get; set; }
        public string FamilyName { get; set; }
        public string GivenName { get; set; }
        public int Number { get; set; }
        public string Panel { get; set; }
        public string Team { get; set; }
        public int Id { get; set; }

        public virtual OldDivingEvent DivingEvent { get; set; }

    }
}
