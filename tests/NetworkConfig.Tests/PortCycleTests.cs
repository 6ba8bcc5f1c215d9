using System.Diagnostics;
using Xunit;

namespace NetworkConfig.Tests;

/// <summary>
/// The server cycles a port that has been silent for 15 s (a fixed interval of its own), so this
/// test waits that long; it is a class of its own so that it runs beside the others.
/// </summary>
public sealed class PortCycleTests
{
    [Fact]
    public async Task Silent_port_is_closed_and_opened_again()
    {
        using var first = new PtyPair();
        using var second = new PtyPair();
        var port = $"/dev/ttyNetCfg{Environment.ProcessId}Cycle0";
        File.CreateSymbolicLink(port, first.A);
        using var timer = new TimerSide(port);
        try
        {
            Assert.True(timer.Server.Initialize());
            var opened = Stopwatch.StartNew();
            // From now on the port's name leads to the second pair, which only a reopen reaches.
            File.Delete(port);
            File.CreateSymbolicLink(port, second.A);
            var client = timer.Client(second.B);

            await Task.Delay(TimeSpan.FromSeconds(16) - opened.Elapsed);

            Assert.NotNull(await client.GetEthernetSettings());
            }
        finally
        {
            File.Delete(port);
        }
    }
}
