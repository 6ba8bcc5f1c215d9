/*
 * Prism event-aggregator message whose subscribers receive a single bool payload.
 */
using Prism.Events;

namespace LanviTia.Gen7.Swimming.ClientShared.PubSubEvents
{

    public class DiagnosticsChangedRunningEvent : PubSubEvent<bool>
    {
    }
}
