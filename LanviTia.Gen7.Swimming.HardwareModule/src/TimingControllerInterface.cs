/*
 * Decodes frames from a timing controller board and tracks the serial devices it reports.
 * ProcessMessage accepts only broadcast-addressed frames, logs error frames, and sends data frames
 * by their parameter byte to inventory, hardware serial or performance handling. Inventory results
 * become Gen7DeviceNodeSerial entries in the lock-guarded _connectedDevices list, raise
 * DeviceRemoved and DeviceAdded, and then rebuild the address-keyed SerialConnectedDevices map.
 * While SetProcessingEnabled(false) is in effect, unknown reporting devices are sent a command
 * and, 35 seconds later, a plug auto-check command. ConvertToTimingMessages separately turns
 * regex-matched text lines into timestamped byte frames.
 */
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using LanviTia.Gen7.Swimming.HardwareModule.Helpers;
using LanviTia.Gen7.Swimming.HardwareModule.Models;
using LanviTia.Gen7.Swimming.ServerCommon.Interfaces;
using Microsoft.Extensions.Logging;
using MoreLinq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Channels;
using System.Threading.Tasks;

namespace LanviTia.Gen7.Swimming.HardwareModule
{
    /// <summary>
    /// Class for communicating with Timing Controller board.
    /// </summary>
    public partial class TimingControllerInterface : InterfaceBase, ITimingControllerInterface
    {
        #region Public Properties
        /// <summary>
        /// Label of pool capability for wireless timing devices.
        /// </summary>
        public int WirelessPrimaryPool { get; private set; }

        /// <summary>
        /// Label of pool capability for timer start input.
        /// </summary>
        public int TimerStartInputPool { get; private set; }

        /// <summary>
        /// Timer start input end type.
        /// </summary>
        public TimingEventEnd TimerStartInputEnd { get; private set; }

        /// <summary>
        /// Timer start input speed light segment.
        /// </summary>
        public int? TimerStartInputSpeedLightSegment { get; private set; }

        /// <summary>
        /// Label of pool capability for cable timing devices - near end.
        /// </summary>
        public int NearEndCableHarnessPool { get; private set; }

        /// <summary>
        /// Label of pool capability for cable timing devices - far end.
        /// </summary>
        public int FarEndCableHarnessPool { get; private set; }

        /// <summary>
        /// Label of pool capability for cable timing devices - near end end type.
        /// </summary>
        public TimingEventEnd NearEndCableHarnessEnd { get; private set; }

        /// <summary>
        /// Label of pool capability for cable timing devices - far end end type.
        /// </summary>
        public TimingEventEnd FarEndCableHarnessEnd { get; private set; }
        #endregion
        #region Public Properties
        /// <summary>
        /// Set from byte 22 of each PerfResult frame, where any non-zero value means true; it picks
        /// which shared code version name is requested.
        /// </summary>
        public bool HighVoltageMode { get; set; }

        /// <summary>
        /// AsReadOnly wraps the live list rather than copying it, so nodes added later also show
        /// through the returned view.
        /// </summary>
        public IReadOnlyList<Gen7DeviceNode> ConnectedDevices
        {
            get
            {
                lock (_connectedDevices)
                {
                    return _connectedDevices.AsReadOnly();
                }
            }
        }

        public string? HardwareRev => _hardwareRev;

        public string? SerialNumber => _serialNumber;

