namespace LanviTia.Gen7.Swimming.Common
{
    using JetBrains.Annotations;

    #region Class instantiators

    /// <summary>
    /// Class instantiator for ReplayLogString, which includes the String file name of the
    /// log file to play, as well as a flag to indicate if we should replay with exactly
    /// the same intervals as were collected, or as fast as possible.
    /// </summary>
    public record ReplayLogInfo(int CourseId, string LogFileName, bool RealTime)
        : Interfaces.ICourseControl
    {
        #region Public Properties

        /// <summary>
        /// The file name of the log file to replay.
        /// </summary>
        public string LogFileName { get; init; } = LogFileName;

        /// <summary>
        /// Gets a value indicating whether the log is replayed with the collected intervals.
        /// </summary>
        public bool RealTime { get; init; } = RealTime;

        #endregion Public Properties
    }

    #endregion Class instantiators
}
