namespace LanviTia.VirtualMeets.Common.Models
{
    using System;
    using System.Collections.Generic;

    using LanviTia.VirtualMeets.Common.Enums;

    /// <summary>
    /// A virtual meet: its dates, how lanes are given out and the teams taking part.
    /// </summary>
    public class Meet
    {
        public Guid MeetId { get; set; }

        public string Name { get; set; }

        public DateTime MeetStartDate { get; set; }

        public DateTime MeetEndDate { get; set; }

        public LaneAssignmentScheme LaneAssignmentScheme { get; set; }

        public List<MeetTeam> MeetTeams { get; set; }
    }
}
