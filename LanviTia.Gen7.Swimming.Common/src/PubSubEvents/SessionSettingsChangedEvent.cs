using Prism.Events;

namespace LanviTia.Gen7.Swimming.Common.PubSubEvents
{
    /// <summary>
    /// Fired when the recently active session's settings (name, start, end dates)
    /// were changed in the settings dialog.
    /// </summary>
    public class SessionSettingsChangedEvent : PubSubEvent<SessionSettingsChangedEventInfo>
    {
    }
}
