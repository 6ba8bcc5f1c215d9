using System;

// ReSharper disable once CheckNamespace
namespace LanviTia.FtdiDeviceWrapper.NotificationsWpf;

/// <summary>
/// Raw window message fields, carried as received: window handle, message id, both parameters.
/// </summary>
public record Message(IntPtr Hwnd, Int32 Msg, IntPtr WParam, IntPtr LParam);
