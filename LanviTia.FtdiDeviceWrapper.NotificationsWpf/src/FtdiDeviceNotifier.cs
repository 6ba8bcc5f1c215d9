/*
 * Hooks a WPF window into Windows device-change messages for one device interface class and
 * exposes arrival or removal through FtdiDeviceChangedEvent. The constructor wires MessageEvents
 * to the window, watches WM_DEVICECHANGE, subscribes a handler, then registers a marshalled filter
 * against the window handle. The public regexes pull fields out of device path strings. On Unix
 * nothing is registered.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Interop;
using LanviTia.FtdiWrapper;
using Microsoft.Win32.SafeHandles;
using Application = System.Windows.Application;


namespace LanviTia.FtdiDeviceWrapper.NotificationsWpf;

public partial class FtdiDeviceNotifier : IDisposable
{
    // ReSharper disable once InconsistentNaming
    private IntPtr       _notifyHandle;
    private const int WM_DEVICECHANGE = 537;
    private const int DBT_DEVTYP_DEVICEINTERFACE = 5;

    /// <summary>
    /// dbt codes compared against WParam of a WM_DEVICECHANGE message to tell arrival from
    /// completed removal.
    /// </summary>
    private const int DBT_DEVICEARRIVAL = 32768;
    private const int DBT_DEVICEREMOVECOMPLETE = 32772;

    /// <summary>
    /// SetLastError lets Marshal.GetLastWin32Error report why registration failed.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "RegisterDeviceNotification", SetLastError = true)]
    private static extern IntPtr RegisterDeviceNotification(IntPtr hRecipient, IntPtr NotificationFilter, uint Flags);

    [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "UnregisterDeviceNotification", SetLastError = true)]
    private static extern bool UnregisterDeviceNotification(IntPtr Handle);

    private readonly Guid _d2xxClassguid = new(0x219D0508, 0x57A8, 0x4FF5, 0x97, 0xA1, 0xBD, 0x86, 0x58, 0x7C, 0x6C, 0x7E);

    /// <summary>
    /// Captures a hyphenated 8-4-4-4-12 hex GUID into the Guid group.
    /// </summary>
    public Regex GuidRegex =
        new(@"(?<Guid>[0-9A-Fa-f]{8}[-][0-9A-Fa-f]{4}[-][0-9A-Fa-f]{4}[-][0-9A-Fa-f]{4}[-][0-9A-Fa-f]{12})", RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// For a path containing "VID_1A2B&amp;PID_3C4D&amp;MI_01", these yield VID "1A2B", PID "3C4D"
    /// and MI "01".
    /// </summary>
    public Regex MiRegex  = new("MI_(?<MI>[0-9A-Fa-f]{2})",  RegexOptions.Compiled | RegexOptions.CultureInvariant);
    public Regex PidRegex = new("PID_(?<PID>[0-9A-Fa-f]{4})", RegexOptions.Compiled | RegexOptions.CultureInvariant);
    public Regex VidRegex = new("VID_(?<VID>[0-9A-Fa-f]{4})", RegexOptions.Compiled | RegexOptions.CultureInvariant);

    public event EventHandler<FtdiDeviceChangedEventArgs>? FtdiDeviceChangedEvent;

    public FtdiDeviceNotifier(Window mainWindow)
    {
        _notifyHandle = IntPtr.Zero;
        // On Unix the handle stays IntPtr.Zero and no handler is attached.
        if (Environment.OSVersion.Platform == PlatformID.Unix)
            // linux
            return;
        try
        {
            // Initialize must run first, because WindowHandle is read later for registration.
            MessageEvents.Initialize(mainWindow);
            MessageEvents.WatchMessage(WM_DEVICECHANGE);
            MessageEvents.MessageReceived += MessageEventsOnMessageReceived;
            var devBroadcastDeviceinterface = new DEV_BROADCAST_DEVICEINTERFACE()
                                              {
                                                  dbcc_size       = DEV_BROADCAST_DEVICEINTERFACE.Size,
                                                  dbcc_devicetype = DBT_DEVTYP_DEVICEINTERFACE,
                                                  dbcc_classguid  = _d2xxClassguid
                                              };


            var devHdr = IntPtr.Zero;
            devHdr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(DEV_BROADCAST_DEVICEINTERFACE)));
            // The filter lives in unmanaged memory because RegisterDeviceNotification takes a raw
            // pointer.
            System.Runtime.InteropServices.Marshal.StructureToPtr(devBroadcastDeviceinterface, devHdr, true);

            // Flags 0 means the recipient is a window handle, so notifications arrive as
            // WM_DEVICECHANGE on that window.
            this._notifyHandle = RegisterDeviceNotification(MessageEvents.WindowHandle, devHdr, 0);
        
        }
        catch (Exception e)
        {
            // Any failure is only printed, leaving _notifyHandle at IntPtr.Zero.
            Console.WriteLine(e);
        }
    }

    private void ReleaseUnmanagedResources()
    {  
    }

    public void Dispose()
    {
        this.Dispose(true);
        // The finalizer is suppressed so cleanup does not run a second time.
        GC.SuppressFinalize(this);
    }

    ~FtdiDeviceNotifier()
    {
        Dispose(false);
    }

 
}
