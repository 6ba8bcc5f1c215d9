/*
 * Holds one byte reading per input source from a serial ADC stream, plus the message's type, node
 * address and harness flag. EventType picks which source field is active: GetValue reads that
 * field and SetValueFromThreshold overwrites it with ThresholdValue. Both switches map the same
 * six event types to the same fields, so a value set from the threshold is what GetValue then
 * returns.
 */
using LanviTia.Gen7.Swimming.Common.Enums;
using JetBrains.Annotations;

namespace LanviTia.Gen7.Swimming.Common
{
    [PublicAPI]
    public class SerialAdcStreamInfo
    {
        public byte ButtonAValue { get; set; }
        public byte ButtonBValue { get; set; }
        public byte ButtonCValue { get; set; }
        public byte EnumUpValue { get; set; }
        public byte PadValue { get; set; }
        public byte RelayValue { get; set; }
        public byte SpeakerValue { get; set; }
        public byte SpeedLightValue { get; set; }
        public byte StartValue { get; set; }
        public byte ThresholdValue { get; set; }
        /// <summary>
        /// Selects the field used by GetValue and SetValueFromThreshold.
        /// </summary>
        public TimingEventType EventType { get; set; }
        public bool IsSerialHarness { get; set; }
        public SerialAdcStreamMessageType MessageType { get; set; }
        public byte NodeAddress { get; set; }

        /// <summary>
        /// Returns null, not zero, for event types outside the six handled, so callers can tell "no
        /// field" from a zero reading.
        /// </summary>
        public byte? GetValue()
        {
            switch (EventType)
            {
                case TimingEventType.Pad:
                    return PadValue;
                case TimingEventType.ButtonA:
                    return ButtonAValue;
                case TimingEventType.ButtonB:
                    return ButtonBValue;
                case TimingEventType.ButtonC:
                    return ButtonCValue;
                case TimingEventType.Rjp:
                    // Rjp reads RelayValue.
                    return RelayValue;
                case TimingEventType.Start:
                    return StartValue;
            }

            return null;
        }

        /// <summary>
        /// For unhandled event types nothing is written.
        /// </summary>
        public void SetValueFromThreshold()
        {
            switch (EventType)
            {
                case TimingEventType.Pad:
                    PadValue = ThresholdValue;
                    break;
                case TimingEventType.ButtonA:
                    ButtonAValue = ThresholdValue;
                    break;
                case TimingEventType.ButtonB:
                    ButtonBValue = ThresholdValue;
                    break;
                case TimingEventType.ButtonC:
                    ButtonCValue = ThresholdValue;
                    break;
                case TimingEventType.Rjp:
                    RelayValue = ThresholdValue;
                    break;
                case TimingEventType.Start:
                    StartValue = ThresholdValue;
                    break;
            }
        }
    }
}
