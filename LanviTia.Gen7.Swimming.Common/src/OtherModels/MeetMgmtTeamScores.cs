using System.Collections.Generic;
using LanviTia.CommonData.Enums;

namespace LanviTia.Gen7.Swimming.Common.OtherModels;

/// <summary>
/// Which team score list the meet management program sent last.
/// </summary>
public enum MeetMgmtTeamScoresType
{
    None,
    Boys,
    Girls,
    Combined
}

/// <summary>
/// One team score list from the meet management program. ScoreThru is the last scored event, or 0
/// when the title names none.
/// </summary>
public class MeetMgmtTeamScores
{
    /// <summary>
    /// Which list a client wants when it asks the server to request team scores.
    /// </summary>
    public Gender Gender { get; set; }

    public MeetMgmtTeamScoresType LastReceived { get; set; }

    public int ScoreThru { get; set; }

    public List<MeetMgmtTeamScoresLine> Scores { get; set; } = new List<MeetMgmtTeamScoresLine>();
}
