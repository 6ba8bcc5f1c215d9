/*
 * Declares the public contract for finding timer clients on the network, creating one for an IP
 * address and optional port, connecting it, fetching the current connection as a given type, and
 * updating device firmware with progress reports.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.WpfCommon.Models;

#nullable enable
namespace LanviTia.Gen7.Swimming.WpfCommon.Interfaces;

public interface ITimerClientManager
{
    Task<IEnumerable<ITimerClient>> ScanForTimersTask { get; }

    Task<bool> ConnectTimer(ITimerClient device);

    Task<ITimerClient> CreateTimerClient(IPAddress ipAddress, int? port, CancellationToken ct);

    T GetCurrentConnection<T>() where T : ITimerClient;

    /// <summary>
    /// Callers may omit the token, the onFound callback and the scan duration, because all three
    /// have default values.
    /// </summary>
    Task<IEnumerable<ITimerClient>> ScanNetworkTimers(CancellationToken ct = default,
        Func<ITimerClient, Task>? onFound = null, TimeSpan? scanTime = null);

    Task<bool> UpdateDeviceFirmwareAsync(string packageFilePath,
        Gen7DeviceNodeFirmwareUpdate device, IProgress<Gen7DeviceNodeFirmwareUpdate> deviceUpdateProgress,
        CancellationToken ct);
}
