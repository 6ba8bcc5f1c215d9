using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Net.WebSockets;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using LanviTia.Gen7.Swimming.ClientShared.Helpers;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Extensions;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.Interfaces;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using LanviTia.Gen7.Swimming.Common.SemVer;
using LanviTia.Gen7.Swimming.Common.Settings;
using LanviTia.Gen7.Swimming.WpfCommon.Helpers;
using LanviTia.Gen7.Swimming.WpfCommon.Interfaces;
using LanviTia.Gen7.Swimming.WpfCommon.Models;
using LanviTia.JwtAuthentication;
using Microsoft.AspNetCore.Http.Connections.Client;
using Microsoft.AspNetCore.SignalR;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using LanviTia.Gen7.Swimming.Common.Exceptions;
using LanviTia.Gen7.Swimming.Common.SignalR.JsonConverters;
using System.Net.Sockets;
using Newtonsoft.Json;
using Polly;
using Polly.Retry;
using Unity;
using FirmwareUpdateTypes = LanviTia.Gen7.Swimming.Common.FirmwareUpdateTypes;

namespace LanviTia.Gen7.Swimming.WpfCommon.TimerClients;

/// <summary>
/// Client for one pool timing server. Hub calls and server-pushed events go over the SignalR
/// connection. File transfers and server-info queries go over the HttpClient, which shares the same
/// base address.
/// </summary>
public class HubTimerClient : ITimerClientInternal, ISwimmingTimerClient, IPaceClockTimerClient
{
    private readonly IClientFunctionsHandler _clientFunctionsEventHandler;
    private readonly HubConnection _connection;
    private readonly HttpClient _httpClient;
    private readonly ILogger<HubTimerClient> _logger;
    private readonly HubTimerClientOptions _options;
    private TokenResponse _currentTokenInformation;
    /// <summary>
    /// This source is replaced on every connect, reconnect and close. The CancellationToken
    /// property always reads the current one, so a token cancelled before is never handed to a new
    /// call.
    /// </summary>
    private CancellationTokenSource _cancellationTokenSource = new();
    private EventHandler<FirmwareUpdateStatusEventInfo> _firmwareUpdateStatusEvent;
    private AsyncRetryPolicy _httpClientRetryPolicy;
    /// <summary>
    /// MinValue makes the first GetJwtTokenAsync call always fetch a token, because MinValue plus
    /// any expiry is far in the past.
    /// </summary>
    private DateTime _lastTokenRenewal = DateTime.MinValue;
    private System.Threading.Timer _powerPollTimer;
    /// <summary>
    /// Tick offset from EstablishTimeOfDayOffset. It is added to every RaceStarted RealStartTime so
    /// start times line up with the local clock.
    /// </summary>
    private long _serverTimeOfDayOffset;
    private AsyncRetryPolicy _signalrClientRetryPolicy;

    /// <summary>
    /// Base segment for file-streaming routes. ResolveFileStreamingAddress appends the caller's
    /// name without "Async".
    /// </summary>
    private const string FileStreamingApiBaseAddress = "api/FileStreaming";
    /// <summary>
    /// Base segment for server-info routes. ResolveServerInfoAddress appends the caller's name
    /// without "Async".
    /// </summary>
    private const string ServerInfoApiBaseAddress = "api/ServerInfo";

    /// <summary>
    /// Only gates forwarding of connection state to the client functions handler. The
    /// ConnectionStateChanged event is raised either way.
    /// </summary>
    public bool ConnectionEventsEnabled { get; set; } = true;

    /// <summary>
    /// Unity picks this constructor, so the HTTP client, options and address all come from the
    /// container.
    /// </summary>
    [InjectionConstructor]
    public HubTimerClient(IPAddress address,
        HubTimerClientOptions options,
        HttpClient httpClient,
        IClientFunctionsHandler clientFunctionsEventHandler,
        ILogger<HubTimerClient> logger)
    {
        Address = address;
        _options = options;
        _clientFunctionsEventHandler = clientFunctionsEventHandler;
        _logger = logger;

        var baseAddress = BuildUrl();
        _httpClient = httpClient;
        _httpClient.BaseAddress = new Uri(baseAddress);

        _connection = new HubConnectionBuilder()
            .WithUrl(baseAddress + "/" + _options.SwimmingHubName, httpConnectionOptions =>
            {
                // These run when the connection is built and started, not here. Each helper
                // returns early when its option is unset.
                RegisterJwtTokenProvider(httpConnectionOptions);

                RegisterClientCertificate(httpConnectionOptions);

                RegisterServerCertificateCustomValidationCallback(httpConnectionOptions);
            })
            .ConfigureLogging(ConfigureLogging)
            .AddNewtonsoftJsonProtocol(hubProtocolOptions =>
            {
                // The hub payloads must use the same Newtonsoft settings as the server, or the
                // shared converters will not round-trip the event records.
                hubProtocolOptions.PayloadSerializerSettings
                    .AddGen7JsonSerializerOptions();
            })
            .WithAutomaticReconnect(_options.ReconnectDelays)
            .Build();

        _logger.LogTrace($"Initializing {nameof(HubTimerClient)} : {Address}");

        // Events are wired before the connection can start, so no server push arriving right after
        // StartAsync is missed. The polling timer is created here unstarted and only runs once
        // ConnectAsync succeeds.
        InitializeEvents();
        InitializeRetryPolicies();
        InitializeServerTimeout();
        InitializePollingTimers();
    }

    /// <summary>
    /// Builds the client around a HubConnection supplied from outside, with default options. The
    /// address is not set by this constructor.
    /// </summary>
    public HubTimerClient(HubConnection connection,
        IClientFunctionsHandler clientFunctionsEventHandler,
        ILogger<HubTimerClient> logger)
    {
        _options = new HubTimerClientOptions();
        _clientFunctionsEventHandler = clientFunctionsEventHandler;
        _logger = logger;

        _connection = connection;

        _logger.LogTrace($"Initializing HubTimerClient");

        InitializeEvents();
        InitializeRetryPolicies();
        InitializeServerTimeout();
        InitializePollingTimers();
    }

    /// <summary>
    /// Read fresh on each call, so an invocation picks up whichever source is current at that
    /// moment.
    /// </summary>
    private CancellationToken CancellationToken => _cancellationTokenSource.Token;

    public SerialConnectionInfo? SerialConnectionInfo { get; private set; }

    public async ValueTask DisposeAsync()
    {
        await _connection.DisposeAsync();
    }

    public IPAddress Address { get; }

    #region RemoteTimer Members

    /// <summary>
    /// True only after GetServerInfoAsync has returned a non-null result, through
    /// CanConnectInternal or SetServerInfo.
    /// </summary>
    public bool CanConnect => ServerInfo is not null;

    /// <summary>
    /// A null connection counts as Disconnected. Any state the enum gains later throws rather than
    /// being mapped silently.
    /// </summary>
    public ServerCommState CommState => _connection?.State switch
    {
        HubConnectionState.Connecting => ServerCommState.Connecting,
        HubConnectionState.Connected => ServerCommState.Connected,
        HubConnectionState.Reconnecting => ServerCommState.Reconnecting,
        HubConnectionState.Disconnected => ServerCommState.Disconnected,
        null => ServerCommState.Disconnected,
        _ => throw new ArgumentOutOfRangeException()
    };

    /// <summary>
    /// Returns false when the start is cancelled through either token. Polling and the Connected
    /// notification only happen after the hub is up.
    /// </summary>
    public async Task<bool> ConnectAsync(CancellationToken token = default)
    {
        try
        {
            // A new source is created so a cancellation from an earlier disconnect or close does
            // not abort this attempt.
            _cancellationTokenSource = new CancellationTokenSource();

            // The linked token fires if either the client's own source or the caller's token is
            // cancelled.
            using var linkedTokenSource = CancellationTokenSource.CreateLinkedTokenSource(_cancellationTokenSource.Token, token);

            // ConnectWithRetryAsync keeps trying every second until it succeeds or the token is
            // cancelled.
            if (!await ConnectWithRetryAsync(_connection, linkedTokenSource.Token))
                return false;

            StartPollingTimers();

            NotifyConnectionStateChanged(ServerCommState.Connected);

            return true;
        }
        catch (TaskCanceledException e)
        {
            _logger.LogTrace(e.Message);
        }

        return false;
    }

    /// <summary>
    /// Polling stops before StopAsync so no power tick tries to invoke on a connection that is
    /// closing.
    /// </summary>
    public async Task DisconnectAsync(CancellationToken token = default)
    {
        try
        {
            using var linkedTokenSource = CancellationTokenSource.CreateLinkedTokenSource(_cancellationTokenSource.Token, token);

            StopPollingTimers();

            await _connection.StopAsync(linkedTokenSource.Token);
        }
        catch (TaskCanceledException e)
        {
            _logger.LogTrace(e.Message);
        }
    }

    public bool IsConnected => CommState == ServerCommState.Connected;

    public ServerInfo? ServerInfo { get; private set; }

    /// <summary>
    /// ServerInfo must already be set, because its version is read without a null check.
    /// GetConnectionInfo calls SetServerInfo first.
    /// </summary>
    public async Task SetVersionMismatches(CancellationToken ct = default)
    {
        // The list comes from the HTTP server-info route named after this method's caller,
        // GetVersionMismatches.
        VersionMismatches = await GetVersionMismatchesAsync();

        // Only major, minor and patch are compared, so two versions that differ only in
        // pre-release or build parts count as equal and add no entry.
        var timerVersion = new SemanticVersion(ServerInfo.SemanticVersion.MajorVersion,
            ServerInfo.SemanticVersion.MinorVersion,
            ServerInfo.SemanticVersion.PatchVersion);

        var myVersion = new SemanticVersion(SwimmingConstants.Version.MajorVersion,
            SwimmingConstants.Version.MinorVersion,
            SwimmingConstants.Version.PatchVersion);

        // For example, a server at 2.4.0 and a console at 2.3.1 adds a T1Software entry with 2.3.1
        // as the current version and 2.4.0 as the target.
        if (timerVersion > myVersion)
        {
            // If the fetched list was null, it stays null and no entry is added.
            VersionMismatches = VersionMismatches?.Concat(new[]
            {
                new VersionMismatch(FirmwareUpdateTypes.ProductTypeGen7.T1Software,
                    myVersion,
                    timerVersion,
                    timerVersion)
            });
        }

        // The opposite case: the console is newer than the server, so the entry is marked
        // T1SoftwareOld and targets the console version.
        if (myVersion > timerVersion)
        {
            VersionMismatches = VersionMismatches?.Concat(new[]
            {
                new VersionMismatch(FirmwareUpdateTypes.ProductTypeGen7.T1SoftwareOld,
                    timerVersion,
                    myVersion,
                    myVersion)
            });
        }
    }

    /// <summary>
    /// Null until SetVersionMismatches has run, or when the server returned no list.
    /// </summary>
    public IEnumerable<VersionMismatch>? VersionMismatches { get; private set; }

    public event EventHandler<ServerCommState> ConnectionStateChanged;

    public ITimerClientOptions Options => _options;

    /// <summary>
    /// A zero due time makes the first power poll fire at once, then every PowerPollingInterval.
    /// </summary>
    public void StartPollingTimers()
    {
        _powerPollTimer.Change(TimeSpan.Zero, _options.PowerPollingInterval);
    }

    public void StopPollingTimers()
    {
        // -1 for both arguments is Timeout.Infinite, which halts the timer without disposing it.
        _powerPollTimer.Change(-1, -1);
    }

    /// <summary>
    /// Runs one device update end to end. First the package is uploaded over HTTP. Then the client
    /// subscribes to firmware status, arms a 20 second timeout and asks the server to start. The
    /// task completes true on Done, or on Copying for a TimerServer device. It completes false
    /// on failure, timeout or caller cancellation.
    /// </summary>
    public async Task<bool> UpdateDeviceAsync(string packageFilePath, Gen7DeviceNodeFirmwareUpdate device, IProgress<Gen7DeviceNodeFirmwareUpdate> deviceUpdateProgress, CancellationToken ct)
    {
        ct.ThrowIfCancellationRequested();
        // The device is marked non-cancellable and reported before anything is sent, so the UI
        // stops offering cancel for the whole update.
        device.IsCancellable = false;
        deviceUpdateProgress.Report(device);

        var tcs = new TaskCompletionSource<bool>();
        var timeoutCancellationTokenSource = new CancellationTokenSource();

        // The timeout only reports Cancelled if no status for this device has arrived. The first
        // matching status disposes this source, which stops the pending timer.
        timeoutCancellationTokenSource.Token.Register(() =>
        {
            device.UpdateStatus = FirmwareUpdateTypes.FirmwareUpdateStatus.Cancelled;
            deviceUpdateProgress.Report(device);
            _firmwareUpdateStatusEvent -= OnFirmwareUpdateStatus;
            tcs.TrySetResult(false);
        });

        // The caller's token reports Cancelling and completes false. It does not stop the
        // server-side update already started.
        ct.Register(() =>
        {
            device.UpdateStatus = FirmwareUpdateTypes.FirmwareUpdateStatus.Cancelling;
            deviceUpdateProgress.Report(device);
            _firmwareUpdateStatusEvent -= OnFirmwareUpdateStatus;
            tcs.TrySetResult(false);
        });

        // Progress callbacks run through Progress<T>, so they are posted to the context captured
        // at creation, normally the UI thread.
        void OnUploadProgress((long sentBytes, long totalBytes) tuple)
        {
            var (sentBytes, totalBytes) = tuple;

            // The first report carries zero sent bytes. PacketCount is set to the total so that
            // Progress over PacketCount gives the fraction. For example, 1,048,576 of 4,194,304
            // bytes is a quarter.
            if (sentBytes == 0)
            {
                device.UpdateStatus = FirmwareUpdateTypes.FirmwareUpdateStatus.Uploading;
                // A total above int.MaxValue bytes would not fit after this cast.
                device.PacketCount = (int)totalBytes;
                deviceUpdateProgress.Report(device);
            }

            device.Progress = (int)sentBytes;
            deviceUpdateProgress.Report(device);
        }

        IProgress<(long sentBytes, long totalBytes)> progress = new Progress<(long sentBytes, long totalBytes)>(OnUploadProgress);
        // The upload finishes before the status handler is subscribed, so statuses for this device
        // sent during the upload are not seen here.
        await UploadFirmwarePackageAsync(packageFilePath, progress.Report, ct);

        // Receives every firmware status the hub pushes. It completes the task only for a final
        // status of this device.
        void OnFirmwareUpdateStatus(object sender, FirmwareUpdateStatusEventInfo info)
        {
            // Status events for all devices arrive through the one shared event, so each is
            // filtered by DeviceId.
            if (info.UpdateKey.DeviceId != device.DeviceId) return;

            // Any status for this device cancels the 20 second start timeout. From then on, only a
            // final status or the caller's token completes the task.
            timeoutCancellationTokenSource.Dispose();
            _clientFunctionsEventHandler.FirmwareUpdateStatus(info);

            device.UpdateStatus = info.Status;
            // Progress switches from bytes to a scaled value. PacketCount becomes the scale
            // maximum, so the bar keeps the same ratio.
            device.Progress = ToPercent(info.PacketsSent, info.TotalPackets);
            device.PacketCount = _options.TimerServerUpdateMaxScaledValue;

            deviceUpdateProgress.Report(device);

            switch (device.UpdateStatus)
            {
                case FirmwareUpdateTypes.FirmwareUpdateStatus.Done:
                {
                    _firmwareUpdateStatusEvent -= OnFirmwareUpdateStatus;
                    tcs.TrySetResult(true);
                    break;
                }

                // Every failure status completes false and unsubscribes. Statuses not listed leave
                // the task pending.
                case FirmwareUpdateTypes.FirmwareUpdateStatus.Failed:
                case FirmwareUpdateTypes.FirmwareUpdateStatus.Updating_Failed:
                case FirmwareUpdateTypes.FirmwareUpdateStatus.Uploading_Failed:
                case FirmwareUpdateTypes.FirmwareUpdateStatus.Exception:
                {
                    _logger.LogError($"Got Firmware Update Failed Status: [{info.Status}]: {info.PacketsSent} {info.TotalPackets}");
                    tcs.TrySetResult(false);
                    _firmwareUpdateStatusEvent -= OnFirmwareUpdateStatus;
                    break;
                }

                // For a TimerServer device, Copying is the last status this client waits for and
                // counts as success. For other devices it is only intermediate.
                case FirmwareUpdateTypes.FirmwareUpdateStatus.Copying:
                {
                    if (device.ProductType == FirmwareUpdateTypes.ProductTypeGen7.TimerServer)
                    {
                        _firmwareUpdateStatusEvent -= OnFirmwareUpdateStatus;
                        tcs.TrySetResult(true);
                    }

                    break;
                }
            }
        }

        // Subscribed only after the upload and before the start request, so the first status
        // produced by StartFirmwareUpdateAsync is caught.
        _firmwareUpdateStatusEvent += OnFirmwareUpdateStatus;

        // Milliseconds. The server has 20 seconds to send a first status for this device before
        // the update is reported as Cancelled.
        timeoutCancellationTokenSource.CancelAfter(20_000);

        var request = new StartFirmwareUpdateInfo(
            new FirmwareUpdateKey(device.Bus, device.Address, device.DeviceId),
            device.FileName);
        // ExecuteAsync returns without invoking while disconnected. In that case no status
        // arrives, and only the timeout or the caller's token completes the task.
        await StartFirmwareUpdateAsync(request);

        return await tcs.Task;
    }

