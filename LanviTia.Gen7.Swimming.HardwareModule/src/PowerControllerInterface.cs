/*
 * Drives the power controller: InitializeComms opens the link and waits for the version, and
 * InitializeDevs optionally asks for the state once and then starts a timer that keeps asking for
 * it. Every reply comes back through ProcessMessage, which sets Version or hands a state frame to
 * StorePowerState, where the Last* properties are set, optionally logged and published. The
 * _pollingEnabled flag is shared by the timer callback, RequestPowerState and SetPowerPolling.
 * Commands are framed by Message as [command, data…], and Shutdown disposes the timer before it
 * closes the link.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.FirmwareUpdateTypes;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.Interfaces;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using LanviTia.Gen7.Swimming.Common.PubSubEvents;
using LanviTia.Gen7.Swimming.HardwareModule.Helpers;
using LanviTia.Gen7.Swimming.HardwareModule.Models;
using LanviTia.Gen7.Swimming.Logging.Server;
using LanviTia.Gen7.Swimming.ServerCommon.Interfaces;
using Microsoft.Extensions.Logging;
using Prism.Events;
using Unity;

namespace LanviTia.Gen7.Swimming.HardwareModule;

/// <summary>
/// The power controller link (device 0x0102): battery state, power rails and the notify pin. Its
/// state reply [0x50, percent, flags (bit 0 charging, bit 1 external power, bit 2 low), charge
/// mAh (word), current mA (signed word), battery temperature 0.1 °C (word), voltage mV (word),
/// board status bits, capacity mAh (word)] is kept as the Last* values, logged to the battery log
/// and published as PowerStateChangedEvent. While polling is on, the state is asked for every
/// heartbeat delay (debug settings, else one second).
/// </summary>
public class PowerControllerInterface : InterfaceBase, IPowerControllerInterface
{
    public const byte VersionCommand = 0x56;
    public const byte PowerStateCommand = 0x50;
    public const byte PowerAdcsCommand = 0x41;
    public const byte MainPowerCommand = 0x4D;
    public const byte RailsCommand = 0x52;
    public const byte NotifyPinCommand = 0x4E;
    public const byte ToradexPowerCommand = 0x54;

    private static readonly TimeSpan ReplyTimeout = TimeSpan.FromSeconds(2);
    private static readonly Version SimulatedVersion = new(1, 2, 0, 0);
    private readonly IServerDebugSettingsMonitor? _debugSettings;
    private Timer? _pollTimer;
    private bool _pollingEnabled = true;

    public PowerControllerInterface(IEventAggregator eventAggregator, ILogger<PowerControllerInterface> logger,
        [OptionalDependency] IServerDebugSettingsMonitor? debugSettings)
        : base(logger, eventAggregator, "PCI")
    {
        _debugSettings = debugSettings;
    }

    #region Properties

    public double Capacity { get; private set; }

    public IReadOnlyList<Gen7DeviceNode> ConnectedDevices { get; } = Array.Empty<Gen7DeviceNode>();

    public string? HardwareRev => _hardwareRev;

    public bool IsBatteryLow { get; private set; }

    public ushort LastBatteryCharge { get; private set; }

    public double LastBatteryCurrent { get; private set; }

    public double LastBatteryPercentage { get; private set; }

    public double LastBatteryTemperature { get; private set; }

    public double LastBatteryVoltage { get; private set; }

    public bool LastChargingState { get; private set; }

    public bool LastExternalPowerState { get; private set; }

    public byte LastToradexStatusBits { get; private set; }

    #endregion

    #region Link

    public async Task InitializeComms()
    {
        await OpenLink(HardwarePortSettings.PowerControllerPort, 'C');
        await RequestVersion(true);
    }

    public async Task InitializeDevs(bool probe)
    {
        if (probe)
        {
            await RequestPowerState();
        }

        // The period is the debug heartbeat delay, or 1000 ms without debug settings, but never
        // below 250 ms: a delay of 100 gives 250 ms. It is read only when the timer is created, so
        // later changes to the setting are not picked up.
        var period = TimeSpan.FromMilliseconds(Math.Max(_debugSettings?.CurrentSettings.HeartbeatDelay ?? 1000, 250));
        // The ??= keeps a second InitializeDevs call from starting another timer; that call keeps
        // the first timer and its period. The first tick comes one period after creation.
        _pollTimer ??= new Timer(_ =>
        {
            if (_pollingEnabled && IsOpen)
            {
                // The enqueue task is discarded because the callback does not wait for it; the
                // reply is handled by ProcessMessage like any other state frame.
                _ = EnqueueMessage(Message(PowerStateCommand));
            }
        }, null, period, period);
    }

    public async Task RequestVersion(bool wait)
    {
        if (!wait)
        {
            await EnqueueMessage(Message(VersionCommand));
            return;
        }

        // A null result is only logged, so startup carries on without a version; Version is set
        // from the reply in ProcessMessage.
        if (await RequestReply(Message(VersionCommand), (ushort)ProductTypeGen7.PowerController, VersionCommand, ReplyTimeout) == null)
        {
            _logger.LogWarning("PCI: the power controller did not report its version");
        }
    }

    public async Task Shutdown()
    {
        if (_pollTimer != null)
        {
            // DisposeAsync completes only after any running callback has finished. Clearing the
            // field afterwards lets a later InitializeDevs create a fresh timer.
            await _pollTimer.DisposeAsync();
            _pollTimer = null;
        }

        await CloseLink();
    }

    public override void Dispose()
    {
        // The synchronous path does not wait for a callback that is already running.
        _pollTimer?.Dispose();
        base.Dispose();
    }

    protected override Task ProcessMessage(ushort deviceId, IList<byte> message)
    {
        // Frames from other devices and empty frames are dropped before anything reads message[0].
        if (deviceId != (ushort)ProductTypeGen7.PowerController || message.Count == 0)
        {
            return Task.CompletedTask;
        }

        switch (message[0])
        {
            case VersionCommand when message.Count >= 5:
                Version = new Version(message[1], message[2], message[3], message[4]);
                break;
            // 14 bytes are needed because StorePowerState reads up to index 13 (the capacity word
            // at 12–13); shorter frames are ignored.
            case PowerStateCommand when message.Count >= 14:
                StorePowerState(message);
                break;
        }

        return Task.CompletedTask;
    }

    private void StorePowerState(IList<byte> message)
    {
        // Properties are set one by one without a lock, so a reader running at the same time can
        // see a mix of the old and new frames.
        LastBatteryPercentage = message[1];
        LastChargingState = (message[2] & 0x01) != 0;
        LastExternalPowerState = (message[2] & 0x02) != 0;
        IsBatteryLow = (message[2] & 0x04) != 0;
        LastBatteryCharge = message.GetUShortFromArray(3);
        // The word is reinterpreted as signed: 0xFF38 gives -200 mA.
        LastBatteryCurrent = (short)message.GetUShortFromArray(5);
        // Tenths of a degree, so 253 becomes 25.3 °C.
        LastBatteryTemperature = message.GetUShortFromArray(7) / 10.0;
        LastBatteryVoltage = message.GetUShortFromArray(9);
        LastToradexStatusBits = message[11];
        Capacity = message.GetUShortFromArray(12);

        // Logging happens only when debug settings exist and LogFullBattery is true. The event
        // below is published for every state frame, whether or not any value changed.
        if (_debugSettings?.CurrentSettings.LogFullBattery == true)
        {
            _logger.LogBatteryInfo(LastBatteryVoltage, LastBatteryCurrent, LastBatteryCharge, LastBatteryTemperature, LastBatteryTemperature,
                message[2], (byte)(LastChargingState ? 1 : 0), message[11], LastBatteryPercentage);
        }

        EventAggregator.GetEvent<PowerStateChangedEvent>().Publish(new PowerStateChangedEventInfo(LastBatteryPercentage, LastChargingState,
            LastExternalPowerState, LastBatteryCharge, LastBatteryCurrent, LastBatteryTemperature, LastBatteryVoltage, IsBatteryLow, Capacity));
    }

    /// <summary>
    /// The simulated controller runs on external power with a full battery.
    /// </summary>
    protected override Task SimulateMessage(IInterfaceMessage message)
    {
        // The simulator answers only the controller's device id and a non-empty payload; every
        // other message gets no reply.
        if (message.DeviceId != (ushort)ProductTypeGen7.PowerController || message.Payload.Length == 0)
        {
            return Task.CompletedTask;
        }

        var controller = (ushort)ProductTypeGen7.PowerController;
        // A version request is answered from SimulatedVersion and a state request with a fixed
        // frame; other commands get no reply.
        return message.Payload[0] switch
        {
            VersionCommand => SimulatedReply(controller, VersionCommand, (byte)SimulatedVersion.Major, (byte)SimulatedVersion.Minor,
                (byte)SimulatedVersion.Build, (byte)SimulatedVersion.Revision),
            PowerStateCommand => SimulatedReply(controller, PowerStateCommand, 100, 0x02, 0x13, 0x88, 0x00, 0x00, 0x00, 0xFA, 0x31, 0x38, 0x08, 0x13, 0x88),
            _ => Task.CompletedTask
        };
    }

    #endregion

    #region Commands

    /// <summary>
    /// The command byte comes first and the data follows it: Message(0x4D, 1) gives [0x4D, 0x01].
    /// </summary>
    private static InterfaceMessage Message(byte command, params byte[] data) =>
        new(ProductTypeGen7.PowerController, new[] { command }.Concat(data).ToArray());

    private Task Send(byte command, params byte[] data) => EnqueueMessage(Message(command, data), true);

    public Task RequestPowerAdcs() => Send(PowerAdcsCommand);

    /// <summary>
    /// The reply's result is discarded; the new state arrives through ProcessMessage, and a timeout
    /// only means no update.
    /// </summary>
    public async Task RequestPowerState()
    {
        // Asking for the state turns polling back on.
        _pollingEnabled = true;
        await RequestReply(Message(PowerStateCommand), (ushort)ProductTypeGen7.PowerController, PowerStateCommand, ReplyTimeout);
    }

    public Task SetMainPowerState(bool off) => Send(MainPowerCommand, (byte)(off ? 1 : 0));

    public Task SetPower(bool tcScPowerOn, bool trdxPowerOn) => Send(RailsCommand, (byte)(tcScPowerOn ? 1 : 0), (byte)(trdxPowerOn ? 1 : 0));

    public Task SetPowerNotifyPin(bool high) => Send(NotifyPinCommand, (byte)(high ? 1 : 0));

    /// <summary>
    /// Only the timer ticks look at this flag; the timer keeps running and simply skips its request
    /// while polling is off.
    /// </summary>
    public void SetPowerPolling(bool enable) => _pollingEnabled = enable;

    public Task SetToradexPowerState(bool off) => Send(ToradexPowerCommand, (byte)(off ? 1 : 0));

    /// <summary>
    /// SendFirmwarePackage supplies each payload and the reply byte to wait for. Payload[0] becomes
    /// the command and the rest its data, and the step succeeds only when a matching reply arrives
    /// within ReplyTimeout.
    /// </summary>
    public Task UploadFirmware(FirmwareUpdateKey updateKey, string firmwareUpdatePackageFilename, ProductTypeGen7 productType) =>
        SendFirmwarePackage(updateKey, firmwareUpdatePackageFilename, async (payload, reply) =>
            await RequestReply(Message(payload[0], payload.Skip(1).ToArray()), (ushort)ProductTypeGen7.PowerController, reply, ReplyTimeout) != null);

    #endregion
}
