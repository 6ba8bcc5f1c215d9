using Prism.Events;
using LanviTia.Gen7.Swimming.Common.PubSubEvents.EventArgs;

namespace LanviTia.Gen7.Swimming.Common.PubSubEvents
{
    /// <summary>
    /// Payload is MeetPropertiesChangedEventInfo, separate from SessionPropertiesChangedEvent.
    /// </summary>
    public class MeetPropertiesChangedEvent : PubSubEvent<MeetPropertiesChangedEventInfo>
    {
    }
}
