/*
 * Prism event-aggregator message whose subscribers receive a single int payload.
 */
using Prism.Events;

namespace LanviTia.Gen7.Swimming.ClientShared.PubSubEvents
{
    public class CourseIdChangedEvent : PubSubEvent<int>
    {
    }
}
