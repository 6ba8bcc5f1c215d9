namespace LanviTia.Gen7.Swimming.Common
{
    using JetBrains.Annotations;

    #region Class instantiators

    /// <summary>
    /// Class to hold info that is returned with <see cref="ScoreboardSelfTestModeEvent" />
    /// </summary>
    public record ScoreboardSelfTestModeInfo(int CourseId, bool SelfTestOn)
    {
        #region Public Properties

        /// <summary>Gets a value indicating whether self test should be on or off.</summary>
        public bool SelfTestOn { get; init; } = SelfTestOn;

        #endregion Public Properties
    }

    #endregion Class instantiators
}
