/*
 * Stands in for a timer at a given IP address without ever talking to it. Each ITimerClient member
 * only writes a warning through the logger and hands back a completed task or a fixed value. The
 * constructor's address is the only state kept, and nothing changes after construction. So the
 * connection flags stay false or Disconnected, and query results are null, false, default, Unknown
 * or -1. No call depends on another, so no call order is needed, and CanConnect is always false
 * here, which marks this client apart.
 */
using System.Collections.Generic;
using System.Net;
using Microsoft.Extensions.Logging;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Extensions;
using LanviTia.Gen7.Swimming.Common.Interfaces;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using LanviTia.Gen7.Swimming.Common.SemVer;
using LanviTia.Gen7.Swimming.Common.Settings;
using LanviTia.Gen7.Swimming.WpfCommon.Interfaces;
using PowerStateChangedEventInfo = LanviTia.Gen7.Swimming.Common.PowerStateChangedEventInfo;
using SerialConnectionInfo = LanviTia.Gen7.Swimming.Common.SerialConnectionInfo;
using ShutdownTimerRequest = LanviTia.Gen7.Swimming.Common.ShutdownTimerRequest;
using StartServerUpdateInfo = LanviTia.Gen7.Swimming.Common.StartServerUpdateInfo;
using SyncTimeOfDayToServerInfo = LanviTia.Gen7.Swimming.Common.SyncTimeOfDayToServerInfo;
using UnlockIh232Info = LanviTia.Gen7.Swimming.Common.UnlockIh232Info;
using UploadPackageInfo = LanviTia.Gen7.Swimming.Common.UploadPackageInfo;

namespace LanviTia.Gen7.Swimming.WpfCommon.TimerClients;

/// <summary>
/// Every interface member completes synchronously, none throws, and no member reads the
/// cancellation tokens it is given.
/// </summary>
public class DefaultTimerClient : ITimerClient
{
    /// <summary>
    /// Receives the warning that every member writes through LogWarningWithCallerName, so any call
    /// that reaches this client leaves a log entry.
    /// </summary>
    private readonly ILogger<DefaultTimerClient> _logger;

    /// <summary>
    /// Keeps the address so Address still reports which timer the object stands for, even though it
    /// never connects; neither argument is checked for null.
    /// </summary>
    public DefaultTimerClient(IPAddress address, ILogger<DefaultTimerClient> logger)
    {
        _logger = logger;
        Address = address;
    }

    /// <summary>
    /// Nothing is owned, so disposal has nothing to release and finishes at once after the warning.
    /// </summary>
    public ValueTask DisposeAsync()
    {
        _logger.LogWarningWithCallerName("Function should never be called");
        return ValueTask.CompletedTask;
    }

    public IPAddress Address { get; }
    /// <summary>
    /// ServerInfo is a get-only property that is never assigned, so it stays null and CanConnect is
    /// always false.
    /// </summary>
    public bool CanConnect => ServerInfo != null;
    /// <summary>
    /// This value is fixed, so reading it never reflects a connect or disconnect call.
    /// </summary>
    public ServerCommState CommState => ServerCommState.Disconnected;

    /// <summary>
    /// Reports failure with false rather than throwing; the token is ignored, so cancelling has no
    /// effect.
    /// </summary>
    public Task<bool> ConnectAsync(CancellationToken token = default)
    {
        _logger.LogWarningWithCallerName("Function should never be called");
        return Task.FromResult(false);
    }

    /// <summary>
    /// Completes with a Task&lt;bool&gt; handed back as a plain Task, so callers awaiting it see
    /// only completion and never the false value.
    /// </summary>
    public Task DisconnectAsync(CancellationToken token = default)
    {
        _logger.LogWarningWithCallerName("Function should never be called");
        return Task.FromResult(false);
    }

    /// <summary>
    /// Initialized to false and get-only, so ConnectAsync can never make it true.
    /// </summary>
    public bool IsConnected { get; } = false;
    public ServerInfo? ServerInfo { get; }

    /// <summary>
    /// Does not fill VersionMismatches, which stays null after this call.
    /// </summary>
    public Task SetVersionMismatches(CancellationToken ct = default)
    {
        _logger.LogWarningWithCallerName("Function should never be called");
        return Task.CompletedTask;
    }

    /// <summary>
    /// Never assigned, so it is null rather than an empty sequence, and callers must check it
    /// before enumerating.
    /// </summary>
    public IEnumerable<VersionMismatch>? VersionMismatches { get; }

    public Task CycleMmPortAsync()
    {
        _logger.LogWarningWithCallerName("Function should never be called");
        return Task.CompletedTask;
    }

    public Task<IEnumerable<CourseMappingDto>?> GetAllSerialCourseConfigsAsync()
    {
        _logger.LogWarningWithCallerName("Function should never be called");
        return Task.FromResult<IEnumerable<CourseMappingDto>?>(null);
    }

    public Task<IEnumerable<Gen7SerialSegment>?> GetAllSerialSegmentsAsync()
    {
        _logger.LogWarningWithCallerName("Function should never be called");
        return Task.FromResult<IEnumerable<Gen7SerialSegment>?>(null);
    }

