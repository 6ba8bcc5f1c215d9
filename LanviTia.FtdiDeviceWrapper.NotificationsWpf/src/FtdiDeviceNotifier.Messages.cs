using System;
using System.Globalization;
using System.Runtime.InteropServices;
using LanviTia.FtdiWrapper;

namespace LanviTia.FtdiDeviceWrapper.NotificationsWpf;

public partial class FtdiDeviceNotifier
{
    private bool _disposed;

    /// <summary>
    /// Turns an arrival or removal of a D2XX device interface into FtdiDeviceChangedEvent, with
    /// the VID, PID, interface number (MI) and serial number read from the device path, e.g.
    /// "\\?\FTDIBUS#VID_0403+PID_6001+A12345#0000#{219d0508-...}" or
    /// "\\?\USB#VID_0403&amp;PID_6010&amp;MI_00#A12345#{219d0508-...}".
    /// </summary>
    private void MessageEventsOnMessageReceived(object? sender, Message message)
    {
        if (message.Msg != WM_DEVICECHANGE || message.LParam == IntPtr.Zero)
            return;

        var changeType = message.WParam.ToInt64() switch
        {
            DBT_DEVICEARRIVAL        => FtdiDeviceChangeType.Arrival,
            DBT_DEVICEREMOVECOMPLETE => FtdiDeviceChangeType.Removal,
            _                        => FtdiDeviceChangeType.None
        };
        if (changeType == FtdiDeviceChangeType.None)
            return;

        // dbcc_devicetype follows dbcc_size in every DEV_BROADCAST header.
        if (Marshal.ReadInt32(message.LParam, sizeof(int)) != DBT_DEVTYP_DEVICEINTERFACE)
            return;

        var devicePath = Marshal.PtrToStringUni(message.LParam + DEV_BROADCAST_DEVICEINTERFACE.NameOffset);
        if (string.IsNullOrEmpty(devicePath))
            return;

        // Only interfaces of the D2XX class are reported.
        var guidMatch = GuidRegex.Match(devicePath);
        if (!guidMatch.Success || Guid.Parse(guidMatch.Groups["Guid"].Value) != _d2xxClassguid)
            return;

        var vidMatch = VidRegex.Match(devicePath);
        var pidMatch = PidRegex.Match(devicePath);
        if (!vidMatch.Success || !pidMatch.Success)
            return;

        var miMatch = MiRegex.Match(devicePath);
        int? interfaceNumber = miMatch.Success ? int.Parse(miMatch.Groups["MI"].Value, NumberStyles.HexNumber) : null;

        FtdiDeviceChangedEvent?.Invoke(this, new FtdiDeviceChangedEventArgs(changeType,
            SerialNumberOf(devicePath),
            int.Parse(vidMatch.Groups["VID"].Value, NumberStyles.HexNumber),
            int.Parse(pidMatch.Groups["PID"].Value, NumberStyles.HexNumber),
            interfaceNumber));
    }

    /// <summary>
    /// The serial number is the part of the hardware id that is neither VID, PID nor MI: the
    /// third '+' field of an FTDIBUS path, or the field after the VID/PID field of a USB path.
    /// </summary>
    private static string SerialNumberOf(string devicePath)
    {
        var fields = devicePath.Split('#');
        if (fields.Length < 2)
            return string.Empty;

        var hardwareId = fields[1].Split('+');
        if (hardwareId.Length >= 3)
            return hardwareId[2];

        return fields.Length >= 4 ? fields[2] : string.Empty;
    }

    protected virtual void Dispose(bool disposing)
    {
        if (_disposed)
            return;
        _disposed = true;

        if (disposing)
            MessageEvents.MessageReceived -= MessageEventsOnMessageReceived;

        ReleaseUnmanagedResources();

        if (_notifyHandle != IntPtr.Zero)
        {
            UnregisterDeviceNotification(_notifyHandle);
            _notifyHandle = IntPtr.Zero;
        }
    }
}
