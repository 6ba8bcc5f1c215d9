using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.FirmwareUpdateTypes;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using LanviTia.Gen7.Swimming.Common.PubSubEvents;
using LanviTia.Gen7.Swimming.HardwareModule.Helpers;
using LanviTia.Gen7.Swimming.Logging.Server;
using LanviTia.Gen7.Swimming.ServerCommon.Helpers;
using Microsoft.Extensions.Logging;
using Prism.Events;

namespace LanviTia.Gen7.Swimming.HardwareModule;

/// <summary>
/// The link to one timer board. Messages queued with EnqueueMessage are framed (see
/// <see cref="BusFrame"/>) and written one at a time; received frames are checked, and each whole
/// message is handed to DispatchMessage (by default ProcessMessage) with its device id and the bytes
/// after it. A simulated board (IsSimulator) opens no port: what is sent goes to SimulateMessage,
/// and a simulated board answers with SimulatedReply, which takes the same receive path.
/// </summary>
public abstract class InterfaceBase : IDisposable
{
    protected readonly ILogger _logger;
    protected string? _hardwareRev;
    protected string? _serialNumber;

    private readonly BusFrame.Decoder _decoder = new();
    private readonly Channel<(IInterfaceMessage Message, TaskCompletionSource? Sent)> _sendQueue =
        Channel.CreateUnbounded<(IInterfaceMessage, TaskCompletionSource?)>(new UnboundedChannelOptions { SingleReader = true });
    private readonly ConcurrentDictionary<(ushort DeviceId, byte Command), TaskCompletionSource<IList<byte>>> _pendingReplies = new();
    private readonly SemaphoreSlim _receiveLock = new(1, 1);
    private readonly CancellationTokenSource _stop = new();
    private SerialPort? _port;
    private Task? _writerTask;
    private Task? _readerTask;

    protected InterfaceBase(ILogger logger, IEventAggregator eventAggregator, string interfaceName)
    {
        _logger = logger;
        EventAggregator = eventAggregator;
        InterfaceName = interfaceName;
        _decoder.Rejected += bytes => _logger.LogWarning("{Interface}: rejected malformed bus frame {Frame}", InterfaceName, bytes.ToHexString(' '));
    }

    public IEventAggregator EventAggregator { get; }

    public string InterfaceName { get; }

    public WriteOnce<bool> IsSimulator { get; } = new();

    /// <summary>
    /// True once the link is open (or the simulated board runs).
    /// </summary>
    public bool IsOpen { get; private set; }

    /// <summary>
    /// Set once the board's devices have been found after power on; node reports before that are
    /// expected and logged as found.
    /// </summary>
    public bool PowerOnComplete { get; protected set; }

    /// <summary>
    /// Frames received with a wrong length, check or end byte.
    /// </summary>
    public int RejectedFrameCount => _decoder.RejectedCount;

    /// <summary>
    /// Firmware image this board takes, as chosen by GetSharedCodeVersion.
    /// </summary>
    public string? SharedCodeImageName { get; private set; }

    public Version Version { get; protected set; } = new(0, 0, 0, 0);

    /// <summary>
    /// The board has reported a version; boards with a supported range narrow this.
    /// </summary>
    public virtual bool VersionsOk => Version > new Version(0, 0, 0, 0);

    /// <summary>
    /// Opens the link named by the setting, or starts the simulated board.
    /// </summary>
    protected Task OpenLink(string? portSetting, char boardLetter)
    {
        if (IsOpen)
        {
            return Task.CompletedTask;
        }

        if (!IsSimulator.ValueOrDefault)
        {
            _port = BusPort.Open(portSetting, boardLetter, _logger);
            if (_port == null)
            {
                return Task.CompletedTask;
            }

            _readerTask = Task.Run(() => ReadLoop(_port.BaseStream, _stop.Token));
        }

        IsOpen = true;
        _writerTask = Task.Run(() => WriteLoop(_stop.Token));
        return Task.CompletedTask;
    }

    /// <summary>
    /// Stops the link; queued messages not yet sent are dropped.
    /// </summary>
    protected async Task CloseLink()
    {
        if (_stop.IsCancellationRequested)
        {
            return;
        }

        _sendQueue.Writer.TryComplete();
        _stop.Cancel();
        try
        {
            if (_writerTask != null)
            {
                await _writerTask.ConfigureAwait(false);
            }
        }
        catch (OperationCanceledException)
        {
        }

        _port?.Close();
        IsOpen = false;
    }