    /// <summary>
    /// The result is a non-nullable enum, so Unknown takes the place that null takes in the other
    /// getters.
    /// </summary>
    public Task<BackplaneType> GetBackplaneTypeAsync()
    {
        _logger.LogWarningWithCallerName("Function should never be called");
        return Task.FromResult(BackplaneType.Unknown);
    }

    public Task<IEnumerable<Gen7DeviceNode>?> GetConnectedDevicesAsync()
    {
        _logger.LogWarningWithCallerName("Function should never be called");
        return Task.FromResult<IEnumerable<Gen7DeviceNode>?>(null);
    }

    /// <summary>
    /// Returns null rather than an empty stream, so an await foreach over the result without a null
    /// check throws NullReferenceException.
    /// </summary>
    public IAsyncEnumerable<DataPacket>? GetCurrentSerialConfigFileAsync()
    {
        _logger.LogWarningWithCallerName("Function should never be called");
        return null;
    }

    public IAsyncEnumerable<DataPacket>? GetLicenseFileAsync()
    {
        _logger.LogWarningWithCallerName("Function should never be called");
        return null;
    }

    public Task<PowerStateChangedEventInfo?> GetPowerStateAsync()
    {
        _logger.LogWarningWithCallerName("Function should never be called");
        return Task.FromResult<PowerStateChangedEventInfo?>(null);
    }

    public Task<bool> GetRaceRunningStatusAsync()
    {
        _logger.LogWarningWithCallerName("Function should never be called");
        return Task.FromResult(false);
    }

    public Task<SerialConnectionInfo?> GetSerialConnectionInfoAsync()
    {
        _logger.LogWarningWithCallerName("Function should never be called");
        return Task.FromResult<SerialConnectionInfo?>(null);
    }

    public Task<ServerInfo?> GetServerInfoAsync()
    {
        _logger.LogWarningWithCallerName("Function should never be called");
        return Task.FromResult<ServerInfo?>(null);
    }

    public Task<SemanticVersion?> GetServerSemanticVersionAsync()
    {
        _logger.LogWarningWithCallerName("Function should never be called");
        return Task.FromResult<SemanticVersion?>(null);
    }

    /// <summary>
    /// The includes array is ignored whether it is null, empty or filled, and the result is null in
    /// every case.
    /// </summary>
    public Task<SwimmingSettings?> GetSwimmingSettingsAsync(params string[]? includes)
    {
        _logger.LogWarningWithCallerName("Function should never be called");
        return Task.FromResult<SwimmingSettings?>(null);
    }

    public Task<SystemCourseStatus?> GetSystemCourseStatusAsync()
    {
        _logger.LogWarningWithCallerName("Function should never be called");
        return Task.FromResult<SystemCourseStatus?>(null);
    }

    /// <summary>
    /// Returns default(DateTime), which is DateTime.MinValue with Kind Unspecified. Callers cannot
    /// recognise it by nullness and must compare the value itself.
    /// </summary>
    public Task<DateTime> GetTimeOfDayAsync(GetTimeOfDayInfo? info)
    {
        _logger.LogWarningWithCallerName("Function should never be called");
        return Task.FromResult<DateTime>(default);
    }

    /// <summary>
    /// Null here rather than an empty string, so a caller formatting the serial number must handle
    /// null.
    /// </summary>
    public Task<string?> GetTimerSerialNumberAsync()
    {
        _logger.LogWarningWithCallerName("Function should never be called");
        return Task.FromResult<string?>(null);
    }

    public Task<TimingBusIntegrityResultsResponse?> GetTimingBusIntegrityResultsAsync()
    {
        _logger.LogWarningWithCallerName("Function should never be called");
        return Task.FromResult<TimingBusIntegrityResultsResponse?>(null);
    }

    /// <summary>
    /// Unlike the VersionMismatches property, this returns a nullable List, and it is also null
    /// here.
    /// </summary>
    public Task<List<VersionMismatch>?> GetVersionMismatchesAsync()
    {
        _logger.LogWarningWithCallerName("Function should never be called");
        return Task.FromResult<List<VersionMismatch>?>(null);
    }

    /// <summary>
    /// Like the other non-generic setters below, completes with a false Task&lt;bool&gt; that
    /// callers observe only as a finished Task.
    /// </summary>
    public Task ScanTimerHardwareAsync()
    {
        _logger.LogWarningWithCallerName("Function should never be called");
        return Task.FromResult(false);
    }

    public Task SetArchLightsColorAsync(SetArcLightsColorInfo? request)
    {
        _logger.LogWarningWithCallerName("Function should never be called");
        return Task.FromResult(false);
    }

    public Task SetDeckPowerAsync(DeckPowerInfo? request)
    {
        _logger.LogWarningWithCallerName("Function should never be called");
        return Task.FromResult(false);
    }

    public Task SetMeasureModeAsync(MeasureModeInfo request)
    {
        _logger.LogWarningWithCallerName("Function should never be called");
        return Task.FromResult(false);
    }

