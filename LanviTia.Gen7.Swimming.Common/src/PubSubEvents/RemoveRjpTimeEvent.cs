using Prism.Events;

namespace LanviTia.Gen7.Swimming.Common.PubSubEvents
{
    /// <summary>
    /// Passed when we wish to remove the (possibly) RJP'd data and have the BT4 server re-process it
    /// </summary>
    /// <remarks>
    /// This WILL cause spurious warnings on the BT4 console
    /// 
    /// </remarks>
    public class RemoveRjpTimeEvent : PubSubEvent<RemoveRjpTimeInfo>
    {
    }
}
