/*
 * Searches the local network over mDNS for the swim server's service type. It reports each
 * advertised service's host address and port to the callback as hosts reply, and returns the list
 * of responding hosts once the scan ends.
 */
using LanviTia.Gen7.Swimming.SharedData;
using Microsoft.Extensions.Logging;
using Zeroconf;

namespace LanviTia.Gen7.Swimming.ClientShared.Helpers;

public static class ZeroConfDiscoverer
{
    public static async Task<IReadOnlyList<IZeroconfHost>> StartScanningForServer(
        Action<string, int> gotServiceCallback
        , TimeSpan scanTime
        , ILogger logger
        , CancellationToken token = default
    )
    {
        if (gotServiceCallback is null)
            throw new ArgumentNullException(nameof(gotServiceCallback));

        IReadOnlyList<IZeroconfHost> results = Array.Empty<IZeroconfHost>();
        try
        {
            // The arguments give the scan time, two retries and a 2000 ms delay between them; the
            // callback runs for each host as its reply arrives.
            results = await ZeroconfResolver.ResolveAsync(
                "_welvanixGen7Swim._tcp.local.",
                scanTime,
                2,
                2000, x =>
                {
                    // Hosts with no services are skipped; otherwise the callback fires once per
                    // service, so one host can be reported several times.
                    if (x.Services.Count <= 0)
                        return;

                    logger.LogTrace(x.DisplayName + " " + x.IPAddress + " " + x.Id);

                    foreach (var (key, value) in x.Services)
                    {
                        logger.LogTrace($"\t{key}: {value}");

                        var serverIpAddress = x.IPAddress;
                        var serverPort = value.Port;

                        gotServiceCallback(serverIpAddress, serverPort);
                    }
                }
                , token
            );
        }
        catch (OperationCanceledException)
        {
            // eat it
            logger.LogDebug("cancelled early");
        }

        // After cancellation this is still the empty array set above, even if the callback has
        // already reported servers.
        return results;
    }

}
