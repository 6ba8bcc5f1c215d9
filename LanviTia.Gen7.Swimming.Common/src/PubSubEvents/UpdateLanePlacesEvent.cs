using Prism.Events;

namespace LanviTia.Gen7.Swimming.Common.PubSubEvents
{
    /// <summary>
    /// Advise attached models / service that we have updated lane/place data for a race
    /// </summary>
    public class UpdateLanePlacesEvent : PubSubEvent<UpdateLanePlaceEventInfo>
    {
    }
}
