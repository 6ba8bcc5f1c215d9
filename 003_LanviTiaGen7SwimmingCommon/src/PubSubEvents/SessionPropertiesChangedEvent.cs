using Prism.Events;
using LanviTia.Gen7.Swimming.Common.PubSubEvents.EventArgs;

namespace LanviTia.Gen7.Swimming.Common.PubSubEvents
{
    /// <summary>
    /// Payload is SessionPropertiesChangedEventInfo, separate from SessionSettingsChangedEvent.
    /// </summary>
    public class SessionPropertiesChangedEvent : PubSubEvent<SessionPropertiesChangedEventInfo>
    {
    }
}
