namespace LanviTia.VirtualMeets.Common.Models
{
    using System.Collections.Generic;

    /// <summary>
    /// An organization and the users who may act for it.
    /// </summary>
    public class Organization
    {
        public string OrganizationName { get; set; }

        public List<User> Users { get; set; }
    }
}
