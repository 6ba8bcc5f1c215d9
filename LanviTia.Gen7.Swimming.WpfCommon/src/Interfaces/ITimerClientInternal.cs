/*
 * Declares an assembly-internal contract for a timer client. It covers switching connection-state
 * events on and off and raising them, starting and stopping timer polling, and two firmware update
 * paths that report progress for a device node.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.WpfCommon.Models;

namespace LanviTia.Gen7.Swimming.WpfCommon.Interfaces;

internal interface ITimerClientInternal
{
    bool ConnectionEventsEnabled { get; set; }

    ITimerClientOptions Options { get; }

    event EventHandler<ServerCommState> ConnectionStateChanged;

    void StartPollingTimers();

    void StopPollingTimers();

    Task<bool> UpdateDeviceAsync(string packageFilePath, Gen7DeviceNodeFirmwareUpdate device,
        IProgress<Gen7DeviceNodeFirmwareUpdate> deviceUpdateProgress, CancellationToken ct);

    /// <summary>
    /// Unlike UpdateDeviceAsync, this reports progress through a plain callback and returns no
    /// success flag.
    /// </summary>
    Task UploadServerUpdatePackageWithProgress(string packageFilePath, Gen7DeviceNodeFirmwareUpdate device,
        Action<Gen7DeviceNodeFirmwareUpdate> reportAction, CancellationToken ct);
}
