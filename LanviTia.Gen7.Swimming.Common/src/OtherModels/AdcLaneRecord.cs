/*
 * Keeps the per-lane readings for six timing inputs (pad, three buttons, relay and start), each
 * with its own state, optional byte value, detected event type and three-byte threshold. Every Get
 * and Set method routes a TimingEventType through the same six-way switch to the matching private
 * property. Adding an input therefore means extending each switch, the TimingEventDevices list,
 * IsBlank and GetScbdLine together. ClearLaneValues walks TimingEventDevices to reset values and
 * states, while detected types are reset only by ClearDetectedTypes. GetScbdLine and
 * GetLaneInputDetectionStatus turn the current state into a display string and a status snapshot.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LanviTia.Gen7.Swimming.Common.Enums;

namespace LanviTia.Gen7.Swimming.Common.OtherModels
{
    public class AdcLaneRecord
    {
        /// <summary>
        /// The default threshold triple for every input is (LowThreshold, EventThreshold,
        /// HighThreshold) = (20, 70, 200), assigned in the property initializers below. Each
        /// instance keeps these until SetThreshold replaces a device's tuple.
        /// </summary>
        internal const int EventThreshold = 70;
        internal const int HighThreshold = 200;
        internal const int LowThreshold = 20;

        /// <summary>
        ///     The list of all the sensors that could be on a block that we
        ///     want to check for activation.
        /// </summary>
        public static List<TimingEventType> TimingEventDevices = new List<TimingEventType>
        {
            TimingEventType.Pad,
            TimingEventType.ButtonA,
            TimingEventType.ButtonB,
            TimingEventType.ButtonC,
            TimingEventType.Rjp,
            TimingEventType.Start
        };

        /// <summary>
        /// Each input has a state, a nullable reading and, further down, a detected type and a
        /// threshold. These are private and reached only through the eventType-keyed Get and Set
        /// methods.
        /// </summary>
        private InputState ButtonAState { get; set; }
        private byte? ButtonAValue { get; set; }
        private InputState ButtonBState { get; set; }
        private byte? ButtonBValue { get; set; }
        private InputState ButtonCState { get; set; }
        private byte? ButtonCValue { get; set; }
        private TimingEventType DetectedButtonAInputType { get; set; }
        private TimingEventType DetectedButtonBInputType { get; set; }
        private TimingEventType DetectedButtonCInputType { get; set; }
        private TimingEventType DetectedPadInputType { get; set; }
        private TimingEventType DetectedRelayInputType { get; set; }
        private TimingEventType DetectedStartInputType { get; set; }
        /// <summary>
        /// End is copied into each status snapshot; no method here changes either End property.
        /// </summary>
        public TimingEventEnd End { get; set; }
        public TimingEventEnd EndCurrentlyOnScbd { get; set; }

        /// <summary>
        /// True when every one of the six states is None or Open, so any other state (for example
        /// ButtonA ClosedToT) makes the lane non-blank. After ClearLaneValues every state is None,
        /// so this reads true.
        /// </summary>
        public bool IsBlank =>
            (StartState == InputState.None || StartState == InputState.Open) &&
            (PadState == InputState.None || PadState == InputState.Open) &&
            (RelayState == InputState.None || RelayState == InputState.Open) &&
            (ButtonAState == InputState.None || ButtonAState == InputState.Open) &&
            (ButtonBState == InputState.None || ButtonBState == InputState.Open) &&
            (ButtonCState == InputState.None || ButtonCState == InputState.Open);

        public byte LaneNumber { get; set; }
        /// <summary>
        /// Nullable; GetLaneInputDetectionStatus turns a null address into 0.
        /// </summary>
        public byte? NodeAddress { get; set; }
        private InputState PadState { get; set; }
        private byte? PadValue { get; set; }
        private InputState RelayState { get; set; }
        private byte? RelayValue { get; set; }
        private InputState StartState { get; set; }
        private byte? StartValue { get; set; }
        /// <summary>
        /// Each device holds its own copy of the default tuple, so SetThreshold on one device
        /// leaves the other five unchanged.
        /// </summary>
        private (byte LowerLimit, byte Event, byte Upper) ButtonAThreshold { get; set; } = (LowThreshold, EventThreshold, HighThreshold);
        private (byte LowerLimit, byte Event, byte Upper) ButtonBThreshold { get; set; } = (LowThreshold, EventThreshold, HighThreshold);
        private (byte LowerLimit, byte Event, byte Upper) ButtonCThreshold { get; set; } = (LowThreshold, EventThreshold, HighThreshold);
        private (byte LowerLimit, byte Event, byte Upper) PadThreshold { get; set; } = (LowThreshold, EventThreshold, HighThreshold);
        private (byte LowerLimit, byte Event, byte Upper) RelayThreshold { get; set; } = (LowThreshold, EventThreshold, HighThreshold);
        private (byte LowerLimit, byte Event, byte Upper) StartThreshold { get; set; } = (LowThreshold, EventThreshold, HighThreshold);

        /// <summary>
        /// Clears all the <see cref="TimingEventType"/>s of detected inputs
        /// </summary>
        public void ClearDetectedTypes()
        {
            // Only the detected types are reset here; states, values and thresholds keep their
            // current contents.
            DetectedStartInputType = TimingEventType.None;
            DetectedPadInputType = TimingEventType.None;
            DetectedRelayInputType = TimingEventType.None;
            DetectedButtonAInputType = TimingEventType.None;
            DetectedButtonBInputType = TimingEventType.None;
            DetectedButtonCInputType = TimingEventType.None;
        }

        /// <summary>
        /// Resets one input. Its value becomes 255 in MaxHold mode and null in every other mode,
        /// and its state becomes None. An eventType outside the six inputs changes nothing, since
        /// both setters ignore it.
        /// </summary>
        public void ClearLaneInputValue(TimingEventType eventType, InputStatusTestMode mode)
        {

            // The (byte?) cast gives the conditional the type byte?, which lets null be the other
            // branch.
            SetValue(eventType, mode == InputStatusTestMode.MaxHold ? (byte?)255 : null);
            SetInputState(eventType, InputState.None);
        }

        public void ClearLaneValues(InputStatusTestMode mode)
        {
            // TimingEventDevices is static, so a change to that shared list changes which inputs
            // every lane clears. In its current order the inputs are reset Pad first and Start
            // last.
            TimingEventDevices.ForEach(timingEventType =>
            {
                ClearLaneInputValue(timingEventType, mode);
            });
        }

        /// <summary>
        /// Returns the detected type for one input. Any other eventType gives null rather than
        /// TimingEventType.None, because default here is the default of the nullable return type.
        /// </summary>
        public TimingEventType? GetDetectedEventType(TimingEventType eventType)
        {
            switch (eventType)
            {
                case TimingEventType.Pad:
                    return DetectedPadInputType;
                case TimingEventType.ButtonA:
                    return DetectedButtonAInputType;
                case TimingEventType.ButtonB:
                    return DetectedButtonBInputType;
                case TimingEventType.ButtonC:
                    return DetectedButtonCInputType;
                case TimingEventType.Rjp:
                    return DetectedRelayInputType;
                case TimingEventType.Start:
                    return DetectedStartInputType;
                default:
                    return default;
            }
        }

        /// <summary>
        /// Uses the same mapping as GetDetectedEventType: Rjp maps to the relay state, and
        /// unmatched types give null rather than an InputState value.
        /// </summary>
        public InputState? GetInputState(TimingEventType eventType)
        {
            switch (eventType)
            {
                case TimingEventType.Pad:
                    return PadState;
                case TimingEventType.ButtonA:
                    return ButtonAState;
                case TimingEventType.ButtonB:
                    return ButtonBState;
                case TimingEventType.ButtonC:
                    return ButtonCState;
                case TimingEventType.Rjp:
                    return RelayState;
                case TimingEventType.Start:
                    return StartState;
                default:
                    return default;
            }
        }

        /// <summary>
        /// Copies lane number, End, address and the six detected types into a new status object at
        /// call time.
        /// </summary>
        public LaneInputDetectionStatus GetLaneInputDetectionStatus()
        {
            return new LaneInputDetectionStatus
            {
                LaneNumber = LaneNumber,
                End = End,
                DetectedPadInputType = DetectedPadInputType,
                DetectedButtonAInputType = DetectedButtonAInputType,
                DetectedButtonBInputType = DetectedButtonBInputType,
                DetectedButtonCInputType = DetectedButtonCInputType,
                DetectedRelayInputType = DetectedRelayInputType,
                DetectedStartInputType = DetectedStartInputType,
                Address = NodeAddress ?? default
            };
        }

        /// <summary>
        /// Builds a six-character line with one column per input, in the order pad, A, B, C, relay,
        /// start. A column holds the input's letter (P, A, B, C, R, S) when Closed, E when
        /// ClosedFromT or ClosedToT, and a space for any other state. Example: pad Closed, ButtonB
        /// ClosedToT and the rest Open give "P E   ".
        /// </summary>
        public string GetScbdLine()
        {
            var sb = new StringBuilder();

            switch (PadState)
            {
                case InputState.Closed:
                    sb.Append("P");
                    break;
                case InputState.ClosedFromT:
                case InputState.ClosedToT:
                    sb.Append("E");
                    break;
                default:
                    sb.Append(" ");
                    break;
            }
            switch (ButtonAState)
            {
                case InputState.Closed:
                    sb.Append("A");
                    break;
                case InputState.ClosedFromT:
                case InputState.ClosedToT:
                    sb.Append("E");
                    break;
                default:
                    sb.Append(" ");
                    break;
            }
            switch (ButtonBState)
            {
                case InputState.Closed:
                    sb.Append("B");
                    break;
                case InputState.ClosedFromT:
                case InputState.ClosedToT:
                    sb.Append("E");
                    break;
                default:
                    sb.Append(" ");
                    break;
            }
            switch (ButtonCState)
            {
                case InputState.Closed:
                    sb.Append("C");
                    break;
                case InputState.ClosedFromT:
                case InputState.ClosedToT:
                    sb.Append("E");
                    break;
                default:
                    sb.Append(" ");
                    break;
            }
            switch (RelayState)
            {
                case InputState.Closed:
                    sb.Append("R");
                    break;
                case InputState.ClosedFromT:
                case InputState.ClosedToT:
                    sb.Append("E");
                    break;
                default:
                    sb.Append(" ");
                    break;
            }
            switch (StartState)
            {
                case InputState.Closed:
                    sb.Append("S");
                    break;
                case InputState.ClosedFromT:
                case InputState.ClosedToT:
                    sb.Append("E");
                    break;
                default:
                    sb.Append(" ");
                    break;
            }

            return sb.ToString();
        }

        /// <summary>
        /// This returns the ability to set the three thresholds for each device on the
        /// board. These will be send to the ADC firmware to allow us to test voltages
        /// a certain way.
        /// </summary>
        public (byte LowerLimit, byte Event, byte Upper)? GetThreshold(TimingEventType eventType)
        {
            // Unmatched event types return null, which sets them apart from an input that holds
            // the default tuple.
            switch (eventType)
            {
                case TimingEventType.Pad:
                    return PadThreshold;
                case TimingEventType.ButtonA:
                    return ButtonAThreshold;
                case TimingEventType.ButtonB:
                    return ButtonBThreshold;
                case TimingEventType.ButtonC:
                    return ButtonCThreshold;
                case TimingEventType.Rjp:
                    return RelayThreshold;
                case TimingEventType.Start:
                    return StartThreshold;
                default:
                    return default;
            }
        }

        /// <summary>
        /// Returns the last stored reading. Null means nothing was stored or the input was reset
        /// outside MaxHold mode, and null is also returned for an eventType that is not one of the
        /// six inputs.
        /// </summary>
        public byte? GetValue(TimingEventType eventType)
        {
            switch (eventType)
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
                    return RelayValue;
                case TimingEventType.Start:
                    return StartValue;
                default:
                    return default;
            }
        }

        /// <summary>
        /// Unmatched types leave every property unchanged. The same holds for SetInputState,
        /// SetThreshold and SetValue, which use the identical switch.
        /// </summary>
        public void SetDetectedEventType(TimingEventType eventType, TimingEventType value)
        {
            switch (eventType)
            {
                case TimingEventType.Pad:
                    DetectedPadInputType = value;
                    break;
                case TimingEventType.ButtonA:
                    DetectedButtonAInputType = value;
                    break;
                case TimingEventType.ButtonB:
                    DetectedButtonBInputType = value;
                    break;
                case TimingEventType.ButtonC:
                    DetectedButtonCInputType = value;
                    break;
                case TimingEventType.Rjp:
                    DetectedRelayInputType = value;
                    break;
                case TimingEventType.Start:
                    DetectedStartInputType = value;
                    break;
                default:
                    return;
            }
        }

        public void SetInputState(TimingEventType eventType, InputState value)
        {
            switch (eventType)
            {
                case TimingEventType.Pad:
                    PadState = value;
                    break;
                case TimingEventType.ButtonA:
                    ButtonAState = value;
                    break;
                case TimingEventType.ButtonB:
                    ButtonBState = value;
                    break;
                case TimingEventType.ButtonC:
                    ButtonCState = value;
                    break;
                case TimingEventType.Rjp:
                    RelayState = value;
                    break;
                case TimingEventType.Start:
                    StartState = value;
                    break;
                default:
                    return;
            }
        }
        /// <summary>
        /// Replaces the whole tuple for one device, storing the three bytes as given in the order
        /// LowerLimit, Event, Upper.
        /// </summary>
        public void SetThreshold(TimingEventType eventType, (byte LowerLimit, byte Event, byte Upper) value)
        {
            switch (eventType)
            {
                case TimingEventType.Pad:
                    PadThreshold = value;
                    break;
                case TimingEventType.ButtonA:
                    ButtonAThreshold = value;
                    break;
                case TimingEventType.ButtonB:
                    ButtonBThreshold = value;
                    break;
                case TimingEventType.ButtonC:
                    ButtonCThreshold = value;
                    break;
                case TimingEventType.Rjp:
                    RelayThreshold = value;
                    break;
                case TimingEventType.Start:
                    StartThreshold = value;
                    break;
                default:
                    return;
            }
        }

        public void SetValue(TimingEventType eventType, byte? value)
        {
            switch (eventType)
            {
                case TimingEventType.Pad:
                    PadValue = value;
                    break;
                case TimingEventType.ButtonA:
                    ButtonAValue = value;
                    break;
                case TimingEventType.ButtonB:
                    ButtonBValue = value;
                    break;
                case TimingEventType.ButtonC:
                    ButtonCValue = value;
                    break;
                case TimingEventType.Rjp:
                    RelayValue = value;
                    break;
                case TimingEventType.Start:
                    StartValue = value;
                    break;
                default:
                    return;
            }
        }
    }
}
