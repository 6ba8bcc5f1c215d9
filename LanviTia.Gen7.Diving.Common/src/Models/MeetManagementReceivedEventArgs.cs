using System;
using System.Collections.Generic;
using LanviTia.Gen7.Diving.Common.Enums;

namespace LanviTia.Gen7.Diving.Common.Models
{
    /// <summary>
    /// An event read from meet management (or why it could not be read). The controller that
    /// files it reports back how many teams and athletes it added.
    /// </summary>
    public class MeetManagementReceivedEventArgs : EventArgs
    {
        public DivingEvent DivingEvent { get; set; }
        public IncomingDataFailure IncomingDataFailure { get; set; }
        public List<Athlete> NewAthletes { get; set; } = new();
        public List<Team> NewTeams { get; set; } = new();
        public bool AreNamesWrong { get; set; }
        public int ProtocolVersion { get; set; }
        public int AthletesAdded { get; set; }
        public int TeamsAdded { get; set; }
    }
}
