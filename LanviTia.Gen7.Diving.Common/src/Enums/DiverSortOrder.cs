namespace LanviTia.Gen7.Diving.Common.Enums
{
    /// <summary>
    /// Sort of a leaderboard.
    /// </summary>
    public enum DiverSortOrder
    {
        /// <summary>By diving order.</summary>
        ByOrder = 0,

        /// <summary>By total score, highest first.</summary>
        ByRank = 1,

        /// <summary>By the rank held after the previous round.</summary>
        PreviousRoundPlacement = 2,

        /// <summary>Ranked within each sub-event.</summary>
        SplitRanking = 3
    }
}
