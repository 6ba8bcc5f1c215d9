/*
 * A plain data carrier for one team's score and rank in an event heat of a session. Every value
 * except Id, SessionId and TeamScoreFormat is held as text.
 */
using LanviTia.Gen7.Swimming.Common.Enums;

namespace LanviTia.Gen7.Swimming.Common.DatabaseModels;

public class MeetManagementApiTeamScore
{
    public string EventNumber { get; set; }
    public string EventTitle { get; set; }
    public string HeatNumber { get; set; }
    public int Id { get; set; }
    public string Rank { get; set; }
    public int SessionId { get; set; }
    public string TeamAbbreviation { get; set; }
    public string TeamName { get; set; }
    public string TeamScore { get; set; }

    public TeamScoreFormat TeamScoreFormat { get; set; }
}
