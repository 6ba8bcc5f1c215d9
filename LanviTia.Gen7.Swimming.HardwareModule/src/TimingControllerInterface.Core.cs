using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.FirmwareUpdateTypes;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.Interfaces;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using LanviTia.Gen7.Swimming.Common.PubSubEvents;
using LanviTia.Gen7.Swimming.HardwareModule.Helpers;
using LanviTia.Gen7.Swimming.HardwareModule.Models;
using LanviTia.Gen7.Swimming.Logging.Server;
using LanviTia.Gen7.Swimming.ServerCommon.EventArguments;
using LanviTia.Gen7.Swimming.ServerCommon.Helpers;
using LanviTia.Gen7.Swimming.ServerCommon.Interfaces;
using LanviTia.Gen7.Swimming.ServerCommon.PubSubEvents;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Prism.Events;
using Unity;

namespace LanviTia.Gen7.Swimming.HardwareModule;

/// <summary>
/// The main part of the timing controller link. The timing console (device 0x0103) answers
/// requests whose payload starts with the command byte and sends its timing events as 0xD0
/// messages (marker, lane with bit 7 for the far end, event type 1–5 ButtonA, ButtonB, ButtonC, Pad,
/// Rjp or 6 start, closed flag, course index from 0, four-byte big-endian count of 250 µs). Status
/// messages of the serial bus nodes come from the serial backplane (device 0x017A) and go to
/// ProcessCanMessage; the remaining messages (broadcast inventory) go to ProcessMessage.
/// </summary>
public partial class TimingControllerInterface
{
    #region Commands

    /// <summary>
    /// Console: version request/reply [0x56, major, minor, build, revision, backplane, timer type].
    /// </summary>
    public const byte VersionCommand = 0x56;

    /// <summary>
    /// Console: time of day request; reply [0x54, hour, minute, second, hundredths, day of week,
    /// month, day, year high, year low].
    /// </summary>
    public const byte GetTimeOfDayCommand = 0x54;

    /// <summary>
    /// Console: [0x53, hour, minute, second, day of week, month, day, year high, year low].
    /// </summary>
    public const byte SetTimeOfDayCommand = 0x53;

    /// <summary>
    /// Console: timing event.
    /// </summary>
    public const byte TimingEventMarker = 0xD0;

    /// <summary>
    /// Console: battery and current request; reply [0x50, mV high, mV low, mA high, mA low].
    /// </summary>
    public const byte TimerVoltagesCommand = 0x50;

    /// <summary>
    /// Console: bus test [0x42, 0 timing bus / 1 scoreboard bus]; reply [0x42, bus, low, high, rterm,
    /// rground], each a big-endian word in hundredths.
    /// </summary>
    public const byte BusIntegrityCommand = 0x42;

    /// <summary>
    /// Console or legacy backplane: [0x4D, on] measure mode; [0x41, on, input] ADC streams (input 0
    /// all lane inputs, 9 the timer start input).
    /// </summary>
    public const byte MeasureModeCommand = 0x4D;

    public const byte AdcStreamCommand = 0x41;

    private static readonly CanBusInterfaceMessage SetPlugAutoCheckCommand = new(new byte[] { 0x13, 0xC2, 0x00 });
    private static readonly CanBusInterfaceMessage GetPlugStateCommand = new(new byte[] { 0x13, 0xC2 });
    private static readonly CanBusInterfaceMessage GetConnectNodeAdcValueCommand = new(new byte[] { 0x07, 0x00 });
    private static readonly CanBusInterfaceMessage GetSerialNodeTempAndVoltageCommand = new(new byte[] { 0x0C });
    private static readonly CanBusInterfaceMessage GetSerialNodeMoistureVoltageCommand = new(new byte[] { 0x0D });
    private static readonly CanBusInterfaceMessage SetSerialNodeMoisturePinCommand = new(new byte[] { 0x09, (byte)NodeAdcTypes.MoisturePin, 0x00 });
    private static readonly CanBusInterfaceMessage SerialSetLaneMapping = new(new byte[] { 0x4C, 0x00, 0x00, 0x00 });
    private static readonly CanBusInterfaceMessage SerialAnnounceCommand = new(new byte[] { 0x4D });
    private static readonly CanBusInterfaceMessage SerialMeasureModeCommand = new(new byte[] { 0x4D, 0x00, 0x00, 0x00, 0x00 });
    private static readonly CanBusInterfaceMessage SerialAdcStreamCommand = new(new byte[] { 0x0B, 0x00 });
    private static readonly CanBusInterfaceMessage SlowStepCommand = new(new byte[] { 0x0E, 0x00 });
    private static readonly CanBusInterfaceMessage SpeedlightMaskCommand = new(new byte[] { 0x4F, 0x00 });
    private static readonly CanBusInterfaceMessage SpeakerRelayCommand = new(new byte[] { 0x1C, 0x00, 0x00 });

