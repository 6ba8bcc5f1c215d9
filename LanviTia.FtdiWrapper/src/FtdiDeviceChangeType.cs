namespace LanviTia.FtdiWrapper
{
    /// <summary>
    /// Represents an enumeration of type of change for FTDI device
    /// </summary>
    public enum FtdiDeviceChangeType
    {
        /// <summary>
        /// None is the default value of an uninitialised change type, so it marks no change.
        /// </summary>
        None,
        Arrival,
        Removal
    }
}
