/*
 * Prism event-aggregator message whose subscribers receive a FirmwareUpdatedEventInfo payload.
 */
using Prism.Events;

namespace LanviTia.Gen7.Swimming.ClientShared.PubSubEvents
{

    public class FirmwareUpdatedEvent : PubSubEvent<FirmwareUpdatedEventInfo>
    {
    }
}