    /// <summary>
    /// Raw race log lines (see SwimmingServerLogger.RawLogStart and RawLogEvent), read back when a
    /// log is turned into timing messages.
    /// </summary>
    private static readonly Regex StartRegex = new(@"START (?<End>\w+) (?<State>[CO]) (?<Timestamp>[0-9A-F]{16})", RegexOptions.Compiled);

    private static readonly Regex InputRegex = new(@"EVENT L(?<Lane>\d+) (?<End>\w+) (?<Type>\w+) (?<State>[CO]) (?<Timestamp>[0-9A-F]{16})", RegexOptions.Compiled);

    private static readonly TimeSpan ReplyTimeout = TimeSpan.FromSeconds(2);

    #endregion

    #region Fields

    private readonly List<Gen7DeviceNode> _connectedDevices = new();
    private readonly IServiceScopeFactory? _scopeFactory;
    private readonly IServerDebugSettingsMonitor? _debugSettings;
    private Dictionary<int, Gen7DeviceNodeSerial> _serialConnectedDevices = new();
    private Channel<AdcStreamEvent>? _adcStreamChannel;
    private Channel<SerialAdcStreamInfo>? _serialAdcStreamChannel;
    private SerialSystemNodeConfiguration _availableSerialConfigs = new();
    private TimingBusIntegrityResultsResponse? _busIntegrity;
    private (double msBattery, double msCurrent) _timerVoltages;
    private bool _processingEnabled = true;
    private bool _currentlyRequestingNodeTempVoltageMoisture;
    private bool _lookingForNearEnd;
    private bool _lookingForFarEnd;
    private OnDeckConnectionStatus _nearEndOnDeckConnectionStatus;
    private OnDeckConnectionStatus _farEndOnDeckConnectionStatus;
    private readonly Dictionary<FirmwareUpdateKey, TaskCompletionSource<IList<byte>>> _firmwareReplies = new();

    #endregion

    /// <summary>
    /// scopeFactory and debugSettings may be null (the Set Time of Day service has neither).
    /// </summary>
    public TimingControllerInterface([OptionalDependency] IServiceScopeFactory? scopeFactory,
        [OptionalDependency] IServerDebugSettingsMonitor? debugSettings,
        ILogger<TimingControllerInterface> logger, IEventAggregator eventAggregator)
        : base(logger, eventAggregator, "TCI")
    {
        _scopeFactory = scopeFactory;
        _debugSettings = debugSettings;
    }

    #region Events and properties

    /// <summary>
    /// Addresses of nodes that joined the bus.
    /// </summary>
    public event EventHandler<int[]>? DeviceAdded;

    public event EventHandler<int[]>? DeviceRemoved;

    public event EventHandler? NewPerfMetricsReceived;

    public BackplaneType BackplaneType { get; private set; } = BackplaneType.None;

    public TimerType TimerType { get; private set; } = TimerType.None;

    public WriteOnce<bool> IsForTimeOfDayService { get; } = new();

    public int MaxSimultaneousCourses =>
        BackplaneType == BackplaneType.Serial ? Math.Clamp(_availableSerialConfigs.MaxSimultaneousCourses, 1, 4) : 1;

    /// <summary>
    /// End-station (head) nodes seen announcing themselves on the bus.
    /// </summary>
    public List<Gen7DeviceNodeSerial> HeadNodes { get; } = new();

    public override bool VersionsOk
    {
        get
        {
            var version = new Common.SemVer.SemanticVersion(Version.Major, Version.Minor, Math.Max(Version.Build, 0));
            return version >= SwimmingConstants.MinTimingControllerVersion && version <= SwimmingConstants.MaxTimingControllerVersion;
        }
    }

    #endregion

    #region Life cycle

