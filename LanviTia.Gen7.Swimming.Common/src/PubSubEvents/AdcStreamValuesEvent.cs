/*
 * Prism pub/sub event type carrying an AdcStreamValuesEventInfo payload; it adds no members.
 */
using Prism.Events;

namespace LanviTia.Gen7.Swimming.Common.PubSubEvents
{
    public class AdcStreamValuesEvent : PubSubEvent<AdcStreamValuesEventInfo>
    {

    }
}
