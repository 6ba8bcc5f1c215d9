namespace LanviTia.Gen7.Swimming.Common
{
    using JetBrains.Annotations;

    /// <summary>
    /// Class to hold info that is returned with SavedRaceUpdatedEvent.
    /// </summary>
    public record SavedRaceUpdatedEventInfo(int HeatId)
    {
        #region Public Properties

        /// <summary>
        /// Gets the heat id of the updated saved race.
        /// </summary>
        public int HeatId { get; init; } = HeatId;

        #endregion Public Properties
    }
}
