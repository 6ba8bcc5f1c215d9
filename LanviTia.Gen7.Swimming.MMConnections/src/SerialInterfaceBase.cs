/*
 * Runs a framed, acknowledged serial link to a peer, over an FTDI COM port on Windows or a tty
 * device elsewhere, for subclasses that choose the side in Initialize and handle decoded messages
 * in ProcessMessage. Outgoing messages go through an unbounded channel to one background loop that
 * waits on OutboxEmptySignal before each send, so at most one acknowledged message is in flight,
 * held in slot 1 of _sentMessages until an ack arrives or the 100 ms retry timer gives up.
 * Incoming bytes from DataReceived pass one at a time through the ProcessByte state machine, which
 * checks the checksum, undoes the payload XOR, answers with status frames and dispatches to
 * ProcessMessage. A 10 ms timer abandons a frame that stalls, and nothing is sent until Initialize
 * or CyclePort first sets the signal.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using LanviTia.FtdiWrapper;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Helpers;
using FTD2XX_NET;
using Microsoft.Extensions.Logging;
using Nito.AsyncEx;
using Prism.Events;

namespace LanviTia.Gen7.Swimming.MMConnections.Services
{
    public abstract class SerialInterfaceBase : IDisposable
    {
        /// <summary>
        /// Device id 301 is 0x012D on the wire, MSB 0x01 then LSB 0x2D.
        /// </summary>
        protected const ushort SerialInterchangeDeviceId = 301;

        /// <summary>
        /// Checked against the id built from header bytes 4 and 5 of each checksum-valid frame; any
        /// other id gets a BadDestination reply and is not passed to ProcessMessage.
        /// </summary>
        private static readonly List<int> LegalDevices = new List<int> { SerialInterchangeDeviceId };
        /// <summary>
        /// A message is dropped once Retries reaches this count; each expiry resends before
        /// counting, so an unanswered message goes out once plus four resends.
        /// </summary>
        private const int MaxRetries = 4;
        /// <summary>
        /// Ticks of the 100 ms ack timer between resends, so roughly 500 ms per attempt: sent at 0,
        /// resent near 500, 1000, 1500 and 2000 ms, then its slot is cleared.
        /// </summary>
        private const int RetryTimeout = 5;

        /// <summary>
        /// Both timers and the outgoing loop start here, before any port exists; the loop blocks on
        /// OutboxEmptySignal until initialisation sets it.
        /// </summary>
        public SerialInterfaceBase(IEventAggregator eventAggregator, ILogger<SerialInterfaceBase> logger)
        {
            EventAggregator = eventAggregator;
            Logger = logger;
            // Sixteen slots so the low nibble of a status frame id (0–15) indexes directly.
            _sentMessages = new SentMessage[16];
            // Every 100 ms, counts down pending acknowledged messages and resends them.
            _sendAckTimer = new Timer(SendAckTimerOnElapsed, null, 100, 100);
            // Every 10 ms, ages a partly received frame.
            _receiveTimeoutTimer = new Timer(TimerOnElapsed, null, 10, 10);

            // Auto-reset: each Set lets one pending WaitAsync in ProcessOutgoingData through, and
            // it starts unset.
            OutboxEmptySignal = new AsyncAutoResetEvent();

            _outgoingDataChannel = Channel.CreateUnbounded<TransmittedSerialInterfaceMessage>();

            _outgoingMessageProcessorCancellationTokenSource = new CancellationTokenSource();
            _outgoingMessageProcessorCancellationToken = _outgoingMessageProcessorCancellationTokenSource.Token;
            // Runs until Dispose cancels the token.
            Task.Run(() => ProcessOutgoingData(_outgoingMessageProcessorCancellationToken), _outgoingMessageProcessorCancellationToken);
        }

        /// <summary>
        /// Environment variable that names the serial port used off Windows.
        /// </summary>
        public const string LinuxPortNameVariable = "GEN7_SERIAL_INTERFACE_PORT";

        /// <summary>
        /// Label used in log lines to tell the client-side and server-side instances apart.
        /// </summary>
        private string InterfaceName => IsClientSide ? "CSSI" : "SSSI";

        /// <summary>
        /// The port opened off Windows: the board's UART unless the environment variable, or this
        /// setting before Initialize, names another port of the machine.
        /// </summary>
        public string LinuxPortName { get; set; } = Environment.GetEnvironmentVariable(LinuxPortNameVariable) ?? "/dev/ttymxc0";

        public bool IsClientSide { get; private set; }
        public bool IsInitialized { get; private set; }

        /// <summary>
        /// Cancels the outgoing loop, then closes and releases the port; items still in the channel
        /// are never sent.
        /// </summary>
        public void Dispose()
        {
            CancelProcessingThreads();

            if (_serialPort?.IsOpen == true)
            {
                _serialPort.Close();
            }
            _serialPort?.Dispose();
        }

        public abstract bool Initialize();
        /// <summary>
        /// Called under the receive lock for each checksum-valid frame addressed to a legal device,
        /// after any ack has been written; message is the decrypted payload, or null when the frame
        /// had no payload, and frameId is passed as received.
        /// </summary>
        protected abstract void ProcessMessage(ushort deviceId, byte frameId, IList<byte> message);

        /// <summary>
        /// Serialises ProcessByte, so the parser fields describe one frame at a time.
        /// </summary>
        private readonly object _receiveLockObject = new object();
        /// <summary>
        /// Serialises writes to the port so frames from different threads never interleave.
        /// </summary>
        private readonly object _sendLockObject = new object();
        /// <summary>
        /// Guards _sentMessages between the send path, the ack timer and ack handling in
        /// ProcessByte.
        /// </summary>
        private readonly object _sentMessagesLockObject = new object();

        private void CancelProcessingThreads()
        {
            _outgoingMessageProcessorCancellationTokenSource.Cancel();
            // Cancelling ends the loop's ReadAsync or WaitAsync with OperationCanceledException;
            // the Set also releases any wait on the signal.
            OutboxEmptySignal.Set();
        }

        /// <summary>
        /// Closes the port and reruns the device search and open; unlike Initialize it keeps
        /// pending ack slots, so a message awaiting an ack is still resent on the new port.
        /// </summary>
        protected void CyclePort()
        {
            _serialPort?.Close();
            _serialPort?.Dispose();

            // Cleared so the Windows search starts fresh; otherwise, when no device matched, the
            // old name would survive and the old port would be reopened.
            _portName = null;
            IsInitialized = InitializeHardware(false);
            // Drops any half-received frame so bytes from the reopened port start a new one.
            _receivedCount = 0;
            _noByteCounter = 0;
            OutboxEmptySignal.Set();
        }

        /// <summary>
        /// Returns a copy with header bytes 0–5 unchanged and each payload byte XORed with one key
        /// from the checksum (byte 2) and length (byte 1), so the checksum must already be filled
        /// in. A checksum above 127 gives the low byte of checksum × length, else checksum XOR
        /// length: checksum 0x90, length 3 gives 432, low byte 0xB0; checksum 0x10, length 3 gives
        /// 0x13. ProcessByte derives the same key to undo it.
        /// </summary>
        private static byte[] EncryptedData(byte[] data)
        {
            var encData = new byte[data.Length];
            var xorValue = (byte)(data[2] > 127 ? data[2] * data[1] : data[2] ^ data[1]);

            //Copy the unencrypted header
            for (var i = 0; i < 6; i++)
            {
                encData[i] = data[i];
            }

            //Encrypt the payload  
            for (var i = 6; i < data.Length; i++)
            {
                encData[i] = (byte) (data[i] ^ xorValue);
            }
            return encData;
        }

        /// <summary>
        /// Queues the message for the outgoing loop and returns at once; the returned object's
        /// FrameId is filled in later by ProcessOutgoingData when the message is actually written,
        /// 1 if an ack was requested, else 0.
        /// </summary>
        protected async Task<TransmittedSerialInterfaceMessage> EnqueueMessage(ISerialInterfaceMessage message, bool requestAck = false)
        {
            var payload = new List<byte>(message.Length);
            payload.AddRange(message.AllData);
            var tsim = new TransmittedSerialInterfaceMessage(message)
            {
                AckRequested = requestAck
            };
            await _outgoingDataChannel.Writer.WriteAsync(tsim);
            Thread.Sleep(0);
            return tsim;
        }

        /// <summary>
        /// Adds four header bytes: 0xFF start, length, and zero placeholders for checksum (index 2)
        /// and frame id (index 3) that SendMessage fills. Length is Count − 2 because the message's
        /// first two bytes land on the device-id positions 4 and 5 that ProcessByte reads; a 5-byte
        /// message gives length 3 and a 9-byte frame.
        /// </summary>
        private static IList<byte> FrameMessage(List<byte> message)
        {
            var frame = new List<byte>(message.Count + 4)
            {
                0xFF, (byte) (message.Count - 2), 0x00, 0x00
            };
            frame.AddRange(message);
            return frame;
        }

        private Stream GenerateStreamFromString(string s)
        {
            var stream = new MemoryStream();
            var writer = new StreamWriter(stream);
            writer.Write(s);
            writer.Flush();
            stream.Position = 0;
            return stream;
        }

        /// <summary>
        /// Records the side, which decides the FTDI device chosen, then opens the port once; while
        /// IsInitialized is true, further calls return true without touching hardware.
        /// </summary>
        protected bool Initialize(bool isClientSide)
        {
            IsClientSide = isClientSide;
            Logger.LogInformation($"Initializing Serial Settings Interface {(IsClientSide ? "Client" : "Server")}");
            if (IsInitialized)
            {
                Logger.LogInformation("\tAlready Initialized");
                return true;
            }

            IsInitialized = InitializeHardware(true);
            // Empties every ack slot so nothing from before initialisation is resent on the new
            // port.
            lock (_sentMessagesLockObject)
            {
                for (var i = 0; i < _sentMessages.Length; i++)
                {
                    _sentMessages[i] = null;
                }
            }
            // Releases the outgoing loop even when opening failed; WriteMessageToOutput then does
            // nothing with no port, or logs the error from an unopened one.
            OutboxEmptySignal.Set();
            return IsInitialized;
        }

        /// <summary>
        /// Finds a port name and opens it at 115200 baud, 8 data bits, no parity, one stop bit;
        /// returns false when no name is found, the name fails the shape check, or Open throws.
        /// firstTime only controls the success log line.
        /// </summary>
        private bool InitializeHardware(bool firstTime)
        {
            // Off Windows nothing is enumerated: the configured tty path is used if it exists as a
            // file.
            if (!System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(
                        System.Runtime.InteropServices.OSPlatform.Windows))
            {
                _portName = LinuxPortName;
                if (!File.Exists(_portName))
                    return false;
            }
            else
            {
                // On Windows the name comes from listing FTDI devices and asking the matched one
                // for its COM port.
                var devices = FtdiDeviceWrapper.GetDeviceList();
                // The client takes the last USB-to-USB converter in serial-number order, else a
                // Timer Board whose serial number ends in C; the server takes the first converter
                // in that order, so with two converters the sides get different ones.
                if (IsClientSide)
                {
                    //The client is the last added USB to USB converter FtDeviceInfoNode
                    var device = devices
                        .OrderBy(d => d.SerialNumber)
                        .LastOrDefault(d => d.Description.Contains("USB-to-USB",
                            StringComparison.OrdinalIgnoreCase));
                    if (device != null)
                    {
                        var ftdi = new FTDI();
                        ftdi.OpenBySerialNumber(device.SerialNumber);
                        // The device is opened only to read its COM port name, and the finally
                        // closes it even if GetCOMPort throws.
                        try
                        {
                            ftdi.GetCOMPort(out _portName);
                        }
                        finally
                        {
                            ftdi.Close();
                        }
                    }

                    // Only reached when the converter search produced no name.
                    if (string.IsNullOrWhiteSpace(_portName))
                    {
                        device = devices.FirstOrDefault(d =>
                            d.Description.Contains("Timer Board",
                                StringComparison.OrdinalIgnoreCase) && d.SerialNumber.EndsWith("C", StringComparison.Ordinal));
                        if (device != null)
                        {
                            var ftdi = new FTDI();
                            ftdi.OpenBySerialNumber(device.SerialNumber);
                            try
                            {
                                ftdi.GetCOMPort(out _portName);
                            }
                            finally
                            {
                                ftdi.Close();
                            }
                        }
                    }
                }
                else
                {
                    //The Server is the first USB to USB converter FtDeviceInfoNode
                    var device = devices.OrderBy(d => d.SerialNumber).FirstOrDefault(d => d.Description.Contains("USB-to-USB", StringComparison.OrdinalIgnoreCase));
                    if (device != null)
                    {
                        var ftdi = new FTDI();
                        ftdi.OpenBySerialNumber(device.SerialNumber);
                        try
                        {
                            ftdi.GetCOMPort(out _portName);
                        }
                        finally
                        {
                            ftdi.Close();
                        }
                    }
                }

                // Last fallback for either side: the first device described as In-Deck.
                if (string.IsNullOrWhiteSpace(_portName))
                {
                    var device = devices.FirstOrDefault(d => d.Description.Contains("In-Deck", StringComparison.OrdinalIgnoreCase));
                    if (device != null)
                    {
                        var ftdi = new FTDI();
                        ftdi.OpenBySerialNumber(device.SerialNumber);
                        try
                        {
                            ftdi.GetCOMPort(out _portName);
                        }
                        finally
                        {
                            ftdi.Close();
                        }
                    }
                }
            }
            // Accepts names starting with COM or /dev/tty and ending in a digit: COM7 and
            // /dev/ttymxc0 pass, /dev/ttyS does not.
            if (!string.IsNullOrWhiteSpace(_portName) && (
                _portName.StartsWith("COM", StringComparison.OrdinalIgnoreCase) ||
                _portName.StartsWith("/dev/tty", StringComparison.OrdinalIgnoreCase)) &&
                char.IsDigit(_portName[^1]))
            {
                _serialPort = new SerialPort(_portName, 115200, Parity.None, 8, StopBits.One);
                // Writes block at most 500 ms; a timeout throws and is logged by
                // WriteMessageToOutput.
                _serialPort.WriteTimeout = 500;
                // SerialPort raises DataReceived on a secondary thread, so parsing runs off the
                // caller's thread.
                _serialPort.DataReceived += SerialPortOnDataReceived;
                _serialPort.ErrorReceived += SerialPortOnErrorReceived;
                try
                {
                    _serialPort.Open();
                }
                catch (Exception e)
                {
                    Logger.LogError($"SerialPort.Open failed {e.Message}");
                    return false;
                }
                if (firstTime)
                    Logger.LogInformation($"Initialized Serial Service {(IsClientSide ? "Client" : "Server")} on {_portName}");
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only logs; the parser is not reset here and relies on the 20 ms stall timer instead.
        /// </summary>
        private void SerialPortOnErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
            Logger.LogInformation($"{InterfaceName}: SP Error {e.EventType}");
        }

        /// <summary>
        /// Parses one byte of the frame 0xFF, length, checksum, frame id, device id MSB, device id
        /// LSB, then length payload bytes, with _receivedCount counting bytes of the current frame.
        /// State lives in fields, so bytes from several DataReceived calls make up one frame.
        /// </summary>
        private void ProcessByte(byte incomingByte)
        {
            lock (_receiveLockObject)
            {
                if (_inPacket)
                {
                    //This is part of a packet
                    _currentPacket.Add(incomingByte);
                    _receivedCount++;
                    // Example: length 3 completes when the count reaches 9, six header bytes plus
                    // three payload bytes.
                    if (_receivedCount == _expectedLength + 6) //length byte + padding + check + framid + deviceId X 2
                    {
                        //This is the end of the packet
                        _inPacket = false;
                        _receivedCount = 0;
                        // Same key as EncryptedData, from the received checksum and length, so XOR
                        // restores the payload.
                        var xorValue = (byte)(_receivedChecksum > 127 ? _receivedChecksum * _expectedLength : _receivedChecksum ^ _expectedLength);
                        var payload = _currentPacket.Skip(6).Select(b => (byte)(b ^ xorValue)).ToArray();
                        var decryptedPacket = _currentPacket.Take(6).Concat(payload).ToArray();

                        //Calculate the Checksum
                        var calculatedChecksum =
                            (byte)(_expectedLength + _incomingFrameId + _deviceIdLsb + _deviceIdMsb +
                                   (byte)payload.Sum(b => b));

                        if (_receivedChecksum == calculatedChecksum)
                        {
                            if (LegalDevices.Contains(_deviceId))
                            {
                                var deviceId = _deviceId;
                                // Only frame ids 1–15 are acked; 0 means no ack was requested, and
                                // a payload frame above 15 is delivered without an ack.
                                if (_incomingFrameId > 0 && _incomingFrameId <= 15)
                                {
                                    var fid = _incomingFrameId;
                                    var did = _deviceId;
                                    SendAck(fid, did, MessageStatus.Good);
                                }
                                // Runs under the receive lock, so further bytes wait until the
                                // subclass returns.
                                ProcessMessage(deviceId, _incomingFrameId, payload);
                            }
                            else if (_incomingFrameId <= 15)
                            {
                                var did = _deviceId;
                                var fid = _incomingFrameId;
                                SendAck(fid, did, MessageStatus.BadDestination);
                            }
                        }
                        else
                        {
                            //Corrupt Message
                            if (_incomingFrameId <= 15)
                            {
                                var fid = _incomingFrameId;
                                var did = _deviceId;
                                var rChecksum = _receivedChecksum;
                                SendAck(fid, did, MessageStatus.BadChecksum, calculatedChecksum, rChecksum);
                            }
                        }
                    }
                    //else We are waiting for more data
                    return;
                }
                
                switch (_receivedCount)
                {
                    // Outside a payload, bytes are ignored while the count is above 5, until
                    // TimerOnElapsed resets it.
                    case >5:
                        return;

                    // Hunts for the 0xFF start byte; anything before it is discarded.
                    case 0:
                        if (incomingByte == 0xFF)
                        {
                            _receivedCount = 1;
                            _currentPacket = new List<byte>(6) {incomingByte};
                        }
                        break;

                    case 1:
                        _expectedLength = incomingByte;
                        _receivedCount++;
                        _currentPacket.Add(incomingByte);
                        break;

                    case 2:
                        _receivedChecksum = incomingByte;
                        _receivedCount++;
                        _currentPacket.Add(incomingByte);
                        break;

                    case 3:
                        _incomingFrameId = incomingByte;
                        _receivedCount++;
                        _currentPacket.Add(incomingByte);
                        break;

                    case 4:
                        _deviceIdMsb = incomingByte;
                        _receivedCount++;
                        _currentPacket.Add(incomingByte);
                        break;

                    case 5:
                        _deviceIdLsb = incomingByte;
                        // Big-endian: MSB 0x01 and LSB 0x2D give 301.
                        _deviceId = (ushort) ((_deviceIdMsb << 8) + _deviceIdLsb);
                        _receivedCount++;
                        _currentPacket.Add(incomingByte);
                        // Length 0 marks a frame with no payload: either a status reply or a
                        // message carrying only its frame id.
                        if (_expectedLength > 0)
                        {
                            //Start reading the payload
                            _inPacket = true;
                        }
                        else
                        {
                            //Packet with empty payload
                            _receivedCount = 0;
                            _inPacket = false;
                            // No payload, so the sum is frame id plus both device id bytes, mod
                            // 256.
                            var calculatedChecksum = (byte) (_incomingFrameId + _deviceIdLsb + _deviceIdMsb);

                            if (_receivedChecksum == calculatedChecksum)
                            {
                                if (LegalDevices.Contains(_deviceId))
                                {
                                    //This is an addressed ack/error packet
                                    if (_incomingFrameId > 15)
                                    {
                                        // On empty frames, ids above 15 are status replies: the
                                        // upper nibble is the status and the lower nibble the slot
                                        // it answers, matching SendAck's 0x10 Good, 0x20
                                        // BadChecksum, 0x30 BadDestination and 0x40 Timeout.
                                        var ackFlag = (byte) (_incomingFrameId & 0xF0);
                                        var mFrameId = _incomingFrameId & 0x0F;
                                        // Other upper nibbles match no case and are ignored.
                                        switch (ackFlag)
                                        {
                                            case 0x10: //Ack
                                                // Frees the slot and releases the outgoing loop for
                                                // the next message; the Set happens even when the
                                                // slot was already empty.
                                                lock (_sentMessagesLockObject)
                                                {
                                                    if (mFrameId > 0 && _sentMessages.Length > mFrameId)
                                                    {
                                                        _sentMessages[mFrameId] = null;
                                                        OutboxEmptySignal.Set();
                                                        Thread.Sleep(0);
                                                    }
                                                }

                                                break;
                                            case 0x20: //Retry
                                                // Retries set to 3 means the next countdown expiry
                                                // resends once more and then drops the slot.
                                                lock (_sentMessagesLockObject)
                                                {
                                                    if (mFrameId > 0 && _sentMessages.Length > mFrameId && _sentMessages[mFrameId] != null)
                                                    {
                                                        _sentMessages[mFrameId].Retries = MaxRetries-1;
                                                        _sentMessages[mFrameId].LastError = 0x20;
                                                    }
                                                }

                                                break;
                                            case 0x30: //Illegal
                                                // Same as the checksum case: one last resend, then
                                                // the slot is dropped.
                                                lock (_sentMessagesLockObject)
                                                {
                                                    if (mFrameId > 0 && _sentMessages.Length > mFrameId && _sentMessages[mFrameId] != null)
                                                    {
                                                        _sentMessages[mFrameId].Retries = MaxRetries-1;
                                                        _sentMessages[mFrameId].LastError = 0x30;
                                                    }
                                                }

                                                break;
                                            case 0x40: //Unknown
                                                lock (_sentMessagesLockObject)
                                                {
                                                    // Only records the status; the normal retry schedule
                                                    // continues.
                                                    if (mFrameId > 0 && _sentMessages.Length > mFrameId && _sentMessages[mFrameId] != null)
                                                    {
                                                        _sentMessages[mFrameId].LastError = 0x40;
                                                    }
                                                }

                                                break;
                                        }
                                        // Status frames are never passed to ProcessMessage.
                                        return;
                                    }

                                    var deviceId = _deviceId;
                                    //This is a framed message
                                    if (_incomingFrameId > 0)
                                    {
                                        var fid = _incomingFrameId; var did = _deviceId;
                                        SendAck(fid, did, MessageStatus.Good);
                                    }
                                    ProcessMessage(deviceId, _incomingFrameId, null);
                                    
                                }
                                else if (_incomingFrameId <= 15)
                                {
                                    var did = _deviceId;
                                    var fid = _incomingFrameId;
                                    SendAck(fid, did, MessageStatus.BadDestination);
                                }
                            }
                            else
                            {
                                //Corrupt Message
                                if (_incomingFrameId <= 15)
                                {
                                    var fid = _incomingFrameId;
                                    var did = _deviceId;
                                    var cChecksum = calculatedChecksum;
                                    var rChecksum = _receivedChecksum;
                                    SendAck(fid, did, MessageStatus.BadChecksum, cChecksum, rChecksum);
                                }
                            }
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// The only reader of the outgoing channel, so messages leave in queue order, one at a
        /// time, and a refused message is retried before the next is read.
        /// </summary>
        private async Task ProcessOutgoingData(CancellationToken token)
        {
            while (!token.IsCancellationRequested)
            {
                try
                {
                    // Cancellation during either await throws OperationCanceledException, which
                    // the catch turns into leaving the loop.
                    var packet = await _outgoingDataChannel.Reader.ReadAsync(token);
                    Logger.LogInformation($@"New Message: {packet.Payload?.FirstOrDefault()}");
                    if (token.IsCancellationRequested)
                        token.ThrowIfCancellationRequested();
                    // SendMessage returns -1 while slot 1 is still waiting for an ack, so the message
                    // waits for the next empty outbox; it returns 0 when no ack was requested.
                    int fid;
                    do
                    {
                        await OutboxEmptySignal.WaitAsync(token);
                        fid = SendMessage(packet, packet.AckRequested);
                    } while (fid == -1);
                    packet.FrameId = fid; //will be non-zero if AckRequested
                }
                catch (OperationCanceledException)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Writes a 6-byte status frame straight to the port, bypassing the channel, so replies are
        /// not held behind queued messages. The status goes in the upper nibble of the frame id;
        /// every caller here passes an id of 15 or less, so adding the flag to the checksum equals
        /// OR-ing it into the id.
        /// </summary>
        private void SendAck(byte frameId, ushort deviceId, MessageStatus status, byte? expectedChecksum = null, byte? receivedChecksum = null)
        {
            var ackPacket = new List<byte>(6);
            ackPacket.Add(0xFF); //header
            ackPacket.Add(0x00); //length
                                 //ChecksumStart
            var checksum = (byte) (frameId + ((deviceId & 0xFF00) >> 8) + (deviceId & 0xFF));
            switch (status)
            {
                case MessageStatus.Good:
                    frameId |= 0b0001_0000;
                    checksum += 0b0001_0000;
                    break;
                case MessageStatus.BadChecksum:
                    frameId |= 0b0010_0000;
                    checksum += 0b0010_0000;
                    break;
                case MessageStatus.BadDestination:
                    frameId |= 0b0011_0000;
                    checksum += 0b0011_0000;
                    break;
                case MessageStatus.Timeout:
                    frameId |= 0b0100_0000;
                    checksum += 0b0100_0000;
                    break;
                default:
                    // Callers in this class pass only the four handled values.
                    throw new ArgumentOutOfRangeException(nameof(status));
            }

            //end Checksum stuff
            ackPacket.Add(checksum); //checksum
            ackPacket.Add(frameId); //frameid
            ackPacket.Add((byte) ((deviceId & 0xFF00) >> 8)); //deviceid msb
            ackPacket.Add((byte) (deviceId & 0xFF)); //deviceid lsb
            // No payload, so no XOR step applies.
            var binaryPacket = ackPacket.ToArray();
            WriteMessageToOutput(binaryPacket);
        }

        /// <summary>
        /// Runs every 100 ms on a timer thread: each pending slot counts down, and at zero its
        /// stored bytes are queued for resend, the countdown is reset and the retry counted; the
        /// slot is cleared when Retries reaches MaxRetries.
        /// </summary>
        private void SendAckTimerOnElapsed(object sender)
        {
            var any = false;
            if (_sentMessages == null)
                return;

            // Resends are gathered under the slot lock and written after it is released, so a slow
            // serial write does not hold up ack handling in ProcessByte.
            var resends = new List<byte[]>();
            lock (_sentMessagesLockObject)
            {
                for (var frameId = 1; frameId < _sentMessages.Length; frameId++)
                {
                    var sentMessage = _sentMessages[frameId];
                    if (sentMessage == null) continue;
                    if (sentMessage.Message == null)
                        Logger.LogError("sentMessage.Message was null... that should not be");
                    sentMessage.Countdown--;
                    if (sentMessage.Countdown != 0) continue;
                    sentMessage.Countdown = RetryTimeout;
                    try
                    {
                        resends.Add(sentMessage.Message.QuickClone());
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e);
                        throw;
                    }
                    Logger.Log(LogLevel.Error, $@"Retrying Message: {InterfaceName} {frameId:X}, Times {sentMessage.Retries} - [{StringHelpers.ToHexString(sentMessage.OriginalMessage.AllData, ' ')}]");
                    sentMessage.Retries++;
                    // The final resend is still written before the slot is cleared.
                    if (sentMessage.Retries != MaxRetries) continue;
                    Logger.Log(LogLevel.Error, $@"Too many retries on Message: {InterfaceName} {frameId:X}");
                    _sentMessages[frameId] = null;
                    any = true;
                }
            }

            resends.ForEach(WriteMessageToOutput);
            
            // Only a dropped message frees the outbox here; the loop then moves on without an ack.
            if (!any) return;
            OutboxEmptySignal.Set();
            Thread.Sleep(0);
        }

        /// <summary>
        /// Frames, checksums and encrypts one message and writes it. With requestAck it claims slot
        /// 1 and tags frame id 1, or returns -1 if the slot is busy; without, the frame id is 0 and
        /// the outbox is signalled at once. An acked send doesn't signal, so the next message waits
        /// for the ack or for the timer to give up.
        /// </summary>
        private int SendMessage(TransmittedSerialInterfaceMessage message, bool requestAck)
        {
            var allData = FrameMessage(message.AllData).ToArray();
            var frameId = (byte) 0;
            var sentMessage = new SentMessage();
            byte[] sendMsg;
            lock (_sentMessagesLockObject)
            {
                if (requestAck)
                {
                    if (_sentMessages[1] == null)
                    {
                        frameId = 1;
                        // The frame id sits at index 3 of the framed bytes.
                        allData[3] = frameId;
                        sentMessage.Countdown = RetryTimeout;
                        sentMessage.Retries = 0;
                        _sentMessages[frameId] = sentMessage;
                    }
                    else
                    {
                        return -1; //We are still waiting on an (unmarked) ack for the last message
                    }
                }
                else
                {
                    allData[3] = 0;
                }

                // Mod-256 sum of bytes 1 to the end with byte 2 still 0, covering length, frame
                // id, device id and the plain payload.
                var cs = (byte)allData.Skip(1).Take(allData.Length - 1).Sum(b => b);
                allData[2] = cs;
                var encrypted = EncryptedData(allData);
                sendMsg = encrypted.ToArray();

                // Set under the same lock that registered the slot, so the timer never sees a
                // claimed slot without bytes to resend.
                if (requestAck)
                {
                    //We need to keep track of the message if an ack was requested for resend attempts
                    sentMessage.OriginalMessage = message;
                    sentMessage.Message = sendMsg;
                }
            }

            // Written after the slot is registered, so an ack arriving at once finds it.
            WriteMessageToOutput(sendMsg);
            if (requestAck) return frameId;
            OutboxEmptySignal.Set();
            Thread.Sleep(0);
            return frameId;
        }

        /// <summary>
        /// Reads only what is buffered now; a frame split across events continues from the parser's
        /// saved state.
        /// </summary>
        private void SerialPortOnDataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            if (_serialPort != null)
            {
                var count = _serialPort.BytesToRead;
                var data = new byte[count];
                _serialPort.Read(data, 0, count);

                foreach (var b in data)
                {
                    // Each byte restarts the stall count used by TimerOnElapsed.
                    _noByteCounter = 0;
                    ProcessByte(b);
                }
            }
        }

        /// <summary>
        /// Every 10 ms, while a frame is partly received, counts ticks without bytes; the second
        /// (about 20 ms of silence) resets the parser and, unless a debugger is attached, sends a
        /// Timeout status with frame 0 and device 0. The equality test fires once per stall, since
        /// after the reset the count is 0 and the counter stops rising until a byte clears it.
        /// </summary>
        private void TimerOnElapsed(object sender)
        {
            //Handle stale packets
            if (_receivedCount > 0)
            {
                _noByteCounter++;
                if (_noByteCounter == 2) //2 = 20ms
                {
                    _inPacket = false;
                    _receivedCount = 0;
                    if (!Debugger.IsAttached)
                        Task.Run(() => SendAck(0, 0, MessageStatus.Timeout));
                }
            }
        }

        /// <summary>
        /// Funnels all writes, from the outgoing loop, replies in the receive path and timer
        /// resends, through one lock. Exceptions, including the 500 ms write timeout, are logged
        /// and not passed to callers; with no port nothing is written.
        /// </summary>
        private void WriteMessageToOutput(byte[] message)
        {
            lock (_sendLockObject)
            {
                try
                {
                    _serialPort?.Write(message, 0, message.Length);
                }
                catch (Exception e)
                {
                    Logger.Log(LogLevel.Error, e.Message);
                }
            }
        }

        /// <summary>
        /// Bookkeeping for one acknowledged message waiting in _sentMessages.
        /// </summary>
        protected class SentMessage
        {
            /// <summary>
            /// Ack-timer ticks left until the next resend; reset to RetryTimeout at each expiry.
            /// </summary>
            public int Countdown
            {
                get;
                set;
            }

            /// <summary>
            /// Upper-nibble status from the peer's last error reply, 0x20, 0x30 or 0x40; 0 until
            /// one arrives.
            /// </summary>
            public int LastError
            {
                get;
                set;
            }

            /// <summary>
            /// Framed, checksummed and encrypted bytes as written, reused for resends.
            /// </summary>
            public byte[] Message
            {
                get;
                set;
            }

            /// <summary>
            /// The queued message, dumped as hex in retry log lines.
            /// </summary>
            public TransmittedSerialInterfaceMessage OriginalMessage
            {
                get;
                set;
            }

            /// <summary>
            /// Resends so far; the slot is cleared when this reaches MaxRetries.
            /// </summary>
            public int Retries
            {
                get;
                set;
            }
        }

        private readonly CancellationToken _outgoingMessageProcessorCancellationToken;
        private readonly CancellationTokenSource _outgoingMessageProcessorCancellationTokenSource;
        private readonly Timer _receiveTimeoutTimer;

        private readonly Timer _sendAckTimer;

        /// <summary>
        /// Indexed by frame id: SendMessage fills only slot 1, the timer scans slots 1–15, and slot
        /// 0 is never used.
        /// </summary>
        protected readonly SentMessage[] _sentMessages;

        protected readonly IEventAggregator EventAggregator;

        protected readonly ILogger<SerialInterfaceBase> Logger;

        private readonly AsyncAutoResetEvent OutboxEmptySignal;
        protected Channel<TransmittedSerialInterfaceMessage> _outgoingDataChannel;

        /// <summary>
        /// Parser state for the frame in progress, kept between ProcessByte calls.
        /// </summary>
        private List<byte> _currentPacket;
        private ushort _deviceId;
        private byte _deviceIdLsb;
        private byte _deviceIdMsb;
        private byte _expectedLength;
        private byte _incomingFrameId;
        private bool _inPacket;
        /// <summary>
        /// Ticks of the 10 ms receive timer since the last byte.
        /// </summary>
        private int _noByteCounter;

        private string _portName;

        private byte _receivedChecksum;
        /// <summary>
        /// Bytes of the current frame seen so far, header included; 0 means hunting for 0xFF.
        /// </summary>
        private long _receivedCount;
        private SerialPort _serialPort;
    }
}
