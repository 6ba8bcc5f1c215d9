namespace LanviTia.VirtualMeets.Common.Models
{
    using LanviTia.VirtualMeets.Common.Enums;

    /// <summary>
    /// One team's place in a meet. TeamId repeats Team.Id so the entry can be found by either.
    /// </summary>
    public class MeetTeam
    {
        public int Index { get; set; }

        public MeetTeamAssociation MeetTeamAssociation { get; set; }

        public int TeamId { get; set; }

        public Team Team { get; set; }
    }
}
