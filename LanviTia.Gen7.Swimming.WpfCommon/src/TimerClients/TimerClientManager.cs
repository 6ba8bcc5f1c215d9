/*
 * Keeps one current timer connection, finds timers on the network, builds hub or default clients
 * for them, and drives firmware updates. ScanNetworkTimers runs discovery in the background, and
 * each advertised address becomes its own client-creation task. The results of those tasks are
 * gathered once the scan ends. ConnectTimer swaps CurrentConnection and moves the state-change
 * subscription to the new client. When that client reports BadUpdateNeeded, the manager rescans
 * for a timer with the same serial number and reconnects at its new address. A timer server update
 * uploads a package, starts the update, waits for the server to drop, then finds it again by
 * serial number and reconnects.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.ClientShared.Helpers;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Extensions;
using LanviTia.Gen7.Swimming.Common.FirmwareUpdateTypes;
using LanviTia.Gen7.Swimming.WpfCommon.Interfaces;
using LanviTia.Gen7.Swimming.WpfCommon.Models;
using LanviTia.Gen7.Swimming.WpfCommon.Helpers;
using Microsoft.Extensions.Logging;
using Prism.Ioc;
using Unity;

namespace LanviTia.Gen7.Swimming.WpfCommon.TimerClients;

public class TimerClientManager : ITimerClientManager
{
    /// <summary>
    /// Scan window used when the caller passes no scanTime.
    /// </summary>
    private static readonly TimeSpan DefaultScanTime = TimeSpan.FromSeconds(2);
    private readonly IClientFunctionsHandler _clientFunctionsHandler;
    private readonly IClientSettings? _clientSettings;
    private readonly IContainerProvider _containerProvider;
    private readonly HubTimerClientOptions _hubTimerClientOptions;
    private readonly ILogger<TimerClientManager> _logger;
    private readonly TimerClientManagerOptions _options;

    public TimerClientManager(IClientFunctionsHandler clientFunctionsHandler, HubTimerClientOptions hubTimerClientOptions,
        TimerClientManagerOptions options, IContainerProvider containerProvider, [OptionalDependency] IClientSettings? clientSettings, ILogger<TimerClientManager> logger)
    {
        _clientFunctionsHandler = clientFunctionsHandler;
        _hubTimerClientOptions = hubTimerClientOptions;
        _options = options;
        _containerProvider = containerProvider;
        _clientSettings = clientSettings;
        _logger = logger;
        // Placeholder client with IPAddress.None, so CurrentConnection is never null. Until
        // ConnectTimer runs, GetCurrentConnection<HubTimerClient>() returns null.
        CurrentConnection = new DefaultTimerClient(IPAddress.None, _containerProvider.Resolve<ILogger<DefaultTimerClient>>());
    }

    private ITimerClient CurrentConnection { get; set; }

    //BEGIN ITimerClientManager Interface
    public async Task<bool> ConnectTimer(ITimerClient device)
    {
        try
        {
            // Unsubscribing first means a replaced client's state changes can no longer start a
            // rescan for the current connection.
            if (CurrentConnection is ITimerClientInternal previousInternal)
            {
                previousInternal.ConnectionStateChanged -= OnConnectionStateChanged;
            }

            // The device becomes current before the connect attempt, so it stays current even if
            // connecting fails or throws.
            CurrentConnection = device;
            var connected = await CurrentConnection.ConnectAsync();
            ((ITimerClientInternal)CurrentConnection).ConnectionStateChanged += OnConnectionStateChanged;
            return connected;
        }
        catch (Exception e)
        {
            // Any exception, including a failed cast, becomes false without being logged.
            return false;
        }
    }

    public async Task<ITimerClient> CreateTimerClient(IPAddress ipAddress, int? port, CancellationToken ct)
    {
        // Without a port there is nothing to probe, so the hub check is skipped.
        if (port == null)
            return new DefaultTimerClient(ipAddress, _containerProvider.Resolve<ILogger<DefaultTimerClient>>());

        try
        {
            // This is null unless the port matches the hub port and the hub answered
            // GetConnectionInfo.
            var hubTimerClient = await TryCreateHubTimerClient(ipAddress, port.Value, ct);
            if (hubTimerClient != null)
                return hubTimerClient;

            // If cancellation was requested during the hub probe, the caller gets an exception
            // instead of a fallback default client.
            ct.ThrowIfCancellationRequested();
            return new DefaultTimerClient(ipAddress, _containerProvider.Resolve<ILogger<DefaultTimerClient>>());
        }
        catch (OperationCanceledException)
        {
            // Cancellation is rethrown before the general handler, so it is not logged as an
            // error.
            throw;
        }
        catch (Exception e)
        {
            _logger.LogErrorWithCallerName(e);
            throw;
        }
    }

    /// <summary>
    /// Returns default when the current connection is of another type.
    /// </summary>
    public T? GetCurrentConnection<T>() where T : ITimerClient
    {
        if (CurrentConnection is T tConnection)
            return tConnection;

        return default;
    }

    public Task<IEnumerable<ITimerClient>>? ScanForTimersTask { get; private set; }

    public Task<IEnumerable<ITimerClient>>? ScanNetworkTimers(CancellationToken ct = default, Func<ITimerClient, Task>? onFound = null, TimeSpan? scanTime = null)
    {
        scanTime ??= DefaultScanTime;
        // Each call overwrites ScanForTimersTask. The token also goes to Task.Run, so a token that
        // is already cancelled stops the scan before it starts.
        ScanForTimersTask = Task.Run(() => ScanNetworkTimersInternalAsync(scanTime.Value, ct, onFound), ct);
        return ScanForTimersTask;
    }

    public async Task<bool> UpdateDeviceFirmwareAsync(string packageFilePath, Gen7DeviceNodeFirmwareUpdate device, IProgress<Gen7DeviceNodeFirmwareUpdate> deviceUpdateProgress, CancellationToken ct)
    {
        // The result stays false when the current connection is not a HubTimerClient.
        var success = Task.FromResult(false);
        if (CurrentConnection is HubTimerClient hubTimerClient)
        {
            // A TimerServer is updated through this manager's own upload, restart and reconnect
            // sequence. Every other product type is handed to the hub client.
            success = (device.ProductType == ProductTypeGen7.TimerServer ?
                UpdateTimerAsync(packageFilePath, device, deviceUpdateProgress, ct) :
                hubTimerClient.UpdateDeviceAsync(packageFilePath, device, deviceUpdateProgress, ct));
        }

        return await success.ConfigureAwait(false);
    }
    //END ITimerClientManager Interface

    private Task<ITimerClient?> CreateTimerClientTask(IPAddress ipAddress, int port, CancellationToken ct,
        Func<ITimerClient, Task>? onFound)
    {
        // Every failure, including cancellation and errors from onFound, becomes null. One bad
        // address therefore cannot fail the Task.WhenAll that gathers the scan.
        return Task.Run(async () =>
        {
            try
            {
                var timerClient = await CreateTimerClient(ipAddress, port, ct);
                if (onFound != null)
                    await onFound(timerClient);

                return timerClient;
            }
            catch (Exception e)
            {
                //ignored
                return null;
            }
        }, ct);
    }

    private async Task FindAndConnectToTimerWithDifferentIp()
    {
        try
        {
            // Runs while the state stays BadUpdateNeeded. Each search uses CancellationToken.None,
            // so it keeps rescanning until a timer with the same serial number appears.
            while (CurrentConnection.CommState == ServerCommState.BadUpdateNeeded)
            {
                var newClient = await FindNetworkTimerMatchingCurrentConnectionSerialNumber(CancellationToken.None);
                // If the match is at the same address, nothing is done and the loop scans again.
                if (newClient != null && !newClient.Address.Equals(CurrentConnection.Address))
                {
                    _logger.LogDebug($"Timer with same Serial Number found, Old IP:{CurrentConnection.Address}, New IP:{newClient.Address}");
                    ((ITimerClientInternal)CurrentConnection).ConnectionEventsEnabled = false;
                    await CurrentConnection.DisconnectAsync();
                    var newClientInternal = (ITimerClientInternal)newClient;
                    newClientInternal.ConnectionEventsEnabled = false;
                    if (await ConnectTimer(newClient))
                    {
                        _logger.LogDebug("Connected to new timer");
                        await NotifyConnectionStateChanged(ServerCommState.Connected);
                    }

                    // Events are turned back on even when the connect failed.
                    newClientInternal.ConnectionEventsEnabled = true;
                }
            }
        }
        catch (Exception e)
        {
            // The exception is discarded; only a Faulted notification reports it.
            _ = e;
            await NotifyConnectionStateChanged(ServerCommState.Faulted);
        }
    }

    private async Task<ITimerClient?> FindNetworkTimerMatchingCurrentConnectionSerialNumber(CancellationToken ct)
    {
        try
        {
            var timersOnNetwork = new List<ITimerClient>();
            // Rescans until a connectable timer reports the current connection's serial number,
            // compared ordinally. Each pass replaces the list, and each scan also overwrites
            // ScanForTimersTask.
            while (!ct.IsCancellationRequested && !timersOnNetwork.Any(tc => tc.ServerInfo.SerialNumber.Equals(CurrentConnection.ServerInfo.SerialNumber, StringComparison.Ordinal)))
                timersOnNetwork = (await ScanNetworkTimers(ct))
                    .Where(x => x.CanConnect)
                    .ToList();

            return timersOnNetwork.FirstOrDefault(
                tc => tc.ServerInfo.SerialNumber.Equals(CurrentConnection.ServerInfo.SerialNumber,
                    StringComparison.Ordinal));
        }
        catch (OperationCanceledException)
        {
            // Cancellation returns null instead of throwing. UpdateTimerAsync checks its token
            // itself to turn this into an exception.
            return null;
        }
    }

    private async Task NotifyConnectionStateChanged(ServerCommState state)
    {
        // The address is read from whatever connection is current when the notification is sent.
        var connectionInfo = new ConnectionStateInfo(state, ServerConnectionType.Network, CurrentConnection.Address.ToString());
        await _clientFunctionsHandler.ConnectionStateChanged(connectionInfo);
    }

    private void OnConnectionStateChanged(object? sender, ServerCommState e)
    {
        // Only BadUpdateNeeded is acted on. The search runs on the thread pool without being
        // awaited and handles its own errors.
        if (e == ServerCommState.BadUpdateNeeded)
        {
            Task.Run(FindAndConnectToTimerWithDifferentIp);
        }
    }

    private async Task<IEnumerable<ITimerClient>> ScanNetworkTimersInternalAsync(TimeSpan scanTime, CancellationToken cancellationToken, Func<ITimerClient, Task>? onFound)
    {
        var tasks = new ConcurrentBag<Task<ITimerClient?>>();
        // A loopback hub client is probed when a debugger is attached or demo mode is on. It uses
        // the hub port from the container's HubTimerClientOptions.
        if (Debugger.IsAttached || (_clientSettings?.IsDemo ?? false))
        {
            var hubTimerOptions = _containerProvider.Resolve<HubTimerClientOptions>();
            tasks.Add(CreateTimerClientTask(IPAddress.Loopback, hubTimerOptions.Port, cancellationToken, onFound));
        }

        if (_options.OnlyUseLocalHost)
        {
            // In localhost-only mode the wait is a fixed 2000 ms instead of scanTime, which gives
            // any loopback probe time to start. Cancellation throws here.
            await Task.Delay(2000, cancellationToken);
        }
        else
        {
            try
            {
                // The discovery callback adds tasks while the scan runs, which is why a
                // thread-safe ConcurrentBag holds them.
                await ZeroConfDiscoverer.StartScanningForServer(
                    (ipAddress, port) =>
                    {
                        if (ipAddress is null)
                            return;

                        var address = IPAddress.Parse(ipAddress);
                        tasks.Add(CreateTimerClientTask(address, port, cancellationToken, onFound));
                    }, scanTime: scanTime, logger: _logger, token: cancellationToken);
            }
            catch (SocketException) { }
        }

        // WhenAll waits for every probe, including ones still running after the scan window, then
        // drops the nulls from failed probes.
        return (await Task.WhenAll(tasks)).Where(t => t != null)!;
    }

    private async Task<ITimerClient?> TryCreateHubTimerClient(IPAddress ipAddress, int port, CancellationToken ct)
    {
        // A null here makes CreateTimerClient fall back to a DefaultTimerClient.
        if (port != _hubTimerClientOptions.Port)
            return null;

        // The container builds the client with this address and these options supplied explicitly.
        var hubClient = _containerProvider.Resolve<HubTimerClient>(
            (typeof(IPAddress), ipAddress), (typeof(HubTimerClientOptions), _hubTimerClientOptions));
        var connected = await hubClient.GetConnectionInfo(ct);
        return connected ? hubClient : null;
    }

    private async Task<bool> UpdateTimerAsync(string packageFilePath, Gen7DeviceNodeFirmwareUpdate device, IProgress<Gen7DeviceNodeFirmwareUpdate> deviceUpdateProgress, CancellationToken ct)
    {
        var progressSimulatorTask = Task.FromResult(false);

        var updateTimer = Task.Run(async () =>
        {
            try
            {
                if (!File.Exists(packageFilePath))
                    return false;

                var internTimerClient = (ITimerClientInternal)CurrentConnection;
                
                var sw = Stopwatch.StartNew();

                ct.ThrowIfCancellationRequested();
                // The device is reported as not cancellable from the moment the upload starts.
                device.IsCancellable = false;
                device.UpdateStatus = FirmwareUpdateStatus.Uploading;
                deviceUpdateProgress.Report(device);

                // Events are turned off and polling stopped so the expected server restart does
                // not report BadUpdateNeeded and start a rescan. It also raises no state
                // notifications.
                internTimerClient.ConnectionEventsEnabled = false;
                
                internTimerClient.StopPollingTimers();
                
                await internTimerClient.UploadServerUpdatePackageWithProgress(packageFilePath, device,
                    deviceUpdateProgress.Report, ct);

                device.UpdateStatus = FirmwareUpdateStatus.InProgress;

                // Progress is simulated from the client's options; by default that is 1.1 minutes
                // scaled to a maximum of 1000.
                progressSimulatorTask = device.SimulateProgress(internTimerClient.Options.TimerServerUpdateSimulatorTime,
                    deviceUpdateProgress.Report, internTimerClient.Options.TimerServerUpdateMaxScaledValue, ct);

                var success = await CurrentConnection.StartServerUpdateAsync(new StartServerUpdateInfo(device.FileName));

                // If the server refuses the update, events and polling are restored so the old
                // connection carries on as before.
                if (!success)
                {
                    internTimerClient.ConnectionEventsEnabled = true;
                    internTimerClient.StartPollingTimers();
                    return false;
                }

                device.UpdateStatus = FirmwareUpdateStatus.InProgress;
                deviceUpdateProgress.Report(device);

                // initiate a 3-minute timeout
                var tokenSource = new CancellationTokenSource();
                // The 3-minute limit, linked with the caller's token, covers waiting for the
                // disconnect, finding the timer again and reconnecting.
                tokenSource.CancelAfter(TimeSpan.FromMinutes(3));

                var ctWithTimeout = CancellationTokenSource.CreateLinkedTokenSource
                    (
                        tokenSource.Token,
                        ct
                    ).Token;

                // wait until the server disconnects
                while (CurrentConnection.IsConnected)
                {
                    await Task.Delay(100, ctWithTimeout);
                }

                ITimerClient? newClient = null;
                while (newClient == null)
                {
                    // The search returns null on cancellation, so this check turns a timeout into
                    // an exception for the catch block.
                    ctWithTimeout.ThrowIfCancellationRequested();
                    newClient = await FindNetworkTimerMatchingCurrentConnectionSerialNumber(ctWithTimeout);
                }

                var newInternTimerClient = (ITimerClientInternal)newClient;
                newInternTimerClient.ConnectionEventsEnabled = false;

                bool connected = false;
                // Reconnect attempts repeat with no delay between them. If time runs out, the loop
                // ends with connected false and does not throw.
                while (!connected && !ctWithTimeout.IsCancellationRequested)
                {
                    connected = await ConnectTimer(newClient);
                }

                newInternTimerClient.ConnectionEventsEnabled = true;

                sw.Stop();

                _logger.LogInformation("Timer Server Update Duration: {0}", TimeSpan.FromTicks(sw.ElapsedTicks).ToString());

                return connected;
            }
            catch (Exception e)
            {
                // Restores whichever connection is current at this point, which may already be the
                // new client.
                if (CurrentConnection is ITimerClientInternal currentInternal)
                {
                    currentInternal.ConnectionEventsEnabled = true;
                    currentInternal.StartPollingTimers();
                }

                // Sends Faulted and then rethrows. The finally block still marks the device Done.
                await NotifyConnectionStateChanged(ServerCommState.Faulted);
                _logger.LogErrorWithCallerName(e);
                throw;
            }
            finally
            {
                // Runs on every exit path, including failure and cancellation, so the reported
                // status is always Done at the end.
                device.UpdateStatus = FirmwareUpdateStatus.Done;
                deviceUpdateProgress.Report(device);
            }
        }, ct);
        await Task.WhenAny(progressSimulatorTask, updateTimer).ConfigureAwait(false);
        // The result comes from the update task, and its exceptions reach the caller here.
        return await updateTimer;
    }
}