    public Task SetPoolSettingsForTestingAsync(PoolSettingsForTestingInfo? request)
    {
        _logger.LogWarningWithCallerName("Function should never be called");
        return Task.FromResult(false);
    }

    public Task SetRaceSettingsForTestingAsync(RaceSettingsForTestingInfo request)
    {
        _logger.LogWarningWithCallerName("Function should never be called");
        return Task.FromResult(false);
    }

    /// <summary>
    /// The intensity is neither range-checked nor stored.
    /// </summary>
    public Task SetScoreboardIntensityAsync(int intensity)
    {
        _logger.LogWarningWithCallerName("Function should never be called");
        return Task.CompletedTask;
    }

    /// <summary>
    /// None of the three arguments is read, so no per-course option is kept.
    /// </summary>
    public Task SetTimeOfDayOptions(int courseId, bool use24HourClock, bool showSecondsOnTimeOfDay)
    {
        _logger.LogWarningWithCallerName("Function should never be called");
        return Task.CompletedTask;
    }

    public Task SetTimerLogLevelAsync(SetTimerLogFileLevelInfo request)
    {
        _logger.LogWarningWithCallerName("Function should never be called");
        return Task.CompletedTask;
    }

    /// <summary>
    /// Completes with -1 for any request, and the request itself is not read.
    /// </summary>
    public Task<int> ShutdownTimerAsync(ShutdownTimerRequest request)
    {
        _logger.LogWarningWithCallerName("Function should never be called");
        return Task.FromResult(-1);
    }

    public Task StartAdcStreamsAsync(StartAdcStreamsInfo? request)
    {
        _logger.LogWarningWithCallerName("Function should never be called");
        return Task.FromResult(false);
    }

    public Task StartFirmwareUpdateAsync(StartFirmwareUpdateInfo? request)
    {
        _logger.LogWarningWithCallerName("Function should never be called");
        return Task.FromResult(false);
    }

    /// <summary>
    /// Declared as Task&lt;bool&gt;, so a caller checking the result sees false and can treat the
    /// update as not started.
    /// </summary>
    public Task<bool> StartServerUpdateAsync(StartServerUpdateInfo? request)
    {
        _logger.LogWarningWithCallerName("Function should never be called");
        return Task.FromResult(false);
    }

    public Task StopAdcStreamsAsync(StopAdcStreamsInfo? info)
    {
        _logger.LogWarningWithCallerName("Function should never be called");
        return Task.FromResult(false);
    }

    public Task SyncTimeOfDayToServerAsync(SyncTimeOfDayToServerInfo info)
    {
        _logger.LogWarningWithCallerName("Function should never be called");
        return Task.FromResult(false);
    }

    public Task TestBeeperAsync(int newVolume)
    {
        _logger.LogWarningWithCallerName("Function should never be called");
        return Task.FromResult(false);
    }

    public Task TestExceptionAsync()
    {
        _logger.LogWarningWithCallerName("Function should never be called");
        return Task.FromResult(false);
    }

    public Task UnlockIh232Async(UnlockIh232Info? info)
    {
        _logger.LogWarningWithCallerName("Function should never be called");
        return Task.FromResult(false);
    }

    /// <summary>
    /// The data stream is never enumerated, so whatever produces its packets does no work.
    /// </summary>
    public Task UpdateLicenseFileAsync(IAsyncEnumerable<DataPacket>? dataStream)
    {
        _logger.LogWarningWithCallerName("Function should never be called");
        return Task.FromResult(false);
    }

    /// <summary>
    /// Neither the stream nor the request is read, and the false result is the caller's only sign
    /// that the file was not updated.
    /// </summary>
    public Task<bool> UpdateSerialConfigFileAsync(IAsyncEnumerable<DataPacket>? dataStream, SerialConfigFileInfo request)
    {
        _logger.LogWarningWithCallerName("Function should never be called");
        return Task.FromResult(false);
    }

    public Task UpdateWirelessSettings(WirelessSettingsInfo request)
    {
        _logger.LogWarningWithCallerName("Function should never be called");
        return Task.FromResult(false);
    }

    /// <summary>
    /// Neither this upload nor the server upload below reads its stream or request, so packets a
    /// caller supplies are left unconsumed.
    /// </summary>
    public Task UploadFirmwarePackageAsync(IAsyncEnumerable<DataPacket>? dataStream,
        UploadPackageInfo request)
    {
        _logger.LogWarningWithCallerName("Function should never be called");
        return Task.FromResult(false);
    }

    public Task UploadServerUpdatePackageAsync(IAsyncEnumerable<DataPacket>? dataStream,
        UploadPackageInfo request)
    {
        _logger.LogWarningWithCallerName("Function should never be called");
        return Task.FromResult(false);
    }

    /// <summary>
    /// Ignores the token and completes with false, matching ConnectAsync.
    /// </summary>
    public Task<bool> GetConnectionInfo(CancellationToken ct = default)
    {
        _logger.LogWarningWithCallerName("Function should never be called");
        return Task.FromResult(false);
    }
}
