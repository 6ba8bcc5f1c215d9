namespace LanviTia.Gen7.Diving.Common.Enums
{
    /// <summary>
    /// Why an event sent by meet management could not be read.
    /// </summary>
    public enum IncomingDataFailure
    {
        None = 0,
        ChecksumFailure = 1,
        Timeout = 2
    }
}
