/*
 * Turns a board's port setting into an open serial port at the shared baud rate, with 8 data bits,
 * no parity, one stop bit and no handshake. On Windows the setting is an FTDI serial number, which
 * the FTDI driver resolves to a COM name; elsewhere the setting is used as the port name. A
 * missing setting, an unresolved FTDI device or a port that fails to open gives null with a logged
 * error.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Runtime.InteropServices;
using FTD2XX_NET;
using LanviTia.FtdiWrapper;
using Microsoft.Extensions.Logging;

namespace LanviTia.Gen7.Swimming.HardwareModule.Helpers;

/// <summary>
/// Opens the serial link of one board: on Windows through the FTDI driver (the FTDI port's COM
/// name), elsewhere the serial device named by the setting.
/// </summary>
public static class BusPort
{
    /// <summary>
    /// The open port, or null (logged) when the setting is missing or the port cannot be opened.
    /// </summary>
    public static SerialPort? Open(string? setting, char boardLetter, ILogger logger)
    {
        var portName = RuntimeInformation.IsOSPlatform(OSPlatform.Windows)
            ? GetFtdiComPort(setting, boardLetter, logger)
            : setting;

        if (string.IsNullOrWhiteSpace(portName))
        {
            logger.LogError("No serial port set for board {Board}", boardLetter);
            return null;
        }

        // With an infinite read timeout, reads block until bytes arrive instead of timing out on a
        // quiet link.
        var port = new SerialPort(portName, HardwarePortSettings.BaudRate, Parity.None, 8, StopBits.One)
        {
            Handshake = Handshake.None,
            ReadTimeout = SerialPort.InfiniteTimeout
        };

        try
        {
            port.Open();
            logger.LogInformation("Opened {Port} for board {Board}", portName, boardLetter);
            return port;
        }
        catch (Exception e) when (e is UnauthorizedAccessException or System.IO.IOException or ArgumentException or InvalidOperationException)
        {
            logger.LogError("Cannot open {Port} for board {Board}: {Message}", portName, boardLetter, e.Message);
            // The caller never gets this port, so it is disposed here.
            port.Dispose();
            return null;
        }
    }

    private static string? GetFtdiComPort(string? serialNumber, char boardLetter, ILogger logger)
    {
        if (string.IsNullOrWhiteSpace(serialNumber))
        {
            // With no setting, the first FTDI device whose trimmed description ends in a space and
            // the board letter is used. For example, "Bus A " matches board 'A', but "Bus AB" does
            // not.
            serialNumber = FtdiDeviceWrapper.GetDeviceList()
                .FirstOrDefault(d => d.Description?.TrimEnd().EndsWith(" " + boardLetter, StringComparison.Ordinal) == true)
                ?.SerialNumber;
        }

        if (string.IsNullOrWhiteSpace(serialNumber))
        {
            logger.LogError("No FTDI port found for board {Board}", boardLetter);
            return null;
        }

        var ftdi = new FTDI();
        var status = ftdi.OpenBySerialNumber(serialNumber);
        if (status != FTDI.FT_STATUS.FT_OK)
        {
            logger.LogError("FTDI {Serial}: {Status}", serialNumber, status);
            return null;
        }

        status = ftdi.GetCOMPort(out var comPort);
        // The device is closed so the port can be opened by its COM name. A failed lookup returns
        // null, which Open reports as no port set.
        ftdi.Close();
        return status == FTDI.FT_STATUS.FT_OK ? comPort : null;
    }
}
