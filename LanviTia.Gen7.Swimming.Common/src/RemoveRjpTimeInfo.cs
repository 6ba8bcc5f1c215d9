namespace LanviTia.Gen7.Swimming.Common
{
    using System;
    using JetBrains.Annotations;

    #region Class instantiators

    /// <summary>
    /// Class to hold info that is returned with the "RemoveRjpTimeString Event".
    /// </summary>
    [UsedImplicitly]
    public record RemoveRjpTimeInfo(int CourseId, int LaneNumber, int SplitIndex)
        : LaneInfo(CourseId, LaneNumber), IEquatable<RemoveRjpTimeInfo>
    {
        #region Public Properties

        /// <summary>
        /// Gets the Split number that identifies the RJP record to remove for the lane
        /// </summary>
        public int SplitIndex { get; init; } = SplitIndex;

        #endregion Public Properties
    }

    #endregion Class instantiators
}
