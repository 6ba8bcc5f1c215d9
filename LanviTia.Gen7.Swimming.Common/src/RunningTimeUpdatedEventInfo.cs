namespace LanviTia.Gen7.Swimming.Common
{
    using System;
    using JetBrains.Annotations;

    #region Class instantiators

    /// <summary>
    /// Class to hold info that is returned with RunningTimeUpdatedEvent.
    /// </summary>
    public record RunningTimeUpdatedEventInfo(int CourseId, TimeSpan RunningTime)
    {
        #region Public Properties

        /// <summary>
        /// Gets the running timespan.
        /// </summary>
        public TimeSpan RunningTime { get; init; } = RunningTime;

        #endregion Public Properties
    }

    #endregion Class instantiators
}