    public async Task InitializeComms()
    {
        await OpenLink(HardwarePortSettings.TimingControllerPort, 'A');

        // The time of day service only reads the console's clock.
        if (!IsForTimeOfDayService.ValueOrDefault)
        {
            await RequestVersion(true);
        }
    }

    public async Task InitializeDevs(bool probe)
    {
        if (probe && BackplaneType == BackplaneType.None)
        {
            await RequestVersion(true);
        }

        if (BackplaneType == BackplaneType.Serial)
        {
            LoadSerialConfig();
            if (probe)
            {
                // Every node answers the broadcast with its announcement (0x4D).
                await EnqueueMessage(SerialAnnounceCommand.SetCanAddress(CanBusInterfaceMessage.BroadcastAddress), true);
                await Task.Delay(500);
            }
        }

        PowerOnComplete = true;
        _logger.LogInformation("TCI: {Backplane} backplane, {Timer}, {Courses} course(s), {Nodes} node(s)",
            BackplaneType, TimerType, MaxSimultaneousCourses, _connectedDevices.Count);
    }

    public async Task RequestVersion(bool wait)
    {
        var request = new InterfaceMessage(ProductTypeGen7.TimingController, new[] { VersionCommand });
        if (!wait)
        {
            await EnqueueMessage(request);
            return;
        }

        if (await RequestReply(request, (ushort)ProductTypeGen7.TimingController, VersionCommand, ReplyTimeout) == null)
        {
            _logger.LogWarning("TCI: the timing console did not report its version");
        }
    }

    public Task Shutdown() => CloseLink();

    public override void Dispose()
    {
        base.Dispose();
    }

    #endregion

    #region Receiving

    protected override Task DispatchMessage(ushort deviceId, IList<byte> message)
    {
        if (deviceId == (ushort)ProductTypeGen7.SerialBackplane)
        {
            return ProcessCanMessage(message);
        }

        if (deviceId == (ushort)ProductTypeGen7.TimingController && message.Count > 0)
        {
            switch (message[0])
            {
                case TimingEventMarker:
                    ProcessTimingEvent(message);
                    return Task.CompletedTask;
                case VersionCommand when message.Count >= 7:
                    Version = new Version(message[1], message[2], message[3], message[4]);
                    BackplaneType = Enum.IsDefined(typeof(BackplaneType), (int)message[5]) ? (BackplaneType)message[5] : BackplaneType.Unknown;
                    TimerType = Enum.IsDefined(typeof(TimerType), (int)message[6]) ? (TimerType)message[6] : TimerType.Unknown;
                    _logger.LogInformation("TCI: timing console {Version}, versions ok: {Ok}", Version, VersionsOk);
                    return Task.CompletedTask;
                case TimerVoltagesCommand when message.Count >= 5:
                    _timerVoltages = (message.GetUShortFromArray(1), message.GetUShortFromArray(3));
                    return Task.CompletedTask;
                case BusIntegrityCommand when message.Count >= 10:
                    StoreBusIntegrity(message);
                    return Task.CompletedTask;
                case GetTimeOfDayCommand:
                case SetTimeOfDayCommand:
                    // Answers to requests; the waiting request takes them.
                    return Task.CompletedTask;
            }
        }

        return ProcessMessage(deviceId, message);
    }

    /// <summary>
    /// A console timing event becomes a SwimStartEvent (type 6) or a SwimTimingEvent (types 1–5);
    /// anything shorter than nine bytes or of another type is rejected. TimeStamp and
    /// AbsoluteTimeStamp carry the console count (250 µs units).
    /// </summary>
    private void ProcessTimingEvent(IList<byte> message)
    {
        if (message.Count < 9 || message[2] is 0 or > 6)
        {
            _logger.LogWarning("TCI: rejected timing event {Message}", message.ToHexString(' '));
            return;
        }

        var end = (message[1] & 0x80) != 0 ? TimingEventEnd.Far : TimingEventEnd.Near;
        var lane = message[1] & 0x7F;
        var isClosed = message[3] != 0;
        var courseId = message[4] + 1;
        var count = ((uint)message[5] << 24) | ((uint)message[6] << 16) | ((uint)message[7] << 8) | message[8];

        if (message[2] == 6)
        {
            EventAggregator.GetEvent<SwimStartEvent>().Publish(new SwimStartEventArgs
            {
                CourseId = courseId,
                EventEnd = end,
                TimeStamp = count,
                AbsoluteTimeStamp = count,
                IsClosed = isClosed,
                RawMessage = message.ToArray(),
                StartTime = DateTime.Now
            });
            return;
        }

        EventAggregator.GetEvent<SwimTimingEvent>().Publish(new SwimTimingEventArgs
        {
            CourseId = courseId,
            EventEnd = end,
            LaneNumber = lane,
            TimeStamp = count,
            TimingEventType = FromConsoleEventType(message[2]),
            IsClosed = isClosed
        });
    }