    /// <summary>
    /// Uploads a server update package and reports progress as a percentage. The request object
    /// built here is not sent.
    /// </summary>
    public Task UploadServerUpdatePackageWithProgress(string packageFilePath,
        Gen7DeviceNodeFirmwareUpdate device,
        Action<Gen7DeviceNodeFirmwareUpdate> reportAction,
        CancellationToken ct)
    {
        var request = new UploadPackageInfo(Path.GetFileName(packageFilePath));

        device.UpdateStatus = FirmwareUpdateTypes.FirmwareUpdateStatus.Uploading;

        IProgress<(long sentBytes, long totalBytes)> progress =
            new Progress<(long sentBytes, long totalBytes)>(tuple =>
            {
                var (sentBytes, totalBytes) = tuple;
                // PacketCount is fixed at 100, so Progress reads as a percentage.
                device.PacketCount = 100;
                // For example, 512 of 2048 bytes gives round(100 × 0.25) = 25. A total of zero
                // gives a double NaN, and the cast result of NaN is not defined as a useful
                // percentage.
                device.Progress = (int)Math.Round(100 * ((double)sentBytes / totalBytes));
                reportAction(device);
            });

        // The file goes through the same HTTP upload route builder as firmware. The route name
        // comes from UploadServerUpdatePackageAsync.
        return UploadServerUpdatePackageAsync(packageFilePath, progress.Report, ct);
    }

    #endregion

    #region Internal

    private string BuildUrl()
    {
        var scheme = _options.UseSsl ? "https" : "http";
        var baseString = $"{scheme}://{Address}:{_options.Port}";
        // Loopback is written as localhost, for example so a certificate issued to localhost
        // matches under HTTPS.
        return baseString.Contains("127.0.0.1", StringComparison.Ordinal)
            ? baseString.Replace("127.0.0.1", "localhost", StringComparison.Ordinal)
            : baseString;
    }

