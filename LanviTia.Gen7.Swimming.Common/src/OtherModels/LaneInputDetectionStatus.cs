using LanviTia.Gen7.Swimming.Common.Enums;

namespace LanviTia.Gen7.Swimming.Common.OtherModels
{
    /// <summary>
    /// The input types detected on one lane node during an input status test.
    /// </summary>
    public class LaneInputDetectionStatus
    {
        public byte Address { get; set; }

        public TimingEventType DetectedButtonAInputType { get; set; }

        public TimingEventType DetectedButtonBInputType { get; set; }

        public TimingEventType DetectedButtonCInputType { get; set; }

        public TimingEventType DetectedPadInputType { get; set; }

        public TimingEventType DetectedRelayInputType { get; set; }

        public TimingEventType DetectedStartInputType { get; set; }

        public TimingEventEnd End { get; set; }

        public byte LaneNumber { get; set; }
    }
}
