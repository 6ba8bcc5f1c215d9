namespace LanviTia.VirtualMeets.Common.Models
{
    /// <summary>
    /// A team and the organization it belongs to.
    /// </summary>
    public class Team
    {
        public int Id { get; set; }

        public string DisplayName { get; set; }

        public Organization Organization { get; set; }
    }
}
