/*
 * Prism event-aggregator message whose subscribers receive a SwimHeat instance as payload.
 */
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using Prism.Events;

namespace LanviTia.Gen7.Swimming.ClientShared.PubSubEvents
{
    public class SelectedSavedRaceChangedEvent : PubSubEvent<SwimHeat>
    {
    }
}
