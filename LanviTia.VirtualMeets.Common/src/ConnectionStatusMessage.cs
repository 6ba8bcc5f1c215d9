/*
 * Reports the state of four data inputs as nullable values and formats them compactly; it is a
 * plain class with no protobuf attributes.
 */
namespace LanviTia.VirtualMeets.Common
{
    using System.Diagnostics;

    using LanviTia.VirtualMeetClient.Enums;

    [DebuggerDisplay("{GetDebuggerDisplay,nq}")]
    public class ConnectionStatusMessage
    {
        public int Id { get; set; }

        public DataInputStatus? TimerStatus { get; set; }

        public DataInputStatus? MMAlphaStatus { get; set; }

        public DataInputStatus? SignalrStatus { get; set; }

        public DataInputStatus? DLPlusStatus { get; set; }

        private string GetDebuggerDisplay()
        {
            return this.ToString();
        }

        public override string ToString()
        {
            // A null status leaves its prefix bare, so with only TimerStatus set the text ends in
            // A-, S-, D-.
            return $"T-{TimerStatus}, A-{MMAlphaStatus}, S-{SignalrStatus}, D-{DLPlusStatus}";
        }
    }
}
