using Prism.Events;

namespace LanviTia.Gen7.Swimming.Common.PubSubEvents
{
    /// <summary>
    /// indicates that we need to update the start lists 
    /// </summary>
    public class StartListUpdatedEvent : PubSubEvent<StartListUpdatedEventInfo>
    {
    }
}