    private static TimingEventType FromConsoleEventType(byte type) => type switch
    {
        1 => TimingEventType.ButtonA,
        2 => TimingEventType.ButtonB,
        3 => TimingEventType.ButtonC,
        4 => TimingEventType.Pad,
        5 => TimingEventType.Rjp,
        _ => TimingEventType.Unknown
    };

    private void StoreBusIntegrity(IList<byte> message)
    {
        double Word(int i) => message.GetUShortFromArray(i) / 100.0;
        var old = _busIntegrity ?? new TimingBusIntegrityResultsResponse(null, null, null, null, null, null, null, null);
        _busIntegrity = message[1] == 0
            ? old with { Low = Word(2), High = Word(4), RTerm = Word(6), RGround = Word(8) }
            : old with { LowScbd = Word(2), HighScbd = Word(4), RTermScbd = Word(6), RGroundScbd = Word(8) };
    }

    /// <summary>
    /// Records a serial node seen in an inventory reply; true when its address was not known.
    /// </summary>
    private bool UpdateConnectedDevices(byte address, string serial)
    {
        lock (_connectedDevices)
        {
            var known = _connectedDevices.OfType<Gen7DeviceNodeSerial>().Any(d => d.Address == address);
            if (known)
            {
                _connectedDevices.RemoveAll(d => d is Gen7DeviceNodeSerial s && s.Address == address && s.SerialNumber != serial.Replace(" ", string.Empty));
            }

            return !known;
        }
    }

    private bool AllPerfMetricsIn() => _hardwareRev != null && _serialNumber != null && Version > new Version(0, 0, 0, 0);

    /// <summary>
    /// Input channel of a node to the device kind on it: 1 pad, 2–4 buttons A–C, 5 start, 6 relay
    /// take-off.
    /// </summary>
    private static TimingEventType ToSlowStepEventType(byte channel) => channel switch
    {
        0x01 => TimingEventType.Pad,
        0x02 => TimingEventType.ButtonA,
        0x03 => TimingEventType.ButtonB,
        0x04 => TimingEventType.ButtonC,
        0x05 => TimingEventType.Start,
        0x06 => TimingEventType.Rjp,
        _ => TimingEventType.Unknown
    };

    #endregion

    #region Time of day

    public async Task RequestTimeOfDayForStartup()
    {
        var reply = await RequestReply(new InterfaceMessage(ProductTypeGen7.TimingController, new[] { GetTimeOfDayCommand }),
            (ushort)ProductTypeGen7.TimingController, GetTimeOfDayCommand, ReplyTimeout);

        if (reply == null || reply.Count < 10)
        {
            _logger.LogError("TCI: no time of day from the timing console");
            return;
        }

        DateTime consoleTime;
        try
        {
            consoleTime = new DateTime(reply.GetUShortFromArray(8), reply[6], reply[7], reply[1], reply[2], reply[3], reply[4] * 10, DateTimeKind.Local);
        }
        catch (ArgumentOutOfRangeException)
        {
            _logger.LogError("TCI: invalid time of day from the timing console: {Reply}", reply.ToHexString(' '));
            return;
        }

        _logger.LogInformation("TCI: timing console time of day {Time:yyyy-MM-dd HH:mm:ss.ff}", consoleTime);

        // A clock already within two seconds of the console is left alone.
        if (Math.Abs((consoleTime - DateTime.Now).TotalSeconds) >= 2)
        {
            await SetSystemClock(consoleTime);
        }
        else
        {
            _logger.LogInformation("TCI: system clock agrees with the timing console");
        }

        _logger.SetTimeOfDaySetFlag(true);
    }

