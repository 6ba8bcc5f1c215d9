/*
 * Prism pub/sub event type carrying a LaneUpdateSplitsEventInfo payload; it adds no members.
 */
using Prism.Events;

namespace LanviTia.Gen7.Swimming.Common.PubSubEvents
{
    public class LaneUpdateSplitsEvent : PubSubEvent<LaneUpdateSplitsEventInfo>
    {
    }
}
