using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Interop;

namespace LanviTia.FtdiDeviceWrapper.NotificationsWpf;

/// <summary>
/// Hooks the window procedure of one WPF window and reports the window messages asked for with
/// WatchMessage. Windows only: the hook needs the window's Win32 handle.
/// </summary>
public static class MessageEvents
{
    private static readonly object Sync = new();
    private static readonly HashSet<int> WatchedMessages = new();
    private static HwndSource? _source;

    /// <summary>
    /// Raised on the window's thread for each watched message the window receives.
    /// </summary>
    public static event EventHandler<Message>? MessageReceived;

    /// <summary>
    /// The handle of the hooked window; zero until Initialize has run.
    /// </summary>
    public static IntPtr WindowHandle { get; private set; }

    /// <summary>
    /// Hooks the window, creating its handle if it has none yet. Hooking the same window again
    /// does nothing.
    /// </summary>
    public static void Initialize(Window window)
    {
        lock (Sync)
        {
            var handle = new WindowInteropHelper(window).EnsureHandle();
            if (_source != null && handle == WindowHandle)
                return;

            _source?.RemoveHook(WndProc);
            _source = HwndSource.FromHwnd(handle);
            _source?.AddHook(WndProc);
            WindowHandle = handle;
        }
    }

    public static void WatchMessage(int message)
    {
        lock (Sync)
            WatchedMessages.Add(message);
    }

    private static IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
    {
        bool watched;
        lock (Sync)
            watched = WatchedMessages.Contains(msg);

        // The message is only observed: it is not marked handled, so the window still gets it.
        if (watched)
            MessageReceived?.Invoke(null, new Message(hwnd, msg, wParam, lParam));

        return IntPtr.Zero;
    }
}