        /// <summary>
        /// Replaced as a whole by UpdateSerialConnectedDevices rather than edited in place.
        /// </summary>
        public Dictionary<int, Gen7DeviceNodeSerial> SerialConnectedDevices
        {
            get => _serialConnectedDevices;
            private set => _serialConnectedDevices = value;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Builds a fresh map of only the serial nodes, keyed by Address, under the same lock as
        /// the list, then swaps it in with one assignment.
        /// </summary>
        private void UpdateSerialConnectedDevices()
        {
            lock (_connectedDevices)
            {
                SerialConnectedDevices = _connectedDevices
                        .OfType<Gen7DeviceNodeSerial>()
                        .Select(node => new KeyValuePair<int, Gen7DeviceNodeSerial>(node.Address, node))
                        .ToDictionary();
            }
        }

        /// <summary>
        /// Raises NewPerfMetricsReceived, with null event data, only once AllPerfMetricsIn reports
        /// true; with no subscribers nothing happens.
        /// </summary>
        private void CheckAndFireNewPerfMetricsEvents()
        {
            if (AllPerfMetricsIn())
            {
                if (NewPerfMetricsReceived != null)
                {
                    NewPerfMetricsReceived(this, null);
                }
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Sends the plug auto-check command addressed to the given node.
        /// </summary>
        protected override Task DisablePlugCheck(byte address)
        {
            return EnqueueMessage(SetPlugAutoCheckCommand.SetCanAddress(address), true);
        }

        /// <summary>
        /// StartRegex is tried first and InputRegex second, and lines matching neither are skipped.
        /// Each frame is the marker, the lane byte, the event type, 1 for state "C" or 0 otherwise,
        /// a zero byte, then four timestamp bytes, paired with the decoded time.
        /// </summary>
        private static List<(TimeSpan Time, List<byte> Data)> ConvertToTimingMessages(IEnumerable<string> textData)
        {
            var results = new List<(TimeSpan Time, List<byte> Data)>();

            foreach (var data in textData)
            {
                var matchFound = false;
                var timestampBytes = new List<byte>();
                byte laneNumber = 0;
                byte eventType = 0;
                var farEnd = false;
                var connected = false;

                var match = StartRegex.Match(data);
                if (match.Success)
                {
                    matchFound = true;
                    // Start events keep lane 0 and use type 6, a code GetEventTypeFromString never
                    // returns.
                    eventType = 6;
                }
                else
                {
                    match = InputRegex.Match(data);
                    if (match.Success)
                    {
                        matchFound = true;
                        laneNumber = byte.Parse(match.Groups["Lane"].Value);
                        eventType = GetEventTypeFromString(match.Groups["Type"].Value);
                    }
                }

                if (matchFound)
                {
                    connected = match.Groups["State"].Value == "C";
                    farEnd = match.Groups["End"].Value == "Far";

                    // Only hex characters 8 to 15 of the timestamp are used, e.g.
                    // "00000000001E8480" gives "001E8480" and bytes 00 1E 84 80.
                    var hexString = match.Groups["Timestamp"].Value.Substring(8, 8);
                    timestampBytes.Add(byte.Parse(hexString.Substring(0, 2), System.Globalization.NumberStyles.HexNumber));
                    timestampBytes.Add(byte.Parse(hexString.Substring(2, 2), System.Globalization.NumberStyles.HexNumber));
                    timestampBytes.Add(byte.Parse(hexString.Substring(4, 2), System.Globalization.NumberStyles.HexNumber));
                    timestampBytes.Add(byte.Parse(hexString.Substring(6, 2), System.Globalization.NumberStyles.HexNumber));

                    var dataBytes = new List<byte>();
                    dataBytes.Add(TimingEventMarker);
                    // Bit 7 marks the far end, so lane 3 at the far end gives 0x83.
                    dataBytes.Add((byte)(laneNumber | (farEnd ? 0x80 : 0)));
                    dataBytes.Add(eventType);
                    dataBytes.Add((byte)(connected ? 0x01 : 0));
                    dataBytes.Add(0);
                    dataBytes.AddRange(timestampBytes);

                    // Each timestamp unit becomes 2500 ticks (250 microseconds), e.g. 0x001E8480 =
                    // 2,000,000 gives 5,000,000,000 ticks, which is 500 seconds.
                    var eventTime = long.Parse(hexString, System.Globalization.NumberStyles.HexNumber) * 2500;
                    var eventTimespan = new TimeSpan(eventTime);

                    results.Add((eventTimespan, dataBytes));
                }
            }

            return results;
        }

        /// <summary>
        /// Maps the regex "Type" text to codes 1 to 5; any other text, including an empty group,
        /// gives 0.
        /// </summary>
        private static byte GetEventTypeFromString(string eventType)
        {
            switch (eventType)
            {
                case "ButtonA":
                    return 1;
                case "ButtonB":
                    return 2;
                case "ButtonC":
                    return 3;
                case "Pad":
                    return 4;
                case "Rjp":
                    return 5;
            }
            return 0;
        }

        /// <summary>
        /// Read only by the inventory branch of ProcessMessage, which it switches between
        /// new-device suppression and device tracking.
        /// </summary>
        public void SetProcessingEnabled(bool processingEnabled)
        {
            _processingEnabled = processingEnabled;
        }

        /// <summary>
        /// Returns true for every message, whatever its content or tag.
        /// </summary>
        protected override bool FilterDebugMessage(IList<byte> message, string tag)
        {
            return true;
        }

        /// <summary>
        /// Frame layout used here: byte 0 is the destination address, byte 2 the reporting node,
        /// byte 4 the message type and byte 5 the data parameter.
        /// </summary>
        protected override async Task ProcessMessage(ushort deviceId, IList<byte> message)
        {
            if (message[0] != CanBusInterfaceMessage.BroadcastAddress)
            {
                _logger.LogWarning($"TCI ignoring message destined for address 0x{message[0]:X2}");
                return;
            }

            switch ((MessageType)message[4])
            {
                case MessageType.Acknowledge:
                    break;
                case MessageType.Error:
                    PrintErrorMessage(message);
                    break;
                case MessageType.Data:
                    switch ((CanBusInterfaceMessage.MessageParameter)message[5])
                    {
                        case CanBusInterfaceMessage.MessageParameter.TimingInventoryResult:
                            {
                                var address = message[2];

                                // Frames shorter than 7 bytes are dropped before any payload is
                                // read.
                                if (message.Count < 7)
                                {
                                    break;
                                }

                                if (!_processingEnabled)
                                {
                                    // Only devices not already known as serial nodes are handled
                                    // in this mode; known ones are left alone.
                                    if (!ConnectedDevices.Any(node => node is Gen7DeviceNodeSerial serial && serial.Address == address))
                                    {
                                        var disableInventoryMessage = new CanBusInterfaceMessage(
                                            address,
                                            MessageType.Command,
                                            CanBusInterfaceMessage.MessageParameter.None,
                                            1,
                                            6);
                                        
                                        // The awaited delay holds this call for 35,000 ms between
                                        // the command above and the plug check below, both
                                        // addressed to the same node.
                                        var reEnablePlugCheckInSeconds = 35;
                                        await EnqueueMessage(disableInventoryMessage);
                                        await Task.Delay(1000 * reEnablePlugCheckInSeconds);
                                        await DisablePlugCheck(address);
                                    }
                                }
                                else
                                {
                                    // the unique id
                                    List<string> uniqueIdBytes = new();
                                    // Bytes 6 to 21 form the 16-byte unique id as space-separated
                                    // uppercase hex pairs, e.g. "0A 1B ...".
                                    for (int i = 0; i < 16; i++)
                                    {
                                        uniqueIdBytes.Add($"{message[6 + i]:X2}");
                                    }

                                    string serial = string.Join(' ', uniqueIdBytes);
                                    bool newlyAdded = UpdateConnectedDevices(address, serial);
                                    // ASCII text runs from byte 22 up to the first zero byte, and
                                    // the byte after that zero is shown as two hex digits; e.g.
                                    // 'A','B',0,0x05 at bytes 22 to 25 give "AB" and "05" from
                                    // byte 25.
                                    string cc = message.Skip(22).TakeWhile(b => b != 0).ToStringAscii();
                                    var node = new Gen7DeviceNodeSerial(address, serial, cc, $"{message[22 + cc.Length + 1]:X2}");

                                    lock (_connectedDevices)
                                    {
                                        // Contains relies on the node type's equality, so an equal
                                        // node is never added twice.
                                        bool needAdd = !_connectedDevices.Contains(node);
                                        if (needAdd)
                                        {
                                            _connectedDevices.Add(node);
                                        }
                                    }

                                    // An equal node already mapped at this address means nothing
                                    // changed, so no events fire and the map is not rebuilt.
                                    if (SerialConnectedDevices.TryGetValue(address, out var oldDevice)
                                        && oldDevice != null
                                        && oldDevice.Equals(node))
                                    {
                                        break;
                                    }

                                    // When UpdateConnectedDevices reports false, listeners first
                                    // get DeviceRemoved, so a changed device at the same address
                                    // looks like a removal followed by an addition.
                                    if (!newlyAdded)
                                    {
                                        DeviceRemoved?.Invoke(this, new int[] { address });
                                    }

                                    DeviceAdded?.Invoke(this, new int[] { address });
                                    // Runs after the events, so DeviceAdded handlers still see the
                                    // previous map.
                                    UpdateSerialConnectedDevices();
                                }
                            }
                            break;
                        case CanBusInterfaceMessage.MessageParameter.HardwareSerialInfoResult:
                            // Bytes 6 to 8 form the revision, e.g. 0x12, 0x03, 0x45 give
                            // "12-3-45", since the middle byte is padded to at least one digit.
                            _hardwareRev = $"{message[6]:X2}-{message[7]:X1}-{message[8]:X2}";

                            _serialNumber = string.Empty;
                            // Bytes 6 to 11 are appended as hex, and from byte 9 on leading zeros
                            // are trimmed after each append; e.g. 00 01 02 00 00 07 gives
                            // "00010200", trimmed to "10200", and then "102000007".
                            for (var i = 6; i < 12; i += 1)
                            {
                                _serialNumber += $"{message[i]:X2}";
                                if (i >= 9)
                                {
                                    _serialNumber = _serialNumber.TrimStart('0');
                                }
                            }
                            break;
                        case CanBusInterfaceMessage.MessageParameter.PerfResult:
                            {
                                // Bytes 13 and 14 are printed as decimal whole and fraction parts,
                                // so 12 and 5 give "12.5 Volts" while 12 and 50 give "12.50
                                // Volts".
                                string votage = string.Format("{0}.{1} Volts", message[13], message[14]);
                                _logger.Log(LogLevel.Information, $"TCI: \tTimingControlBoard: Voltage = {votage}");

                                HighVoltageMode = message[22] != 0;

                                // Requests "TimingController2" in high voltage mode and
                                // "TimingController" otherwise, with the same second argument.
                                GetSharedCodeVersion($"TimingController{(HighVoltageMode ? "2" : "")}", "TimingController");
                            }
                            break;
                        default:
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Frames under 6 bytes are logged raw as hex. Otherwise byte 5 selects a known error text,
        /// and unknown codes show as "OTHER" plus their hex value.
        /// </summary>
        private void PrintErrorMessage(IList<byte> message)
        {
            if (message.Count < 6)
            {
                _logger.Log(LogLevel.Error, $"TCI ERR: {message.ToHexString(' ')}");
                return;
            }

            var errorType = string.Empty;
            switch (message[5])
            {
                case 240:
                    errorType = "invalid command";
                    break;
                case 241:
                    errorType = "wrong parameters";
                    break;
                case 242:
                    errorType = "wrong mode";
                    break;
                case 248:
                    errorType = "still in transmit";
                    break;

                case 250:
                    errorType = "flash error";
                    break;
                case 251:
                    errorType = "fw timeout";
                    break;
                case 254:
                    errorType = "CAN error?";
                    break;
                default:
                    errorType = $"OTHER {message[5]:X2}";
                    break;
            }

            // The bus number comes from byte 0 in decimal, and the node from byte 2 in hex.
            _logger.Log(LogLevel.Error, $"TCI ERR: Bus {message[0]}, Node {message[2]:X2}: {message[4]:X2} - {errorType}");
        }
        #endregion
    }
}
