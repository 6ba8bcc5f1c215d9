using System;
using System.Runtime.InteropServices;

namespace LanviTia.FtdiDeviceWrapper.NotificationsWpf;

/// <summary>
/// The Win32 DEV_BROADCAST_DEVICEINTERFACE_W structure: the filter handed to
/// RegisterDeviceNotification, and the header of device-interface arrival and removal messages,
/// whose device path starts at dbcc_name.
/// </summary>
// ReSharper disable InconsistentNaming
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
public struct DEV_BROADCAST_DEVICEINTERFACE
{
    public int dbcc_size;
    public int dbcc_devicetype;
    public int dbcc_reserved;
    public Guid dbcc_classguid;
    public char dbcc_name;

    /// <summary>
    /// Size of the structure with a one-character name, as Win32 declares it (32 bytes).
    /// </summary>
    public static int Size => Marshal.SizeOf(typeof(DEV_BROADCAST_DEVICEINTERFACE));

    /// <summary>
    /// Byte offset of dbcc_name, where the device path of a received message begins.
    /// </summary>
    public static int NameOffset => (int)Marshal.OffsetOf(typeof(DEV_BROADCAST_DEVICEINTERFACE), nameof(dbcc_name));
}
