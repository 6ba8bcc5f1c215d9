using LanviTia.Gen7.Diving.Common.Models;

namespace LanviTia.Gen7.Diving.RunEventModule.ViewModels;

/// <summary>
/// One line of the on-screen leaderboard (RunEventViewModel.RefreshLeaderboard fills it).
/// </summary>
public class LeaderboardInfo
{
    /// <summary>Whether the diver has completed the round of the current dive.</summary>
    public bool CompletedRound { get; set; }

    public bool IsCurrentDiver { get; set; }

    public string Name { get; set; } = string.Empty;

    public int? Order { get; set; }

    public int Rank { get; set; }

    /// <summary>The diver's sub-event; the leaderboard groups and sorts by its Order.</summary>
    public SubEvent? SubEvent { get; set; }

    public string Team { get; set; } = string.Empty;

    public decimal? TotalScore { get; set; }
}
