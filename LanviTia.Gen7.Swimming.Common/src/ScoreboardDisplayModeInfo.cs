namespace LanviTia.Gen7.Swimming.Common
{
    using LanviTia.Gen7.Swimming.Common.Enums;
    using JetBrains.Annotations;

    #region Class instantiators

    /// <summary>
    /// Class to hold info that is returned with <see cref="ScoreboardShowStartEvent" />, <see cref="ScoreboardShowFinishEvent" />, and
    /// <see
    ///     cref="ScoreboardShowStandbyEvent" />
    /// </summary>
    public record ScoreboardDisplayModeInfo(int CourseId, ScoreboardState State)
    {
        #region Public Properties

        /// <summary>
        /// Gets the scoreboard display state.
        /// </summary>
        public ScoreboardState State { get; init; } = State;

        #endregion Public Properties
    }

    #endregion Class instantiators
}
