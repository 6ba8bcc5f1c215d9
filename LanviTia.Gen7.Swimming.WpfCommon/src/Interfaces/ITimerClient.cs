using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Interfaces;

namespace LanviTia.Gen7.Swimming.WpfCommon.Interfaces;

/// <summary>
/// One timing server as the client sees it: its address and connection state, the server
/// information read while probing it, and the server calls every kind of client program makes
/// (ITimerServerFunctions: power, firmware and server updates, time of day, diagnostics).
/// DefaultTimerClient stands for a timer that could not be reached.
/// </summary>
public interface ITimerClient : ITimerServerFunctions, IAsyncDisposable
{
    IPAddress Address { get; }

    /// <summary>
    /// True once the server answered the probe with its server information.
    /// </summary>
    bool CanConnect { get; }

    ServerCommState CommState { get; }

    bool IsConnected { get; }

    ServerInfo? ServerInfo { get; }

    /// <summary>
    /// Software and firmware mismatches between this client, the server and its devices; null
    /// until SetVersionMismatches has run.
    /// </summary>
    IEnumerable<VersionMismatch>? VersionMismatches { get; }

    Task<bool> ConnectAsync(CancellationToken token = default);

    Task DisconnectAsync(CancellationToken token = default);

    /// <summary>
    /// Probes the server and reads its information; false when it cannot be reached.
    /// </summary>
    Task<bool> GetConnectionInfo(CancellationToken ct = default);

    Task SetVersionMismatches(CancellationToken ct = default);
}
