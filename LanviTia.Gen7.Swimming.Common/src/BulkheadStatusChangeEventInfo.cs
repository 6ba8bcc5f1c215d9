using System.Linq;

namespace LanviTia.Gen7.Swimming.Common
{
    /// <summary>
    /// Message sent from the TimingEventService to notify that a new bulkhead has connected or
    /// disconnected.
    /// </summary>
    public record BulkheadStatusChangeEventInfo(int CourseId, byte NodeAddress, bool IsConnected);
}