    /// <summary>
    /// Sets this computer's clock with the configured tool (date on Linux); a failure is logged.
    /// </summary>
    private async Task SetSystemClock(DateTime time)
    {
        if (!RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
        {
            _logger.LogWarning("TCI: setting the system clock is done on Linux only");
            return;
        }

        var argument = $"{time.Month:00}{time.Day:00}{time.Hour:00}{time.Minute:00}{time.Year:0000}.{time.Second:00}";
        try
        {
            var output = await Trdx.GetCommandOutput(HardwarePortSettings.SetClockCommand, argument);
            _logger.LogInformation("TCI: {Tool} {Argument}: {Output}", HardwarePortSettings.SetClockCommand, argument, output);
        }
        catch (Exception e) when (e is Win32Exception or InvalidOperationException or TypeInitializationException)
        {
            _logger.LogError("TCI: cannot set the system clock with {Tool}: {Message}", HardwarePortSettings.SetClockCommand, e.Message);
        }
    }

    public Task SetTimeOfDay(byte hours, byte minutes, byte seconds, byte dayOfWeek, byte month, byte day, ushort year) =>
        EnqueueMessage(new InterfaceMessage(ProductTypeGen7.TimingController,
            new[] { SetTimeOfDayCommand, hours, minutes, seconds, dayOfWeek, month, day, year.Hi(), year.Lo() }), true);

    #endregion

    #region Voltages and bus test

    public (double msBattery, double msCurrent) GetTimerVoltages() => _timerVoltages;

    public Task RequestTimerVoltages() =>
        RequestReply(new InterfaceMessage(ProductTypeGen7.TimingController, new[] { TimerVoltagesCommand }),
            (ushort)ProductTypeGen7.TimingController, TimerVoltagesCommand, ReplyTimeout);

    public async Task TestTimingAndScoreboardBusIntegrity(IScoreboardControllerInterface scoreboardControllerInterface)
    {
        await RequestReply(new InterfaceMessage(ProductTypeGen7.TimingController, new byte[] { BusIntegrityCommand, 0 }),
            (ushort)ProductTypeGen7.TimingController, BusIntegrityCommand, ReplyTimeout);

        // The scoreboard bus is measured through the test relay of the scoreboard controller.
        await scoreboardControllerInterface.SetScoreboardBusTestRelay(true);
        await RequestReply(new InterfaceMessage(ProductTypeGen7.TimingController, new byte[] { BusIntegrityCommand, 1 }),
            (ushort)ProductTypeGen7.TimingController, BusIntegrityCommand, ReplyTimeout);
        await scoreboardControllerInterface.SetScoreboardBusTestRelay(false);

        _logger.LogInformation("TCI: bus test {Result}", _busIntegrity);
    }

    public Task<TimingBusIntegrityResultsResponse> GetTimingBusIntegrityResults() =>
        Task.FromResult(_busIntegrity ?? new TimingBusIntegrityResultsResponse(null, null, null, null, null, null, null, null));

    #endregion

    #region Streams, measuring and nodes

    public void RegisterAdcStreamChannel(Channel<AdcStreamEvent>? channel) => _adcStreamChannel = channel;

    public void RegisterSerialAdcStreamChannel(Channel<SerialAdcStreamInfo>? channel) => _serialAdcStreamChannel = channel;

    public Task StartAllAdcStreams() => LegacyAdcStream(true, 0);

    public Task StopAllAdcStreams() => LegacyAdcStream(false, 0);

    public Task StartTimerStartAdcStream() => LegacyAdcStream(true, 9);

    public Task StopTimerStartAdcStream() => LegacyAdcStream(false, 9);

    private Task LegacyAdcStream(bool on, byte input) =>
        EnqueueMessage(new InterfaceMessage(ProductTypeGen7.TimingController, new[] { AdcStreamCommand, (byte)(on ? 1 : 0), input }), true);

    public Task StartAllAdcStreamsSerial(byte bus, byte address) =>
        EnqueueMessage(SerialAdcStreamCommand.SetCanBus(bus).SetCanAddress(address).ReplaceByte(1, 1), true);

    public Task StopAllAdcStreamsSerial(byte bus, byte address) =>
        EnqueueMessage(SerialAdcStreamCommand.SetCanBus(bus).SetCanAddress(address), true);

    public Task StartSlowStepForNode(byte address, bool useSlowTiming) =>
        EnqueueMessage(SlowStepCommand.SetCanAddress(address).ReplaceByte(1, (byte)(useSlowTiming ? 1 : 0)), true);

    public Task SetMeasureModeLegacy(bool measureModeOn) =>
        EnqueueMessage(new InterfaceMessage(ProductTypeGen7.TimingController, new[] { MeasureModeCommand, (byte)(measureModeOn ? 1 : 0) }), true);

    public Task SetMeasureModeSerial(byte courseId, bool measureModeOn, bool inputPowerOn, bool enableSyncMessages)
    {
        if (!VersionsOk)
        {
            return Task.CompletedTask;
        }

        return EnqueueMessage(SerialMeasureModeCommand
            .ReplaceByte(1, courseId)
            .ReplaceByte(2, (byte)(measureModeOn ? 1 : 0))
            .ReplaceByte(3, (byte)(inputPowerOn ? 1 : 0))
            .ReplaceByte(4, (byte)(enableSyncMessages ? 1 : 0)), true);
    }

    private Task SetSpeedlightMask(byte address, byte mask) =>
        EnqueueMessage(SpeedlightMaskCommand.SetCanAddress(address).ReplaceByte(1, mask), true);

    /// <summary>
    /// An unset relay position is sent as 0xFF (leave as is).
    /// </summary>
    private Task SetSpeakerRelay(byte address, bool? upstreamClosed, bool? downstreamClosed) =>
        EnqueueMessage(SpeakerRelayCommand.SetCanAddress(address)
            .ReplaceByte(1, upstreamClosed is null ? (byte)0xFF : (byte)(upstreamClosed.Value ? 1 : 0))
            .ReplaceByte(2, downstreamClosed is null ? (byte)0xFF : (byte)(downstreamClosed.Value ? 1 : 0)), true);

    /// <summary>
    /// A lane of the configuration as the course shows it: reversed counts from the other side;
    /// lane 0 (end station) stays 0.
    /// </summary>
    private static byte MapLaneNumber(byte laneNumber, LaneMapping mapping, int laneCount) =>
        mapping == LaneMapping.Reversed && laneNumber > 0 && laneNumber <= laneCount
            ? (byte)(laneCount - laneNumber + 1)
            : laneNumber;

    /// <summary>
    /// The byte a node keeps for its place: course index in bits 6–7, far end in bit 5, lane in
    /// bits 0–4.
    /// </summary>
    private static byte GetCourseEndLane(int courseId, TimingEventEnd end, byte laneNumber) =>
        (byte)((((courseId - 1) & 0x03) << 6) | (end == TimingEventEnd.Far ? 0x20 : 0) | (laneNumber & 0x1F));

    public Task RequestNodeTempVoltageMoisture() => RequestNodeTempVoltageMoistureAsync();

    public async Task RefreshStartNodePlugStates(int courseId)
    {
        List<Gen7DeviceNodeSerialConnect> nodes;
        lock (_connectedDevices)
        {
            nodes = _connectedDevices.OfType<Gen7DeviceNodeSerialConnect>().Where(n => n.CourseOwner == courseId).ToList();
        }

        foreach (var node in nodes)
        {
            await EnqueueMessage(GetPlugStateCommand.SetCanAddress(node.Address), true);
        }
    }

    public async Task<SpeedlghtTestResultsInfo> FlashSpeedlightSegmentAsync(byte segmentId)
    {
        var good = new List<int>();
        var missing = new List<int>();
        var segment = _availableSerialConfigs.Segments.FirstOrDefault(s => s.Id == segmentId);

        foreach (var mapping in segment?.LaneMappings.Where(m => m.LaneNumber > 0) ?? Enumerable.Empty<NodeLaneMapping>())
        {
            if (SerialConnectedDevices.ContainsKey(mapping.Address))
            {
                await SetSpeedlightMask(mapping.Address, 0xFF);
                good.Add(mapping.LaneNumber);
            }
            else
            {
                missing.Add(mapping.LaneNumber);
            }
        }

        return new SpeedlghtTestResultsInfo(good, missing, new List<int>());
    }

    #endregion

    #region Files

    private static string SerialConfigFilePath => Path.Combine(SwimmingConstants.ProgramDataDirectory, "serialConfig.json");

    public IEnumerable<CourseMapping> GetAllSerialCourseConfigs() => _availableSerialConfigs.Courses;

    public IEnumerable<Gen7SerialSegment> GetAllSerialSegments() => _availableSerialConfigs.Segments;

    public IAsyncEnumerable<DataPacket> GetSerialConfigFile() => AsyncEnumerableHelpers.StreamFileAsAsyncEnumerable(SerialConfigFilePath, 4096, CancellationToken.None);

    public IAsyncEnumerable<DataPacket> GetLicenseFileAsync() => AsyncEnumerableHelpers.StreamFileAsAsyncEnumerable(ServerConstants.LicenseFilePath, 4096, CancellationToken.None);

    /// <summary>
    /// Stores the uploaded licence file; HardwareModule and the caller read it back and enable only
    /// the features that have not expired.
    /// </summary>
    public Task UpdateLicenseFileAsync(IAsyncEnumerable<DataPacket> dataStream) => WriteFile(ServerConstants.LicenseFilePath, dataStream);

    /// <summary>
    /// Stores and loads an uploaded serial configuration; false (and the old one kept) when it does
    /// not parse.
    /// </summary>
    public async Task<bool> SetSerialConfigFile(IAsyncEnumerable<DataPacket> dataStream)
    {
        var temp = SerialConfigFilePath + ".new";
        await WriteFile(temp, dataStream);
        try
        {
            _availableSerialConfigs = SerialSystemNodeConfiguration.Deserialize(await File.ReadAllTextAsync(temp));
        }
        catch (Exception e) when (e is Newtonsoft.Json.JsonException or NullReferenceException)
        {
            _logger.LogError("TCI: serial configuration rejected: {Message}", e.Message);
            File.Delete(temp);
            return false;
        }

        File.Move(temp, SerialConfigFilePath, true);
        return true;
    }

    private void LoadSerialConfig()
    {
        if (!File.Exists(SerialConfigFilePath))
        {
            return;
        }

        try
        {
            _availableSerialConfigs = SerialSystemNodeConfiguration.Deserialize(File.ReadAllText(SerialConfigFilePath));
        }
        catch (Exception e) when (e is Newtonsoft.Json.JsonException or NullReferenceException)
        {
            _logger.LogError("TCI: serial configuration unreadable: {Message}", e.Message);
        }
    }

    private static async Task WriteFile(string path, IAsyncEnumerable<DataPacket> dataStream)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        await using var file = File.Create(path);
        await foreach (var packet in dataStream)
        {
            await file.WriteAsync(packet.Data.ToArray());
        }
    }