    /// <summary>
    /// Probes reachability. Any exception, including a refused TCP connect, turns into false.
    /// </summary>
    private async Task<bool> CanConnectInternal(CancellationToken ct = default)
    {
        try
        {
            if (_httpClient.BaseAddress is not null)
            {
                // The TcpClient constructor connects synchronously and throws if the port does not
                // answer. Disposing it at once closes the probe socket.
                using var tcpClient = new TcpClient(_httpClient.BaseAddress.DnsSafeHost, _options.Port);
            }
            // Polling starts here as well as in ConnectAsync. Each tick still returns early while
            // the hub is not Connected.
            StartPollingTimers();
            // With authentication on, success means a token was obtained. ServerInfo is not
            // fetched on this path, and GetConnectionInfo sets it right after.
            if (_options.UseAuthentication)
            {
                var request = new TokenRequest
                {
                    Secret = _options.AuthenticationSecret,
                    ClientId = "serialNumber"
                };
                return !string.IsNullOrEmpty(await GetJwtTokenAsync());
            }

            // Without authentication, reaching the server-info route is the test. A null body
            // counts as failure.
            ServerInfo = await GetServerInfoAsync();

            return ServerInfo is not null;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Hub client logging is added only under a debugger, and only at Warning level, so a normal
    /// run adds no debug output.
    /// </summary>
    private void ConfigureLogging(ILoggingBuilder loggingBuilder)
    {
        if (!Debugger.IsAttached) return;

        loggingBuilder.SetMinimumLevel(LogLevel.Warning);
        loggingBuilder.AddFilter(
            "Microsoft.AspNetCore.Http.Connections.Client.HttpConnection",
            LogLevel.Warning);
        loggingBuilder.AddDebug();
    }

    /// <summary>
    /// Runs when the connection closes for good, after automatic reconnect gives up or after
    /// StopAsync.
    /// </summary>
    private async Task ConnectionOnClosed(Exception? arg)
    {
        _logger.LogInformation("Connection Closed");

        // A fresh source lets the next ConnectAsync and its calls start with an uncancelled token.
        _cancellationTokenSource = new CancellationTokenSource();
        StopPollingTimers();
        NotifyConnectionStateChanged(ServerCommState.Disconnected);
        // The power timer is disposed here and created again unstarted, through
        // InitializePollingTimers, so a later connect can start it.
        await _powerPollTimer.DisposeAsync();
        InitializePollingTimers();
    }

    /// <summary>
    /// Polling resumes and a new source is set. Calls made while reconnecting keep whatever token
    /// they already captured.
    /// </summary>
    private Task ConnectionOnReconnected(string? arg)
    {
        _logger.LogInformation("Reconnected");
        StartPollingTimers();
        _cancellationTokenSource = new CancellationTokenSource();
        NotifyConnectionStateChanged(ServerCommState.Reconnected);
        return Task.CompletedTask;
    }

    /// <summary>
    /// Polling stops so no power invoke is attempted while the transport is down.
    /// </summary>
    private Task ConnectionOnReconnecting(Exception? arg)
    {
        _logger.LogWarning("Reconnecting....");
        _logger.LogWarning(arg.Message);
        _logger.LogWarning(arg.StackTrace);
        StopPollingTimers();
        NotifyConnectionStateChanged(ServerCommState.Reconnecting);
        return Task.CompletedTask;
    }

    /// <summary>
    /// Returns true at once if already connected. Otherwise it retries StartAsync every second with
    /// no attempt limit, until success or cancellation.
    /// </summary>
    private async Task<bool> ConnectWithRetryAsync(HubConnection connection,
        CancellationToken token = default)
    {
        if (connection.State is HubConnectionState.Connected)
            return true;

        while (true)
        {
            try
            {
                await connection.StartAsync(token);

                _logger.LogInformation("Hub Connection established");

                return true;
            }
            catch when (token.IsCancellationRequested)
            {
                _logger.LogInformation("Hub Connection Cancelled");
                return false;
            }
            catch
            {
                _logger.LogInformation("Hub Connection failed....retrying in 1 sec");

                // If cancelled during the wait, Delay throws TaskCanceledException out of this
                // method, not false.
                await Task.Delay(1000, token);
            }
        }
    }

    /// <summary>
    /// Estimates how far the local clock is ahead of the server clock, using five time-of-day
    /// requests. The offset is half the average round trip plus the average of local end time minus
    /// server time. For example, round trips totalling 100 ms give 10 ms, and gaps averaging 500 ms
    /// give an offset of 510 ms, or 5,100,000 ticks.
    /// </summary>
    private async Task EstablishTimeOfDayOffset()
    {
        var sw = Stopwatch.StartNew();
        var requestTimes = new long[5];
        var todOffsets = new long[5];
        for (var i = 0; i < 5; i++)
        {
            // DateTime.Now is local time, so the server time must be comparable local time for the
            // difference to be meaningful.
            var start = DateTime.Now;
            // While disconnected this returns default(DateTime), which makes each offset roughly
            // the whole local date.
            var serverTimeOfDay = await GetTimeOfDayAsync(new GetTimeOfDayInfo());
            var end = DateTime.Now;

            requestTimes[i] = (end - start).Ticks;
            todOffsets[i] = (end - serverTimeOfDay).Ticks;
        }

        // Decimal keeps the fractions until the final casts. Dividing by 2 takes the one-way delay
        // from the round trip.
        var averageRequestTimeTicks = (decimal)requestTimes.Sum() / 5.0m / 2;

        var averageTimeOfDayOffsetTicks = (decimal)todOffsets.Sum() / 5.0m;

        // Each average is truncated to whole ticks before they are added.
        _serverTimeOfDayOffset = (long)averageRequestTimeTicks + (long)averageTimeOfDayOffsetTicks;

        sw.Stop();
    }

    /// <summary>
    /// The task passed in is already running, so the hub invocation has already been sent. This
    /// overload only awaits it.
    /// </summary>
    private async Task ExecuteAsync(Task func,
        [CallerMemberName] string callerName = "")
    {
        await ExecuteAsync(async () => { await func; }, callerName);
    }

    /// <summary>
    /// Core wrapper for every hub call. It returns default (null, 0 or false) without calling when
    /// not Connected. It retries through the SignalR policy, logs the caller and converts server
    /// HubExceptions.
    /// </summary>
    private async Task<T> ExecuteAsync<T>(Func<Task<T>> func,
        [CallerMemberName] string callerName = "")
    {
        if (func is null) throw new ArgumentNullException(nameof(func));
        // Callers get a silent default instead of an exception while disconnected.
        if (!IsConnected) return default;

        try
        {
            _logger.LogTraceWithCallerName("{0}", callerName);
            // The retry policy calls func again on each attempt. A func that awaits an existing
            // task re-awaits that same task instead of sending a new call.
            return await _signalrClientRetryPolicy.ExecuteAsync(func);
        }
        catch (HubException ex)
        {
            // Data.Add throws if "callerName" is already a key, so one exception object cannot
            // pass through here twice.
            ex.Data.Add("callerName", callerName);
            // A server-side exception, when its JSON can be read, is rethrown as its own type.
            // Otherwise the HubException itself is rethrown.
            throw SerializeServerException(ex);
        }
        catch (Exception ex) when (HandleException(ex))
        {
            throw;
        }
    }

    /// <summary>
    /// Awaits an already-started task through the same wrapper as the Func overload.
    /// </summary>
    private async Task<T> ExecuteAsync<T>(Task<T> func,
        [CallerMemberName] string callerName = "")
    {
        return await ExecuteAsync(async () => { return await func; }, callerName);
    }

    /// <summary>
    /// void calls go through the generic path with a dummy true result, so there is one retry and
    /// error path.
    /// </summary>
    private async Task ExecuteAsync(Func<Task> func,
        [CallerMemberName] string callerName = "")
    {
        await ExecuteAsync<bool>(async () =>
        {
            // ConfigureAwait(false) lets the continuation run off the captured context.
            await func().ConfigureAwait(false);
            return true;
        }, callerName);
    }

    /// <summary>
    /// Full connection handshake: reachability, server info, version comparison, then serial
    /// details for a serial backplane. False means only that the probe failed.
    /// </summary>
    public async Task<bool> GetConnectionInfo(CancellationToken ct = default)
    {
        if (!await CanConnectInternal(ct))
            return false;

        await SetServerInfo(ct);
        await SetVersionMismatches(ct);

        try
        {
            // Serial connection info exists only for serial backplanes. For other types it stays
            // as it was.
            if (ServerInfo.BackplaneType == BackplaneType.Serial)
                await SetSerialConnectionInfo();
        }
        catch (HttpRequestException)
        {
            // If the serial route fails over HTTP, a zeroed, all-false record marks serial info as
            // unavailable.
            SerialConnectionInfo = new SerialConnectionInfo(0, false, false, false);
        }

        return true;
    }

    /// <summary>
    /// Returns a cached token until it has expired by more than 2 seconds, then fetches a new one.
    /// </summary>
    private async Task<string> GetJwtTokenAsync()
    {
        var request = new TokenRequest
        {
            Secret = _options.AuthenticationSecret,
            ClientId = "Swimming"
        };

        // For example, a token with ExpiresIn 3600 fetched at 10:00:00 is reused until a call
        // after 11:00:02. A missing expiry counts as 0, so the next call after 2 seconds fetches
        // again.
        if (_lastTokenRenewal.AddSeconds(_currentTokenInformation?.ExpiresIn ?? 0) < DateTime.Now - TimeSpan.FromSeconds(2))
        {
            _currentTokenInformation = await _httpClient.GetJwtTokenAsync(request);
            _lastTokenRenewal = DateTime.Now;
        }

        // Null when no token could be fetched. The Bearer header then has no token text.
        return _currentTokenInformation?.AccessToken;
    }

    /// <summary>
    /// Chooses whether ExecuteAsync's catch clause logs and rethrows (true) or leaves the exception
    /// to pass unhandled (false). Cancellation types are traced either way.
    /// </summary>
    private bool HandleException(Exception exception)
    {
        switch (exception)
        {
            case WebSocketException webSocketException:
                _logger.LogTrace(webSocketException.Message);
                return true;

            // TaskCanceledException derives from OperationCanceledException, so it must be matched
            // first to reach this branch.
            case TaskCanceledException taskCanceledException:
                _logger.LogTrace(taskCanceledException.Message);
                return false;

            case OperationCanceledException operationCanceledE:
                _logger.LogTrace(operationCanceledE.Message);
                return false;
        }

        return true;
    }

    /// <summary>
    /// Hub method names here must match the server's push names exactly. An unmatched push is
    /// ignored by the client.
    /// </summary>
    private void InitializeEvents()
    {
        _connection.Closed += ConnectionOnClosed;
        _connection.Reconnecting += ConnectionOnReconnecting;
        _connection.Reconnected += ConnectionOnReconnected;

        _connection.On<SavedRaceUpdatedEventInfo>("SavedRaceUpdated", _clientFunctionsEventHandler.SavedRaceUpdated);
        _connection.On<AdcStreamValuesEventInfo>("AdcStreamValues", _clientFunctionsEventHandler.AdcStreamValues);
        _connection.On<AdcClearValuesEventInfo>("AdcClearValues", _clientFunctionsEventHandler.AdcClearValues);
        _connection.On<LaneBackupButtonEventInfo>("BackupButton", _clientFunctionsEventHandler.BackupButton);
        _connection.On<CurrentEventHeatChangeEventInfo>("CurrentEventHeatChanged", _clientFunctionsEventHandler.CurrentEventHeatChanged);
        _connection.On<CurrentRaceDistanceChangedEventInfo>("CurrentRaceDistanceChanged", _clientFunctionsEventHandler.CurrentRaceDistanceChanged);
        _connection.On<CurrentRaceOptionsChangedEventInfo>("CurrentRaceOptionsChanged", _clientFunctionsEventHandler.CurrentRaceOptionsChanged);
        _connection.On<CurrentSessionChangeEventInfo>("CurrentSessionChanged", _clientFunctionsEventHandler.CurrentSessionChanged);
        _connection.On<DeckPowerInfo>("DeckPowerChanged", _clientFunctionsEventHandler.DeckPowerChanged);
        // Firmware status is routed through OnFirmwareUpdateStatus so UpdateDeviceAsync can watch
        // it through the private event as well.
        _connection.On<FirmwareUpdateStatusEventInfo>("FirmwareUpdateStatus", OnFirmwareUpdateStatus);
        _connection.On<LanePlaceAdjustmentEventInfo>("LanePlaceAdjustment", _clientFunctionsEventHandler.LanePlaceAdjustment);
        _connection.On<LaneFinishArmEventInfo>("LaneFinishArm", _clientFunctionsEventHandler.LaneFinishArm);
        _connection.On<LaneOnOffEventInfo>("LaneOnOff", _clientFunctionsEventHandler.LaneOnOff);
        _connection.On<LaneTimeWarningEventInfo>("LaneTimeWarning", _clientFunctionsEventHandler.LaneTimeWarning);
        _connection.On<LaneTouchEventInfo>("LaneTouch", _clientFunctionsEventHandler.LaneTouch);
        _connection.On<LaneSplitArmEventInfo>("LaneSplitArm", _clientFunctionsEventHandler.LaneSplitArm);
        _connection.On<LaneStatusChangedEventInfo>("LaneStatusChanged", _clientFunctionsEventHandler.LaneStatusChanged);
        _connection.On<LaneUpdateSplitsEventInfo>("LaneUpdateSplits", _clientFunctionsEventHandler.LaneUpdateSplits);
        _connection.On<PaceClockGroupStatus>("PaceClockGroupStatusChanged", _clientFunctionsEventHandler.PaceClockGroupStatusChanged);
        _connection.On<PaceClockWorkoutStatus>("PaceClockWorkoutStatusChanged", _clientFunctionsEventHandler.PaceClockWorkoutStatusChanged);
        _connection.On<PaceClockNewDataInfo>("PaceClockNewDataLoaded", _clientFunctionsEventHandler.PaceClockNewDataLoaded);
        _connection.On<PowerStateChangedEventInfo>("PowerStateChanged", _clientFunctionsEventHandler.PowerStateChanged);
        _connection.On<RaceFinishedEventInfo>("RaceFinished", _clientFunctionsEventHandler.RaceFinished);
        _connection.On<RaceResetEventInfo>("RaceReset", _clientFunctionsEventHandler.RaceReset);
        _connection.On<RaceStartedEventInfo>("RaceStarted", info =>
        {
            // The server start time is shifted by the measured clock offset before handlers see
            // it. The offset is zero until SetCurrentSessionAsync has run.
            var updatedInfo = info with { RealStartTime = info.RealStartTime.AddTicks(_serverTimeOfDayOffset) };
            return _clientFunctionsEventHandler.RaceStarted(updatedInfo);
        });
        _connection.On<SwimmingSettingsChangedEventInfo>("SwimmingSettingsChanged", _clientFunctionsEventHandler.SwimmingSettingsChanged);
        _connection.On<MeetPropertiesChangedEventInfo>("MeetPropertiesChanged", _clientFunctionsEventHandler.MeetPropertiesChanged);
        _connection.On<SessionPropertiesChangedEventInfo>("SessionPropertiesChanged", _clientFunctionsEventHandler.SessionPropertiesChanged);
        _connection.On<EventSequenceUpdatedEventInfo>("EventSequenceUpdated", _clientFunctionsEventHandler.EventSequenceUpdated);
        _connection.On<UpdateLanePlaceEventInfo>("UpdateLanePlaces", _clientFunctionsEventHandler.UpdateLanePlaces);
        _connection.On<LaneRaceDistanceChangedEventInfo>("LaneRaceDistanceChanged", _clientFunctionsEventHandler.LaneRaceDistanceChanged);
        _connection.On<ServerLogLevelChangedEventInfo>("ServerLogLevelChanged", info =>
        {
            // Keeps the cached ServerInfo log level in step with the server. ServerInfo must be
            // set, because the with-expression is applied without a null check.
            ServerInfo = ServerInfo with { LogLevel = info.Level };
            return _clientFunctionsEventHandler.ServerLogLevelChanged(info);
        });
        _connection.On<SetLaneDiscardBackupEventInfo>("LaneDiscardBackup", _clientFunctionsEventHandler.LaneDiscardBackup);
        _connection.On<StartWithoutResetEventInfo>("StartWithoutReset", _clientFunctionsEventHandler.StartWithoutReset);
        _connection.On<StartFromWrongEndEventInfo>("StartFromWrongEnd", _clientFunctionsEventHandler.StartFromWrongEnd);
        _connection.On<BulkheadStatusChangeEventInfo>("BulkheadStatusChanged", _clientFunctionsEventHandler.BulkheadStatusChanged);
        _connection.On<NodeAdcReceivedEventInfo>("NodeAdcReceived", _clientFunctionsEventHandler.NodeAdcReceived);
        _connection.On<RunningTimeUpdatedEventInfo>("RunningTimeUpdated", _clientFunctionsEventHandler.RunningTimeUpdated);
        _connection.On<SessionSettingsChangedEventInfo>("SessionSettingsChanged", _clientFunctionsEventHandler.SessionSettingsChanged);
        _connection.On<NoopEventInfo>("Noop", _clientFunctionsEventHandler.Noop);
        _connection.On<StartListUpdatedEventInfo>("StartListUpdated", _clientFunctionsEventHandler.StartListUpdated);
        _connection.On<LaneDataChangedEventInfo>("LaneDataChanged", _clientFunctionsEventHandler.LaneDataChanged);
        _connection.On<ServerErrorEventInfo>("ServerError", _clientFunctionsEventHandler.ServerError);
    }

    private void InitializePollingTimers()
    {
        // Created with no due time or period, so it does not fire until StartPollingTimers.
        _powerPollTimer = new System.Threading.Timer(PowerPollingTick);
    }

    /// <summary>
    /// Both policies retry on any exception, once per entry in ReconnectDelays, waiting each listed
    /// delay.
    /// </summary>
    private void InitializeRetryPolicies()
    {
        _signalrClientRetryPolicy = Policy
            .Handle<Exception>()
            .WaitAndRetryAsync(_options.ReconnectDelays, (exception, span) =>
            {
                _logger.LogInformation($"Retrying SignalR request {span}");
            });

        _httpClientRetryPolicy = Policy
            .Handle<Exception>()
            .WaitAndRetryAsync(_options.ReconnectDelays, (exceptions, time, context) =>
            {
                _logger.LogInformation("Retrying Web request");
            });
    }

    private void InitializeServerTimeout()
    {
        // Under a debugger the server timeout is five minutes, so pausing at a breakpoint does not
        // drop the connection.
        _connection.ServerTimeout = Debugger.IsAttached
            ? TimeSpan.FromMinutes(5)
            : HubConnection.DefaultServerTimeout;
    }

    /// <summary>
    /// Returns a Task, but callers in this class do not await it. Exceptions from the handler are
    /// therefore not seen by those callers.
    /// </summary>
    private async Task NotifyConnectionStateChanged(ServerCommState state)
    {
        ConnectionStateChanged?.Invoke(this, state);
        if (ConnectionEventsEnabled)
        {
            // The state is always reported as a Hard connection for this client's address.
            var stateInfo = new ConnectionStateInfo(state, ServerConnectionType.Network, Address.ToString());
            await _clientFunctionsEventHandler.ConnectionStateChanged(stateInfo);
        }
    }

    /// <summary>
    /// Feeds both the private event used by UpdateDeviceAsync and the general client handler.
    /// </summary>
    private void OnFirmwareUpdateStatus(FirmwareUpdateStatusEventInfo arg)
    {
        _firmwareUpdateStatusEvent?.Invoke(this, arg);
        _clientFunctionsEventHandler.FirmwareUpdateStatus(arg);
    }

    /// <summary>
    /// async void timer callback. Every exception must be caught inside, or it would end the
    /// process.
    /// </summary>
    private async void PowerPollingTick(object state)
    {
        // Skips ticks while not Connected, because GetPowerStateAsync invokes the hub without the
        // connected check that ExecuteAsync applies.
        if (_connection.State != HubConnectionState.Connected) return;

        try
        {
            var info = await GetPowerStateAsync();
            await _clientFunctionsEventHandler.PowerStateChanged(info);
        }
        catch (Exception err)
        {
            _logger.LogDebug(err, "Failed to get Power State");
        }
    }

    private void RegisterClientCertificate(HttpConnectionOptions httpConnectionOptions)
    {
        // With no certificate in the options, the client presents no certificate.
        if (_options.X509Certificate2 is null) return;
        httpConnectionOptions.ClientCertificates = new X509CertificateCollection { _options.X509Certificate2 };
    }

    private void RegisterJwtTokenProvider(HttpConnectionOptions httpConnectionOptions)
    {
        if (!_options.UseAuthentication) return;
        // The provider runs on each connect and reconnect, so the cached JWT is refreshed when it
        // is stale.
        httpConnectionOptions.AccessTokenProvider = async () => await GetJwtTokenAsync();
    }

    private void RegisterServerCertificateCustomValidationCallback(HttpConnectionOptions httpConnectionOptions)
    {
        if (_options.ServerCertificateCustomValidationCallback is null) return;

        // HTTP negotiation and the long-polling and SSE transports go through the handler. The
        // callback is added only if the factory produces an HttpClientHandler.
        httpConnectionOptions.HttpMessageHandlerFactory = handler =>
        {
            if (handler is HttpClientHandler clientHandler)
            {
                clientHandler.ServerCertificateCustomValidationCallback += (message, certificate2, chain, errors) =>
                    _options.ServerCertificateCustomValidationCallback.Invoke(certificate2, chain, errors);
            }

            return handler;
        };

        // The WebSocket transport does its own TLS handshake, so it needs its own validation
        // callback.
        httpConnectionOptions.WebSocketConfiguration = sockets =>
        {
            sockets.RemoteCertificateValidationCallback = (sender, certificate, chain, errors) =>
                _options.ServerCertificateCustomValidationCallback.Invoke(certificate, chain, errors);
        };
    }

    /// <summary>
    /// Remove before Add keeps exactly one Authorization header on the shared HttpClient.
    /// </summary>
    private async Task RenewHttpClientJwtToken()
    {
        var token = await GetJwtTokenAsync();
        _httpClient.DefaultRequestHeaders.Remove("Authorization");
        _httpClient.DefaultRequestHeaders.Add("Authorization", $"Bearer {token}");
    }

    /// <summary>
    /// The server puts JSON after a "HubException: " marker. The text after the last marker is read
    /// as a server-side exception, and any failure returns the original.
    /// </summary>
    private Exception SerializeServerException(HubException ex)
    {
        try
        {
            var exceptionJson = ex.Message.Split("HubException: ").Last();
            var jsonSerializerSettings = new JsonSerializerSettings();
            jsonSerializerSettings.Converters.Add(new ExceptionNewtsonsoftConverter());
            return JsonConvert.DeserializeObject<HubServerSideException>(exceptionJson, jsonSerializerSettings) as Exception ?? ex;
        }
        catch
        {
            return ex;
        }
    }

    private async Task SetSerialConnectionInfo()
    {
        SerialConnectionInfo = await GetSerialConnectionInfoAsync();
    }

    private async Task SetServerInfo(CancellationToken ct = default)
    {
        ServerInfo = await GetServerInfoAsync();
    }

    /// <summary>
    /// Scales value out of max onto TimerServerUpdateMaxScaledValue. For example, 50 of 200 with a
    /// scale of 1000 gives 250. Integer division truncates, and a max of 0 gives 0.
    /// </summary>
    private int ToPercent(int value, int max)
    {
        if (max == 0) return 0;
        // The multiplication happens before the division, so a large scale times a large value can
        // overflow int.
        return _options.TimerServerUpdateMaxScaledValue * value / max;
    }

    #endregion

    #region File Streaming Functions

    /// <summary>
    /// Builds the route from the caller's name with every "Async" removed, ignoring case. For
    /// example, UploadFirmwarePackageAsync gives "api/FileStreaming/UploadFirmwarePackage".
    /// Renaming a caller changes the route.
    /// </summary>
    private static string ResolveFileStreamingAddress([CallerMemberName] string functionName = null)
    {
        return $"{FileStreamingApiBaseAddress}/{functionName?.Replace("Async", null, StringComparison.OrdinalIgnoreCase)}";
    }

    public async Task<bool> UploadFirmwarePackageAsync(string filePath,
        Action<(long sentBytes, long totalBytes)> onProgressAction,
        CancellationToken ct)
    {
        // The Bearer header is set before the upload. Retries reuse that header and do not renew
        // it.
        await RenewHttpClientJwtToken();
        // Each retry restarts the upload from the beginning through UploadFileAsync.
        return await _httpClientRetryPolicy.ExecuteAsync(() =>
            _httpClient.UploadFileAsync(filePath, ResolveFileStreamingAddress(), onProgressAction, ct));
    }

    public async Task<bool> UploadServerUpdatePackageAsync(string filePath,
        Action<(long sentBytes, long totalBytes)> onProgressAction,
        CancellationToken ct)
    {
        await RenewHttpClientJwtToken();
        return await _httpClientRetryPolicy.ExecuteAsync(() =>
            _httpClient.UploadFileAsync(filePath, ResolveFileStreamingAddress(), onProgressAction, ct));
    }

    public async Task DownloadLatestLog(IProgress<(long receivedBytes, long totalBytes)> progress,
        Stream destinationStream, CancellationToken ct = default)
    {
        await RenewHttpClientJwtToken();
        // A fixed route is used, so renaming this method does not change it. There is no retry
        // policy here.
        await _httpClient.DownloadFileToStreamAsync("api/FileStreaming/GetLatestLog", destinationStream,
            progress, ct);
    }

    #endregion

    #region Real Time Hub Streaming Functions

    /// <summary>
    /// Streams bypass ExecuteAsync, so there is no connected check, no retry and no HubException
    /// conversion.
    /// </summary>
    public IAsyncEnumerable<DataPacket> GetCurrentSessionRawLogsAsync(CancellationToken ct)
    {
        return _connection.StreamAsync<DataPacket>("GetCurrentSessionRawLogsAsync", ct);
    }

    public IAsyncEnumerable<DataPacket> GetLatestDebugLogAsync(CancellationToken ct)
    {
        return _connection.StreamAsync<DataPacket>("GetLatestDebugLogAsync", ct);
    }

    public Task GetLatestLogAsync(DateTime? startDate, DateTime? endDate)
    {
        // The server result, if any, is discarded.
        return ExecuteAsync(
            () => _connection.InvokeAsync("GetLatestLogAsync", startDate, endDate, CancellationToken), nameof(GetLatestLogAsync));
    }

    public IAsyncEnumerable<DataPacket> GetStartupDiagnosticsZipAsync(CancellationToken ct)
    {
        return _connection.StreamAsync<DataPacket>("GetStartupDiagnosticsZipAsync", ct);
    }

    #endregion

    #region Hub Request Response Functions

    /// <summary>
    /// Add group.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>int, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<int> PaceClockAddGroupAsync(PaceClockAddGroupRequest request)
    {
        return ExecuteAsync<int>(() => _connection.InvokeAsync<int>("PaceClockAddGroupAsync", request, CancellationToken), nameof(PaceClockAddGroupAsync));
    }

    /// <summary>
    /// Advance set.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>bool, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<bool> PaceClockAdvanceSetAsync(PaceClockAdvanceSetRequest request)
    {
        return ExecuteAsync<bool>(() => _connection.InvokeAsync<bool>("PaceClockAdvanceSetAsync", request, CancellationToken), nameof(PaceClockAdvanceSetAsync));
    }

    /// <summary>
    /// Create new workout.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>int, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<int> PaceClockCreateNewWorkoutAsync(PaceClockCreateNewWorkoutRequest request)
    {
        return ExecuteAsync<int>(() => _connection.InvokeAsync<int>("PaceClockCreateNewWorkoutAsync", request, CancellationToken), nameof(PaceClockCreateNewWorkoutAsync));
    }

    /// <summary>
    /// Delete group.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task PaceClockDeleteGroupAsync(PaceClockDeleteGroupRequest request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("PaceClockDeleteGroupAsync", request, CancellationToken), nameof(PaceClockDeleteGroupAsync));
    }

    /// <summary>
    /// Delete workout.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task PaceClockDeleteWorkoutAsync(PaceClockDeleteWorkoutRequest request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("PaceClockDeleteWorkoutAsync", request, CancellationToken), nameof(PaceClockDeleteWorkoutAsync));
    }

