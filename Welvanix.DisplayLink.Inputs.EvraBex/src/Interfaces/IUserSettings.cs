namespace Welvanix.DisplayLink.Inputs.EvraBex.Interfaces
{
    /// <summary>
    /// Settings that SettingsManager loads and saves as JSON.
    /// </summary>
    public interface IUserSettings
    {
        /// <summary>
        /// Puts every setting back to its default; used when no valid settings file exists.
        /// </summary>
        void RestoreDefaults();
    }
}
