/*
 * Record holding one team's scores line; rank and score stay as strings, not numbers.
 */
using JetBrains.Annotations;

namespace LanviTia.Gen7.Swimming.Common.OtherModels;

/// <summary>
/// Marks the record as public API so JetBrains analyzers don't flag it as unused.
/// </summary>
[PublicAPI]
public record MeetMgmtTeamScoresLine(string Rank, string Name, string Abbreviation, string Score);