    #endregion

    #region Firmware

    /// <summary>
    /// A node's package goes over the serial bus, the timing controller's own over the console link.
    /// </summary>
    public Task UploadFirmware(FirmwareUpdateKey updateKey, string firmwareUpdatePackageFilename, ProductTypeGen7 productType) =>
        SendFirmwarePackage(updateKey, firmwareUpdatePackageFilename, (payload, reply) => FirmwareStep(updateKey, payload, reply));

    private async Task<bool> FirmwareStep(FirmwareUpdateKey key, byte[] payload, byte expectedReply)
    {
        if (key.CanAddress is null)
        {
            // The timing controller itself answers on the console link.
            return await RequestReply(new InterfaceMessage(ProductTypeGen7.TimingController, payload),
                (ushort)ProductTypeGen7.TimingController, expectedReply, ReplyTimeout) != null;
        }

        var waiter = new TaskCompletionSource<IList<byte>>(TaskCreationOptions.RunContinuationsAsynchronously);
        lock (_firmwareReplies)
        {
            _firmwareReplies[key] = waiter;
        }

        await EnqueueMessage(new CanBusInterfaceMessage(payload).SetCanBus(key.CanBus ?? 0).SetCanAddress(key.CanAddress.Value), true);

        var finished = await Task.WhenAny(waiter.Task, Task.Delay(ReplyTimeout));
        lock (_firmwareReplies)
        {
            _firmwareReplies.Remove(key);
        }

        return finished == waiter.Task && waiter.Task.Result[3] == expectedReply;
    }

    private Task ProcessFirmwareUpdateMessage(FirmwareUpdateKey key, IList<byte> message)
    {
        TaskCompletionSource<IList<byte>>? waiter;
        lock (_firmwareReplies)
        {
            _firmwareReplies.TryGetValue(key, out waiter);
        }

        if (waiter == null)
        {
            _logger.LogWarning("TCI: firmware reply from {Address:X2} with no update running", key.CanAddress);
        }

        waiter?.TrySetResult(message);
        return Task.CompletedTask;
    }

    #endregion
}
