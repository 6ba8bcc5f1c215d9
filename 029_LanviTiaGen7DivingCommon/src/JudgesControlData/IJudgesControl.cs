using System.Collections.Generic;

namespace LanviTia.JudgesControlData
{
    /// <summary>
    /// The judges' interface hub (judging terminals). Only the member the diving common library
    /// calls is declared here; the hardware library itself is not part of the repository.
    /// </summary>
    public interface IJudgesControl
    {
        /// <summary>
        /// Sends one page of the leaderboard to the hub; null clears it.
        /// </summary>
        void SetFullLeaderInfo(IList<DiverInfo> leaderInfoList);
    }
}
