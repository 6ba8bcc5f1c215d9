/*
 * Links a meet management computer over a serial port in both directions: SendDiveResult writes
 * one dive as a framed line of comma-separated text, and incoming bytes are parsed into a
 * DivingEvent. Bytes reach ProcessMeetManagementData through SerialPortOnDataReceived, which also
 * starts a 3-second timeout check for each chunk. Parsing is a byte-at-a-time state machine whose
 * fields persist between calls, so a packet may be split across any number of chunks. A start byte
 * of 1–4 opens a packet of that protocol version and 5 opens an enquiry. When a packet ends, the
 * trailing byte is compared with a running checksum, and NewEventReceived is raised with either
 * the built event or a failure code. Initialize must open the port before anything can be sent or
 * received, and SafeClose and SafeOpen bracket other uses of the same port.
 */
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Helpers;
using LanviTia.Gen7.Diving.Common.Interfaces;
using LanviTia.Gen7.Diving.Common.Models;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace LanviTia.Gen7.Diving.Services
{
    /// <summary>
    ///     Observes and retrieves meet management data via the meet management computer serial port
    /// </summary>
    public sealed class DivingMeetManagement : IDivingMeetManagement
    {
        /// <summary>
        /// Upper bound on sub-events in a combined packet and the size of the four descriptor
        /// arrays. A declared count of 0 or above 16 is treated as 1.
        /// </summary>
        private const int MaxComboEvent = 16;
        /// <summary>
        /// Set when a packet or enquiry starts and cleared when it completes, fails or times out.
        /// ProcessTimeout only reports a timeout while this is still set.
        /// </summary>
        private bool _importing;
        /// <summary>
        /// Together with _inEnquiry, picks which branch handles the next byte; when both are false,
        /// bytes are only scanned for a start marker.
        /// </summary>
        private bool _inPacket;
        private bool _inEnquiry;

        private bool _isDisposed;
        private bool _isInitialized;
        /// <summary>
        /// Byte that follows the sub-event descriptors in version 3 and 4 packets; mapped to a
        /// judge count and a number of scores cast out.
        /// </summary>
        private byte _judgingScheme;
        /// <summary>
        /// Count of diver payload bytes expected after the header; once _recvDiverBytes reaches it,
        /// the next byte is taken as the checksum.
        /// </summary>
        private int _numBytes;
        /// <summary>
        /// Position within the packet header, set to 1 right after the start byte and advanced once
        /// per header byte consumed.
        /// </summary>
        private int _packetIndex;
        private int _recvDiverBytes;
        private readonly SerialPort _serialPort = new SerialPort();
        /// <summary>
        /// Number of sub-events declared in a version 3 or 4 packet, already clamped into
        /// 1..MaxComboEvent.
        /// </summary>
        private int _subEventCount;
        /// <summary>
        /// Next descriptor slot to fill; it advances after every fourth descriptor byte.
        /// </summary>
        private int _subEventIndex;
        /// <summary>
        /// Becomes true once all descriptors are read and _numBytes is known, enabling the
        /// judging-scheme and payload branch.
        /// </summary>
        private bool _subEventsDone;
        /// <summary>
        /// Diver count and round count for version 1 and 2 packets, which have their own header and
        /// record layout.
        /// </summary>
        private byte _ver1NumDivers;
        private int _ver1NumRounds;
        /// <summary>
        /// Value of the start byte (1–4); it selects the parsing branch and is reported as
        /// ProtocolVersion.
        /// </summary>
        private int _version;
        /// <summary>
        /// Runs ProcessTimeout and supplies the cancellation token it observes.
        /// </summary>
        private readonly CancelableTaskManager _timeoutTaskManager = new CancelableTaskManager();

        /// <summary>
        /// Running checksum: seeded with 0xFF minus the start byte, then every counted header and
        /// payload byte is subtracted with byte wraparound. For a version 3 packet the seed is
        /// 0xFC; a sub-event count of 1 brings it to 0xFB. The packet is accepted only when the
        /// value left equals the trailing checksum byte.
        /// </summary>
        private byte _checksum = 0xFF;
        /// <summary>
        /// Holds the diver payload of a packet, or the text of an enquiry; cleared whenever a new
        /// packet or enquiry starts.
        /// </summary>
        private List<byte> _incomingData = new List<byte>();
        /// <summary>
        /// Per-sub-event descriptors, indexed 0..count-1 in arrival order. They are zeroed at the
        /// start of each version 3 or 4 packet, so unused slots add 0 to Sum and Max.
        /// </summary>
        private int[] EventGenders = new int[MaxComboEvent];
        private int[] EventTypes = new int[MaxComboEvent];
        private int[] NumDivers = new int[MaxComboEvent];
        private int[] NumRounds = new int[MaxComboEvent];

        public DivingMeetManagement(ILogger<DivingMeetManagement> logger)
        {
            Logger = logger;
        }

        public ILogger<DivingMeetManagement> Logger { get; }

        /// <summary>
        /// Releases the port and suppresses the finalizer, since nothing is left for it to do.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Read by Initialize and SafeOpen when opening the port, so it must be set before either
        /// is called.
        /// </summary>
        public string? PortName { get; set; }

        /// <summary>
        /// Returns true at once if already initialized. Otherwise it configures the port, attaches
        /// the receive handler and opens the port by PortName, returning false and logging the
        /// exception type on any failure.
        /// </summary>
        public bool Initialize()
        {
            if (_isInitialized)
                return true;

            // 9600 baud, 8 data bits, no parity, one stop bit.
            _serialPort.BaudRate = 9600;
            _serialPort.DataBits = 8;
            _serialPort.Parity = Parity.None;
            _serialPort.StopBits = StopBits.One;
            // From here on every received chunk flows into ProcessMeetManagementData through this
            // handler.
            _serialPort.DataReceived += SerialPortOnDataReceived;
            // The encoding applies to string writes, such as the version reply to an enquiry; the
            // byte-array writes in SendDiveResult are not affected.
            _serialPort.Encoding = Encoding.UTF8;

            if (string.IsNullOrWhiteSpace(PortName))
            {
                Logger.LogError("No Adapter Found");
                return false;
            }

            // Each failure leaves _isInitialized false, so a later call tries again.
            try
            {
                _serialPort.PortName = PortName;
                _serialPort.Open();
            }
            catch (ArgumentException)
            {
                Logger.LogError("ArgumentException");
                return false;
            }
            catch (InvalidOperationException)
            {
                Logger.LogError("InvalidOperationException");
                return false;
            }
            catch (global::System.IO.IOException)
            {
                Logger.LogError("IOException");
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                Logger.LogError("UnauthorizedAccessException");
                return false;
            }

            _isInitialized = true;
            Logger.LogInformation("Success!");

            return true;
        }

        /// <summary>
        /// Builds a fixed sequence of fields, strips commas from each, joins them with a leading
        /// and trailing comma, encodes them as UTF-8 and frames them with a start and an end byte
        /// chosen by isPresentation. Returns false if the dive has no number or the port is not
        /// open.
        /// </summary>
        public bool SendDiveResult(Dive dive, bool isPresentation)
        {
            // Needed because the position letter is taken from the last character, which requires
            // at least one.
            if (string.IsNullOrWhiteSpace(dive.DiveNumber))
                return false;

            var outputData = new List<String>();

            // Field order starts with family name, diver order and dive order; a null diver gives
            // "" and "0".
            outputData.Add(dive.Diver?.Athlete?.FamilyName ?? string.Empty);
            outputData.Add(dive.Diver?.Order.ToString() ?? "0");
            outputData.Add(dive.Order.ToString(CultureInfo.InvariantCulture));

            var diveType = string.Empty;
            // The last character is the position letter and the rest is the number, so "105B"
            // becomes "105 PIKE [B]". An unlisted letter leaves diveType empty, giving "105 " for
            // "105X".
            switch (dive.DiveNumber.Substring(dive.DiveNumber.Length - 1, 1))
            {
                case "A":
                    diveType = "STRAIGHT [A]";
                    break;
                case "B":
                    diveType = "PIKE [B]";
                    break;
                case "C":
                    diveType = "TUCK [C]";
                    break;
                case "D":
                    diveType = "FREE [D]";
                    break;
            }
            outputData.Add(dive.DiveNumber.Substring(0, dive.DiveNumber.Length - 1) + " " + diveType);
            outputData.Add(dive.DegreeOfDifficulty.ToString("0.0"));
            // Awards are sorted by judge number and then placed by position, not matched to slots
            // by JudgeNumber.
            var awards = dive.Awards.OrderBy(a => a.JudgeNumber).ToList();
            // Always 11 award slots for an 11-judge panel and 10 otherwise; empty strings pad the
            // rest. Five awards on a 5-judge panel give five values followed by five empty fields.
            var numJudges = dive.Diver?.DivingEvent?.JudgePattern?.NumberOfJudges == 11 ? 11 : 10;
            for (var i = 0; i < numJudges; i++)
            {
                if (i < awards.Count && awards[i].Award.HasValue)
                    outputData.Add(awards[i].Award.Value.ToString("0.0"));
                else
                    outputData.Add(string.Empty);
            }
            // Two-judge panels send scores with three decimals ("45.500") and all others with two
            // ("45.50"). Diver cannot be null inside this branch, because the comparison is only
            // true when the whole chain is non-null.
            if (dive.Diver?.DivingEvent?.JudgePattern?.NumberOfJudges == 2)
            {
                if (dive.Score.HasValue)
                    outputData.Add(dive.Score.Value.ToString("0.000"));
                else
                    outputData.Add(string.Empty);
                if (dive.Diver.StartingScore.HasValue)
                    outputData.Add(dive.Diver.StartingScore.Value.ToString("0.000"));
                else
                    outputData.Add(string.Empty);
                if (dive.Diver.TotalScore.HasValue)
                    outputData.Add(dive.Diver.TotalScore.Value.ToString("0.000"));
                else
                    outputData.Add(string.Empty);
            }
            else
            {
                if (dive.Score.HasValue)
                    outputData.Add(dive.Score.Value.ToString("0.00"));
                else
                    outputData.Add(string.Empty);
                if (dive.Diver?.StartingScore.HasValue == true)
                    outputData.Add(dive.Diver.StartingScore.Value.ToString("0.00"));
                else
                    outputData.Add(string.Empty);
                if (dive.Diver?.TotalScore.HasValue == true)
                    outputData.Add(dive.Diver.TotalScore.Value.ToString("0.00"));
                else
                    outputData.Add(string.Empty);
            }
            // The status is sent as its enum name.
            outputData.Add(dive.DiveStatus.ToString());
            outputData.Add(dive.Diver?.Athlete?.Team?.Name ?? string.Empty);
            // Meet management id, followed by two empty fields.
            outputData.Add(dive.Diver?.MeetManagementId ?? string.Empty);
            outputData.Add(string.Empty);
            outputData.Add(string.Empty);
            // The tower level is sent as its height in meters; OneMeter and any other value send
            // "1".
            switch (dive.TowerLevel)
            {
                case TowerLevel.ThreeMeter:
                    outputData.Add("3");
                    break;
                case TowerLevel.FiveMeter:
                    outputData.Add("5");
                    break;
                case TowerLevel.SevenMeter:
                    outputData.Add("7");
                    break;
                case TowerLevel.TenMeter:
                    outputData.Add("10");
                    break;
                default:
                    outputData.Add("1");
                    break;
            }
            // Each field is followed by a comma, and the inserted leading comma means the text
            // both starts and ends with one. For example, "SMITH" and "3" give ",SMITH,3,".
            var stringBuilder = new StringBuilder();
            foreach (var d in outputData)
            {
                var doutput = d?.Replace(",", "");
                stringBuilder.AppendFormat("{0},", doutput);
            }

            stringBuilder.Insert(0, ",");
            var outputBytes = new List<byte>();
            outputBytes.AddRange(GetBytesFromString(stringBuilder.ToString()));
            // Start byte 1 with end byte 3 for a presentation, otherwise start byte 2 with end
            // byte 4.
            outputBytes.Insert(0, (byte)(isPresentation ? 1 : 2));
            outputBytes.Add((byte)(isPresentation ? 3 : 4));
            // Nothing is written and false is returned when the port is closed.
            if (_serialPort != null && _serialPort.IsOpen)
            {
                var arr = outputBytes.ToArray();
                _serialPort.Write(arr, 0, arr.Length);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Carries either a built DivingEvent or an IncomingDataFailure (Timeout or
        /// ChecksumFailure) for a packet.
        /// </summary>
        public event EventHandler<MeetManagementReceivedEventArgs>? NewEventReceived;
        /// <summary>
        /// Raised at each packet start byte, before any payload is parsed; an enquiry does not
        /// raise it.
        /// </summary>
        public event EventHandler<EventArgs>? NewEventStarted;

        /// <summary>
        /// Closes the port and clears _isInitialized, so the next Initialize opens it again.
        /// </summary>
        public void Shutdown()
        {
            if (_serialPort != null && _serialPort.IsOpen)
                _serialPort.Close();
            _isInitialized = false;
        }

        /// <summary>
        ///     Call this before executing an underlying operation that uses the serial port
        /// </summary>
        public void SafeClose()
        {
            // Unlike Shutdown, leaves _isInitialized set, so Initialize would return true without
            // reopening; SafeOpen has to follow.
            if (_serialPort != null && _serialPort.IsOpen)
            {
                _serialPort.Close();
            }
        }

        /// <summary>
        ///     Call this after executing an underlying operation that uses the serial port
        /// </summary>
        public void SafeOpen()
        {
            // Reopens with the current PortName. Failures are logged by exception type and not
            // reported to the caller.
            try
            {
                _serialPort.PortName = PortName;
                _serialPort.Open();
            }
            catch (ArgumentException)
            {
                Logger.LogError("ArgumentException");
            }
            catch (InvalidOperationException)
            {
                Logger.LogError("InvalidOperationException");
            }
            catch (global::System.IO.IOException)
            {
                Logger.LogError("IOException");
            }
            catch (UnauthorizedAccessException)
            {
                Logger.LogError("UnauthorizedAccessException");
            }
        }

        /// <summary>
        /// The port is closed and disposed only on the explicit Dispose path, not from the
        /// finalizer. _isDisposed is set either way, so repeat calls do nothing.
        /// </summary>
        private void Dispose(bool isDisposing)
        {
            if (!_isDisposed)
            {
                if (isDisposing && _serialPort != null)
                {
                    if (_serialPort.IsOpen)
                        _serialPort.Close();
                    _serialPort.Dispose();
                }
            }
            _isDisposed = true;
        }

        ~DivingMeetManagement()
        {
            Dispose(false);
        }

        /// <summary>
        /// Encodes as UTF-16 and converts to UTF-8, so the bytes match a direct UTF-8 encoding of
        /// the string and non-ASCII characters take several bytes.
        /// </summary>
        private static IEnumerable<byte> GetBytesFromString(string str)
        {
            var aciiEncoding = Encoding.UTF8;
            var unicodeEncoding = Encoding.Unicode;
            var unicodeBytes = unicodeEncoding.GetBytes(str);

            return Encoding.Convert(unicodeEncoding, aciiEncoding, unicodeBytes);
        }

        /// <summary>
        /// Walks the diver records with the same size rule the builder uses, returning false if a
        /// sub-event byte is out of range or a record would run past the data. For version 4 it
        /// also requires 20 trailing bytes. This guards the index arithmetic in the builder. With
        /// one sub-event, two divers and six rounds, each record is 50 + 72 = 122 bytes, so at
        /// least 244 bytes are needed (264 for version 4).
        /// </summary>
        private bool HasValidDiverLayout(IList<byte> data, int totalDivers)
        {
            var diverIx = 0;
            for (var j = 0; j < totalDivers; j++)
            {
                var index = 1;
                // With several sub-events, the first byte of each record is its 1-based sub-event
                // number; with a single sub-event it is taken as 1.
                if (_subEventCount != 1)
                {
                    if (diverIx >= data.Count)
                        return false;
                    index = data[diverIx];
                    // The check is against the array length of 16, so a number above the packet's
                    // sub-event count passes and its zeroed round count gives a 50-byte record.
                    if (index < 1 || index > NumRounds.Length)
                        return false;
                }
                diverIx += 50 + (12 * NumRounds[index - 1]);
                if (diverIx > data.Count)
                    return false;
            }
            return _version != 4 || diverIx + 20 <= data.Count;
        }

        /// <summary>
        /// Waits 3 seconds, and if an import is still in progress, drops the packet or enquiry
        /// state and raises NewEventReceived with a Timeout failure. Cancellation during the delay
        /// ends the task through Task.Delay's TaskCanceledException; the explicit check covers
        /// cancellation after the delay. _packetIndex and the checksum are left as they are,
        /// because the next start byte resets them.
        /// </summary>
        private async Task ProcessTimeout(System.Threading.CancellationToken ct)
        {
            await Task.Delay(3000, ct);
            if (ct.IsCancellationRequested)
                return;
            if (_importing)
            {
                _importing = false;
                _inPacket = false;
                _inEnquiry = false;
                var eventArgs = new MeetManagementReceivedEventArgs();
                eventArgs.IncomingDataFailure = IncomingDataFailure.Timeout;
                NewEventReceived?.Invoke(this, eventArgs);
            }
        }

        /// <summary>
        /// SerialPort raises DataReceived on a secondary thread, so parsing and the
        /// NewEventReceived handlers run on that thread.
        /// </summary>
        private void SerialPortOnDataReceived(object sender, SerialDataReceivedEventArgs serialDataReceivedEventArgs)
        {
            var sp = sender as SerialPort;
            if (sp == null)
                return;

            if (!sp.IsOpen)
                return;

            // Reads exactly the bytes buffered at this moment; more may arrive in a later event.
            var bytesToRead = sp.BytesToRead;
            var receivedData = new byte[bytesToRead];

            sp.Read(receivedData, 0, bytesToRead);

            // The timeout check starts before parsing. A packet that completes in this chunk
            // clears _importing, so the check then does nothing.
            _timeoutTaskManager.RunTask(ProcessTimeout);

            ProcessMeetManagementData(receivedData);
        }

        /// <summary>
        /// Feeds each byte through the state machine held in the fields, so how the stream is split
        /// into calls makes no difference. Outside a packet, bytes other than 1–5 are ignored.
        /// </summary>
        public void ProcessMeetManagementData(byte[] receivedData)
        {
            for (var i = 0; i < receivedData.Length; i++)
            {
                // In an enquiry, bytes are collected until EOT, and commas are dropped rather than
                // stored.
                if (_inEnquiry)
                {
                    if (receivedData[i] == 0x04) // EOT
                    {
                        // Only a collected text of exactly "W" gets the version reply; any other
                        // enquiry just ends at EOT.
                        if (_incomingData.ToArray().ExtractString(0, _incomingData.Count) == "W")
                        {
                            // software version request
                            _serialPort.Write($"Gen7 Diving v{ApplicationConstants.Version}");
                        }
                        _inEnquiry = false;
                        _importing = false;
                    }
                    else if (receivedData[i] != 0x2C) // comma, shouldn't be used
                    {
                        _incomingData.Add(receivedData[i]);
                    }
                }
                else if (_inPacket)
                {
                    // Version 3 and 4 header: a sub-event count, four bytes per sub-event (rounds,
                    // divers, event type, gender), then the judging scheme byte, then the diver
                    // payload, and finally the checksum byte.
                    if ((_version == 3) || (_version == 4))
                    {
                        if (_packetIndex == 1)
                        {
                            // The raw count is subtracted from the checksum before it is clamped,
                            // so the checksum still matches what was sent.
                            _subEventCount = receivedData[i];
                            _checksum -= (byte)_subEventCount;
                            if ((_subEventCount == 0) || (_subEventCount > MaxComboEvent))
                                _subEventCount = 1;
                            _subEventIndex = 0;
                            _packetIndex++;
                            // Clears all 16 slots, so values from a previous packet cannot leak
                            // into the sums and maxima.
                            for (var j = 0; j < MaxComboEvent; j++)
                            {
                                NumRounds[j] = 0;
                                NumDivers[j] = 0;
                                EventTypes[j] = 0;
                                EventGenders[j] = 0;
                            }
                        }
                        else if (_packetIndex <= (_subEventCount * 4) + 1)
                        {
                            // Index 2 is the first descriptor byte. For example, index 6 gives
                            // (6-2)%4 = 0, the round count of the second sub-event.
                            var ixMod4 = (_packetIndex - 2) % 4;
                            switch (ixMod4)
                            {
                                case 0:
                                    NumRounds[_subEventIndex] = receivedData[i];
                                    break;
                                case 1:
                                    NumDivers[_subEventIndex] = receivedData[i];
                                    break;
                                case 2:
                                    EventTypes[_subEventIndex] = receivedData[i];
                                    break;
                                case 3:
                                    EventGenders[_subEventIndex] = receivedData[i];
                                    _subEventIndex++;
                                    // After the last gender byte, the payload size is computed
                                    // from all descriptors.
                                    if (_subEventIndex == _subEventCount)
                                    {
                                        // compute the number of bytes
                                        _numBytes = 0;
                                        for (var j = 0; j < _subEventCount; j++)
                                        {
                                            // 50 for the header plus 12 bytes per round per diver
                                            var bytesPerDiver = 50 + (12 * NumRounds[j]);
                                            _numBytes += (bytesPerDiver * NumDivers[j]);
                                        }
                                        if (_version == 4)
                                            _numBytes += 20;
                                        _recvDiverBytes = 0;
                                        _subEventsDone = true;
                                    }

                                    break;
                            }
                            _packetIndex++;
                            _checksum -= receivedData[i];
                        }
                        else if (_subEventsDone)
                        {
                            // The judging byte sits right after the descriptors, at index
                            // count×4+2; that is 6 for a single sub-event.
                            if (_packetIndex == (_subEventCount * 4) + 2)
                            {
                                _judgingScheme = receivedData[i];
                                _checksum -= _judgingScheme;
                                _packetIndex++;
                            }
                            else
                            {
                                // Payload bytes are stored and counted into the checksum until
                                // _numBytes is reached.
                                if (_recvDiverBytes < _numBytes)
                                {
                                    _incomingData.Add(receivedData[i]);
                                    _checksum -= receivedData[i];
                                    _recvDiverBytes++;
                                }
                                else
                                {
                                    // The byte after the payload is the checksum, not data.
                                    var checkSumByte = receivedData[i];

                                    // Both the checksum and the layout check must pass; a failure
                                    // of either is reported as ChecksumFailure.
                                    if (_checksum == checkSumByte && HasValidDiverLayout(_incomingData, NumDivers.Sum()))
                                    {
                                        var receivedBytes = _incomingData.ToArray();
                                        var divingEvent = new DivingEvent
                                        {
                                            JudgePattern = new JudgePattern(),
                                            FromMeetManagement = true
                                        };
                                        divingEvent.JudgePattern.Initialize();
                                        var newAthletes = new List<Athlete>();
                                        var newTeams = new List<Team>();
                                        // The event's round count is the largest across
                                        // sub-events; unused slots are 0 and do not affect it.
                                        divingEvent.NumberOfRounds = NumRounds.Max();
                                        // Board and type come from the first sub-event only. Types
                                        // 3 and 6 are set by the check that follows, and any other
                                        // value leaves the defaults.
                                        switch (EventTypes[0])
                                        {
                                            case 1: // inds 1mb
                                            case 4:
                                                divingEvent.DivingBoard = DivingBoard.OneMeter;
                                                divingEvent.EventType = EventType.OneMeter;
                                                break;
                                            case 2: // inds 3ms
                                            case 5:
                                                divingEvent.DivingBoard = DivingBoard.ThreeMeter;
                                                divingEvent.EventType = EventType.ThreeMeter;
                                                break;
                                            case 7: // inds hb
                                                divingEvent.DivingBoard = DivingBoard.Platform;
                                                divingEvent.EventType = EventType.Platform;
                                                break;
                                        }
                                        // Any sub-event of type 3 or 6 overrides the switch with
                                        // platform synchro.
                                        if (EventTypes.Any(et => et == 3 || et == 6)) // syncs hb
                                        {
                                            divingEvent.DivingBoard = DivingBoard.Platform;
                                            divingEvent.EventType = EventType.PlatformSynchro;
                                        }
                                        // After the platform check: PlatformSynchro stays as it
                                        // is and gets IsSynchro. Types not listed in the switch
                                        // are left as they are while IsSynchro is still set.
                                        if (EventTypes.Any(et => et >= 4 && et <= 6)) // syncs 1m/3m
                                        {
                                            // For example, types {5} go from ThreeMeter to
                                            // ThreeMeterSynchro, and {6} stays PlatformSynchro. A
                                            // lone type 3 gets PlatformSynchro without IsSynchro,
                                            // because only 4–6 reach this block.
                                            divingEvent.IsSynchro = true;
                                            divingEvent.EventType = divingEvent.EventType switch
                                            {
                                                EventType.OneMeter => EventType.OneMeterSynchro,
                                                EventType.ThreeMeter => EventType.ThreeMeterSynchro,
                                                EventType.PlatformSynchro => EventType.PlatformSynchro,
                                                _ => divingEvent.EventType
                                            };
                                        }
                                        // The gender comes from the first sub-event only; an
                                        // unlisted value leaves the default.
                                        switch (EventGenders[0])
                                        {
                                            case 1: // mixed
                                                divingEvent.EventGender = Gender.Mixed;
                                                break;
                                            case 2: // womens
                                                divingEvent.EventGender = Gender.Womens;
                                                break;
                                            case 3: // mens
                                                divingEvent.EventGender = Gender.Mens;
                                                break;
                                            case 4: // coed
                                                divingEvent.EventGender = Gender.Mixed;
                                                break;
                                            case 5: // master
                                                divingEvent.EventGender = Gender.Masters;
                                                break;
                                            case 6: // callaway
                                                divingEvent.EventGender = Gender.None;
                                                break;
                                        }
                                        // Each scheme sets the judge count and the number of
                                        // scores cast out; an unlisted value keeps what
                                        // JudgePattern.Initialize set.
                                        switch (_judgingScheme)
                                        {
                                            case 0x01: // single judge
                                                divingEvent.JudgePattern.NumberOfJudges = 1;
                                                divingEvent.JudgePattern.NumberOfScoresCastOut = 0;
                                                break;
                                            case 0x02: // two judge
                                                divingEvent.JudgePattern.NumberOfJudges = 2;
                                                divingEvent.JudgePattern.NumberOfScoresCastOut = 0;
                                                break;
                                            case 0x03: // three judge
                                                divingEvent.JudgePattern.NumberOfJudges = 3;
                                                divingEvent.JudgePattern.NumberOfScoresCastOut = 0;
                                                break;
                                            case 0x04: // five judge sum center
                                                divingEvent.JudgePattern.NumberOfJudges = 5;
                                                divingEvent.JudgePattern.NumberOfScoresCastOut = 1;
                                                break;
                                            case 0x05: // five judge sum all
                                                divingEvent.JudgePattern.NumberOfJudges = 5;
                                                divingEvent.JudgePattern.NumberOfScoresCastOut = 0;
                                                break;
                                            case 0x06: // seven judge sum center
                                                divingEvent.JudgePattern.NumberOfJudges = 7;
                                                divingEvent.JudgePattern.NumberOfScoresCastOut = 1;
                                                break;
                                            case 0x07: // seven judge sum center 2
                                                divingEvent.JudgePattern.NumberOfJudges = 7;
                                                divingEvent.JudgePattern.NumberOfScoresCastOut = 2;
                                                break;
                                            case 0x08: // nine judge sum center
                                                divingEvent.JudgePattern.NumberOfJudges = 9;
                                                divingEvent.JudgePattern.NumberOfScoresCastOut = 2;
                                                break;
                                            case 0x09: // 11 judge 
                                                divingEvent.JudgePattern.NumberOfJudges = 11;
                                                divingEvent.JudgePattern.NumberOfScoresCastOut = 3;
                                                break;
                                        }
                                        // Two judges per number, one on panel A and one on panel
                                        // B, so 5 judges make 10 entries.
                                        for (var j = 0; j < divingEvent.JudgePattern.NumberOfJudges; j++)
                                        {
                                            divingEvent.PanelJudges.Add(new Judge
                                            {
                                                Number = j + 1,
                                                Panel = "A"
                                            });
                                            divingEvent.PanelJudges.Add(new Judge
                                            {
                                                Number = j + 1,
                                                Panel = "B"
                                            });
                                        }
                                        divingEvent.Referee = new Judge();
                                        divingEvent.AsstReferee = new Judge();
                                        // Called after NumberOfJudges and IsSynchro are final,
                                        // since both feed into it.
                                        divingEvent.JudgePattern.SetJudgeTypes(divingEvent.IsSynchro);
                                        var namesWrong = false;
                                        // diver_ix is the offset of the current record in the
                                        // payload; subEventIndex is 1-based and is read from the
                                        // record's first byte when there are several sub-events.
                                        var totalDivers = NumDivers.Sum();
                                        var diver_ix = 0;
                                        var subEventIndex = _subEventCount == 1 ? 1 : _incomingData[0];
                                        for (var j = 0; j < totalDivers; j++)
                                        {
                                            // Record offsets used below: 1–32 name, 33–37 team,
                                            // 38–47 id, 48 starting score, then a 12-byte entry
                                            // per round from offset 50.
                                            var bytesPerDiver = 50 + (12 * NumRounds[subEventIndex - 1]);
                                            var teamName = receivedBytes.ExtractString(diver_ix + 33, 5).Trim();
                                            // Reuses a team already created in this packet when
                                            // EqualsIgnoringAccents matches; a new team uses its
                                            // name as its abbreviation too.
                                            var team = newTeams.FirstOrDefault(t => t.Name.EqualsIgnoringAccents(teamName));
                                            if (team == null)
                                            {
                                                team = new Team
                                                {
                                                    Name = teamName,
                                                    Abbreviation = teamName
                                                };
                                                newTeams.Add(team);
                                            }
                                            Athlete? athlete = null;
                                            Athlete? syncroAthlete = null;
                                            if (divingEvent.IsSynchro)
                                            {
                                                // 11, 12 protocol has no firstname lastname fields, whole name is in the firstname
                                                var firstFields = receivedBytes.ExtractString(diver_ix + 1, 32).Trim();
                                                // "/" separates the partners, and every word after
                                                // the first in each name is upper-cased. For
                                                // example, "Anna Lee / Bo Kim" gives "Anna LEE" and
                                                // "Bo KIM"; a third piece is ignored.
                                                if (firstFields.Contains('/'))
                                                {
                                                    // the names of both divers are separated by /
                                                    var splits = firstFields.Split('/');
                                                    // upper case all but the first word of each name
                                                    for (int ix = 0; ix < splits.Length; ix++)
                                                    {
                                                        var subSplits = splits[ix].Trim().Split(' ');
                                                        for (int jx = 1; jx < subSplits.Length; jx++)
                                                        {
                                                            subSplits[jx] = subSplits[jx].ToUpperInvariant();
                                                        }
                                                        splits[ix] = string.Join(" ", subSplits);
                                                    }
                                                    if (splits.Length > 0)
                                                    {
                                                        athlete = new Athlete
                                                        {
                                                            Name = splits[0],
                                                            Team = team
                                                        };
                                                        team.Athletes.Add(athlete);
                                                        newAthletes.Add(athlete);
                                                    }
                                                    if (splits.Length > 1)
                                                    {
                                                        syncroAthlete = new Athlete
                                                        {
                                                            Name = splits[1],
                                                            Team = team
                                                        };
                                                        team.Athletes.Add(syncroAthlete);
                                                        newAthletes.Add(syncroAthlete);
                                                    }
                                                }
                                                else
                                                {
                                                    // Without a slash, both partners get placeholder
                                                    // names; unlike the blank individual case,
                                                    // AreNamesWrong is not set.
                                                    athlete = new Athlete
                                                    {
                                                        Name = "DIVER, A",
                                                        Team = team
                                                    };
                                                    team.Athletes.Add(athlete);
                                                    newAthletes.Add(athlete);
                                                    syncroAthlete = new Athlete
                                                    {
                                                        Name = "DIVER, B",
                                                        Team = team
                                                    };
                                                    team.Athletes.Add(syncroAthlete);
                                                    newAthletes.Add(syncroAthlete);
                                                }
                                            }
                                            else
                                            {
                                                // For individuals, slashes are removed before the
                                                // name is reformatted.
                                                var firstname = receivedBytes.ExtractString(diver_ix + 1, 32).Trim();
                                                if (firstname.Contains('/'))
                                                {
                                                    // remove / from the name
                                                    firstname = firstname.Replace("/", string.Empty);
                                                }
                                                // convert from three field strings
                                                if (firstname.Contains(','))
                                                {
                                                    // The part before the first comma is upper-cased and
                                                    // the parts are rejoined with ", ", so "Lee,Anna"
                                                    // becomes "LEE, Anna".
                                                    var splits = firstname.Split(',');
                                                    // uc first of lastname
                                                    splits[0] = splits[0].ToUpperInvariant();
                                                    firstname = string.Join(", ", splits);
                                                }
                                                // convert from whole name string
                                                else if (firstname.Contains(' '))
                                                {
                                                    // For example, "Anna Lee" becomes "Anna LEE".
                                                    var splits = firstname.Split(' ');
                                                    for (int ix = 1; ix < splits.Length; ix++)
                                                    {
                                                        splits[ix] = splits[ix].ToUpperInvariant();
                                                    }
                                                    firstname = string.Join(" ", splits);
                                                }
                                                // A blank name gets a placeholder and sets
                                                // AreNamesWrong for the whole event.
                                                if (string.IsNullOrWhiteSpace(firstname))
                                                {
                                                    // must be nonblank
                                                    firstname = "DIVER, Diver";
                                                    namesWrong = true;
                                                }

                                                athlete = new Athlete
                                                {
                                                    Name = firstname,
                                                    Team = team
                                                };
                                                team.Athletes.Add(athlete);
                                                newAthletes.Add(athlete);

                                            }
                                            // Each diver is stamped with the local time at parse.
                                            var time = DateTime.Now;
                                            var startingScore = receivedBytes.ExtractDecimal(diver_ix + 48);
                                            // TotalScore stays null when the starting score is
                                            // zero. RecvdOrder keeps arrival order for
                                            // SetDiverOrder below.
                                            var diver = new Diver
                                            {
                                                Athlete = athlete,
                                                SynchroAthlete = syncroAthlete,
                                                MeetManagementId = receivedBytes.ExtractString(diver_ix+38, 10).Trim(),
                                                StartingScore = startingScore,
                                                TotalScore = startingScore == 0 ? null : startingScore,
                                                SubEventId = subEventIndex,
                                                TimeEntered = time,
                                                RecvdOrder = j + 1
                                            };

                                            // One dive is created for every round of the diver's
                                            // sub-event, including entries whose dive number is
                                            // blank.
                                            for (var dix = 0; dix < NumRounds[subEventIndex - 1]; dix++)
                                            {
                                                var diveNumber = receivedBytes.ExtractString(diver_ix + 50 + (dix * 12), 5).Trim();
                                                var xmtNumber = receivedBytes.ExtractString(diver_ix + 50 + (dix * 12) + 5, 5).Trim();
                                                // At most one leading zero is removed, so "0105B"
                                                // becomes "105B".
                                                if (diveNumber.StartsWith("0"))
                                                    diveNumber = diveNumber.Substring(1, diveNumber.Length - 1);
                                                if (xmtNumber.StartsWith("0"))
                                                    xmtNumber = xmtNumber.Substring(1, xmtNumber.Length - 1);
                                                var dd = receivedBytes.ExtractSingleDecimal(diver_ix + 50 + (dix * 12) + 10);
                                                // Raw tower byte, read at offset 11 of the round
                                                // entry.
                                                var tower = receivedBytes[diver_ix + 50 + (dix * 12) + 11];
                                                TowerLevel towerLevel;
                                                // Only types 3 and 6 decode the full tower byte,
                                                // with unlisted values giving one meter. Type 7 only
                                                // distinguishes three meter, types 2 and 5 are
                                                // always three meter, and every other type is one
                                                // meter.
                                                if ((EventTypes[subEventIndex - 1] == 3) || (EventTypes[subEventIndex - 1] == 6))
                                                {
                                                    switch (tower)
                                                    {
                                                        case 0x02: towerLevel = TowerLevel.ThreeMeter; break;
                                                        case 0x03: towerLevel = TowerLevel.FiveMeter; break;
                                                        case 0x04: towerLevel = TowerLevel.SevenMeter; break;
                                                        case 0x05: towerLevel = TowerLevel.TenMeter; break;
                                                        default: towerLevel = TowerLevel.OneMeter; break;
                                                    }
                                                }
                                                else if (EventTypes[subEventIndex - 1] == 7)
                                                {
                                                    towerLevel = (tower == 0x02) ? TowerLevel.ThreeMeter : TowerLevel.OneMeter;
                                                }
                                                else if ((EventTypes[subEventIndex - 1] == 2) || (EventTypes[subEventIndex - 1] == 5))
                                                {
                                                    towerLevel = TowerLevel.ThreeMeter;
                                                }
                                                else
                                                {
                                                    towerLevel = TowerLevel.OneMeter;
                                                }
                                                // Each dive shares the event's JudgePattern.
                                                var dive = new Dive(divingEvent.JudgePattern)
                                                {
                                                    DiveNumber = diveNumber,
                                                    DegreeOfDifficulty = dd,
                                                    TowerLevel = towerLevel,
                                                    Order = (dix + 1),
                                                    DiveStatus = DiveStatus.NotScored
                                                };
                                                diver.Dives.Add(dive);
                                            }
                                            divingEvent.Divers.Add(diver);
                                            // The next record's sub-event byte is read only if
                                            // another diver follows, because after the last record
                                            // diver_ix may equal the payload length.
                                            diver_ix += bytesPerDiver;
                                            if (j < totalDivers - 1)
                                                subEventIndex = _subEventCount == 1 ? 1 : _incomingData[diver_ix];
                                        }
                                        // The version 4 trailer is 20 bytes at diver_ix: a
                                        // 10-character round name and a 10-character age group.
                                        // Round text not in the list leaves EventRound unchanged.
                                        if (_version == 4)
                                        {
                                            // version 4 has additional fields after the diver arrays
                                            var roundString = receivedBytes.ExtractString(diver_ix, 10).Trim().ToLowerInvariant();
                                            switch (roundString)
                                            {
                                                case "prelims":
                                                    divingEvent.EventRound = EventRound.Prelims;
                                                    break;
                                                case "semis":
                                                    divingEvent.EventRound = EventRound.Semis;
                                                    break;
                                                case "finals":
                                                    divingEvent.EventRound = EventRound.Finals;
                                                    break;
                                                case "consols":
                                                    divingEvent.EventRound = EventRound.Consols;
                                                    break;
                                            }
                                            var ageString = receivedBytes.ExtractString(diver_ix + 10, 10).Trim();
                                            divingEvent.CustomAgeGroupString = ageString;
                                        }
                                        else
                                        {
                                            // Version 3 has no trailer, so the round and age
                                            // limits are cleared.
                                            divingEvent.EventRound = EventRound.None;
                                            divingEvent.LowerAge = null;
                                            divingEvent.UpperAge = null;
                                        }
                                        // For combined packets, one SubEvent is built per
                                        // descriptor with its own board, synchro flag and gender,
                                        // and the type becomes Combined. Here types 3 and 6 map to
                                        // Platform and type 7 to OneMeter, and gender 6 falls to
                                        // None through the default arm.
                                        if (_subEventCount > 1)
                                        {
                                            divingEvent.SubEvents = new ObservableCollection<SubEvent>();
                                            for (int six = 0; six < _subEventCount; six++)
                                            {
                                                var subEvent = new SubEvent
                                                {
                                                    NumberOfRounds = NumRounds[six],
                                                    DivingBoard = EventTypes[six] switch
                                                    {
                                                        1 or 4 => DivingBoard.OneMeter,
                                                        2 or 5 => DivingBoard.ThreeMeter,
                                                        3 or 6 => DivingBoard.Platform,
                                                        _ => DivingBoard.OneMeter,
                                                    },
                                                    IsSynchro = EventTypes[six] >= 4 && EventTypes[six] <= 6,
                                                    EventGender = EventGenders[six] switch
                                                    {
                                                        1 => Gender.Mixed,
                                                        2 => Gender.Womens,
                                                        3 => Gender.Mens,
                                                        4 => Gender.Mixed,
                                                        5 => Gender.Masters,
                                                        _ => Gender.None
                                                    },
                                                    Order = six + 1
                                                };
                                                divingEvent.SubEvents.Add(subEvent);
                                            }
                                            divingEvent.EventType = EventType.Combined;
                                            foreach (var diver in divingEvent.Divers)
                                            {
                                                // A diver is linked only if its SubEventId falls
                                                // within 1..SubEvents.Count.
                                                if (diver.SubEventId - 1 >= 0)
                                                {
                                                    if ((diver.SubEventId - 1) < divingEvent.SubEvents.Count)
                                                        diver.SubEvent = divingEvent.SubEvents[diver.SubEventId - 1];
                                                }
                                            }
                                        }
                                        // _importing is cleared before the event is raised, so a
                                        // pending timeout check stays silent.
                                        divingEvent.SetDiverOrder(DiverOrder.RecvdOrder);
                                        _importing = false;
                                        var eventArgs = new MeetManagementReceivedEventArgs();
                                        eventArgs.DivingEvent = divingEvent;
                                        eventArgs.NewAthletes = newAthletes.ToList();
                                        eventArgs.NewTeams = newTeams.ToList();
                                        eventArgs.AreNamesWrong = namesWrong;
                                        eventArgs.ProtocolVersion = _version;
                                        // Handlers run synchronously before _inPacket is reset
                                        // below.
                                        NewEventReceived?.Invoke(this, eventArgs);
                                    }
                                    else
                                    {
                                        // A failed checksum or layout check discards the payload
                                        // and reports ChecksumFailure.
                                        _importing = false;
                                        var eventArgs = new MeetManagementReceivedEventArgs();
                                        eventArgs.IncomingDataFailure = IncomingDataFailure.ChecksumFailure;
                                        NewEventReceived?.Invoke(this, eventArgs);
                                    }
                                    // The packet ends whether or not it succeeded, and the next
                                    // byte is scanned for a start marker.
                                    _inPacket = false;
                                }
                            }
                        }
                    }
                    else if ((_version == 1) || (_version == 2))
                    {
                        // Version 1 sends only the diver count and fixes the rounds at 11; version
                        // 2 sends the rounds and then the divers. Each record is 45 + 15×rounds
                        // bytes, so version 1 uses 210 bytes per diver and 1680 bytes for 8
                        // divers.
                        if (_packetIndex == 1)
                        {
                            if (_version == 2)
                            {
                                _ver1NumRounds = receivedData[i];
                            }
                            else
                            {
                                _ver1NumDivers = receivedData[i];
                                _ver1NumRounds = 11;
                                _numBytes = _ver1NumDivers * (45 + (15 * _ver1NumRounds));
                                _recvDiverBytes = 0;
                            }
                            _checksum -= receivedData[i];
                            _packetIndex++;
                        }
                        else if ((_version == 2) && (_packetIndex == 2))
                        {
                            _ver1NumDivers = receivedData[i];
                            _numBytes = _ver1NumDivers * (45 + (15 * _ver1NumRounds));
                            _recvDiverBytes = 0;
                            _checksum -= receivedData[i];
                            _packetIndex++;
                        }
                        else
                        {
                            if (_recvDiverBytes < _numBytes)
                            {
                                _incomingData.Add(receivedData[i]);
                                _checksum -= receivedData[i];
                                _recvDiverBytes++;
                            }
                            else
                            {
                                // Only the checksum is checked here; record positions follow
                                // directly from the header counts.
                                if (_checksum == receivedData[i])
                                {
                                    var receivedBytes = _incomingData.ToArray();
                                    var divingEvent = new DivingEvent
                                    {
                                        JudgePattern = new JudgePattern(),
                                        FromMeetManagement = true
                                    };
                                    divingEvent.JudgePattern.Initialize();
                                    // These protocols carry no panel, board or gender data, so a
                                    // fixed non-synchro 3-judge, one-meter event is built.
                                    divingEvent.JudgePattern.NumberOfJudges = 3;
                                    divingEvent.JudgePattern.NumberOfScoresCastOut = 0;
                                    divingEvent.Referee = new Judge();
                                    divingEvent.AsstReferee = new Judge();
                                    divingEvent.JudgePattern.SetJudgeTypes(false);
                                    divingEvent.DivingBoard = DivingBoard.OneMeter;
                                    divingEvent.EventGender = Gender.None; // no sex indicator in the protocol
                                    var newAthletes = new List<Athlete>();
                                    var newTeams = new List<Team>();
                                    // pos and diverBytes×i2 both point at the current record
                                    // start; pos grows by diverBytes each iteration, so they stay
                                    // equal.
                                    var pos = 0;
                                    var diverBytes = 45 + (15 * _ver1NumRounds);
                                    var maxNumRounds = 0;
                                    for (var i2 = 0; i2 < _ver1NumDivers; i2++)
                                    {
                                        // All version 1 and 2 divers share a single "Unattached"
                                        // team created on first use.
                                        var team = newTeams.FirstOrDefault(t => t.Abbreviation == "UNAT");
                                        if (team == null)
                                        {
                                            team = new Team
                                            {
                                                Name = "Unattached",
                                                Abbreviation = "UNAT"
                                            };
                                            newTeams.Add(team);
                                        }
                                        Athlete? athlete = null;
                                        // A record whose first byte is above 128 marks the diver
                                        // as cut, with CutAfterRound 0.
                                        var isCut = receivedBytes[pos] > 128;
                                        var athleteName = receivedBytes.ExtractStringProtocol1(pos, 32).Trim();
                                        if (athleteName.Contains('/'))
                                        {
                                            // remove / from the name
                                            athleteName = athleteName.Replace("/", string.Empty);
                                        }
                                        // convert from three field strings
                                        if (athleteName.Contains(','))
                                        {
                                            var nameParts = athleteName.Split(',');
                                            // uc first of lastname
                                            nameParts[0] = nameParts[0].ToUpperInvariant();
                                            athleteName = string.Join(", ", nameParts);
                                        }
                                        // convert from whole name string
                                        else if (athleteName.Contains(' '))
                                        {
                                            var nameParts = athleteName.Split(' ');
                                            for (int ix = 1; ix < nameParts.Length; ix++)
                                            {
                                                nameParts[ix] = nameParts[ix].ToUpperInvariant();
                                            }
                                            athleteName = string.Join(" ", nameParts);
                                        }
                                        athlete = new Athlete
                                        {
                                            Name = athleteName,
                                            Team = team
                                        };
                                        team.Athletes.Add(athlete);
                                        newAthletes.Add(athlete);
                                        var time = DateTime.Now;
                                        // Starting score at offset 32; a zero value leaves
                                        // TotalScore null.
                                        var startingScore = receivedBytes.ExtractDecimal(pos + 32);
                                        var diver = new Diver
                                        {
                                            Athlete = athlete,
                                            StartingScore = startingScore,
                                            TotalScore = startingScore == 0 ? null : startingScore,
                                            SubEventId = 0,
                                            TimeEntered = time,
                                            IsCut = isCut,
                                            CutAfterRound = isCut ? 0 : null,
                                            RecvdOrder = i2 + 1
                                        };
                                        for (var r2 = 0; r2 < _ver1NumRounds; r2++)
                                        {
                                            // Each 15-byte round entry holds a little-endian
                                            // 16-bit dive value at offsets 34–35. A value of 0 or
                                            // 0xFFFF means no dive and is skipped, and
                                            // maxNumRounds tracks the last round that holds a dive
                                            // across all divers.
                                            var tempDiveVal = (int)((receivedBytes[(diverBytes * i2) + 35 + (r2 * 15)] << 8) + receivedBytes[(diverBytes * i2) + 34 + (r2 * 15)]);
                                            if ((tempDiveVal > 0) && (tempDiveVal < 65535))
                                            {
                                                if ((r2 + 1) > maxNumRounds)
                                                    maxNumRounds = r2 + 1;
                                                // The top two bits are a position code passed to
                                                // DiveBitFieldToChar; the low 14 bits are the dive
                                                // number. For example, 0x4069 gives code 1 and
                                                // number 105.
                                                var xmt = (tempDiveVal & 0xC000) >> 14;
                                                tempDiveVal &= 0x3FFF;
                                                var d = tempDiveVal.ToString() + xmt.DiveBitFieldToChar();
                                                // Degree of difficulty at offset 36 of the round
                                                // entry.
                                                var dd = receivedBytes.ExtractSingleDecimal((diverBytes * i2) + 36 + (r2 * 15));
                                                var dive = new Dive(divingEvent.JudgePattern)
                                                {
                                                    DiveNumber = d,
                                                    DegreeOfDifficulty = dd,
                                                    TowerLevel = TowerLevel.OneMeter,
                                                    Order = (r2 + 1),
                                                    DiveStatus = DiveStatus.NotScored
                                                };
                                                diver.Dives.Add(dive);

                                            }
                                        }
                                        divingEvent.Divers.Add(diver);
                                        pos += diverBytes;
                                    }
                                    divingEvent.EventRound = EventRound.None;
                                    divingEvent.LowerAge = null;
                                    divingEvent.UpperAge = null;

                                    divingEvent.SetDiverOrder(DiverOrder.RecvdOrder);
                                    // NumberOfRounds is the last populated round rather than the
                                    // header count, so trailing empty rounds are dropped.
                                    divingEvent.SetDiveJudgeTypes();
                                    divingEvent.NumberOfRounds = maxNumRounds;
                                    _importing = false;
                                    var eventArgs = new MeetManagementReceivedEventArgs();
                                    eventArgs.DivingEvent = divingEvent;
                                    eventArgs.NewAthletes = newAthletes.ToList();
                                    eventArgs.NewTeams = newTeams.ToList();
                                    eventArgs.ProtocolVersion = _version;
                                    NewEventReceived?.Invoke(this, eventArgs);
                                }
                                else
                                {
                                    _importing = false;

                                    var eventArgs = new MeetManagementReceivedEventArgs();
                                    eventArgs.IncomingDataFailure = IncomingDataFailure.ChecksumFailure;
                                    NewEventReceived?.Invoke(this, eventArgs);
                                }
                                _inPacket = false;
                            }
                        }
                    }
                }
                else
                {
                    // Start bytes 3 and 4 open version 3 and 4 packets, and the byte also seeds
                    // the checksum: 0x03 gives 0xFC.
                    if ((receivedData[i] == 0x03) || (receivedData[i] == 0x04))
                    {
                        // ok now start importing protocol 3 (v10 software) or protocol 4 (v12 software)
                        _inPacket = true;
                        _incomingData.Clear();
                        _version = receivedData[i];
                        _checksum = (byte)(0xFF - _version);

                        // Keeps the judging and payload branch closed until the descriptors have
                        // been read.
                        _subEventsDone = false;
                        _packetIndex = 1;
                        _importing = true;
                        NewEventStarted?.Invoke(this, new EventArgs());
                    }
                    else if ((receivedData[i] == 0x01) || (receivedData[i] == 0x02))
                    {
                        // ok now start importing protocol 1/2
                        _inPacket = true;
                        // Same reset as above; _numBytes and _recvDiverBytes are set later, once
                        // the header counts arrive.
                        _incomingData.Clear();
                        _version = receivedData[i];
                        _checksum = (byte)(0xFF - _version);

                        _subEventsDone = false;
                        _packetIndex = 1;
                        _importing = true;
                        NewEventStarted?.Invoke(this, new EventArgs());
                    }
                    else if (receivedData[i] == 0x05) // inquiry
                    {
                        // Starts an enquiry. The collected text is cleared so that only the
                        // enquiry's own bytes are compared at EOT.
                        _inEnquiry = true;
                        _importing = true;
                        _incomingData.Clear();
                    }
                }
            }
        }
    }
}
