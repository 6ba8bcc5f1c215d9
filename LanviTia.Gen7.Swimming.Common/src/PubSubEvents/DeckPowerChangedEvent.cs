/*
 * Prism pub/sub event type whose payload is DeckPowerInfo; it adds no members.
 */
using Prism.Events;

namespace LanviTia.Gen7.Swimming.Common.PubSubEvents
{
    public class DeckPowerChangedEvent : PubSubEvent<DeckPowerInfo>
    {
    }
}
