using Prism.Events;

namespace LanviTia.Gen7.Swimming.Common.PubSubEvents
{
    /// <summary>
    /// Contains a combined list of lanes that had NO packets or that have not been "reset".
    /// </summary>
    public class StartWithoutResetEvent : PubSubEvent<StartWithoutResetEventInfo>
    {
    }
}
