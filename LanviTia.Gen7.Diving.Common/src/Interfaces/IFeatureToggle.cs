namespace LanviTia.Gen7.Diving.Common.Interfaces
{
    /// <summary>
    /// Licensed features. Without a valid licence every answer is false: events are limited to 8
    /// divers, the RS-232 unlock and the alternate (licensed) scoreboard protocols are off.
    /// </summary>
    public interface IFeatureToggle
    {
        bool CanRunFullEvent { get; }

        bool Is232UnlockAvailable { get; }

        bool IsAlternateScoreboardAvailable { get; }

        /// <summary>
        /// The licence is keyed by the serial number of the connected interface hub.
        /// </summary>
        void SetInterfaceHubSerialNumber(string serialNumber);
    }
}