    /// <summary>
    /// Enable disable.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>bool, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<bool> PaceClockEnableDisableAsync(PaceClockEnableDisableRequest request)
    {
        return ExecuteAsync<bool>(() => _connection.InvokeAsync<bool>("PaceClockEnableDisableAsync", request, CancellationToken), nameof(PaceClockEnableDisableAsync));
    }

    /// <summary>
    /// Get current workout id.
    /// </summary>
    /// <returns>int, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<int> PaceClockGetCurrentWorkoutIdAsync()
    {
        return ExecuteAsync<int>(() => _connection.InvokeAsync<int>("PaceClockGetCurrentWorkoutIdAsync", CancellationToken), nameof(PaceClockGetCurrentWorkoutIdAsync));
    }

    /// <summary>
    /// Get group.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>PaceClockWorkoutGroup?, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<PaceClockWorkoutGroup> PaceClockGetGroupAsync(PaceClockGetGroupRequest request)
    {
        return ExecuteAsync<PaceClockWorkoutGroup>(() => _connection.InvokeAsync<PaceClockWorkoutGroup>("PaceClockGetGroupAsync", request, CancellationToken), nameof(PaceClockGetGroupAsync));
    }

    /// <summary>
    /// Get workout.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>PaceClockWorkout?, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<PaceClockWorkout> PaceClockGetWorkoutAsync(PaceClockGetWorkoutRequest request)
    {
        return ExecuteAsync<PaceClockWorkout>(() => _connection.InvokeAsync<PaceClockWorkout>("PaceClockGetWorkoutAsync", request, CancellationToken), nameof(PaceClockGetWorkoutAsync));
    }

    /// <summary>
    /// Get workouts.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>IEnumerable&lt;PaceClockWorkout&gt;, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<IEnumerable<PaceClockWorkout>> PaceClockGetWorkoutsAsync(PaceClockGetWorkoutsRequest request)
    {
        return ExecuteAsync<IEnumerable<PaceClockWorkout>>(() => _connection.InvokeAsync<IEnumerable<PaceClockWorkout>>("PaceClockGetWorkoutsAsync", request, CancellationToken), nameof(PaceClockGetWorkoutsAsync));
    }

