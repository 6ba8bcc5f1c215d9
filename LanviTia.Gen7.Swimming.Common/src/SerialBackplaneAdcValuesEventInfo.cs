namespace LanviTia.Gen7.Swimming.Common
{
    using JetBrains.Annotations;

    #region Class instantiators

    /// <summary>
    /// Class to hold the ADC values read from the serial backplane.
    /// </summary>
    public record SerialBackplaneAdcValuesEventInfo(ushort[] AdcData)
    {
        #region Public Properties

        /// <summary>
        /// Record equality compares this array by reference, so equal readings in separate arrays
        /// differ.
        /// </summary>
        public ushort[] AdcData { get; init; } = AdcData;

        #endregion Public Properties
    }

    #endregion Class instantiators
}
