using System.Diagnostics;

namespace NetworkConfig.Tests;

/// <summary>
/// A pseudo-terminal pair made by socat. Its ends are links named /dev/tty…0, since the serial
/// interfaces open only names of the form /dev/tty…&lt;digit&gt;.
/// </summary>
internal sealed class PtyPair : IDisposable
{
    private static int _count;
    private readonly Process _socat;

    public PtyPair()
    {
        var name = $"/dev/ttyNetCfg{Environment.ProcessId}x{Interlocked.Increment(ref _count)}x";
        (A, B) = (name + "A0", name + "B0");
        _socat = Process.Start(new ProcessStartInfo("socat", $"pty,raw,echo=0,link={A} pty,raw,echo=0,link={B}") { UseShellExecute = false })!;
        SpinWait.SpinUntil(() => File.Exists(A) && File.Exists(B), 5000);
    }

    public string A { get; }

    public string B { get; }

    public void Dispose()
    {
        _socat.Kill();
        _socat.WaitForExit();
        // Killed, socat leaves its links behind.
        File.Delete(A);
        File.Delete(B);
        _socat.Dispose();
    }
}