    /// <summary>
    /// Load workout.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task PaceClockLoadWorkoutAsync(PaceClockLoadWorkoutRequest request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("PaceClockLoadWorkoutAsync", request, CancellationToken), nameof(PaceClockLoadWorkoutAsync));
    }

    /// <summary>
    /// Reverse set.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>bool, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<bool> PaceClockReverseSetAsync(PaceClockReverseSetRequest request)
    {
        return ExecuteAsync<bool>(() => _connection.InvokeAsync<bool>("PaceClockReverseSetAsync", request, CancellationToken), nameof(PaceClockReverseSetAsync));
    }

    /// <summary>
    /// Start groups.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task PaceClockStartGroupsAsync(PaceClockStartGroupsRequest request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("PaceClockStartGroupsAsync", request, CancellationToken), nameof(PaceClockStartGroupsAsync));
    }

    /// <summary>
    /// Stop groups.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task PaceClockStopGroupsAsync(PaceClockStopGroupsRequest request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("PaceClockStopGroupsAsync", request, CancellationToken), nameof(PaceClockStopGroupsAsync));
    }

    /// <summary>
    /// Update group.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>bool, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<bool> PaceClockUpdateGroupAsync(PaceClockUpdateGroupRequest request)
    {
        return ExecuteAsync<bool>(() => _connection.InvokeAsync<bool>("PaceClockUpdateGroupAsync", request, CancellationToken), nameof(PaceClockUpdateGroupAsync));
    }

    /// <summary>
    /// Update workout.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task PaceClockUpdateWorkoutAsync(PaceClockUpdateWorkoutRequest request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("PaceClockUpdateWorkoutAsync", request, CancellationToken), nameof(PaceClockUpdateWorkoutAsync));
    }

    /// <summary>
    /// Get production log data.
    /// </summary>
    /// <returns>ProductionLogData, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<ProductionLogData> GetProductionLogDataAsync()
    {
        return ExecuteAsync<ProductionLogData>(() => _connection.InvokeAsync<ProductionLogData>("GetProductionLogDataAsync", CancellationToken), nameof(GetProductionLogDataAsync));
    }

    /// <summary>
    /// Set admin password.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task SetAdminPasswordAsync(SetAdminPasswordRequest request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("SetAdminPasswordAsync", request, CancellationToken), nameof(SetAdminPasswordAsync));
    }

    /// <summary>
    /// Set timer serial number.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task SetTimerSerialNumberAsync(SetTimerSerialNumberRequest request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("SetTimerSerialNumberAsync", request, CancellationToken), nameof(SetTimerSerialNumberAsync));
    }

    /// <summary>
    /// Start xbee test sequence.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>bool, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<bool> StartXbeeTestSequenceAsync(StartXbeeTestSequenceRequest request)
    {
        return ExecuteAsync<bool>(() => _connection.InvokeAsync<bool>("StartXbeeTestSequenceAsync", request, CancellationToken),
            nameof(StartXbeeTestSequenceAsync));
    }

    /// <summary>
    /// Test external storage.
    /// </summary>
    /// <returns>int, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<int> TestExternalStorageAsync()
    {
        return ExecuteAsync<int>(() => _connection.InvokeAsync<int>("TestExternalStorageAsync", CancellationToken), nameof(TestExternalStorageAsync));
    }

    /// <summary>
    /// Test gpio led.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task TestGpioLedAsync(TestGpioLedRequest request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("TestGpioLedAsync", request, CancellationToken), nameof(TestGpioLedAsync));
    }

    /// <summary>
    /// Test gpio power.
    /// </summary>
    /// <returns>int, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<int> TestGpioPowerAsync()
    {
        return ExecuteAsync<int>(() => _connection.InvokeAsync<int>("TestGpioPowerAsync", CancellationToken), nameof(TestGpioPowerAsync));
    }

    /// <summary>
    /// Test misc hardware.
    /// </summary>
    /// <returns>int, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<int> TestMiscHardwareAsync()
    {
        return ExecuteAsync<int>(() => _connection.InvokeAsync<int>("TestMiscHardwareAsync", CancellationToken), nameof(TestMiscHardwareAsync));
    }

    /// <summary>
    /// Test retrieve wireless scan results.
    /// </summary>
    /// <returns>int, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<int> TestRetrieveWirelessScanResultsAsync()
    {
        return ExecuteAsync<int>(() => _connection.InvokeAsync<int>("TestRetrieveWirelessScanResultsAsync", CancellationToken), nameof(TestRetrieveWirelessScanResultsAsync));
    }

    /// <summary>
    /// Test sata speed test.
    /// </summary>
    /// <returns>string, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<string> TestSataSpeedTestAsync()
    {
        return ExecuteAsync< string >(() => _connection.InvokeAsync<string>("TestSataSpeedTestAsync", CancellationToken), nameof(TestSataSpeedTestAsync));
    }

    /// <summary>
    /// Test scan wireless devices.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>bool, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<bool> TestScanWirelessDevicesAsync(TestScanWirelessDevicesRequest request)
    {
        return ExecuteAsync<bool>(() => _connection.InvokeAsync<bool>("TestScanWirelessDevicesAsync", request, CancellationToken), nameof(TestScanWirelessDevicesAsync));
    }

    /// <summary>
    /// Test set com loopback.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task TestSetComLoopbackAsync(TestSetComLoopbackRequest request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("TestSetComLoopbackAsync", request, CancellationToken), nameof(TestSetComLoopbackAsync));
    }

    /// <summary>
    /// Cycle mm port.
    /// </summary>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task CycleMmPortAsync()
    {
        return ExecuteAsync(() => _connection.InvokeAsync("CycleMmPortAsync", CancellationToken), nameof(CycleMmPortAsync));
    }

    /// <summary>
    /// Get all serial course configs.
    /// </summary>
    /// <returns>IEnumerable&lt;OtherModels.CourseMappingDto&gt;, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<IEnumerable<CourseMappingDto>> GetAllSerialCourseConfigsAsync()
    {
        return ExecuteAsync<IEnumerable<CourseMappingDto>>(() => _connection.InvokeAsync<IEnumerable<CourseMappingDto>>("GetAllSerialCourseConfigsAsync", CancellationToken), nameof(GetAllSerialCourseConfigsAsync));
    }

    /// <summary>
    /// Get all serial segments.
    /// </summary>
    /// <returns>IEnumerable&lt;OtherModels.Gen7SerialSegment&gt;, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<IEnumerable<Gen7SerialSegment>> GetAllSerialSegmentsAsync()
    {
        return ExecuteAsync<IEnumerable<Gen7SerialSegment>>(() => _connection.InvokeAsync<IEnumerable<Gen7SerialSegment>>("GetAllSerialSegmentsAsync", CancellationToken), nameof(GetAllSerialSegmentsAsync));
    }

    /// <summary>
    /// Get backplane type async.
    /// </summary>
    /// <returns>BackplaneType, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<BackplaneType> GetBackplaneTypeAsync()
    {
        return ExecuteAsync<BackplaneType>(() => _connection.InvokeAsync<BackplaneType>("GetBackplaneTypeAsync", CancellationToken), nameof(GetBackplaneTypeAsync));
    }

    /// <summary>
    /// Get connected devices.
    /// </summary>
    /// <returns>IEnumerable&lt;OtherModels.Gen7DeviceNode&gt;, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public async Task<IEnumerable<Gen7DeviceNode>> GetConnectedDevicesAsync()
    {
        // A null from ExecuteAsync, for example while disconnected, is turned into an empty array
        // so callers can enumerate safely.
        var output = await ExecuteAsync<IEnumerable<Gen7DeviceNode>>(() => _connection.InvokeAsync<IEnumerable<Gen7DeviceNode>>("GetConnectedDevicesAsync", CancellationToken), nameof(GetConnectedDevicesAsync));
        if (output is null) return Array.Empty<Gen7DeviceNode>();
        return output;
    }

    /// <summary>
    /// Get the current (and only) serial config file.
    /// </summary>
    /// <returns>IAsyncEnumerable&lt;DataPacket&gt;, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public IAsyncEnumerable<DataPacket> GetCurrentSerialConfigFileAsync()
    {
        // The connection-wide token is used, so the stream ends when that source is cancelled.
        return _connection.StreamAsync<DataPacket>("GetCurrentSerialConfigFileAsync", CancellationToken);
    }

    /// <returns>IAsyncEnumerable&lt;DataPacket&gt;, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public IAsyncEnumerable<DataPacket> GetLicenseFileAsync()
    {
        return _connection.StreamAsync<DataPacket>("GetLicenseFileAsync", CancellationToken);
    }

    /// <summary>
    /// Get power state async.
    /// </summary>
    /// <returns>PowerStateChangedEventInfo, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<PowerStateChangedEventInfo> GetPowerStateAsync()
    {
        // Called straight on the connection, outside ExecuteAsync, so it throws while disconnected
        // instead of returning default.
        return _connection.InvokeAsync<PowerStateChangedEventInfo>("GetPowerStateAsync", CancellationToken);
    }

    /// <summary>
    /// Get race running status.
    /// </summary>
    /// <returns>bool, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<bool> GetRaceRunningStatusAsync()
    {
        return ExecuteAsync<bool>(() => _connection.InvokeAsync<bool>("GetRaceRunningStatusAsync", CancellationToken), nameof(GetRaceRunningStatusAsync));
    }

    /// <summary>
    /// Gets server info from the server to ascertain version, as well as connection info 
    /// </summary>
    public Task<ServerInfo?> GetServerInfoAsync()
    {
        // HTTP calls do not check hub state. They depend only on the server answering the REST
        // route "api/ServerInfo/GetServerInfo".
        return _httpClientRetryPolicy.ExecuteAsync(() =>
            _httpClient.GetFromJsonAsync<ServerInfo?>(ResolveServerInfoAddress(), CancellationToken));
    }

    /// <summary>
    /// Gets serial connection info from the server to ascertain connected status of serial ports 
    /// </summary>
    public Task<SerialConnectionInfo> GetSerialConnectionInfoAsync()
    {
        // Route "api/ServerInfo/GetSerialConnectionInfo", named after this method.
        return _httpClientRetryPolicy.ExecuteAsync(() =>
            _httpClient.GetFromJsonAsync<SerialConnectionInfo>(ResolveServerInfoAddress(), CancellationToken));
    }

    /// <summary>
    /// Get server semantic version.
    /// </summary>
    /// <returns>SemanticVersion?, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<SemanticVersion> GetServerSemanticVersionAsync()
    {
        return ExecuteAsync<SemanticVersion>(() => _connection.InvokeAsync<SemanticVersion>("GetServerSemanticVersionAsync", CancellationToken), nameof(GetServerSemanticVersionAsync));
    }

    /// <summary>
    /// Get swimming settings.
    /// </summary>
    /// <param name="includes"></param>
    /// <returns>SwimmingSettings?, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<SwimmingSettings> GetSwimmingSettingsAsync(params string[] includes)
    {
        return ExecuteAsync<SwimmingSettings>(() => _connection.InvokeAsync<SwimmingSettings>("GetSwimmingSettingsAsync", includes, CancellationToken), nameof(GetSwimmingSettingsAsync));
    }

    /// <summary>
    /// Get system course status async.
    /// </summary>
    /// <returns>SystemCourseStatus, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<SystemCourseStatus> GetSystemCourseStatusAsync()
    {
        return ExecuteAsync<SystemCourseStatus>(() => _connection.InvokeAsync<SystemCourseStatus>("GetSystemCourseStatusAsync", CancellationToken), nameof(GetSystemCourseStatusAsync));
    }

    /// <summary>
    /// Get time of day.
    /// </summary>
    /// <param name="info"></param>
    /// <returns>DateTime, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<DateTime> GetTimeOfDayAsync(GetTimeOfDayInfo info)
    {
        return ExecuteAsync<DateTime>(() => _connection.InvokeAsync<DateTime>("GetTimeOfDayAsync", info, CancellationToken), nameof(GetTimeOfDayAsync));
    }

    /// <summary>
    /// Get timer serial number.
    /// </summary>
    /// <returns>string?, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<string> GetTimerSerialNumberAsync()
    {
        return ExecuteAsync<string>(() => _connection.InvokeAsync<string>("GetTimerSerialNumberAsync", CancellationToken), nameof(GetTimerSerialNumberAsync));
    }

    /// <summary>
    /// Get timing bus integrity results.
    /// </summary>
    /// <returns>TimingBusIntegrityResultsResponse, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<TimingBusIntegrityResultsResponse> GetTimingBusIntegrityResultsAsync()
    {
        return ExecuteAsync<TimingBusIntegrityResultsResponse>(() => _connection.InvokeAsync<TimingBusIntegrityResultsResponse>("GetTimingBusIntegrityResultsAsync", CancellationToken), nameof(GetTimingBusIntegrityResultsAsync));
    }

    public Task<List<VersionMismatch>> GetVersionMismatchesAsync()
    {
        // Route "api/ServerInfo/GetVersionMismatches". Unlike the hub calls, this works before the
        // hub is connected.
        return _httpClientRetryPolicy.ExecuteAsync(() =>
            _httpClient.GetFromJsonAsync<List<VersionMismatch>>(ResolveServerInfoAddress(), CancellationToken));
    }

    /// <summary>
    /// Scan timer hardware.
    /// </summary>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task ScanTimerHardwareAsync()
    {
        return ExecuteAsync(() => _connection.InvokeAsync("ScanTimerHardwareAsync", CancellationToken), nameof(ScanTimerHardwareAsync));
    }

    /// <summary>
    /// Set arch lights color.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task SetArchLightsColorAsync(SetArcLightsColorInfo request)
    {
        // Sent as an HTTP POST, not through the hub. The response status is not checked here.
        return _httpClientRetryPolicy.ExecuteAsync(() =>
            _httpClient.PostAsJsonAsync(ResolveServerInfoAddress(), request, CancellationToken));
    }

    /// <summary>
    /// Set deck power async.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task SetDeckPowerAsync(DeckPowerInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("SetDeckPowerAsync", request, CancellationToken), nameof(SetDeckPowerAsync));
    }

    /// <summary>
    /// Set measure mode.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task SetMeasureModeAsync(MeasureModeInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("SetMeasureModeAsync", request, CancellationToken), nameof(SetMeasureModeAsync));
    }

    /// <summary>
    /// Set pool settings for testing.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task SetPoolSettingsForTestingAsync(PoolSettingsForTestingInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("SetPoolSettingsForTestingAsync", request, CancellationToken), nameof(SetPoolSettingsForTestingAsync));
    }

    /// <summary>
    /// Set race settings for testing.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task SetRaceSettingsForTestingAsync(RaceSettingsForTestingInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("SetRaceSettingsForTestingAsync", request, CancellationToken), nameof(SetRaceSettingsForTestingAsync));
    }

    /// <summary>
    /// Set scoreboard intensity async.
    /// </summary>
    /// <param name="intensity"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task SetScoreboardIntensityAsync(int intensity)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("SetScoreboardIntensityAsync", intensity, CancellationToken), nameof(SetScoreboardIntensityAsync));
    }

    /// <summary>
    /// Set time of day options async.
    /// </summary>
    /// <param name="courseId"></param>
    /// <param name="use24HourClock"></param>
    /// <param name="showSecondsOnTimeOfDay"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task SetTimeOfDayOptions(int courseId, bool use24HourClock, bool showSecondsOnTimeOfDay)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("SetTimeOfDayOptions", courseId, use24HourClock, showSecondsOnTimeOfDay, CancellationToken), nameof(SetTimeOfDayOptions));
    }

    /// <summary>
    /// Set timer log level.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task SetTimerLogLevelAsync(SetTimerLogFileLevelInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("SetTimerLogLevelAsync", request, CancellationToken), nameof(SetTimerLogLevelAsync));
    }

    /// <summary>
    /// Shutdown timer.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>int, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<int> ShutdownTimerAsync(ShutdownTimerRequest request)
    {
        return ExecuteAsync<int>(() => _connection.InvokeAsync<int>("ShutdownTimerAsync", request, CancellationToken), nameof(ShutdownTimerAsync));
    }

    /// <summary>
    /// Start adc streams.
    /// </summary>
    /// <param name="info"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task StartAdcStreamsAsync(StartAdcStreamsInfo info)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("StartAdcStreamsAsync", info, CancellationToken), nameof(StartAdcStreamsAsync));
    }

    /// <summary>
    /// Start firmware update async.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task StartFirmwareUpdateAsync(StartFirmwareUpdateInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("StartFirmwareUpdateAsync", request, CancellationToken), nameof(StartFirmwareUpdateAsync));
    }

    /// <summary>
    /// Start server update async.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>bool, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<bool> StartServerUpdateAsync(StartServerUpdateInfo request)
    {
        return ExecuteAsync<bool>(() => _connection.InvokeAsync<bool>("StartServerUpdateAsync", request, CancellationToken), nameof(StartServerUpdateAsync));
    }

    /// <summary>
    /// Stop adc streams.
    /// </summary>
    /// <param name="info"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task StopAdcStreamsAsync(StopAdcStreamsInfo info)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("StopAdcStreamsAsync", info, CancellationToken), nameof(StopAdcStreamsAsync));
    }

    /// <summary>
    /// Sync time of day.
    /// </summary>
    /// <param name="info"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task SyncTimeOfDayToServerAsync(SyncTimeOfDayToServerInfo info)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("SyncTimeOfDayToServerAsync", info, CancellationToken), nameof(SyncTimeOfDayToServerAsync));
    }

    /// <summary>
    /// Test beeper async.
    /// </summary>
    /// <param name="newVolume"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task TestBeeperAsync(int newVolume)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("TestBeeperAsync", newVolume, CancellationToken), nameof(TestBeeperAsync));
    }

    /// <summary>
    /// Test exception async.
    /// </summary>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task TestExceptionAsync()
    {
        return ExecuteAsync(() => _connection.InvokeAsync("TestExceptionAsync", CancellationToken), nameof(TestExceptionAsync));
    }

    /// <summary>
    /// Unlock ih232 async.
    /// </summary>
    /// <param name="info"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task UnlockIh232Async(UnlockIh232Info info)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("UnlockIh232Async", info, CancellationToken), nameof(UnlockIh232Async));
    }

    /// <param name="dataStream"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task UpdateLicenseFileAsync(IAsyncEnumerable<DataPacket> dataStream)
    {
        // The data stream is sent as a client-to-server stream argument of the invocation.
        return ExecuteAsync(() => _connection.InvokeAsync("UpdateLicenseFileAsync", dataStream, CancellationToken), nameof(UpdateLicenseFileAsync));
    }

    /// <summary>
    /// Update serial config file.
    /// </summary>
    /// <param name="dataStream"></param>
    /// <param name="request"></param>
    /// <returns>bool, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<bool> UpdateSerialConfigFileAsync(IAsyncEnumerable<DataPacket> dataStream, SerialConfigFileInfo request)
    {
        return ExecuteAsync<bool>(() => _connection.InvokeAsync<bool>("UpdateSerialConfigFileAsync", dataStream, request, CancellationToken), nameof(UpdateSerialConfigFileAsync));
    }

    /// <summary>
    /// Update wireless settings async.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task UpdateWirelessSettings(WirelessSettingsInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("UpdateWirelessSettings", request, CancellationToken), nameof(UpdateWirelessSettings));
    }

    /// <summary>
    /// Upload firmware package async.
    /// </summary>
    /// <param name="dataStream"></param>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task UploadFirmwarePackageAsync(IAsyncEnumerable<DataPacket> dataStream, UploadPackageInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("UploadFirmwarePackageAsync", dataStream, request, CancellationToken), nameof(UploadFirmwarePackageAsync));
    }

    /// <summary>
    /// Upload server update package async.
    /// </summary>
    /// <param name="dataStream"></param>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task UploadServerUpdatePackageAsync(IAsyncEnumerable<DataPacket> dataStream, UploadPackageInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("UploadServerUpdatePackageAsync", dataStream, request, CancellationToken), nameof(UploadServerUpdatePackageAsync));
    }

    /// <summary>
    /// Same name rule as ResolveFileStreamingAddress. For example, GetServerInfoAsync gives
    /// "api/ServerInfo/GetServerInfo".
    /// </summary>
    private static string ResolveServerInfoAddress([CallerMemberName] string functionName = null)
    {
        return $"{ServerInfoApiBaseAddress}/{functionName?.Replace("Async", null, StringComparison.OrdinalIgnoreCase)}";
    }

    /// <summary>
    /// Sends the shutdown request over HTTP to the route "api/ServerInfo/ShutdownTimer", taken from
    /// the hub method's name, so it works without a hub connection.
    /// </summary>
    public Task ShutdownTimerHttpAsync(ShutdownTimerRequest request)
    {
        return _httpClientRetryPolicy.ExecuteAsync(() =>
            _httpClient.PostAsJsonAsync(ResolveServerInfoAddress(nameof(ShutdownTimerAsync)), request, CancellationToken));
    }

    #endregion

    #region Database Functions

    /// <summary>
    /// Add athlete async.
    /// </summary>
    /// <param name="athlete"></param>
    /// <param name="teamId"></param>
    /// <returns>Athlete, RemoteTimer</returns>
    /// <exception cref="ArgumentNullException"></exception>
    public Task<Athlete> AddAthleteAsync(Athlete athlete, int teamId)
    {
        // A null entity throws here, before anything is sent. The same rule applies to the other
        // Add methods.
        if (athlete is not null)
            return ExecuteAsync<Athlete>(() => _connection.InvokeAsync<Athlete>("AddAthleteAsync", athlete, teamId, CancellationToken), nameof(AddAthleteAsync));
        else
            throw new ArgumentNullException(nameof(athlete));
    }

    /// <summary>
    /// Add or update record time async.
    /// </summary>
    /// <param name="recordTime"></param>
    /// <param name="swimEventId"></param>
    /// <returns>RecordTime, RemoteTimer</returns>
    /// <exception cref="ArgumentNullException"></exception>
    public Task<RecordTime> AddOrUpdateRecordTimeAsync(RecordTime recordTime, int swimEventId)
    {
        if (recordTime is not null)
            return ExecuteAsync<RecordTime>(() => _connection.InvokeAsync<RecordTime>("AddOrUpdateRecordTimeAsync", recordTime, swimEventId, CancellationToken), nameof(AddOrUpdateRecordTimeAsync));
        else
            throw new ArgumentNullException(nameof(recordTime));
    }

    /// <summary>
    /// Add record time async.
    /// </summary>
    /// <param name="recordTime"></param>
    /// <param name="swimEventId"></param>
    /// <returns>RecordTime, RemoteTimer</returns>
    /// <exception cref="ArgumentNullException"></exception>
    public Task<RecordTime> AddRecordTimeAsync(RecordTime recordTime, int swimEventId)
    {
        if (recordTime is not null)
            return ExecuteAsync<RecordTime>(() => _connection.InvokeAsync<RecordTime>("AddRecordTimeAsync", recordTime, swimEventId, CancellationToken), nameof(AddRecordTimeAsync));
        else
            throw new ArgumentNullException(nameof(recordTime));
    }

    /// <summary>
    /// Add session async.
    /// </summary>
    /// <param name="session"></param>
    /// <param name="swimMeetId"></param>
    /// <returns>Session, RemoteTimer</returns>
    /// <exception cref="ArgumentNullException"></exception>
    public Task<Session> AddSessionAsync(Session session, int swimMeetId)
    {
        if (session is not null)
            return ExecuteAsync<Session>(() => _connection.InvokeAsync<Session>("AddSessionAsync", session, swimMeetId, CancellationToken), nameof(AddSessionAsync));
        else
            throw new ArgumentNullException(nameof(session));
    }

    /// <summary>
    /// Add swim event async.
    /// </summary>
    /// <param name="swimEvent"></param>
    /// <param name="sessionId"></param>
    /// <returns>SwimEvent, RemoteTimer</returns>
    /// <exception cref="ArgumentNullException"></exception>
    public Task<SwimEvent> AddSwimEventAsync(SwimEvent swimEvent, int sessionId)
    {
        if (swimEvent is not null)
            return ExecuteAsync<SwimEvent>(() => _connection.InvokeAsync<SwimEvent>("AddSwimEventAsync", swimEvent, sessionId, CancellationToken), nameof(AddSwimEventAsync));
        else
            throw new ArgumentNullException(nameof(swimEvent));
    }

    /// <summary>
    /// Add swim meet async.
    /// </summary>
    /// <param name="meet"></param>
    /// <returns>SwimMeet, RemoteTimer</returns>
    /// <exception cref="ArgumentNullException"></exception>
    public Task<SwimMeet> AddSwimMeetAsync(SwimMeet meet)
    {
        if (meet is not null)
            return ExecuteAsync<SwimMeet>(() => _connection.InvokeAsync<SwimMeet>("AddSwimMeetAsync", meet, CancellationToken), nameof(AddSwimMeetAsync));
        else
            throw new ArgumentNullException(nameof(meet));
    }

    /// <summary>
    /// Add team async.
    /// </summary>
    /// <param name="team"></param>
    /// <param name="swimMeetId"></param>
    /// <returns>Team, RemoteTimer</returns>
    /// <exception cref="ArgumentNullException"></exception>
    public Task<Team> AddTeamAsync(Team team, int swimMeetId)
    {
        if (team is not null)
            return ExecuteAsync<Team>(() => _connection.InvokeAsync<Team>("AddTeamAsync", team, swimMeetId, CancellationToken), nameof(AddTeamAsync));
        else
            throw new ArgumentNullException(nameof(team));
    }

    /// <summary>
    /// Get all athletes.
    /// </summary>
    /// <param name="includes"></param>
    /// <returns>IEnumerable&lt;Athlete&gt;, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<IEnumerable<Athlete>> GetAllAthletesAsync(params string[] includes)
    {
        return ExecuteAsync<IEnumerable<Athlete>>(() => _connection.InvokeAsync<IEnumerable<Athlete>>("GetAllAthletesAsync", includes, CancellationToken), nameof(GetAllAthletesAsync));
    }

    /// <summary>
    /// Get all record times.
    /// </summary>
    /// <param name="includes"></param>
    /// <returns>IEnumerable&lt;RecordTime&gt;, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<IEnumerable<RecordTime>> GetAllRecordTimesAsync(params string[] includes)
    {
        return ExecuteAsync<IEnumerable<RecordTime>>(() => _connection.InvokeAsync<IEnumerable<RecordTime>>("GetAllRecordTimesAsync", includes, CancellationToken), nameof(GetAllRecordTimesAsync));
    }

    /// <summary>
    /// Get all sessions.
    /// </summary>
    /// <param name="includes"></param>
    /// <returns>IEnumerable&lt;Session&gt;, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<IEnumerable<Session>> GetAllSessionsAsync(params string[] includes)
    {
        return ExecuteAsync<IEnumerable<Session>>(() => _connection.InvokeAsync<IEnumerable<Session>>("GetAllSessionsAsync", includes, CancellationToken), nameof(GetAllSessionsAsync));
    }

    /// <summary>
    /// Get all swim events.
    /// </summary>
    /// <param name="includes"></param>
    /// <returns>IEnumerable&lt;SwimEvent&gt;, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<IEnumerable<SwimEvent>> GetAllSwimEventsAsync(params string[] includes)
    {
        return ExecuteAsync<IEnumerable<SwimEvent>>(() => _connection.InvokeAsync<IEnumerable<SwimEvent>>("GetAllSwimEventsAsync", includes, CancellationToken), nameof(GetAllSwimEventsAsync));
    }

    /// <summary>
    /// Get all swim heats.
    /// </summary>
    /// <param name="includes"></param>
    /// <returns>IEnumerable&lt;SwimHeat&gt;, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<IEnumerable<SwimHeat>> GetAllSwimHeatsAsync(params string[] includes)
    {
        return ExecuteAsync<IEnumerable<SwimHeat>>(() => _connection.InvokeAsync<IEnumerable<SwimHeat>>("GetAllSwimHeatsAsync", includes, CancellationToken), nameof(GetAllSwimHeatsAsync));
    }

    /// <summary>
    /// Get all swim meets.
    /// </summary>
    /// <param name="includes"></param>
    /// <returns>IEnumerable&lt;SwimMeet&gt;, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<IEnumerable<SwimMeet>> GetAllSwimMeetsAsync(params string[] includes)
    {
        return ExecuteAsync<IEnumerable<SwimMeet>>(() => _connection.InvokeAsync<IEnumerable<SwimMeet>>("GetAllSwimMeetsAsync", includes, CancellationToken), nameof(GetAllSwimMeetsAsync));
    }

    /// <summary>
    /// Get athlete async.
    /// </summary>
    /// <param name="athleteId"></param>
    /// <param name="includes"></param>
    /// <returns>Athlete, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<Athlete> GetAthleteAsync(int athleteId, params string[] includes)
    {
        return ExecuteAsync<Athlete>(() => _connection.InvokeAsync<Athlete>("GetAthleteAsync", athleteId, includes, CancellationToken), nameof(GetAthleteAsync));
    }

    /// <summary>
    /// Get athletes for team.
    /// </summary>
    /// <param name="teamId"></param>
    /// <param name="includes"></param>
    /// <returns>IEnumerable&lt;Athlete&gt;, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<IEnumerable<Athlete>> GetAthletesForTeamAsync(int teamId, params string[] includes)
    {
        return ExecuteAsync<IEnumerable<Athlete>>(() => _connection.InvokeAsync<IEnumerable<Athlete>>("GetAthletesForTeamAsync", teamId, includes, CancellationToken), nameof(GetAthletesForTeamAsync));
    }

    /// <summary>
    /// Get heat id.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>int, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<int> GetHeatIdAsync(GetHeatIdInfo request)
    {
        return ExecuteAsync<int>(() => _connection.InvokeAsync<int>("GetHeatIdAsync", request, CancellationToken), nameof(GetHeatIdAsync));
    }

    /// <summary>
    /// Get record time.
    /// </summary>
    /// <param name="recordTimeId"></param>
    /// <param name="includes"></param>
    /// <returns>RecordTime, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<RecordTime> GetRecordTimeAsync(int recordTimeId, params string[] includes)
    {
        return ExecuteAsync<RecordTime>(() => _connection.InvokeAsync<RecordTime>("GetRecordTimeAsync", recordTimeId, includes, CancellationToken), nameof(GetRecordTimeAsync));
    }

    /// <summary>
    /// Get record times for event async.
    /// </summary>
    /// <param name="swimEventId"></param>
    /// <param name="includes"></param>
    /// <returns>IEnumerable&lt;RecordTime&gt;, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<IEnumerable<RecordTime>> GetRecordTimesForEventAsync(int swimEventId, params string[] includes)
    {
        return ExecuteAsync<IEnumerable<RecordTime>>(() => _connection.InvokeAsync<IEnumerable<RecordTime>>("GetRecordTimesForEventAsync", swimEventId, includes, CancellationToken), nameof(GetRecordTimesForEventAsync));
    }

    /// <summary>
    /// Get session async.
    /// </summary>
    /// <param name="sessionId"></param>
    /// <param name="includes"></param>
    /// <returns>Session, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<Session> GetSessionAsync(int sessionId, params string[] includes)
    {
        return ExecuteAsync<Session>(() => _connection.InvokeAsync<Session>("GetSessionAsync", sessionId, includes, CancellationToken), nameof(GetSessionAsync));
    }

    /// <summary>
    /// Get sessions for meet.
    /// </summary>
    /// <param name="swimMeetId"></param>
    /// <param name="includes"></param>
    /// <returns>IEnumerable&lt;Session&gt;, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<IEnumerable<Session>> GetSessionsForMeetAsync(int swimMeetId, params string[] includes)
    {
        return ExecuteAsync<IEnumerable<Session>>(() => _connection.InvokeAsync<IEnumerable<Session>>("GetSessionsForMeetAsync", swimMeetId, includes, CancellationToken), nameof(GetSessionsForMeetAsync));
    }

    /// <summary>
    /// Get start list async.
    /// </summary>
    /// <param name="request"></param>
    /// <param name="includes"></param>
    /// <returns>StartList?, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<StartList> GetStartListAsync(GetStartListInfo request, params string[] includes)
    {
        return ExecuteAsync<StartList>(() => _connection.InvokeAsync<StartList>("GetStartListAsync", request, includes, CancellationToken), nameof(GetStartListAsync));
    }

    /// <summary>
    /// Get swim event async.
    /// </summary>
    /// <param name="swimEventId"></param>
    /// <param name="includes"></param>
    /// <returns>SwimEvent, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<SwimEvent> GetSwimEventAsync(int swimEventId, params string[] includes)
    {
        return ExecuteAsync<SwimEvent>(() => _connection.InvokeAsync<SwimEvent>("GetSwimEventAsync", swimEventId, includes, CancellationToken), nameof(GetSwimEventAsync));
    }

    /// <summary>
    /// Get swim events for session.
    /// </summary>
    /// <param name="sessionId"></param>
    /// <param name="includes"></param>
    /// <returns>IEnumerable&lt;SwimEvent&gt;, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<IEnumerable<SwimEvent>> GetSwimEventsForSessionAsync(int sessionId, params string[] includes)
    {
        return ExecuteAsync<IEnumerable<SwimEvent>>(() => _connection.InvokeAsync<IEnumerable<SwimEvent>>("GetSwimEventsForSessionAsync", sessionId, includes, CancellationToken), nameof(GetSwimEventsForSessionAsync));
    }

    /// <summary>
    /// Get swim heat async.
    /// </summary>
    /// <param name="swimHeatId"></param>
    /// <param name="includes"></param>
    /// <returns>SwimHeat?, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<SwimHeat> GetSwimHeatAsync(int swimHeatId, params string[] includes)
    {
        return ExecuteAsync<SwimHeat>(() => _connection.InvokeAsync<SwimHeat>("GetSwimHeatAsync", swimHeatId, includes, CancellationToken), nameof(GetSwimHeatAsync));
    }

    /// <summary>
    /// Get swim heat by event heat number async.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>SwimHeat?, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<SwimHeat> GetSwimHeatByEventHeatNumberAsync(GetSwimHeatByEventHeatNumberInfo request)
    {
        return ExecuteAsync<SwimHeat>(() => _connection.InvokeAsync<SwimHeat>("GetSwimHeatByEventHeatNumberAsync", request, CancellationToken), nameof(GetSwimHeatByEventHeatNumberAsync));
    }

    /// <summary>
    /// Get swim heat for session last completed async.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>SwimHeat?, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<SwimHeat> GetSwimHeatForSessionLastCompletedAsync(GetLastCompletedSwimHeatInfo request)
    {
        return ExecuteAsync<SwimHeat>(() => _connection.InvokeAsync<SwimHeat>("GetSwimHeatForSessionLastCompletedAsync", request, CancellationToken), nameof(GetSwimHeatForSessionLastCompletedAsync));
    }

    /// <summary>
    /// Get swim heat id by race number async.
    /// </summary>
    /// <param name="sessionId"></param>
    /// <param name="raceNumber"></param>
    /// <returns>int, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<int> GetSwimHeatIdByRaceNumberAsync(int sessionId, int raceNumber)
    {
        return ExecuteAsync<int>(() => _connection.InvokeAsync<int>("GetSwimHeatIdByRaceNumberAsync", sessionId, raceNumber, CancellationToken), nameof(GetSwimHeatIdByRaceNumberAsync));
    }

    /// <summary>
    /// Get swim heats for event.
    /// </summary>
    /// <param name="eventId"></param>
    /// <param name="includes"></param>
    /// <returns>IEnumerable&lt;SwimHeat&gt;, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<IEnumerable<SwimHeat>> GetSwimHeatsForEventAsync(int eventId, params string[] includes)
    {
        return ExecuteAsync<IEnumerable<SwimHeat>>(() => _connection.InvokeAsync<IEnumerable<SwimHeat>>("GetSwimHeatsForEventAsync", eventId, includes, CancellationToken), nameof(GetSwimHeatsForEventAsync));
    }

    /// <summary>
    /// Get swim meet async.
    /// </summary>
    /// <param name="swimMeetId"></param>
    /// <param name="includes"></param>
    /// <returns>SwimMeet, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<SwimMeet> GetSwimMeetAsync(int swimMeetId, params string[] includes)
    {
        return ExecuteAsync<SwimMeet>(() => _connection.InvokeAsync<SwimMeet>("GetSwimMeetAsync", swimMeetId, includes, CancellationToken), nameof(GetSwimMeetAsync));
    }

    /// <summary>
    /// Get team async.
    /// </summary>
    /// <param name="teamId"></param>
    /// <param name="includes"></param>
    /// <returns>Team, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<Team> GetTeamAsync(int teamId, params string[] includes)
    {
        return ExecuteAsync<Team>(() => _connection.InvokeAsync<Team>("GetTeamAsync", teamId, includes, CancellationToken), nameof(GetTeamAsync));
    }

    /// <summary>
    /// Get teams for meet.
    /// </summary>
    /// <param name="meetId"></param>
    /// <param name="includes"></param>
    /// <returns>List&lt;Team&gt;, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<List<Team>> GetTeamsForMeetAsync(int meetId, params string[] includes)
    {
        return ExecuteAsync<List<Team>>(() => _connection.InvokeAsync<List<Team>>("GetTeamsForMeetAsync", meetId, includes, CancellationToken), nameof(GetTeamsForMeetAsync));
    }

    /// <summary>
    /// Remove athlete async.
    /// </summary>
    /// <param name="athleteId"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task RemoveAthleteAsync(int athleteId)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("RemoveAthleteAsync", athleteId, CancellationToken), nameof(RemoveAthleteAsync));
    }

    /// <summary>
    /// Remove record time async.
    /// </summary>
    /// <param name="recordTimeId"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task RemoveRecordTimeAsync(int recordTimeId)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("RemoveRecordTimeAsync", recordTimeId, CancellationToken), nameof(RemoveRecordTimeAsync));
    }

    /// <summary>
    /// Remove session async.
    /// </summary>
    /// <param name="sessionId"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task RemoveSessionAsync(int sessionId)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("RemoveSessionAsync", sessionId, CancellationToken), nameof(RemoveSessionAsync));
    }

    /// <summary>
    /// Remove swim event async.
    /// </summary>
    /// <param name="swimEventId"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task RemoveSwimEventAsync(int swimEventId)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("RemoveSwimEventAsync", swimEventId, CancellationToken), nameof(RemoveSwimEventAsync));
    }

    /// <summary>
    /// Remove swim meet async.
    /// </summary>
    /// <param name="meetId"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task RemoveSwimMeetAsync(int meetId)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("RemoveSwimMeetAsync", meetId, CancellationToken), nameof(RemoveSwimMeetAsync));
    }

    /// <summary>
    /// Remove team async.
    /// </summary>
    /// <param name="teamId"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task RemoveTeamAsync(int teamId)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("RemoveTeamAsync", teamId, CancellationToken), nameof(RemoveTeamAsync));
    }

    /// <summary>
    /// Set backstroke start reaction async.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task SetBackstrokeStartReactionAsync(SetBackstrokeStartReactionInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("SetBackstrokeStartReactionAsync", request, CancellationToken), nameof(SetBackstrokeStartReactionAsync));
    }

    /// <summary>
    /// Set event heat home guest swap state async.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task SetEventHeatHomeGuestSwapStateAsync(SetEventHeatHomeGuestSwapStateInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("SetEventHeatHomeGuestSwapStateAsync", request, CancellationToken), nameof(SetEventHeatHomeGuestSwapStateAsync));
    }

    /// <summary>
    /// Set false start async.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task SetFalseStartAsync(SetFalseStartInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("SetFalseStartAsync", request, CancellationToken), nameof(SetFalseStartAsync));
    }

    /// <summary>
    /// Set settings as defaults async.
    /// </summary>
    /// <param name="settings"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task SetSettingsAsDefaultsAsync(SwimmingSettings settings)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("SetSettingsAsDefaultsAsync", settings, CancellationToken), nameof(SetSettingsAsDefaultsAsync));
    }

    /// <summary>
    /// Set swim meet archive async.
    /// </summary>
    /// <param name="meetId"></param>
    /// <param name="isArchived"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task SetSwimMeetArchiveAsync(int meetId, bool isArchived)
    {
        // Typed as a SwimMeet call to match the server's return value, which is then discarded.
        return ExecuteAsync<SwimMeet>(() => _connection.InvokeAsync<SwimMeet>("SetSwimMeetArchiveAsync", meetId, isArchived, CancellationToken), nameof(SetSwimMeetArchiveAsync));
    }

    /// <summary>
    /// Update athlete async.
    /// </summary>
    /// <param name="athlete"></param>
    /// <returns>Athlete, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<Athlete> UpdateAthleteAsync(Athlete athlete)
    {
        return ExecuteAsync<Athlete>(() => _connection.InvokeAsync<Athlete>("UpdateAthleteAsync", athlete, CancellationToken), nameof(UpdateAthleteAsync));
    }

    /// <summary>
    /// Update events sequence for session async.
    /// </summary>
    /// <param name="request"></param>
    /// <param name="contextItems"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task UpdateEventsSequenceForSessionAsync(UpdateEventsSequenceForSessionInfo request, IDictionary<object, object> contextItems = null)
    {
        // A null contextItems is sent as null.
        return ExecuteAsync(() => _connection.InvokeAsync("UpdateEventsSequenceForSessionAsync", request, contextItems, CancellationToken), nameof(UpdateEventsSequenceForSessionAsync));
    }

    /// <summary>
    /// Update race lane backup discards async.
    /// </summary>
    /// <param name="info"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task UpdateRaceLaneBackupDiscardsAsync(UpdateRaceLaneBackupDiscardsInfo info)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("UpdateRaceLaneBackupDiscardsAsync", info, CancellationToken), nameof(UpdateRaceLaneBackupDiscardsAsync));
    }

    /// <summary>
    /// Update race lane split time async.
    /// </summary>
    /// <param name="info"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task UpdateRaceLaneSplitTimeAsync(UpdateRaceLaneSplitTimeInfo info)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("UpdateRaceLaneSplitTimeAsync", info, CancellationToken), nameof(UpdateRaceLaneSplitTimeAsync));
    }

    /// <summary>
    /// Update race lane time async.
    /// </summary>
    /// <param name="info"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task UpdateRaceLaneTimeAsync(UpdateRaceLaneTimeInfo info)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("UpdateRaceLaneTimeAsync", info, CancellationToken), nameof(UpdateRaceLaneTimeAsync));
    }

    /// <summary>
    /// Update race place adjustment flag async.
    /// </summary>
    /// <param name="info"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task UpdateRacePlaceAdjustmentFlagAsync(UpdateRaceLanePlaceAdjustmentInfo info)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("UpdateRacePlaceAdjustmentFlagAsync", info, CancellationToken), nameof(UpdateRacePlaceAdjustmentFlagAsync));
    }

    /// <summary>
    /// Update race promote backup async.
    /// </summary>
    /// <param name="info"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task UpdateRacePromoteBackupAsync(UpdateRacePromoteBackupInfo info)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("UpdateRacePromoteBackupAsync", info, CancellationToken), nameof(UpdateRacePromoteBackupAsync));
    }

    /// <summary>
    /// Update race restore original pad async.
    /// </summary>
    /// <param name="info"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task UpdateRaceRestoreOriginalPadAsync(UpdateRaceRestoreOriginalPadInfo info)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("UpdateRaceRestoreOriginalPadAsync", info, CancellationToken), nameof(UpdateRaceRestoreOriginalPadAsync));
    }

    /// <summary>
    /// Update record tags async.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task UpdateRecordTagsAsync(UpdateRecordTagsInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("UpdateRecordTagsAsync", request, CancellationToken), nameof(UpdateRecordTagsAsync));
    }

    /// <summary>
    /// Update record time async.
    /// </summary>
    /// <param name="recordTime"></param>
    /// <returns>RecordTime?, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<RecordTime> UpdateRecordTimeAsync(RecordTime recordTime)
    {
        return ExecuteAsync<RecordTime>(() => _connection.InvokeAsync<RecordTime>("UpdateRecordTimeAsync", recordTime, CancellationToken), nameof(UpdateRecordTimeAsync));
    }

    /// <summary>
    /// Update scoreboard mapping async.
    /// </summary>
    /// <param name="mapping"></param>
    /// <returns>ScoreboardMapping?, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<ScoreboardMapping> UpdateScoreboardMappingAsync(ScoreboardMapping mapping)
    {
        return ExecuteAsync<ScoreboardMapping>(() => _connection.InvokeAsync<ScoreboardMapping>("UpdateScoreboardMappingAsync", mapping, CancellationToken), nameof(UpdateScoreboardMappingAsync));
    }

    /// <summary>
    /// Update session async.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Session, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<Session> UpdateSessionAsync(UpdateSessionInfo request)
    {
        return ExecuteAsync<Session>(() => _connection.InvokeAsync<Session>("UpdateSessionAsync", request, CancellationToken), nameof(UpdateSessionAsync));
    }

    /// <summary>
    /// Update session settings async.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>SessionSpecificSettings?, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<SessionSpecificSettings> UpdateSessionSettingsAsync(UpdateSessionSettingsInfo request)
    {
        return ExecuteAsync<SessionSpecificSettings>(() => _connection.InvokeAsync<SessionSpecificSettings>("UpdateSessionSettingsAsync", request, CancellationToken), nameof(UpdateSessionSettingsAsync));
    }

    /// <summary>
    /// Update start list async.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task UpdateStartListAsync(UpdateStartListInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("UpdateStartListAsync", request, CancellationToken), nameof(UpdateStartListAsync));
    }

    /// <summary>
    /// Update start lists async.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task UpdateStartListsAsync(UpdateStartListsInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("UpdateStartListsAsync", request, CancellationToken), nameof(UpdateStartListsAsync));
    }

    /// <summary>
    /// Update swim event async.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>SwimEvent, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<SwimEvent> UpdateSwimEventAsync(UpdateSwimEventInfo request)
    {
        return ExecuteAsync<SwimEvent>(() => _connection.InvokeAsync<SwimEvent>("UpdateSwimEventAsync", request, CancellationToken), nameof(UpdateSwimEventAsync));
    }

    /// <summary>
    /// Update swim meet async.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>SwimMeet, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<SwimMeet> UpdateSwimMeetAsync(UpdateSwimMeetInfo request)
    {
        return ExecuteAsync<SwimMeet>(() => _connection.InvokeAsync<SwimMeet>("UpdateSwimMeetAsync", request, CancellationToken), nameof(UpdateSwimMeetAsync));
    }

    /// <summary>
    /// Update swimming settings async.
    /// </summary>
    /// <param name="settings"></param>
    /// <returns>SwimmingSettings?, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<SwimmingSettings> UpdateSwimmingSettingsAsync(SwimmingSettings settings)
    {
        return ExecuteAsync<SwimmingSettings>(() => _connection.InvokeAsync<SwimmingSettings>("UpdateSwimmingSettingsAsync", settings, CancellationToken), nameof(UpdateSwimmingSettingsAsync));
    }

    /// <summary>
    /// Update team async.
    /// </summary>
    /// <param name="team"></param>
    /// <returns>Team, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<Team> UpdateTeamAsync(Team team)
    {
        return ExecuteAsync<Team>(() => _connection.InvokeAsync<Team>("UpdateTeamAsync", team, CancellationToken), nameof(UpdateTeamAsync));
    }

    #endregion

    #region Real Time Hub Functions

    /// <summary>
    /// Activate course async.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task ActivateCourseAsync(ActivateCourseInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("ActivateCourseAsync", request, CancellationToken), nameof(ActivateCourseAsync));
    }

    /// <summary>
    /// Activate lane mapping async.
    /// </summary>
    /// <param name="request"></param>
    /// <exception cref="Exception"></exception>
    public Task<bool> ActivateLaneMappingAsync(ActivateLaneMappingInfo request)
    {
        return ExecuteAsync<bool>(() => _connection.InvokeAsync<bool>("ActivateLaneMappingAsync", request, CancellationToken), nameof(ActivateLaneMappingAsync));
    }

    /// <summary>
    /// Change current race distance.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task ChangeCurrentRaceDistanceAsync(ChangeCurrentRaceDistanceInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("ChangeCurrentRaceDistanceAsync", request, CancellationToken), nameof(ChangeCurrentRaceDistanceAsync));
    }

    /// <summary>
    /// Change current race options.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task ChangeCurrentRaceOptionsAsync(ChangeCurrentRaceOptionsInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("ChangeCurrentRaceOptionsAsync", request, CancellationToken), nameof(ChangeCurrentRaceOptionsAsync));
    }

    /// <summary>
    /// Clear adc lane async.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task ClearAdcLaneAsync(ClearAdcLaneInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("ClearAdcLaneAsync", request, CancellationToken), nameof(ClearAdcLaneAsync));
    }

    /// <summary>
    /// Clear adc lane device async.
    /// </summary>
    /// <param name="info"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task ClearAdcLaneDeviceAsync(ClearAdcLaneDeviceInfo info)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("ClearAdcLaneDeviceAsync", info, CancellationToken), nameof(ClearAdcLaneDeviceAsync));
    }

    /// <summary>
    /// Clear adc lane type async.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task ClearAdcLaneTypeAsync(ClearAdcLaneTypeInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("ClearAdcLaneTypeAsync", request, CancellationToken), nameof(ClearAdcLaneTypeAsync));
    }

    /// <summary>
    /// Clear lanes.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task ClearLanesAsync(ClearLanesInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("ClearLanesAsync", request, CancellationToken), nameof(ClearLanesAsync));
    }

    /// <summary>
    /// Create event async.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>SwimEvent, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<SwimEvent> CreateEventAsync(CreateEventInfo request)
    {
        return ExecuteAsync<SwimEvent>(() => _connection.InvokeAsync<SwimEvent>("CreateEventAsync", request, CancellationToken), nameof(CreateEventAsync));
    }

    /// <summary>
    /// Current course promote lane calculated backup time.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task CurrentCoursePromoteLaneCalculatedBackupTimeAsync(CurrentPromoteLaneCalculatedBackupTimeInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("CurrentCoursePromoteLaneCalculatedBackupTimeAsync", request, CancellationToken), nameof(CurrentCoursePromoteLaneCalculatedBackupTimeAsync));
    }

    /// <summary>
    /// Current course replay log.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task CurrentCourseReplayLogAsync(CurrentCourseReplayLogInfo request)
    {
        // SendAsync does not wait for the server to run the method. It completes once the message
        // is sent, and there is no result or server exception.
        return ExecuteAsync(() => _connection.SendAsync("CurrentCourseReplayLogAsync", request, CancellationToken), nameof(CurrentCourseReplayLogAsync));
    }

    /// <summary>
    /// Current course request reset.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task CurrentCourseRequestResetAsync(CurrentCourseRequestResetInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("CurrentCourseRequestResetAsync", request, CancellationToken), nameof(CurrentCourseRequestResetAsync));
    }

    /// <summary>
    /// Current course restore lane original pad time.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task CurrentCourseRestoreLaneOriginalPadTimeAsync(CurrentCourseRestoreLaneOriginalPadTimeInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("CurrentCourseRestoreLaneOriginalPadTimeAsync", request, CancellationToken), nameof(CurrentCourseRestoreLaneOriginalPadTimeAsync));
    }

    /// <summary>
    /// Use this action to post times by lane using current parameters
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task CurrentEventHeatPostByLaneAsync(CurrentEventHeatPostByLaneInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("CurrentEventHeatPostByLaneAsync", request, CancellationToken), nameof(CurrentEventHeatPostByLaneAsync));
    }

    /// <summary>
    /// Use this action to post times by place using current parameters
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task CurrentEventHeatPostByPlaceAsync(CurrentEventHeatPostByPlaceInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("CurrentEventHeatPostByPlaceAsync", request, CancellationToken), nameof(CurrentEventHeatPostByPlaceAsync));
    }

    /// <summary>
    /// Current manual start async.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task CurrentManualStartAsync(CurrentCourseManualStartInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("CurrentManualStartAsync", request, CancellationToken), nameof(CurrentManualStartAsync));
    }

    /// <summary>
    /// Deactivate course async.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task DeactivateCourseAsync(DeactivateCourseInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("DeactivateCourseAsync", request, CancellationToken), nameof(DeactivateCourseAsync));
    }

    /// <summary>
    /// Starts the hex download to speedlight for the desired segemnt, should leave the speedlight in test mode
    /// </summary>
    /// <param name="segmentId"></param>
    /// <returns>SpeedlghtTestResultsInfo, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<SpeedlghtTestResultsInfo> FlashSpeedlightSegmentAsync(byte segmentId)
    {
        return ExecuteAsync<SpeedlghtTestResultsInfo>(() => _connection.InvokeAsync<SpeedlghtTestResultsInfo>("FlashSpeedlightSegmentAsync", segmentId, CancellationToken), nameof(FlashSpeedlightSegmentAsync));
    }

    /// <summary>
    /// Get course number assignment async.
    /// </summary>
    /// <returns>int, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<int> GetCourseNumberAssignmentAsync()
    {
        return ExecuteAsync<int>(() => _connection.InvokeAsync<int>("GetCourseNumberAssignmentAsync", CancellationToken), nameof(GetCourseNumberAssignmentAsync));
    }

    /// <summary>
    /// Get current event heat.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>EventHeatInfo</returns>
    /// <exception cref="Exception"></exception>
    public Task<EventHeatInfo?> GetCurrentEventHeatAsync(GetCurrentEventHeatInfo request)
    {
        return ExecuteAsync<EventHeatInfo?>(() => _connection.InvokeAsync<EventHeatInfo?>("GetCurrentEventHeatAsync", request, CancellationToken), nameof(GetCurrentEventHeatAsync));
    }

    /// <summary>
    /// Get current lane data async.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Lane?, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<Lane> GetCurrentLaneDataAsync(GetCurrentLaneDataInfo request)
    {
        return ExecuteAsync<Lane>(() => _connection.InvokeAsync<Lane>("GetCurrentLaneDataAsync", request, CancellationToken), nameof(GetCurrentLaneDataAsync));
    }

    /// <summary>
    /// Get current serial course config async.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>int, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<int> GetCurrentSerialCourseConfigAsync(GetCurrentCourseSerialCourseConfigInfo request)
    {
        return ExecuteAsync<int>(() => _connection.InvokeAsync<int>("GetCurrentSerialCourseConfigAsync", request, CancellationToken), nameof(GetCurrentSerialCourseConfigAsync));
    }

    /// <summary>
    /// Get current start reactions async.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>IEnumerable&lt;StartReaction&gt;, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<IEnumerable<StartReaction>> GetCurrentStartReactionsAsync(GetCurrentStartReactionsInfo request)
    {
        return ExecuteAsync<IEnumerable<StartReaction>>(() => _connection.InvokeAsync<IEnumerable<StartReaction>>("GetCurrentStartReactionsAsync", request, CancellationToken), nameof(GetCurrentStartReactionsAsync));
    }

    /// <summary>
    /// Get current swim event async.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>SwimEvent, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<SwimEvent> GetCurrentSwimEventAsync(GetCurrentSwimEventInfo request)
    {
        return ExecuteAsync<SwimEvent>(() => _connection.InvokeAsync<SwimEvent>("GetCurrentSwimEventAsync", request, CancellationToken), nameof(GetCurrentSwimEventAsync));
    }

    /// <summary>
    /// Get current swim heat async.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>SwimHeat, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<SwimHeat> GetCurrentSwimHeatAsync(GetCurrentSwimHeatInfo request)
    {
        return ExecuteAsync< SwimHeat>(() => _connection.InvokeAsync< SwimHeat>("GetCurrentSwimHeatAsync", request, CancellationToken), nameof(GetCurrentSwimHeatAsync));
    }

    /// <summary>
    /// Get current swim heat status data async.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>IEnumerable&lt;ServerLaneStatus&gt;, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<IEnumerable<ServerLaneStatus>> GetCurrentSwimHeatStatusAsync(GetCurrentSwimHeatStatusInfo request)
    {
        return ExecuteAsync<IEnumerable<ServerLaneStatus>>(() => _connection.InvokeAsync<IEnumerable<ServerLaneStatus>>("GetCurrentSwimHeatStatusAsync", request, CancellationToken), nameof(GetCurrentSwimHeatStatusAsync));
    }

    /// <summary>
    /// Get factory defaults async.
    /// </summary>
    /// <returns>SwimmingSettings?, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<SwimmingSettings> GetFactoryDefaultsAsync()
    {
        return  ExecuteAsync<SwimmingSettings>(() => _connection.InvokeAsync<SwimmingSettings>("GetFactoryDefaultsAsync", CancellationToken), nameof(GetFactoryDefaultsAsync));
    }

    public Task<List<HardwareVersionInfo>?> GetHardwareVersionsAsync()
    {
        return ExecuteAsync<List<HardwareVersionInfo>?>(() => _connection.InvokeAsync<List<HardwareVersionInfo>?>("GetHardwareVersionsAsync", CancellationToken), nameof(GetHardwareVersionsAsync));
    }

    /// <summary>
    /// Get lane detection status async.
    /// </summary>
    /// <param name="courseId"></param>
    /// <returns>IEnumerable&lt;OtherModels.LaneInputDetectionStatus&gt;, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<IEnumerable<LaneInputDetectionStatus>> GetLaneDetectionStatusAsync(int courseId)
    {
       return ExecuteAsync<IEnumerable<LaneInputDetectionStatus>>(() => _connection.InvokeAsync<IEnumerable<LaneInputDetectionStatus>>("GetLaneDetectionStatusAsync", courseId, CancellationToken), nameof(GetLaneDetectionStatusAsync));
    }

    /// <summary>
    /// Get the raw log for the event/heat specified, should be DataPackets that are Ascii Text
    /// </summary>
    /// <param name="request"></param>
    /// <param name="ct"></param>
    /// <returns>IAsyncEnumerable&lt;DataPacket&gt;?, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public IAsyncEnumerable<DataPacket> GetRawLogForEventHeatAsync(GetRawLogForEventHeatInfo request, CancellationToken ct)
    {
        return _connection.StreamAsync<DataPacket>("GetRawLogForEventHeatAsync", request, ct);
    }

    /// <summary>
    /// Get timer voltages async.
    /// </summary>
    /// <returns>GetTimerVoltagesAsyncResponseInfo?, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<GetTimerVoltagesAsyncResponseInfo> GetTimerVoltagesAsync()
    {
        return ExecuteAsync<GetTimerVoltagesAsyncResponseInfo>(() => _connection.InvokeAsync<GetTimerVoltagesAsyncResponseInfo>("GetTimerVoltagesAsync", CancellationToken), nameof(GetTimerVoltagesAsync));
    }

    /// <summary>
    /// Get user defaults async.
    /// </summary>
    /// <returns>SwimmingSettings?, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<SwimmingSettings> GetUserDefaultsAsync()
    {
         return ExecuteAsync<SwimmingSettings>(() => _connection.InvokeAsync<SwimmingSettings>("GetUserDefaultsAsync", CancellationToken), nameof(GetUserDefaultsAsync));
    }

    /// <summary>
    /// Post by lane for heat.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task PostByLaneForHeatAsync(PostByLaneForHeatInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("PostByLaneForHeatAsync", request, CancellationToken), nameof(PostByLaneForHeatAsync));
    }

    /// <summary>
    /// Post by place for heat.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task PostByPlaceForHeatAsync(PostByPlaceForHeatInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("PostByPlaceForHeatAsync", request, CancellationToken), nameof(PostByPlaceForHeatAsync));
    }

    /// <summary>
    /// Refresh start node plug states async.
    /// </summary>
    /// <param name="courseId"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task RefreshStartNodePlugStatesAsync(int courseId)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("RefreshStartNodePlugStatesAsync", courseId, CancellationToken), nameof(RefreshStartNodePlugStatesAsync));
    }

    /// <summary>
    /// Register control for course async.
    /// </summary>
    /// <param name="request"></param>
    /// <exception cref="Exception"></exception>
    public Task<bool> RegisterControlForCourseAsync(RegisterControlForCourseInfo request)
    {
        return ExecuteAsync<bool>(() => _connection.InvokeAsync<bool>("RegisterControlForCourseAsync", request, CancellationToken), nameof(RegisterControlForCourseAsync));
    }

    /// <summary>
    /// Remove rjp time async.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task RemoveRjpTimeAsync(RemoveRjpTimeInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("RemoveRjpTimeAsync", request, CancellationToken), nameof(RemoveRjpTimeAsync));
    }

    /// <summary>
    /// Replay full log async.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task ReplayFullLogAsync(ReplayLogInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("ReplayFullLogAsync", request, CancellationToken), nameof(ReplayFullLogAsync));
    }

    /// <summary>
    /// Replay log async.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task ReplayLogAsync(ReplayLogInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("ReplayLogAsync", request, CancellationToken), nameof(ReplayLogAsync));
    }

    /// <summary>
    /// Request complete results.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task RequestCompleteResultsAsync(CompleteResultsUpdatedEventInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("RequestCompleteResultsAsync", request, CancellationToken), nameof(RequestCompleteResultsAsync));
    }

    /// <summary>
    /// Requests node temperature, voltage and moisture values
    /// </summary>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task RequestNodeTempVoltageMoistureAsync()
    {
        return ExecuteAsync(() => _connection.InvokeAsync("RequestNodeTempVoltageMoistureAsync", CancellationToken), nameof(RequestNodeTempVoltageMoistureAsync));
    }

    /// <summary>
    /// Request team scores.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task RequestTeamScoresAsync(TeamScoresUpdatedEventInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("RequestTeamScoresAsync", request, CancellationToken), nameof(RequestTeamScoresAsync));
    }

    /// <summary>
    /// Request timer voltages async.
    /// </summary>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task RequestTimerVoltagesAsync()
    {
        return ExecuteAsync(() => _connection.InvokeAsync("RequestTimerVoltagesAsync", CancellationToken), nameof(RequestTimerVoltagesAsync));
    }

    /// <summary>
    /// Set current event heat.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task SetCurrentEventHeatAsync(SetCurrentEventHeatInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("SetCurrentEventHeatAsync", request, CancellationToken), nameof(SetCurrentEventHeatAsync));
    }

    /// <summary>
    /// The clock offset is measured before the session changes, so RaceStarted times in the new
    /// session are already adjusted.
    /// </summary>
    public async Task SetCurrentSessionAsync(SetCurrentSessionInfo request)
    {
        // Makes five time-of-day calls first. While disconnected those return default values, and
        // the offset is computed from them.
        await EstablishTimeOfDayOffset();

        await ExecuteAsync(() => _connection.InvokeAsync("SetCurrentSessionAsync", request, CancellationToken), nameof(SetCurrentSessionAsync));
    }

    /// <summary>
    /// Set lane backup button time async.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task SetLaneBackupButtonTimeAsync(SetLaneBackupButtonTimeInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("SetLaneBackupButtonTimeAsync", request, CancellationToken), nameof(SetLaneBackupButtonTimeAsync));
    }

    /// <summary>
    /// Set lane discard backup async.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task SetLaneDiscardBackupAsync(SetLaneDiscardBackupEventInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("SetLaneDiscardBackupAsync", request, CancellationToken), nameof(SetLaneDiscardBackupAsync));
    }

    /// <summary>
    /// Set lane finish arm async.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task SetLaneFinishArmAsync(SetLaneFinishArmInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("SetLaneFinishArmAsync", request, CancellationToken), nameof(SetLaneFinishArmAsync));
    }

    /// <summary>
    /// Set lane finish time async.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task SetLaneFinishTimeAsync(SetLaneFinishTimeInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("SetLaneFinishTimeAsync", request, CancellationToken), nameof(SetLaneFinishTimeAsync));
    }

    /// <summary>
    /// Set SetLaneMinusTouchAsync.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>int, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<int> SetLaneMinusTouchAsync(SetLaneMinusTouchInfo request)
    {
        return ExecuteAsync<int>(() => _connection.InvokeAsync<int>("SetLaneMinusTouchAsync", request, CancellationToken), nameof(SetLaneMinusTouchAsync));
    }

    /// <summary>
    /// Set lane on off async.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task SetLaneOnOffAsync(SetLaneOnOffInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("SetLaneOnOffAsync", request, CancellationToken), nameof(SetLaneOnOffAsync));
    }

    /// <summary>
    /// Set lane place adjustment flag async.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task SetLanePlaceAdjustmentFlagAsync(LanePlaceAdjustmentEventInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("SetLanePlaceAdjustmentFlagAsync", request, CancellationToken), nameof(SetLanePlaceAdjustmentFlagAsync));
    }

    /// <summary>
    /// Set SetLanePlusTouchAsync.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task SetLanePlusTouchAsync(SetLanePlusTouchInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("SetLanePlusTouchAsync", request, CancellationToken), nameof(SetLanePlusTouchAsync));
    }

    /// <summary>
    /// Set lane race distance.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task SetLaneRaceDistance(LaneRaceDistanceChangedEventInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("SetLaneRaceDistance", request, CancellationToken), nameof(SetLaneRaceDistance));
    }

    /// <summary>
    /// Set SetLaneSplitArmAsync.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task SetLaneSplitArmAsync(SetLaneSplitArmInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("SetLaneSplitArmAsync", request, CancellationToken), nameof(SetLaneSplitArmAsync));
    }

    /// <summary>
    /// Set scoreboard display mode async.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task SetScoreboardDisplayModeAsync(ScoreboardDisplayModeInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("SetScoreboardDisplayModeAsync", request, CancellationToken), nameof(SetScoreboardDisplayModeAsync));
    }

    /// <summary>
    /// Set scoreboard self test mode async.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task SetScoreboardSelfTestModeAsync(ScoreboardSelfTestModeInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("SetScoreboardSelfTestModeAsync", request, CancellationToken), nameof(SetScoreboardSelfTestModeAsync));
    }

    /// <summary>
    /// Set serial course config async.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>bool, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<bool> SetSerialCourseConfigAsync(SerialCourseConfigInfo request)
    {
        return ExecuteAsync<bool>(() => _connection.InvokeAsync<bool>("SetSerialCourseConfigAsync", request, CancellationToken), nameof(SetSerialCourseConfigAsync));
    }

    /// <summary>
    /// Set team scores.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task SetTeamScoresAsync(TeamScoresInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("SetTeamScoresAsync", request, CancellationToken), nameof(SetTeamScoresAsync));
    }

    /// <summary>
    /// Set wireless scoreboard rssi mode async.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task SetWirelessScoreboardRssiModeAsync(WirelessScoreboardRssiModeInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("SetWirelessScoreboardRssiModeAsync", request, CancellationToken), nameof(SetWirelessScoreboardRssiModeAsync));
    }

    /// <summary>
    /// Show defs on scoreboard.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task ShowDefsOnScoreboardAsync(ShowDefsOnScoreboardInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("ShowDefsOnScoreboardAsync", request, CancellationToken), nameof(ShowDefsOnScoreboardAsync));
    }

    /// <summary>
    /// Simulator inject event async.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task SimulatorInjectEventAsync(SimulatorInjectEventInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("SimulatorInjectEventAsync", request, CancellationToken), nameof(SimulatorInjectEventAsync));
    }

    /// <summary>
    /// Simulator inject start async.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task SimulatorInjectStartAsync(SimulatorInjectStartInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("SimulatorInjectStartAsync", request, CancellationToken), nameof(SimulatorInjectStartAsync));
    }

    /// <summary>
    /// Start step response async.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>int, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task<int> StartStepResponseAsync(StartStepResponseInfo request)
    {
        return ExecuteAsync<int>(() => _connection.InvokeAsync<int>("StartStepResponseAsync", request, CancellationToken), nameof(StartStepResponseAsync));
    }

    /// <summary>
    /// Update complete results async.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task UpdateCompleteResultsAsync(CompleteResultsUpdatedEventInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("UpdateCompleteResultsAsync", request, CancellationToken), nameof(UpdateCompleteResultsAsync));
    }

    /// <summary>
    /// Update current race start time.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task UpdateCurrentRaceStartTimeAsync(UpdateRaceStartTimeInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("UpdateCurrentRaceStartTimeAsync", request, CancellationToken), nameof(UpdateCurrentRaceStartTimeAsync));
    }

    /// <summary>
    /// Update current race start time wrong end async.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task UpdateCurrentRaceStartTimeWrongEndAsync(UpdateRaceStartTimeInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("UpdateCurrentRaceStartTimeWrongEndAsync", request, CancellationToken), nameof(UpdateCurrentRaceStartTimeWrongEndAsync));
    }

    /// <summary>
    /// Update team scores.
    /// </summary>
    /// <param name="request"></param>
    /// <returns>Task, RemoteTimer</returns>
    /// <exception cref="Exception"></exception>
    public Task UpdateTeamScoresAsync(TeamScoresUpdatedEventInfo request)
    {
        return ExecuteAsync(() => _connection.InvokeAsync("UpdateTeamScoresAsync", request, CancellationToken), nameof(UpdateTeamScoresAsync));
    }

    #endregion
}
