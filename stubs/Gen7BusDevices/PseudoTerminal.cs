// Stand-in for a serial cable to a timer board: a Linux pseudo-terminal pair. The program under
// test opens the slave side (a /dev/pts path) as its serial port; a stand-in device uses the master.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32.SafeHandles;

namespace Gen7BusDevices;

public sealed class PseudoTerminal : IDisposable
{
    private const int ReadWrite = 0x02;
    private const int NoControllingTerminal = 0x100;

    private readonly int _slaveHold;

    public PseudoTerminal()
    {
        var master = posix_openpt(ReadWrite | NoControllingTerminal);
        if (master < 0 || grantpt(master) != 0 || unlockpt(master) != 0)
        {
            throw new IOException($"No pseudo-terminal: errno {Marshal.GetLastWin32Error()}");
        }

        var name = new byte[128];
        ptsname_r(master, name, name.Length);
        SlavePath = Encoding.ASCII.GetString(name).TrimEnd('\0');

        // Holding the slave open keeps the master from reading end-of-line hang-ups while the
        // program opens and closes its side.
        _slaveHold = open(SlavePath, ReadWrite | NoControllingTerminal);
        Master = new FileStream(new SafeFileHandle(master, true), FileAccess.ReadWrite, 1);
    }

    /// <summary>
    /// The path the program opens as its serial port.
    /// </summary>
    public string SlavePath { get; }

    public FileStream Master { get; }

    public void Dispose()
    {
        Master.Dispose();
        if (_slaveHold >= 0)
        {
            close(_slaveHold);
        }
    }

    [DllImport("libc", SetLastError = true)]
    private static extern int posix_openpt(int flags);

    [DllImport("libc", SetLastError = true)]
    private static extern int grantpt(int fd);

    [DllImport("libc", SetLastError = true)]
    private static extern int unlockpt(int fd);

    [DllImport("libc", SetLastError = true)]
    private static extern int ptsname_r(int fd, byte[] buffer, nint length);

    [DllImport("libc", SetLastError = true)]
    private static extern int open(string path, int flags);

    [DllImport("libc", SetLastError = true)]
    private static extern int close(int fd);
}
