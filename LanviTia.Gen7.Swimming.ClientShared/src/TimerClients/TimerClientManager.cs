/*
 * Holds the one active timer connection and creates, discovers, connects and firmware-updates
 * timer clients. To create a client it first tries a hub client when the port matches the hub
 * options, then a Thrift client when the port matches the router's port, and otherwise returns a
 * DefaultTimerClient. A scan runs zero-conf discovery, or only waits when OnlyUseLocalHost is set,
 * and starts one creation task per endpoint it finds, then awaits them all. ConnectTimer moves the
 * ConnectionStateChanged subscription to the new client. When that client reports TimerOffline,
 * the manager rescans for the same serial number and reconnects at its new address. A timer
 * firmware update uploads the package and starts the server update, waits for the timer to drop
 * off, then finds and reconnects to it by serial number within three minutes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.ClientShared.Helpers;
using LanviTia.Gen7.Swimming.ClientShared.Interfaces;
using LanviTia.Gen7.Swimming.ClientShared.Models;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Extensions;
using LanviTia.Gen7.Swimming.Common.FirmwareUpdateTypes;
using LanviTia.Gen7.Swimming.Thrift.ServerComm;
using Microsoft.Extensions.Logging;
using Prism.Ioc;
using Unity;

namespace LanviTia.Gen7.Swimming.ClientShared.TimerClients;

public class TimerClientManager : ITimerClientManager
{
    /// <summary>
    /// ScanNetworkTimers uses this when the caller passes no scanTime, and hands it to
    /// ZeroConfDiscoverer as the discovery window.
    /// </summary>
    private static readonly TimeSpan DefaultScanTime = TimeSpan.FromSeconds(2);

    private readonly IClientFunctionsHandler _clientFunctionsHandler;
    private readonly IContainerProvider _containerProvider;
    private readonly IClientSettings _clientSettings;
    private readonly HubTimerClientOptions _hubTimerClientOptions;
    private readonly ILogger<TimerClientManager> _logger;
    private readonly TimerClientManagerOptions _options;
    private readonly ThriftTimerClientOptions _thriftTimerClientOptions;

    public TimerClientManager(
        IClientFunctionsHandler clientFunctionsHandler,
        HubTimerClientOptions hubTimerClientOptions,
        ThriftTimerClientOptions thriftTimerClientOptions,
        TimerClientManagerOptions options,
        IContainerProvider containerProvider,
        [OptionalDependency] IClientSettings clientSettings,
        ILogger<TimerClientManager> logger)
    {
        _clientFunctionsHandler = clientFunctionsHandler;
        _hubTimerClientOptions = hubTimerClientOptions;
        _thriftTimerClientOptions = thriftTimerClientOptions;
        _options = options;
        _containerProvider = containerProvider;
        _clientSettings = clientSettings;
        _logger = logger;

        // A DefaultTimerClient at IPAddress.None gives CurrentConnection a value before the first
        // ConnectTimer, so Address and CommState reads don't hit null.
        CurrentConnection = new DefaultTimerClient(IPAddress.None, _containerProvider.Resolve<ILogger<DefaultTimerClient>>());
    }

    /// <summary>
    /// Shared by the connect, reconnect, update and notification paths, including background tasks
    /// started by events and scans; ConnectTimer replaces it.
    /// </summary>
    private ITimerClient CurrentConnection { get; set; }

    /// <summary>
    /// The old client is unsubscribed first, so its later TimerOffline events no longer start
    /// reconnect searches. The new device becomes current even when ConnectAsync returns false or
    /// throws, and any exception yields false.
    /// </summary>
    public async Task<bool> ConnectTimer(ITimerClient device)
    {
        try
        {
            if (CurrentConnection is ITimerClientInternal previousInternal)
            {
                previousInternal.ConnectionStateChanged -= OnConnectionStateChanged;
            }

            CurrentConnection = device;

            var result = await CurrentConnection.ConnectAsync();
            ((ITimerClientInternal)CurrentConnection).ConnectionStateChanged += OnConnectionStateChanged;
            return result;
        }
        catch (Exception)
        {
            return false;
        }
    }

    public async Task<ITimerClient> CreateTimerClient(IPAddress ipAddress, int? port, CancellationToken ct)
    {
        // With no port nothing is probed and a DefaultTimerClient is returned at once.
        if (port == null)
        {
            return new DefaultTimerClient(ipAddress, _containerProvider.Resolve<ILogger<DefaultTimerClient>>());
        }

        try
        {
            var timerClient = await TryCreateHubTimerClient(ipAddress, port.Value, ct);

            if (timerClient != null)
            {
                return timerClient;
            }

            // If cancellation came while the hub probe was returning null, this stops before the
            // Thrift probe.
            ct.ThrowIfCancellationRequested();

            timerClient = await TryCreateThriftTimerClient(ipAddress, port.Value, ct);

            // A port that matches neither the hub port nor the router port gives null from both
            // probes, so the result is a DefaultTimerClient at that address.
            return timerClient ?? new DefaultTimerClient(ipAddress, _containerProvider.Resolve<ILogger<DefaultTimerClient>>());
        }
        catch(OperationCanceledException)
        {
            throw;
        }
        catch (Exception e)
        {
            _logger.LogErrorWithCallerName(e);
            throw;
        }
    }

    /// <summary>
    /// Gives default, which is null for class types, when the current connection isn't a T; asking
    /// for HubTimerClient while a ThriftTimerClient is current is one example.
    /// </summary>
    public T GetCurrentConnection<T>() where T : ITimerClient
    {
        return CurrentConnection is T result ? result : default;
    }

    /// <summary>
    /// Each ScanNetworkTimers call overwrites this, so it holds only the latest scan.
    /// </summary>
    public Task<IEnumerable<ITimerClient>> ScanForTimersTask { get; private set; }

    public Task<IEnumerable<ITimerClient>> ScanNetworkTimers(CancellationToken ct = default, Func<ITimerClient, Task> onFound = null, TimeSpan? scanTime = null)
    {
        scanTime ??= DefaultScanTime;

        // The scan runs on the thread pool, so callers get the task at once and can await it or
        // read it back through ScanForTimersTask.
        ScanForTimersTask = Task.Run(() => ScanNetworkTimersInternalAsync(scanTime.Value, ct, onFound), ct);

        return ScanForTimersTask;
    }

    /// <summary>
    /// A timer device goes through UpdateTimerAsync on both Thrift and hub connections, and other
    /// devices go to that client's own UpdateDeviceAsync. Any other connection type, such as the
    /// initial DefaultTimerClient, leaves the completed false task, so the result is false.
    /// </summary>
    public async Task<bool> UpdateDeviceFirmwareAsync(string packageFilePath, Gen7DeviceNodeFirmwareUpdate device,
        IProgress<Gen7DeviceNodeFirmwareUpdate> deviceUpdateProgress, CancellationToken ct)
    {
        var updateTask = Task.FromResult(false);

        switch (CurrentConnection)
        {
            case ThriftTimerClient client:
                updateTask = device.ProductType == ProductType.Timer
                    ? UpdateTimerAsync(packageFilePath, device, deviceUpdateProgress, ct)
                    : client.UpdateDeviceAsync(packageFilePath, device, deviceUpdateProgress, ct);

                break;
            case HubTimerClient client:
                updateTask = device.ProductType == ProductType.Timer
                    ? UpdateTimerAsync(packageFilePath, device, deviceUpdateProgress, ct)
                    : client.UpdateDeviceAsync(packageFilePath, device, deviceUpdateProgress, ct);
                break;
        }

        return await updateTask.ConfigureAwait(false);
    }

    /// <summary>
    /// One bad endpoint can't fail a scan: any exception, including one from onFound or from
    /// cancellation inside, becomes a null result that ScanNetworkTimersInternalAsync filters out.
    /// onFound also receives DefaultTimerClient fallbacks.
    /// </summary>
    private Task<ITimerClient> CreateTimerClientTask(IPAddress ipAddress, int port, CancellationToken ct, Func<ITimerClient, Task> onFound)
    {
        return Task.Run(async () =>
        {
            try
            {
                var timerClient = await CreateTimerClient(ipAddress, port, ct);

                if (onFound != null)
                {
                    await onFound(timerClient);
                }

                return timerClient;
            }
            catch (Exception)
            {
                return null;
            }
        }, ct);
    }

    /// <summary>
    /// Started by a TimerOffline event, this loops as long as the current connection stays
    /// TimerOffline, scanning for a timer with the same serial number. When one shows up at another
    /// address, ConnectionEventsEnabled is turned off on both clients during the switch. The old
    /// client is then disconnected, the new one connected and TimerActive reported. Any exception
    /// is reported as the Error state.
    /// </summary>
    private async Task FindAndConnectToTimerWithDifferentIp()
    {
        try
        {
            while (CurrentConnection.CommState == ServerCommState.TimerOffline)
            {
                var device = await FindNetworkTimerMatchingCurrentConnectionSerialNumber(CancellationToken.None);

                // A match at the same address causes no switch, so the loop keeps scanning until
                // the state leaves TimerOffline.
                if (device != null && !device.Address.Equals(CurrentConnection.Address))
                {
                    _logger.LogDebug($"Timer with same Serial Number found, Old IP:{CurrentConnection.Address}, New IP:{device.Address}");

                    ((ITimerClientInternal)CurrentConnection).ConnectionEventsEnabled = false;

                    await CurrentConnection.DisconnectAsync();

                    var deviceInternal = (ITimerClientInternal)device;

                    deviceInternal.ConnectionEventsEnabled = false;

                    if (await ConnectTimer(device))
                    {
                        _logger.LogDebug("Connected to new timer");

                        await NotifyConnectionStateChanged(ServerCommState.TimerActive);
                    }

                    deviceInternal.ConnectionEventsEnabled = true;
                }
            }
        }
        catch(Exception e)
        {
            await NotifyConnectionStateChanged(ServerCommState.Error);
        }
    }

    /// <summary>
    /// The list starts empty, so All(...) is true and at least one scan runs. Scanning repeats
    /// until a connectable client has the current connection's serial number (ordinal match) or ct
    /// is cancelled. Cancellation, whether thrown or checked, gives null.
    /// </summary>
    private async Task<ITimerClient> FindNetworkTimerMatchingCurrentConnectionSerialNumber(CancellationToken ct)
    {
        try
        {
            IEnumerable<ITimerClient> networkClients = new List<ITimerClient>();

            while (!ct.IsCancellationRequested && networkClients.All(tc =>
                       !tc.ServerInfo.SerialNumber.Equals(CurrentConnection.ServerInfo.SerialNumber, StringComparison.Ordinal)))
            {
                // Each pass replaces the list, so only the latest scan is searched. ToList keeps
                // the All check and FirstOrDefault from re-running the filter.
                networkClients = (await ScanNetworkTimers(ct)).Where(x => x.CanConnect).ToList();
            }

            return networkClients.FirstOrDefault(
                tc => tc.ServerInfo.SerialNumber.Equals(CurrentConnection.ServerInfo.SerialNumber, StringComparison.Ordinal));
        }
        catch (OperationCanceledException)
        {
            return null;
        }
    }

    private async Task NotifyConnectionStateChanged(ServerCommState state)
    {
        // The type is always reported as WiFi and the text is the current address, so after a
        // switch it carries the new IP.
        var connectionStateInfo = new ConnectionStateInfo(
            state,
            ServerConnectionType.WiFi, 
            CurrentConnection.Address.ToString());

        await _clientFunctionsHandler.ConnectionStateChanged(connectionStateInfo);
    }

    /// <summary>
    /// Only TimerOffline acts, starting a reconnect search without awaiting it so the event raiser
    /// isn't held up; every other state is ignored.
    /// </summary>
    private void OnConnectionStateChanged(object sender, ServerCommState e)
    {
        if (e == ServerCommState.TimerOffline)
        {
            Task.Run(FindAndConnectToTimerWithDifferentIp);
        }
    }

    private async Task<IEnumerable<ITimerClient>> ScanNetworkTimersInternalAsync(TimeSpan scanTime, CancellationToken cancellationToken, Func<ITimerClient, Task> onFound)
    {
        // The discovery callback adds one creation task per endpoint to this concurrent bag while
        // the scan runs.
        var tasks = new ConcurrentBag<Task<ITimerClient>>();

        // Under a debugger or in demo mode, the loopback address is also probed on the hub port.
        if (Debugger.IsAttached || (_clientSettings?.IsDemo ?? false))
        {
            var hubTimerClientOptions= _containerProvider.Resolve<HubTimerClientOptions>();
            
            tasks.Add(CreateTimerClientTask(IPAddress.Loopback, hubTimerClientOptions.Port, cancellationToken, onFound));
        }

        if (_options.OnlyUseLocalHost)
        {
            // Waits a fixed 2 seconds instead of scanTime, and cancellation here throws out of the
            // scan.
            await Task.Delay(2000, cancellationToken);
        }
        else
        {
            // A SocketException from discovery is caught, so the scan still returns whatever tasks
            // were already added.
            try
            {
                await ZeroConfDiscoverer.StartScanningForServer((ipAddress, port) =>
                {
                    if (ipAddress == null)
                    {
                        // Callbacks with a null address are skipped, and Parse throws
                        // FormatException on text that isn't an IP address.
                        return;
                    }

                    var iPAddress = IPAddress.Parse(ipAddress);

                    tasks.Add(CreateTimerClientTask(iPAddress, port, cancellationToken, onFound));

                }, scanTime, _logger, cancellationToken);
            }
            catch (System.Net.Sockets.SocketException e)
            {
            }
        }

        // Waits for every creation task, so a scan also lasts as long as its slowest probe; the
        // failed probes' null entries are dropped.
        return (await Task.WhenAll(tasks)).Where(t => t != null);
    }

    private async Task<ITimerClient> TryCreateHubTimerClient(IPAddress ipAddress, int port, CancellationToken ct)
    {
        if (port != _hubTimerClientOptions.Port)
        {
            return null;
        }

        // The hub client is built from the container with this address and options, and kept only
        // if GetConnectionInfo returns true.
        var timerClient = _containerProvider.Resolve<HubTimerClient>((typeof(IPAddress), ipAddress), (typeof(HubTimerClientOptions), _hubTimerClientOptions));

        return await timerClient.GetConnectionInfo(ct) ? timerClient : null;
    }

    private async Task<ITimerClient> TryCreateThriftTimerClient(IPAddress ipAddress, int port, CancellationToken ct)
    {
        // The router is resolved first because its Port decides whether this endpoint is a Thrift
        // server. The same instance is then handed into the ThriftTimerClient.
        var serverCommRouter = _containerProvider.Resolve<ServerCommRouter>((typeof(IPAddress), ipAddress));

        if (port != serverCommRouter.Port)
        {
            return null;
        }

        var timerClient = _containerProvider.Resolve<ThriftTimerClient>(
            (typeof(IPAddress), ipAddress),
            (typeof(ThriftTimerClientOptions), _thriftTimerClientOptions),
            (typeof(ServerCommRouter), serverCommRouter));

        return await timerClient.GetConnectionInfo(ct) ? timerClient : null;
    }

    private async Task<bool> UpdateTimerAsync(string packageFilePath, Gen7DeviceNodeFirmwareUpdate device,
        IProgress<Gen7DeviceNodeFirmwareUpdate> deviceUpdateProgress, CancellationToken ct)
    {
        // Holds the simulated progress task, which the update task sets once the upload finishes.
        var progressSimulatorTask = Task.FromResult(false);

        var updateTimer = Task.Run(async () =>
        {
            try
            {
                // A missing package file gives false, and finally still reports Complete.
                if (!File.Exists(packageFilePath))
                {
                    return false;
                }

                if(CurrentConnection is ThriftTimerClient thriftTimerClient)
                {
                    thriftTimerClient.StopPollingTimers();
                }

                var internTimerClient = ((ITimerClientInternal)CurrentConnection);

                var sw = Stopwatch.StartNew();

                ct.ThrowIfCancellationRequested();

                // From here the update can't be cancelled, and events and polling stay off. Every
                // failure path and the catch turn them back on.
                device.IsCancellable = false;
                device.UpdateStatus = FirmwareUpdateStatus.Sending;
                deviceUpdateProgress.Report(device);
                internTimerClient.ConnectionEventsEnabled = false;
                internTimerClient.StopPollingTimers();

                await internTimerClient.UploadServerUpdatePackageWithProgress(packageFilePath, device, deviceUpdateProgress.Report, ct);

                device.UpdateStatus = FirmwareUpdateStatus.Progress;

                // Progress is simulated over the client's Options values; with default
                // ThriftTimerClientOptions that is 1.1 minutes, scaled up to 1000.
                progressSimulatorTask = device.SimulateProgress(internTimerClient.Options.TimerServerUpdateSimulatorTime,
                    deviceUpdateProgress.Report, internTimerClient.Options.TimerServerUpdateMaxScaledValue, ct);

                if (!await CurrentConnection.StartServerUpdateAsync(new StartServerUpdateInfo(device.FileName)))
                {
                    // If the server refuses to start the update, events and polling are restored
                    // and the result is false.
                    internTimerClient.ConnectionEventsEnabled = true;
                    internTimerClient.StartPollingTimers();
                    return false;
                }

                device.UpdateStatus = FirmwareUpdateStatus.Progress;
                deviceUpdateProgress.Report(device);

                var ctTimeout = new CancellationTokenSource();
                
                // This 3-minute timeout, linked with the caller's ct, bounds the three waits
                // below.
                ctTimeout.CancelAfter(TimeSpan.FromMinutes(3));
                    
                var ctWithTimeout = CancellationTokenSource.CreateLinkedTokenSource(ctTimeout.Token, ct);

                while (CurrentConnection.IsConnected)
                {
                    // Polls every 100 ms while connected. When the timeout fires, Delay throws
                    // into the catch, which reports Error and rethrows.
                    await Task.Delay(100, ctWithTimeout.Token);
                }

                ITimerClient newClient = null;

                while (newClient == null && ctWithTimeout.IsCancellationRequested == false)
                {
                    // The search catches cancellation and returns null, so a timeout here reaches
                    // the newClient null branch and not the catch.
                    newClient = await FindNetworkTimerMatchingCurrentConnectionSerialNumber(ctWithTimeout.Token);
                }

                if (newClient == null)
                {
                    internTimerClient.ConnectionEventsEnabled = true;
                    internTimerClient.StartPollingTimers();
                    return false;
                }

                var newInternTimerClient = ((ITimerClientInternal)newClient);
                
                newInternTimerClient.ConnectionEventsEnabled = false;

                var updateSuccess = false;

                while (updateSuccess == false && ctWithTimeout.IsCancellationRequested == false)
                {
                    // Retries until a connect succeeds or the timeout or ct fires. Each attempt
                    // makes newClient current even when it fails.
                    updateSuccess = await ConnectTimer(newClient);
                }

                newInternTimerClient.ConnectionEventsEnabled = true;

                sw.Stop();

                _logger.LogInformation("Timer Server Update Duration: {0}", TimeSpan.FromTicks(sw.ElapsedTicks).ToString());

                return updateSuccess;
            }
            catch (Exception e)
            {
                // Restores events and polling on whatever client is current, which may already be
                // the new one, before reporting Error and rethrowing.
                if (CurrentConnection is ITimerClientInternal currentInternal)
                {
                    currentInternal.ConnectionEventsEnabled = true;
                    currentInternal.StartPollingTimers();
                }

                await NotifyConnectionStateChanged(ServerCommState.Error);

                _logger.LogErrorWithCallerName(e);

                throw;
            }
            finally
            {
                // Runs after success, false returns and exceptions alike, so the last progress
                // report is Complete.
                device.UpdateStatus = FirmwareUpdateStatus.Complete;
                deviceUpdateProgress.Report(device);
            }
        }, ct);

        await Task.WhenAny(progressSimulatorTask, updateTimer).ConfigureAwait(false);

        // Gives the update task's result, or rethrows its exception.
        return await updateTimer;
    }
}
