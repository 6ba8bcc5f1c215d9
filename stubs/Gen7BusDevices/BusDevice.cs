// Stand-in for a timer board at the far end of its serial link: it reads the link's frames (the
// framing of LanviTia.Gen7.Swimming.HardwareModule.Helpers.BusFrame), keeps every message it
// received, and answers through the same framing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using LanviTia.Gen7.Swimming.HardwareModule.Helpers;

namespace Gen7BusDevices;

public abstract class BusDevice : IDisposable
{
    private readonly PseudoTerminal _link = new();
    private readonly BusFrame.Decoder _decoder = new();
    private readonly List<byte[]> _received = new();
    private readonly Thread _reader;
    private volatile bool _stopped;

    protected BusDevice(ushort deviceId)
    {
        DeviceId = deviceId;
        _reader = new Thread(ReadLoop) { IsBackground = true, Name = GetType().Name };
        _reader.Start();
    }

    /// <summary>
    /// The device id this board answers to.
    /// </summary>
    public ushort DeviceId { get; }

    /// <summary>
    /// Serial port path for the program under test.
    /// </summary>
    public string PortPath => _link.SlavePath;

    /// <summary>
    /// Messages received (device id high, low, payload), in order.
    /// </summary>
    public IReadOnlyList<byte[]> Received
    {
        get
        {
            lock (_received)
            {
                return _received.ToList();
            }
        }
    }

    /// <summary>
    /// Sends raw bytes down the link, as a faulty board or cable would.
    /// </summary>
    public void SendRaw(byte[] bytes)
    {
        lock (_link)
        {
            _link.Master.Write(bytes);
            _link.Master.Flush();
        }
    }

    /// <summary>
    /// Sends a message from this board: its device id, then the payload.
    /// </summary>
    public void Send(params byte[] payload) => SendRaw(BusFrame.Encode(new[] { (byte)(DeviceId >> 8), (byte)DeviceId }.Concat(payload).ToList()));

    /// <summary>
    /// Answers one message addressed to this board.
    /// </summary>
    protected abstract void Handle(byte[] payload);

    private void ReadLoop()
    {
        var buffer = new byte[256];
        while (!_stopped)
        {
            int count;
            try
            {
                count = _link.Master.Read(buffer, 0, buffer.Length);
            }
            catch (Exception e) when (e is IOException or ObjectDisposedException)
            {
                if (_stopped)
                {
                    return;
                }

                Thread.Sleep(20);
                continue;
            }

            foreach (var message in _decoder.Add(buffer.AsSpan(0, count)))
            {
                lock (_received)
                {
                    _received.Add(message);
                }

                if (((message[0] << 8) | message[1]) == DeviceId && message.Length > 2)
                {
                    Handle(message.Skip(2).ToArray());
                }
            }
        }
    }

    public void Dispose()
    {
        _stopped = true;
        _link.Dispose();
    }
}
