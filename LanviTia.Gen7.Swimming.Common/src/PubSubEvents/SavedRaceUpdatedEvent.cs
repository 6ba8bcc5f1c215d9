using Prism.Events;

namespace LanviTia.Gen7.Swimming.Common.PubSubEvents
{
    /// <summary>
    /// indicates that we need to update the saved race displays / lists 
    /// </summary>
    public class SavedRaceUpdatedEvent : PubSubEvent<SavedRaceUpdatedEventInfo>
    {
    }
}
