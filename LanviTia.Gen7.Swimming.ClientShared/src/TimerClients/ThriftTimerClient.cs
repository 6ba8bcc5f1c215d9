/*
 * Implements a timer client over a Thrift connection by passing each call through a
 * ServerCommRouter. GetConnectionInfo opens the transport only long enough to read server info and
 * version mismatches, and fills ServerInfo, which CanConnect depends on. ConnectAsync opens and
 * connects the router, then starts two polling timers: race data every 250 ms and power state at
 * the configured interval. Both poll callbacks stop their own timer once the router is no longer
 * connected. Reconnect events from the router go through NotifyConnectionStateChanged, and
 * firmware updates finish when router status events complete a TaskCompletionSource.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.ClientShared.Helpers;
using LanviTia.Gen7.Swimming.ClientShared.Interfaces;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Extensions;
using LanviTia.Gen7.Swimming.Common.FirmwareUpdateTypes;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.Interfaces;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using LanviTia.Gen7.Swimming.Common.Settings;
using LanviTia.Gen7.Swimming.Common.SharedServices;
using LanviTia.Gen7.Swimming.Common.SignalR;
using LanviTia.Gen7.Swimming.Common.WpfHelpers;
using LanviTia.Gen7.Swimming.SharedData;
using LanviTia.Gen7.Swimming.Thrift.ServerComm;
using Microsoft.Extensions.Logging;
using Zeroconf;
using Gen7DeviceNodeFirmwareUpdate = LanviTia.Gen7.Swimming.ClientShared.Models.Gen7DeviceNodeFirmwareUpdate;
using SemVer = LanviTia.Gen7.Swimming.Common.SemVer;

namespace LanviTia.Gen7.Swimming.ClientShared.TimerClients;

public partial class ThriftTimerClient : ITimerClient, ITimerClientInternal
{
    /// <summary>
    /// Receives the connection-state and power-state notifications that this client produces from
    /// router events and polling.
    /// </summary>
    private readonly IClientFunctionsHandler _clientFunctionsEventHandler;
    /// <summary>
    /// Every server call goes through this router, and its Reconnecting, Reconnected,
    /// PowerStateChanged and FirmwareUpdateStatus events drive the client.
    /// </summary>
    private readonly ServerCommRouter _commRouter;
    private readonly ILogger<ThriftTimerClient> _logger;
    private readonly ThriftTimerClientOptions _options;
    /// <summary>
    /// Built with only a callback, so it stays idle until StartPollingTimers gives it a due time
    /// and period.
    /// </summary>
    private readonly Timer _powerPollTimer;

    private readonly Timer _raceDataPollingTimer;
    /// <summary>
    /// Fixed race-data interval of four polls per second, unlike the power interval, which comes
    /// from the options.
    /// </summary>
    private readonly TimeSpan _serverPollingInterval = TimeSpan.FromMilliseconds(250);

    public ThriftTimerClient(IPAddress address, ThriftTimerClientOptions options,
        IClientFunctionsHandler clientFunctionsEventHandler,
        ServerCommRouter serverCommRouter,
        ILogger<ThriftTimerClient> logger)
    {
        Address = address;
        _options = options;
        _logger = logger;
        _logger.LogTrace($"Initializing {nameof(ThriftTimerClient)} : {Address}");
        _commRouter = serverCommRouter;
        // The token provider and reconnect handlers are attached before any connection is made.
        _commRouter.TokenProvider = TokenProvider;
        _commRouter.Reconnecting += ConnectionOnReconnecting;
        _commRouter.Reconnected += ConnectionOnReconnected;
        _clientFunctionsEventHandler = clientFunctionsEventHandler;

        // A timer built from the callback alone does not fire, so neither poll runs until
        // StartPollingTimers is called.
        _powerPollTimer = new Timer(PowerPollingTick);
        _raceDataPollingTimer = new Timer(RaceDataPollingTimerCallback);
    }

    /// <summary>
    /// Disposal only stops both polling timers and then completes synchronously.
    /// </summary>
    public ValueTask DisposeAsync()
    {
        StopPollingTimers();
        return default;
    }

    public bool ConnectionEventsEnabled { get; set; } = true;

    public IPAddress Address { get; }

    /// <summary>
    /// True only after GetConnectionInfo has read the server info without error.
    /// </summary>
    public bool CanConnect => ServerInfo != null;

    public ServerCommState CommState => _commRouter.CommState;

    /// <summary>
    /// The transport is opened and connected before the timers start, so the first immediate poll
    /// sees a connected router. Any exception is logged at debug level and returns false, and
    /// timers are not started if Connect throws.
    /// </summary>
    public async Task<bool> ConnectAsync(CancellationToken token = default)
    {
        try
        {
            await _commRouter.OpenTransport();
            await _commRouter.Connect(token);
            StartPollingTimers();
            _logger.LogInformation("Connected");
            NotifyConnectionStateChanged(ServerCommState.Connected);
            return true;
        }
        catch (Exception e)
        {
            _logger.LogDebug(e, "Failed to Connect");
            return false;
        }
    }

    public async Task DisconnectAsync(CancellationToken token = default)
    {
        // Timers are stopped first so that no new poll begins while the transport is closing.
        StopPollingTimers();
        await _commRouter.CloseTransport();
        NotifyConnectionStateChanged(ServerCommState.Closed);
    }

    public bool IsConnected => CommState == ServerCommState.Connected;

    /// <summary>
    /// A probe that leaves no open connection, because the finally block closes the transport on
    /// success, failure and cancellation alike. Cancellation is checked between steps, and the
    /// resulting OperationCanceledException falls into the general catch and returns false.
    /// </summary>
    public async Task<bool> GetConnectionInfo(CancellationToken ct = default)
    {
        try
        {
            await _commRouter.OpenTransport();
            ct.ThrowIfCancellationRequested();
            ServerInfo = await GetServerInfoAsync();
            ct.ThrowIfCancellationRequested();
            await SetVersionMismatches(ct);
            ct.ThrowIfCancellationRequested();

            return true;
        }
        catch (SocketException e) when (e.NativeErrorCode == 10061 || e.NativeErrorCode == 10065)
        {
            //This is the expected situation when trying to connect to a Tcp port that is not listening.
            //The transport error will contain the expected error message as well.
            return false;
        }
        catch (Exception e)
        {
            _logger.LogInformationWithCallerName(e.Message);
            return false;
        }
        finally
        {
            await _commRouter.CloseTransport();
        }
    }

    public ServerInfo? ServerInfo { get; private set; }

    /// <summary>
    /// Requires ServerInfo to be set first, which GetConnectionInfo does. Starts from the
    /// server-reported list and appends at most one extra entry from comparing server and client
    /// versions. Equal versions add nothing, and a null server list stays null.
    /// </summary>
    public async Task SetVersionMismatches(CancellationToken ct = default)
    {
        VersionMismatches = await GetVersionMismatchesAsync();

        // Only the major, minor and patch parts are used in the comparison.
        var serverVersion = new SemVer.SemanticVersion(ServerInfo!.SemanticVersion.MajorVersion,
            ServerInfo.SemanticVersion.MinorVersion,
            ServerInfo.SemanticVersion.PatchVersion);
        var clientVersion = new SemVer.SemanticVersion(SwimmingConstants.Version.MajorVersion,
            SwimmingConstants.Version.MinorVersion, SwimmingConstants.Version.PatchVersion);

        // Example: server 2.1.0 against client 2.0.5 gives a Server entry with the client version
        // first and the server version in the last two places.
        if (serverVersion > clientVersion)
            VersionMismatches = VersionMismatches?.Concat(new[]
            {
                new VersionMismatch(ProductTypeGen7.Server, clientVersion, serverVersion, serverVersion)
            });

        if (clientVersion > serverVersion)
            VersionMismatches = VersionMismatches?.Concat(new[]
            {
                new VersionMismatch(ProductTypeGen7.Client, serverVersion, clientVersion, clientVersion)
            });
    }

    public IEnumerable<VersionMismatch>? VersionMismatches { get; private set; }

    public event EventHandler<ServerCommState>? ConnectionStateChanged;

    public ITimerClientOptions Options => _options;

    /// <summary>
    /// A zero due time makes both timers fire at once and then repeat. Calling this again restarts
    /// both schedules.
    /// </summary>
    public void StartPollingTimers()
    {
        _raceDataPollingTimer.Change(TimeSpan.Zero, _serverPollingInterval);
        _powerPollTimer.Change(TimeSpan.Zero, _options.PowerPollingInterval);
    }

    public void StopPollingTimers()
    {
        // Infinite due time and period pause the timers without disposing them, so
        // StartPollingTimers can resume them.
        _raceDataPollingTimer.Change(Timeout.Infinite, Timeout.Infinite);
        _powerPollTimer.Change(Timeout.Infinite, Timeout.Infinite);
    }

    /// <summary>
    /// Marks the device as not cancellable, starts a 100 ms firmware poll, uploads the whole
    /// package and attaches the status handler. It then starts the update and waits for a status
    /// event to settle the result. The token only stops the wait, making the final await throw a
    /// cancellation exception.
    /// </summary>
    public async Task<bool> UpdateDeviceAsync(string packageFilePath, Gen7DeviceNodeFirmwareUpdate device,
        IProgress<Gen7DeviceNodeFirmwareUpdate> deviceUpdateProgress, CancellationToken ct)
    {
        ct.ThrowIfCancellationRequested();

        device.IsCancellable = false;
        deviceUpdateProgress.Report(device);

        // Each tick asks the router for firmware update messages. Failures are only logged, so
        // polling goes on.
        var firmwarePollingTimer = new Timer(async o =>
        {
            try
            {
                await _commRouter.PollFirmwareUpdateMessages();
            }
            catch (Exception e)
            {
                _logger.LogDebug(e, "Firmware update polling failed");
            }
        });
        firmwarePollingTimer.Change(TimeSpan.Zero, TimeSpan.FromMilliseconds(100));

        // The whole package is read into memory before upload.
        byte[] bytes = await File.ReadAllBytesAsync(packageFilePath, ct);

        await _commRouter.UploadFirmwarePackage(Path.GetFileName(packageFilePath), bytes);

        var tcs = new TaskCompletionSource<bool>();
        // Cancellation completes the wait as canceled. TrySet keeps a later status event from
        // throwing.
        ct.Register(() => { tcs.TrySetCanceled(ct); });

        // An async void helper that disposes the poll timer and then detaches the status handler.
        // Callers do not wait for it.
        async void StopFirmwareUpdatePolling()
        {
            await firmwarePollingTimer.DisposeAsync();
            _commRouter.FirmwareUpdateStatus -= FirmwareUpdateStatusOnFirmwareUpdateStatus;
        }

        void FirmwareUpdateStatusOnFirmwareUpdateStatus(object? o, GenericEventArgs<FirmwareUpdateStatusEventInfo> args)
        {
            var status = args.EventData;

            device.UpdateStatus = status.Status;
            // Progress is scaled by ToPercent, and PacketCount below is set to the same scale, so
            // Progress/PacketCount gives the completed fraction.
            device.Progress = ToPercent(status.PacketsSent, status.TotalPackets);
            device.PacketCount = _options.TimerServerUpdateMaxScaledValue;
            deviceUpdateProgress.Report(device);

            // Complete yields true and the failure statuses yield false. Reboot ends the wait only
            // for the timer server itself, stopping all polling because that server is going down.
            // Any other status keeps waiting, and only the first TrySetResult counts.
            switch (device.UpdateStatus)
            {
                case FirmwareUpdateStatus.Complete:
                    StopFirmwareUpdatePolling();
                    tcs.TrySetResult(true);
                    break;
                case FirmwareUpdateStatus.Error:
                case FirmwareUpdateStatus.Invalid:
                case FirmwareUpdateStatus.None:
                case FirmwareUpdateStatus.NotEnoughSpace:
                    _logger.LogDebug($"Got Firmware Update Status: [{status.Status}]: {status.PacketsSent} {status.TotalPackets}");
                    tcs.TrySetResult(false);
                    StopFirmwareUpdatePolling();
                    break;
                case FirmwareUpdateStatus.Reboot:
                    if (device.ProductType == ProductTypeGen7.TimerServer)
                    {
                        StopPollingTimers();
                        StopFirmwareUpdatePolling();
                        tcs.TrySetResult(true);
                    }

                    break;
            }
        }

        // Attached after the upload but before StartFirmwareUpdate, so no status for this update
        // arrives unobserved.
        _commRouter.FirmwareUpdateStatus += FirmwareUpdateStatusOnFirmwareUpdateStatus;

        await _commRouter.StartFirmwareUpdate(device.DeviceId, device.FileName, device.Bus, device.Address);
        return await tcs.Task;
    }

    /// <summary>
    /// Simulated progress runs next to the real upload. Awaiting updateTask after WhenAny makes the
    /// method finish only when the upload does, rethrowing any upload failure even if the
    /// simulation ended first.
    /// </summary>
    public async Task UploadServerUpdatePackageWithProgress(string packageFilePath, Gen7DeviceNodeFirmwareUpdate device,
        Action<Gen7DeviceNodeFirmwareUpdate> reportAction, CancellationToken ct)
    {

        var package = new UploadPackageInfo(Path.GetFileName(packageFilePath));

        var linkedTokenSource = CancellationTokenSource.CreateLinkedTokenSource(ct);
        var simulateTask = device.SimulateProgress(_options.FirmwareUploadServerPackageSimulatorTime, reportAction, ct);


        device.UpdateStatus = FirmwareUpdateStatus.Uploading;

        // The file is streamed in 8192-byte packets, and UploadServerUpdatePackageAsync joins them
        // into one array.
        IAsyncEnumerable<DataPacket> dataStream = File.OpenRead(packageFilePath).ToAsyncEnumerable(8192, cancellationToken: ct);

        var updateTask = this.UploadServerUpdatePackageAsync(dataStream, package);

        await Task.WhenAny(simulateTask, updateTask);
        await updateTask;
        linkedTokenSource.Cancel();
    }

    public async Task CycleMmPortAsync()
    {
        _logger.LogWarningWithCallerName("This functionality is not available on this protocol");
        await Task.CompletedTask;
    }

    public async Task<IEnumerable<Gen7SerialSegment>> GetAllSerialSegmentsAsync()
    {
        return await _commRouter.GetAllSerialSegments();
    }

    public Task<BackplaneType> GetBackplaneTypeAsync()
    {
        return _commRouter.GetBackplaneType();
    }

    public async Task<IEnumerable<Gen7DeviceNode>> GetConnectedDevicesAsync()
    {
        return await _commRouter.GetConnectedDevices();
    }

    /// <summary>
    /// The router returns the whole file at once, so it is yielded as a single packet, index 0 of a
    /// count of 1.
    /// </summary>
    public async IAsyncEnumerable<DataPacket> GetCurrentSerialConfigFileAsync()
    {
        byte[] data = await _commRouter.GetSerialConfigFile();
        yield return new DataPacket(0, 1, data);
    }

    /// <summary>
    /// Not an iterator, so the exception is thrown as soon as the method is called rather than on
    /// enumeration.
    /// </summary>
    public IAsyncEnumerable<DataPacket> GetLicenseFileAsync()
    {
        throw new FileNotFoundException();
    }

    /// <summary>
    /// One-shot request: the handler is attached before the request so the reply cannot be missed,
    /// and it detaches itself on the first event. There is no timeout, so the task waits until the
    /// router raises PowerStateChanged.
    /// </summary>
    public async Task<PowerStateChangedEventInfo> GetPowerStateAsync()
    {
        var tcs = new TaskCompletionSource<PowerStateChangedEventInfo>();
        EventHandler<GenericEventArgs<PowerStateChangedEventInfo>>? handler = null;
        handler = (_, args) =>
        {
            _commRouter.PowerStateChanged -= handler;
            tcs.TrySetResult(args.EventData);
        };
        _commRouter.PowerStateChanged += handler;
        _commRouter.GetPowerState();
        return await tcs.Task;
    }

    /// <summary>
    /// Checks active courses one at a time, registering control of each before reading its current
    /// heat. Errors on a course are swallowed and that course counts as not running. Returns true
    /// at the first running heat, and false when no course is active or none is running.
    /// </summary>
    public async Task<bool> GetRaceRunningStatusAsync()
    {
        bool anyRunning = false;
        CourseStatus[] courseStatuses = (await _commRouter.GetSystemCourseStatus()).CourseStatus.Where(cs => cs.IsActive).ToArray();
        foreach (var status in courseStatuses)
        {
            try
            {
                await _commRouter.RegisterControlForCourse(status.CourseId);
                SwimHeat? heat = await _commRouter.GetCurrentSwimHeat(status.CourseId, false, false);
                anyRunning = heat?.IsRunning ?? false;
            }
            catch (Exception)
            {
                //ignore
            }

            if (anyRunning) return true;
        }

        return false;
    }

    /// <summary>
    /// Five calls are made in turn over the open transport. The Version constructor throws if the
    /// server version string cannot be parsed. The log level is always Information.
    /// </summary>
    public async Task<ServerInfo> GetServerInfoAsync()
    {
        string serverVersion = await _commRouter.GetServerVersion();

        var version = new Version(serverVersion);
        PlatformType platform = await _commRouter.GetPlatformType();
        SemVer.SemanticVersion semVer = await _commRouter.GetServerSemanticVersion();
        string serialNumber = await _commRouter.GetTimerSerialNumber();
        BackplaneType backPlaneType = await _commRouter.GetBackplaneType();

        return new ServerInfo(version, platform, semVer, serialNumber,  backPlaneType, LogLevel.Information);
    }

    public Task<SemVer.SemanticVersion> GetServerSemanticVersionAsync()
    {
        return _commRouter.GetServerSemanticVersion();
    }

    public Task<SwimmingSettings> GetSwimmingSettingsAsync(params string[] includes)
    {
        return _commRouter.GetSettings();
    }

    public Task<SystemCourseStatus> GetSystemCourseStatusAsync()
    {
        return _commRouter.GetSystemCourseStatus();
    }

    public Task<DateTime> GetTimeOfDayAsync(GetTimeOfDayInfo info)
    {
        return _commRouter.GetTimeOfDay();
    }

    public Task<string> GetTimerSerialNumberAsync()
    {
        return _commRouter.GetTimerSerialNumber();
    }

    public Task<List<VersionMismatch>> GetVersionMismatchesAsync()
    {
        return _commRouter.GetVersionMismatches();
    }

    public Task ScanTimerHardwareAsync()
    {
        return _commRouter.ScanTimerHardware();
    }

    public async Task SetArchLightsColorAsync(SetArcLightsColorInfo request)
    {
        _logger.LogWarningWithCallerName("This functionality is not available on this protocol");
        await Task.CompletedTask;
    }

    public Task SetMeasureModeAsync(MeasureModeInfo request)
    {
        return _commRouter.SetMeasureMode(request.CourseId, request.MeasureModeOn, request.InputPowerOn,
            request.EnableSyncMessages);
    }

    public Task SetPoolSettingsForTestingAsync(PoolSettingsForTestingInfo request)
    {
        var (courseId, poolType, hideLampTestHighFrequency, bestStrokeFinishPool, maxChallengedLanes,
            totalNumberOfLanes) = request;
        // Enum and int values are cast to byte, which in the default unchecked context keeps only
        // the low 8 bits, so 300 lanes would become 44.
        return _commRouter.SetPoolSettingsForTesting(courseId, (byte)poolType, hideLampTestHighFrequency, bestStrokeFinishPool, (byte)maxChallengedLanes, (byte)totalNumberOfLanes);
    }

    public Task SetRaceSettingsForTestingAsync(RaceSettingsForTestingInfo request)
    {
        var (courseId, looseWaterDetect, unlockRelaysAfterError) = request;
        return _commRouter.SetRaceSettingsForTesting(courseId, looseWaterDetect, unlockRelaysAfterError);
    }

    public Task SetTimerLogLevelAsync(SetTimerLogFileLevelInfo request)
    {
        return Task.CompletedTask;
    }
    public Task<int> ShutdownTimerAsync(ShutdownTimerRequest request)
    {
        return _commRouter.ShutdownTimer(request.PassKey);
    }

    public Task StartAdcStreamsAsync(StartAdcStreamsInfo request)
    {
        var (courseId, lane, mode) = request;
        return _commRouter.StartAdcStreams(courseId, lane, mode);
    }

    public Task StartFirmwareUpdateAsync(StartFirmwareUpdateInfo request)
    {
        var (key, fileName) = request;
        // A null CAN bus or address is sent as 0.
        return _commRouter.StartFirmwareUpdate(key.DeviceId, fileName, key.CanBus ?? 0, key.CanAddress ?? 0);
    }

    public Task<bool> StartServerUpdateAsync(StartServerUpdateInfo request)
    {
        // Polling stops before the update starts, so no polls run during the server update.
        StopPollingTimers();
        return _commRouter.StartServerUpdate(request.FileName);
    }

    public Task StopAdcStreamsAsync(StopAdcStreamsInfo info)
    {
        return _commRouter.StopAdcStreams(info.CourseId);
    }

    public Task SyncTimeOfDayToServerAsync(SyncTimeOfDayToServerInfo info)
    {
        // The DateTime constructor throws ArgumentOutOfRangeException for invalid parts, such as
        // month 13 or February 30.
        return _commRouter.SyncTimeOfDayToServer(new DateTime(info.Year, info.Month, info.Day, info.Hour, info.Minute,
            info.Second));
    }

    public Task TestBeeperAsync(int newVolume)
    {
        // The byte cast wraps volumes outside 0–255, so 256 becomes 0.
        return _commRouter.TestBeeperVolume((byte)newVolume);
    }

    public Task TestExceptionAsync()
    {
        return _commRouter.TestException();
    }

    public Task UnlockIh232Async(UnlockIh232Info info)
    {
       return _commRouter.UnlockIh232(info.Output);
    }

    /// <summary>
    /// The whole stream is buffered in memory in the order received, and the packet index and count
    /// fields are ignored.
    /// </summary>
    public async Task<bool> UpdateSerialConfigFileAsync(IAsyncEnumerable<DataPacket> dataStream, SerialConfigFileInfo request)
    {
        var packageData = new List<byte>();
        await foreach (var (_, _, data) in dataStream)
        {
            packageData.AddRange(data);
        }

        return await _commRouter.UpdateSerialConfig(packageData.ToArray());
    }

    public async Task UploadFirmwarePackageAsync(IAsyncEnumerable<DataPacket> dataStream, UploadPackageInfo request)
    {
        var packageData = new List<byte>();
        await foreach (var (_, _, data) in dataStream)
        {
            packageData.AddRange(data);
        }

        await _commRouter.UploadFirmwarePackage(request.FileName, packageData.ToArray());
    }

    public async Task UploadServerUpdatePackageAsync(IAsyncEnumerable<DataPacket> dataStream, UploadPackageInfo request)
    {
        var packageData = new List<byte>();
        await foreach (var (_, _, data) in dataStream)
        {
            packageData.AddRange(data);
        }

        await _commRouter.UploadServerUpdatePackage(request.FileName, packageData.ToArray());
    }

    private async Task ConnectionOnReconnected(string? str)
    {
        // While events are disabled, reconnects are neither logged nor forwarded.
        if (!ConnectionEventsEnabled)
            return;

        _logger.LogInformation("Reconnected");
        await NotifyConnectionStateChanged(ServerCommState.Reconnected);
    }

    private async Task ConnectionOnReconnecting(Exception? ex)
    {
        if (!ConnectionEventsEnabled)
            return;

        _logger.LogInformation("Reconnecting....");
        await NotifyConnectionStateChanged(ServerCommState.Reconnecting);
    }

    private async Task NotifyConnectionStateChanged(ServerCommState state)
    {
        // The local event is always raised, and the client handler gets the state only when
        // connection events are enabled. The address string identifies the Ethernet connection.
        ConnectionStateChanged?.Invoke(this, state);
        if (ConnectionEventsEnabled)
        {
            var eventData = new ConnectionStateInfo(state, ServerConnectionType.Ethernet, Address.ToString());

            await _clientFunctionsEventHandler.ConnectionStateChanged(eventData);
        }
    }


    /// <summary>
    /// An async void timer callback, so every failure is caught here rather than escaping on a
    /// thread-pool thread. When not connected it pauses its own timer, and only StartPollingTimers
    /// resumes it.
    /// </summary>
    private async void PowerPollingTick(object? state)
    {
        if (_commRouter.CommState != ServerCommState.Connected)
        {
            _logger.LogDebug("...Aborting Power Polling, not connected");
            _powerPollTimer.Change(Timeout.Infinite, Timeout.Infinite);
            return;
        }

        try
        {
            var powerState = await GetPowerStateAsync();
            await _clientFunctionsEventHandler.PowerStateChanged(powerState);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Power polling failed");
        }
    }

    /// <summary>
    /// A threading timer does not wait for the previous callback, so a poll that takes longer than
    /// 250 ms can overlap the next tick.
    /// </summary>
    private async void RaceDataPollingTimerCallback(object? state)
    {
        if (_commRouter.CommState != ServerCommState.Connected)
        {
            _logger.LogDebug("...Aborting Power Polling, not connected");
            _raceDataPollingTimer.Change(Timeout.Infinite, Timeout.Infinite);
            return;
        }

        try
        {
            // Lane updates are polled before current race updates on each tick.
            await _commRouter.PollLaneUpdates();
            await _commRouter.PollCurrentRaceUpdates();
        }
        catch (Exception e)
        {
            // Errors are logged only while still connected, so failures caused by losing the
            // connection are not reported as errors.
            if (_commRouter.CommState == ServerCommState.Connected)
                _logger.LogErrorWithCallerName(e);
        }
    }

    /// <summary>
    /// Each call encrypts a new GUID, so every token is different. The key is a shared constant,
    /// reversed. The SHA-1 hash of the encrypted text is appended directly after it.
    /// </summary>
    private string TokenProvider()
    {
        string token =
            CryptoService.EncryptStringAES(Guid.NewGuid().ToString(),
                SharedDataConstants.ThriftConnectionTokenSecret.ReverseString());
        string hashed = CryptoService.GetSha1Hash(token);

        return token + hashed;
    }

    /// <summary>
    /// Multiplying before dividing keeps integer precision. For example, with a scale of 100, 1 of
    /// 3 packets gives 100*1/3 = 33. A zero total gives 0 rather than dividing by zero.
    /// </summary>
    private int ToPercent(int value, int max)
    {
        if (max == 0)
            return 0;

        return _options.TimerServerUpdateMaxScaledValue * value / max;
    }
}
