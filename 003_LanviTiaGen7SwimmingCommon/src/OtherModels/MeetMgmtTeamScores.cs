using System.Collections.Generic;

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
    public MeetMgmtTeamScoresType LastReceived { get; set; }

    public int ScoreThru { get; set; }

    public List<MeetMgmtTeamScoresLine> Scores { get; set; } = new List<MeetMgmtTeamScoresLine>();
}
