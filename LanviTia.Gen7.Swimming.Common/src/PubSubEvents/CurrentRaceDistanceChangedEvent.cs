using Prism.Events;

namespace LanviTia.Gen7.Swimming.Common.PubSubEvents
{
    /// <summary>
    /// Advise interested models / services that the user has changed the current race distance in presentation
    /// </summary>
    public class CurrentRaceDistanceChangedEvent : PubSubEvent<CurrentRaceDistanceChangedEventInfo>
    {
    }
}
