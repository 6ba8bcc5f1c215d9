/*
 * Settings for this input, stored by SettingsManager; defaults leave the virtual meet client
 * auto-start off.
 */
using Welvanix.DisplayLink.Inputs.EvraBex.Interfaces;

namespace Welvanix.DisplayLink.Inputs.EvraBex
{
    public class UserSettings : IUserSettings
    {
        public void RestoreDefaults()
        {
            AutoStartVirtualMeetClient = false;
        }

        public bool AutoStartVirtualMeetClient { get; set; }
    }
}
