using Prism.Events;
using LanviTia.Gen7.Swimming.Common.PubSubEvents.EventArgs;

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
