using Prism.Events;
using LanviTia.Gen7.Swimming.Common.PubSubEvents.EventArgs;

namespace LanviTia.Gen7.Swimming.Common.PubSubEvents
{
    /// <summary>
    /// Carries StartFromWrongEndEventInfo to subscribers when published.
    /// </summary>
    public class StartFromWrongEndEvent : PubSubEvent<StartFromWrongEndEventInfo>
    {
    }
}
