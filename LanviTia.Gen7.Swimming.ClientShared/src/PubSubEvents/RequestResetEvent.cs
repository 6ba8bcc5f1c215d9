/*
 * Prism event-aggregator message with no payload; subscribers receive only the signal.
 */
using Prism.Events;
namespace LanviTia.Gen7.Swimming.ClientShared.PubSubEvents
{

    public class RequestResetEvent : PubSubEvent
    {
    }
}
