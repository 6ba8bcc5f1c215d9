/*
 * Prism event-aggregator message whose subscribers receive an UnexpectedStartInfo payload.
 */
using LanviTia.Gen7.Swimming.WpfCommon.Models;
using Prism.Events;

namespace LanviTia.Gen7.Swimming.ClientShared.PubSubEvents
{
    public class UnexpectedStartEvent : PubSubEvent<UnexpectedStartInfo>
    {
    }
}