    /// <summary>
    /// Queues a message for the board. With waitForSend the task ends once it was written (or the
    /// link is closed); otherwise once it is queued.
    /// </summary>
    protected Task EnqueueMessage(IInterfaceMessage message, bool waitForSend = false)
    {
        if (!IsOpen)
        {
            _logger.LogDebug("{Interface}: link not open, message {Message} dropped", InterfaceName, message.AllData.ToHexString(' '));
            return Task.CompletedTask;
        }

        var sent = waitForSend ? new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously) : null;
        if (!_sendQueue.Writer.TryWrite((message, sent)))
        {
            return Task.CompletedTask;
        }

        return sent?.Task ?? Task.CompletedTask;
    }

    /// <summary>
    /// Sends a request and waits for the board's reply with the given device id and first payload
    /// byte; null when none came in time.
    /// </summary>
    protected async Task<IList<byte>?> RequestReply(IInterfaceMessage request, ushort replyDeviceId, byte replyCommand, TimeSpan timeout)
    {
        var waiter = new TaskCompletionSource<IList<byte>>(TaskCreationOptions.RunContinuationsAsynchronously);
        _pendingReplies[(replyDeviceId, replyCommand)] = waiter;
        try
        {
            await EnqueueMessage(request, true).ConfigureAwait(false);
            var done = await Task.WhenAny(waiter.Task, Task.Delay(timeout)).ConfigureAwait(false);
            return done == waiter.Task ? waiter.Task.Result : null;
        }
        finally
        {
            _pendingReplies.TryRemove(new KeyValuePair<(ushort, byte), TaskCompletionSource<IList<byte>>>((replyDeviceId, replyCommand), waiter));
        }
    }

    /// <summary>
    /// What a simulated board does with a message sent to it; nothing unless the board overrides it.
    /// </summary>
    protected virtual Task SimulateMessage(IInterfaceMessage message) => Task.CompletedTask;

    /// <summary>
    /// A simulated board's reply: framed and received like bytes from the link.
    /// </summary>
    protected Task SimulatedReply(ushort deviceId, params byte[] payload) =>
        Receive(BusFrame.Encode(new[] { deviceId.Hi(), deviceId.Lo() }.Concat(payload).ToList()));

    /// <summary>
    /// Bytes from the link: each whole, valid message goes to DispatchMessage, in order.
    /// </summary>
    protected async Task Receive(ReadOnlyMemory<byte> bytes)
    {
        await _receiveLock.WaitAsync().ConfigureAwait(false);
        try
        {
            foreach (var message in _decoder.Add(bytes.Span))
            {
                var deviceId = message.GetUShortFromArray(0);
                IList<byte> body = message.Skip(2).ToList();

                if (_logger.GetComDebugEnabled() && FilterDebugMessage(body, "IN"))
                {
                    _logger.LogComDebugIncoming(InterfaceName, BusFrame.Encode(message), message, $"{deviceId:X4}");
                }

                try
                {
                    await DispatchMessage(deviceId, body).ConfigureAwait(false);
                }
                catch (Exception e) when (e is ArgumentOutOfRangeException or IndexOutOfRangeException)
                {
                    // A message shorter than its kind needs is dropped, not fatal to the link.
                    _logger.LogWarning("{Interface}: rejected short message {Device:X4} {Message}", InterfaceName, deviceId, body.ToHexString(' '));
                }

                // A waiting request gets its reply once the reply has been taken in.
                if (body.Count > 0 && _pendingReplies.TryRemove((deviceId, body[0]), out var waiter))
                {
                    waiter.TrySetResult(body);
                }
            }
        }
        finally
        {
            _receiveLock.Release();
        }
    }

    /// <summary>
    /// Routes a received message; by default to ProcessMessage.
    /// </summary>
    protected virtual Task DispatchMessage(ushort deviceId, IList<byte> message) => ProcessMessage(deviceId, message);

    protected virtual Task ProcessMessage(ushort deviceId, IList<byte> message) => Task.CompletedTask;

    /// <summary>
    /// Whether a message is written to the bus debug log.
    /// </summary>
    protected virtual bool FilterDebugMessage(IList<byte> message, string tag) => true;

    /// <summary>
    /// Stops a node from checking its plug by itself.
    /// </summary>
    protected virtual Task DisablePlugCheck(byte address) => Task.CompletedTask;

    /// <summary>
    /// Picks the firmware image of this board: imageName when the firmware folder holds it, else
    /// fallbackImageName.
    /// </summary>
    protected void GetSharedCodeVersion(string imageName, string fallbackImageName)
    {
        var folder = ServerConstants.FirmwareTempDirectory;
        var present = Directory.Exists(folder) && Directory.EnumerateFiles(folder, imageName + "*").Any();
        SharedCodeImageName = present ? imageName : fallbackImageName;
        _logger.LogDebug("{Interface}: firmware image {Image}", InterfaceName, SharedCodeImageName);
    }

    /// <summary>
    /// Sends a firmware package in blocks of 64 bytes: start [0x38, size (4 bytes)], blocks [0x3A,
    /// index high, index low, data], end [0x3C]. step sends one of them and tells whether the
    /// device answered it (0x39, 0x3B, 0x3D). Progress is published as FirmwareUpdateStatusEvent.
    /// </summary>
    protected async Task SendFirmwarePackage(FirmwareUpdateKey updateKey, string packageFile, Func<byte[], byte, Task<bool>> step)
    {
        byte[] package;
        try
        {
            package = await File.ReadAllBytesAsync(packageFile).ConfigureAwait(false);
        }
        catch (IOException e)
        {
            _logger.LogError("{Interface}: firmware package {File}: {Message}", InterfaceName, packageFile, e.Message);
            PublishFirmwareStatus(updateKey, FirmwareUpdateStatus.ErrorFirmwarePackageCorrupt, 0, 0);
            return;
        }

        var blocks = package.Chunk(64).ToList();
        PublishFirmwareStatus(updateKey, FirmwareUpdateStatus.Starting, 0, blocks.Count);

        var size = (uint)package.Length;
        if (!await step(new byte[] { 0x38, (byte)(size >> 24), (byte)(size >> 16), (byte)(size >> 8), (byte)size }, 0x39).ConfigureAwait(false))
        {
            PublishFirmwareStatus(updateKey, FirmwareUpdateStatus.Failed, 0, blocks.Count);
            return;
        }

        for (var i = 0; i < blocks.Count; i++)
        {
            var index = (ushort)i;
            if (!await step(new byte[] { 0x3A, index.Hi(), index.Lo() }.Concat(blocks[i]).ToArray(), 0x3B).ConfigureAwait(false))
            {
                PublishFirmwareStatus(updateKey, FirmwareUpdateStatus.Failed, i, blocks.Count);
                return;
            }

            PublishFirmwareStatus(updateKey, FirmwareUpdateStatus.InProgress, i + 1, blocks.Count);
        }

        var done = await step(new byte[] { 0x3C }, 0x3D).ConfigureAwait(false);
        PublishFirmwareStatus(updateKey, done ? FirmwareUpdateStatus.Done : FirmwareUpdateStatus.Failed, blocks.Count, blocks.Count);
    }

    private void PublishFirmwareStatus(FirmwareUpdateKey key, FirmwareUpdateStatus status, int sent, int total) =>
        EventAggregator.GetEvent<FirmwareUpdateStatusEvent>().Publish(new FirmwareUpdateStatusEventInfo(key, status, sent, total));

    /// <summary>
    /// Messages waiting to be written.
    /// </summary>
    protected int QueuedCount => _sendQueue.Reader.Count;

    /// <summary>
    /// Requests waiting for their reply.
    /// </summary>
    protected int PendingReplyCount => _pendingReplies.Count;

    private async Task WriteLoop(CancellationToken ct)
    {
        await foreach (var (message, sent) in _sendQueue.Reader.ReadAllAsync(ct).ConfigureAwait(false))
        {
            try
            {
                var data = message.AllData.ToArray();
                var frame = BusFrame.Encode(data);
                if (_logger.GetComDebugEnabled() && FilterDebugMessage(data.Skip(2).ToList(), "OUT"))
                {
                    _logger.LogComDebugOutgoing(InterfaceName, frame, data, $"{message.DeviceId:X4}");
                }

                if (IsSimulator.ValueOrDefault)
                {
                    await SimulateMessage(message).ConfigureAwait(false);
                }
                else if (_port != null)
                {
                    await _port.BaseStream.WriteAsync(frame, ct).ConfigureAwait(false);
                    await _port.BaseStream.FlushAsync(ct).ConfigureAwait(false);
                }
            }
            catch (Exception e) when (e is IOException or InvalidOperationException or TimeoutException)
            {
                _logger.LogError("{Interface}: write failed: {Message}", InterfaceName, e.Message);
            }
            finally
            {
                sent?.TrySetResult();
            }
        }
    }

    private async Task ReadLoop(Stream stream, CancellationToken ct)
    {
        var buffer = new byte[512];
        while (!ct.IsCancellationRequested)
        {
            int count;
            try
            {
                count = await stream.ReadAsync(buffer, ct).ConfigureAwait(false);
            }
            catch (Exception e) when (e is OperationCanceledException or IOException or ObjectDisposedException or InvalidOperationException)
            {
                break;
            }

            if (count == 0)
            {
                await Task.Delay(10, CancellationToken.None).ConfigureAwait(false);
                continue;
            }

            await Receive(buffer.AsMemory(0, count)).ConfigureAwait(false);
        }
    }

    public virtual void Dispose()
    {
        CloseLink().GetAwaiter().GetResult();
        _port?.Dispose();
        _stop.Dispose();
        GC.SuppressFinalize(this);
    }
}
