namespace LanviTia.VirtualMeets.Common.Enums
{
    /// <summary>
    /// A team's part in a meet.
    /// </summary>
    public enum MeetTeamAssociation
    {
        Host = 0,
        Guest = 1
    }
}
