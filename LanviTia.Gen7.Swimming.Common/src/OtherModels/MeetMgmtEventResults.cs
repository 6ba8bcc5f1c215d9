using System.Collections.Generic;
using LanviTia.CommonData.Enums;

namespace LanviTia.Gen7.Swimming.Common.OtherModels;

/// <summary>
/// One result row of an event as sent by the meet management program; all fields are the trimmed
/// text of their fixed-width columns.
/// </summary>
public record MeetMgmtEventResultsLine(string Rank, string LastName, string FirstName, string Age, string TeamName,
    string Time);

/// <summary>
/// Complete results of an event through heat ThroughHeat.
/// </summary>
public class MeetMgmtEventResults
{
    /// <summary>
    /// The event the results belong to; a client sets it when it asks the server to request
    /// results.
    /// </summary>
    public int EventNumber { get; set; }

    public EventRound EventRound { get; set; }

    public List<MeetMgmtEventResultsLine> ResultLines { get; set; } = new List<MeetMgmtEventResultsLine>();

    public int ThroughHeat { get; set; }

    public string Title { get; set; }
}
