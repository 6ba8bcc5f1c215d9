/*
 * Tests the framing of SerialInterfaceBase over a socat pseudo-terminal pair. The constructor
 * starts socat, waits for both links, opens the peer end with SerialPort, and initializes a
 * TestSerialInterface on the other end. Each test writes or reads raw bytes on the peer and
 * compares them with frames built by Frame and Ack. The subclass exposes the base's send queue,
 * acknowledgement slot, port cycling and received payloads. Dispose tears down in order: the
 * interface, the peer, socat, and then the links.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO.Ports;
using LanviTia.Gen7.Swimming.MMConnections.Services;
using Microsoft.Extensions.Logging.Abstractions;
using Prism.Events;
using Xunit;

namespace Server.Network.Tests;

/// <summary>
/// Frames go over a pseudo-terminal pair made by socat: SerialInterfaceBase opens one end (named by
/// its Linux port setting, under /dev/tty… as its name check asks) and the test plays the peer on
/// the other end.
/// </summary>
public sealed class SerialInterfaceFrameTests : IDisposable
{
    /// <summary>
    /// Frames addressed to this id are acknowledged as good and processed, while 302 in the theory
    /// gets the bad-destination flag.
    /// </summary>
    private const ushort Device = 301;

    /// <summary>
    /// Opens protected members of the base so tests can drive sending, port cycling and receiving
    /// directly.
    /// </summary>
    private sealed class TestSerialInterface(string portName)
        : SerialInterfaceBase(new EventAggregator(), NullLogger<SerialInterfaceBase>.Instance)
    {
        /// <summary>
        /// ProcessMessage adds each received payload here, without its frame id or device, so tests
        /// can wait for it with a TryTake timeout.
        /// </summary>
        public BlockingCollection<byte[]> Processed { get; } = new();

        /// <summary>
        /// Index 1 matches frame id 1, which the sent messages in these tests carry; the slot is
        /// taken after sending and cleared by the peer's ack.
        /// </summary>
        public bool AckPending => _sentMessages[1] != null;

        public override bool Initialize()
        {
            // The port name has to be set before the base initializes, because the base opens the
            // port under that name.
            LinuxPortName = portName;
            return Initialize(false);
        }

        public Task Send(ISerialInterfaceMessage message) => EnqueueMessage(message, true);

        public void Cycle() => CyclePort();

        /// <summary>
        /// Copies the list so tests compare plain byte arrays with Assert.Equal.
        /// </summary>
        protected override void ProcessMessage(ushort deviceId, byte frameId, IList<byte> message) =>
            Processed.Add(message.ToArray());
    }

    /// <summary>
    /// Combined with the process id, this counter gives each test instance its own link names;
    /// Interlocked keeps them distinct if instances are built on several threads.
    /// </summary>
    private static int _instances;

    private readonly string _name;
    private readonly Process _socat;
    private readonly TestSerialInterface _interface;
    private readonly SerialPort _peer;

    public SerialInterfaceFrameTests()
    {
        // For example, process 4321 and its third instance give /dev/ttyNetTest4321x3x, with links
        // /dev/ttyNetTest4321x3xA0 and /dev/ttyNetTest4321x3xB0.
        var name = _name = $"/dev/ttyNetTest{Environment.ProcessId}x{Interlocked.Increment(ref _instances)}x";
        // raw and echo=0 pass bytes through unchanged and send nothing back into the peer's own
        // reads.
        _socat = Process.Start(new ProcessStartInfo("socat",
            $"pty,raw,echo=0,link={name}A0 pty,raw,echo=0,link={name}B0") { UseShellExecute = false })!;
        // Polls at most 50 times at 100 ms, about 5 s, for both links; if they never appear,
        // opening the peer below fails.
        for (var i = 0; i < 50 && !(File.Exists(name + "A0") && File.Exists(name + "B0")); i++)
        {
            Thread.Sleep(100);
        }

        // With a 2 s read timeout, a frame that never comes makes ReadFromInterface throw instead
        // of hanging the test.
        _peer = new SerialPort(name + "B0", 115200, Parity.None, 8, StopBits.One) { ReadTimeout = 2000 };
        _peer.Open();
        _interface = new TestSerialInterface(name + "A0");
        Assert.True(_interface.Initialize());
    }

    public void Dispose()
    {
        _interface.Dispose();
        _peer.Dispose();
        _socat.Kill();
        _socat.WaitForExit();
        // Killed, socat leaves its links behind.
        File.Delete(_name + "A0");
        File.Delete(_name + "B0");
        _socat.Dispose();
    }

    /// <summary>
    /// The peer's framing: FF, length, checksum, frame id, device id MSB/LSB, then the payload XORed
    /// with a key made from the checksum and length.
    /// </summary>
    private static byte[] Frame(byte frameId, ushort device, byte[] payload, int checksumError = 0)
    {
        var length = (byte)payload.Length;
        // The sum is truncated to a byte, and checksumError shifts it to produce a wrong checksum.
        // For Frame(1, 301, [1, 2, 5, 0x80]): 4 + 1 + 1 + 45 + 136 = 187.
        var checksum = (byte)(length + frameId + (device >> 8) + (device & 0xFF) + payload.Sum(b => b) + checksumError);
        // Continuing the example, 187 > 127 gives a key of 187 * 4 = 748, which truncates to 236
        // (0xEC); a checksum of 127 or less is XORed with the length instead.
        var key = (byte)(checksum > 127 ? checksum * length : checksum ^ length);
        // The header is six bytes, so a frame is 6 + payload length long: 10, 7, 9 and 6 in the
        // tests below.
        return new byte[] { 0xFF, length, checksum, frameId, (byte)(device >> 8), (byte)device }
            .Concat(payload.Select(b => (byte)(b ^ key))).ToArray();
    }

    /// <summary>
    /// An ack is an empty frame whose frame id carries a flag in the high nibble: 0x10 for good,
    /// 0x20 for bad checksum and 0x30 for bad destination, as the theory shows.
    /// </summary>
    private static byte[] Ack(byte frameIdWithFlag, ushort device) => Frame(frameIdWithFlag, device, []);

    private byte[] ReadFromInterface(int count)
    {
        var data = new byte[count];
        // A single Read may return fewer bytes than asked for, so the loop keeps reading until
        // count bytes have arrived.
        for (var read = 0; read < count;)
        {
            read += _peer.Read(data, read, count - read);
        }

        return data;
    }

    [Fact]
    public async Task Sent_message_is_framed_and_released_by_the_peers_ack()
    {
        await _interface.Send(new SerialInterfaceMessage(Device, new List<byte> { 1, 2, 5, 0x80 }));

        // The first message goes out with frame id 1, as a 10-byte frame.
        Assert.Equal(Frame(1, Device, [1, 2, 5, 0x80]), ReadFromInterface(10));
        Assert.True(_interface.AckPending);

        // 0x11 is frame id 1 with the good flag.
        _peer.Write(Ack(0x11, Device), 0, 6);
        // Unacknowledged, the slot stays taken until four resends (about 2 s) have gone.
        var released = SpinWait.SpinUntil(() => !_interface.AckPending, 400);
        Assert.True(released);
    }

    [Fact]
    public async Task Message_queued_behind_an_unacknowledged_one_is_sent_after_a_port_cycle()
    {
        await _interface.Send(new SerialInterfaceMessage(Device, new List<byte> { 1 }));
        Assert.Equal(Frame(1, Device, [1]), ReadFromInterface(7));
        // This second message is queued while the first still holds the ack slot.
        await _interface.Send(new SerialInterfaceMessage(Device, new List<byte> { 2 }));
        _interface.Cycle();

        _peer.Write(Ack(0x11, Device), 0, 6);
        // Once the port has been cycled and the first message acknowledged, the queued message
        // follows, again with frame id 1.
        Assert.Equal(Frame(1, Device, [2]), ReadFromInterface(7));
    }

    [Fact]
    public void Frame_cut_short_on_the_line_is_dropped_and_the_next_frame_is_taken()
    {
        var cut = Frame(2, Device, [2, 1, 1]);
        // The last byte is held back, so the interface sees an incomplete frame.
        _peer.Write(cut, 0, cut.Length - 1);
        // The pause separates the cut frame from the next one on the line.
        Thread.Sleep(100);
        _peer.Write(Frame(3, Device, [4, 5]), 0, 8);

        Assert.True(_interface.Processed.TryTake(out var message, 500));
        Assert.Equal([4, 5], message);
    }

    [Theory]
    [InlineData(Device, 0, 0x10, true)]
    [InlineData(Device, 1, 0x20, false)]
    [InlineData(302, 0, 0x30, false)]
    public void Received_frame_is_acknowledged_as_good_bad_checksum_or_bad_destination(int device, int checksumError, int ackFlag, bool processed)
    {
        byte[] payload = [2, 1, 1];
        // checksumError 1 puts the checksum byte one off, and device 302 addresses another device;
        // the whole frame is 9 bytes.
        _peer.Write(Frame(2, (ushort)device, payload, checksumError), 0, 9);

        // The ack echoes frame id 2 with the flag added, and carries the device id taken from the
        // received frame.
        Assert.Equal(Ack((byte)(2 | ackFlag), (ushort)device), ReadFromInterface(6));
        Assert.Equal(processed, _interface.Processed.TryTake(out var message, 500));
        if (processed)
        {
            Assert.Equal(payload, message);
        }
    }
}
