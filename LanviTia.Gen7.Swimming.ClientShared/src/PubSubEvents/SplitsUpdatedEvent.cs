/*
 * Prism event-aggregator message whose subscribers receive a SplitsUpdatedInfo payload.
 */
using Prism.Events;

namespace LanviTia.Gen7.Swimming.ClientShared.PubSubEvents
{

    public class SplitsUpdatedEvent : PubSubEvent<SplitsUpdatedInfo>
    {
    }
}
