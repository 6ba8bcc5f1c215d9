/*
 * Prism pub/sub event type whose payload is SetLaneDiscardBackupEventInfo; it adds no members.
 */
using Prism.Events;

namespace LanviTia.Gen7.Swimming.Common.PubSubEvents
{
    public class LaneDiscardBackupEvent : PubSubEvent<SetLaneDiscardBackupEventInfo>
    {
    }
}
