using System;
using System.Threading;
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.WpfCommon.Models;

namespace LanviTia.Gen7.Swimming.ClientShared.Helpers;

public static class Gen7DeviceNodeFirmwareUpdateExtensions
{
    /// <summary>
    /// Simulates transfer progress.
    /// </summary>
    /// <param name="device">The device.</param>
    /// <param name="duration">The duration.</param>
    /// <param name="reportAction">The action to report progress.</param>
    /// <param name="maxScaledValue">The maximum scaled value; typically 1000.</param>
    /// <param name="ct">The cancellation token.</param>
    /// <returns></returns>
    public static Task<bool> SimulateProgress(this Gen7DeviceNodeFirmwareUpdate device, TimeSpan duration,
        Action<Gen7DeviceNodeFirmwareUpdate> reportAction, int maxScaledValue = 1000,
        CancellationToken ct = default)
    {
        // Runs on the thread pool, so reportAction is called off the caller's thread. Cancelling
        // makes Task.Delay throw, and the returned task then ends cancelled; it never returns
        // false.
        return Task.Run(async () =>
        {
            var updateInterval = TimeSpan.FromMilliseconds(100);

            // Ticks every 100 ms, so a 1 s duration gives ticks at 0..900 ms. Progress never
            // reaches maxScaledValue, because the final 100% value is never reported. A zero
            // duration reports nothing and returns true at once.
            for (var duration_ms = 0; duration_ms < duration.TotalMilliseconds; duration_ms += (int)updateInterval.TotalMilliseconds)
            {
                // PacketCount is the denominator the reporter reads, so Progress/PacketCount gives
                // the fraction done.
                device.PacketCount = maxScaledValue;
                // Integer math, for example 450 ms of a 1000 ms run at scale 1000 gives 450. The
                // product is computed as a long, so a large scale times elapsed milliseconds fits.
                device.Progress = (int)((long)duration_ms * maxScaledValue / (int)duration.TotalMilliseconds);

                reportAction.Invoke(device);

                await Task.Delay(updateInterval, ct).ConfigureAwait(false);
            }

            return true;
        }, ct);
    }

    /// <summary>
    /// Simulates transfer progress; progress measured in milliseconds.
    /// </summary>
    /// <param name="device">The device.</param>
    /// <param name="duration">The duration.</param>
    /// <param name="reportAction">The action to report progress.</param>
    /// <param name="ct">The cancellation token.</param>
    /// <returns></returns>
    public static Task<bool> SimulateProgress(this Gen7DeviceNodeFirmwareUpdate device, TimeSpan duration,
        Action<Gen7DeviceNodeFirmwareUpdate> reportAction, CancellationToken ct = default)
    {
        // Uses the duration in milliseconds as the scale, so Progress equals elapsed milliseconds.
        // For example, a 5 s run reports 0, 100, ... 4900 out of 5000.
        return SimulateProgress(device, duration, reportAction, (int)duration.TotalMilliseconds, ct);
    }
}
