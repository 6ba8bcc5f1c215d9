/*
 * Wraps Linux command-line tools for board hardware: it starts processes for uname, dmesg, lspci,
 * lsusb, mount, cat and the i2c tools, and drives GPIO through two bash scripts it writes to /tmp.
 * The static constructor exports those scripts and sets NewKernel, which the bus and device
 * properties then read. Every command goes through GetCommandOutput, which returns an empty string
 * off Linux, so GetGpioValue and I2CReadByte then yield null.
 */
#region Using

using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.SemVer;

#endregion


namespace LanviTia.Gen7.Swimming.ServerCommon.Helpers;

public static class Trdx
{
    #region Constants / Statics

    public const string BluetoothUsbId = "0cf3:3004";
    public const byte GasGaugeChipAddress = 100;

    // Files
    private const string GetGpioScriptPath = "/tmp/getGpio.sh";

    // Script
    private const string SetGpioScriptPath = "/tmp/setGpio.sh";
    public const string WifiPciId = "168c:0032";

    /// <summary>
    /// Public and writable; set by the static constructor and read by ServerConstants.InitVars and
    /// the properties below.
    /// </summary>
    public static bool NewKernel = false;

    /// <summary>
    ///     Sets NewKernel if the kernel is 5.4 or higher
    ///     Com4 was removed between kernel 4.x and 5.x, the SD card is mapped to different devices
    /// </summary>
    static Trdx()
    {
        // Runs first so the scripts exist before any GPIO helper, which cannot run until this
        // constructor finishes.
        ExportGpioScripts();
        var kernelVersion = GetCommandOutput("/bin/uname", "-r").Result;

        // Split on "-" if there is a "-"
        if (kernelVersion.Contains("-", StringComparison.OrdinalIgnoreCase))
        {
            // Keeps only the part before the first dash, e.g. 5.4.77-rt43 becomes 5.4.77 and
            // 4.14.159-2.8.7 becomes 4.14.159, so SemanticVersion gets a plain dotted version.
            kernelVersion = kernelVersion.Split("-")[0];
        }

        // With those examples, 5.4.77 is at least 5.4.0 and sets NewKernel true, while 4.14.159
        // leaves it false.
        NewKernel = new SemanticVersion(kernelVersion) >= new SemanticVersion(5, 4, 0);
    }

    #endregion

    #region Properties

    public static byte GasGaugeChipBus => (byte)(NewKernel ? 0 : 1);

    // This is for old kernel
    public static string SdCardDev => NewKernel ? "mmcblk1" : "mmcblk2";

    #endregion

    #region Methods

    private static void ExportGpioScripts()
    {
        if (!RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
        {
            return;
        }

        // In the set script $1 is the value, $2 the pin and $3 the sysfs file, so SetGpioValue(17,
        // true) runs setGpio.sh 1 17 value and writes 1 into /sys/class/gpio/gpio17/value.
        var builder = new StringBuilder("#!/bin/bash\n");
        builder.Append("echo $1 > /sys/class/gpio/gpio$2/$3");
        WriteNewFile(SetGpioScriptPath, builder.ToString());

        builder = new StringBuilder("#!/bin/bash\n");
        builder.Append("cat /sys/class/gpio/gpio$1/value");
        WriteNewFile(GetGpioScriptPath, builder.ToString());

        // The scripts are started directly as process file names, so they need the execute bit;
        // Wait blocks until chmod finishes.
        GetCommandOutput("/bin/chmod", $"a+x {SetGpioScriptPath}").Wait();
        GetCommandOutput("/bin/chmod", $"a+x {GetGpioScriptPath}").Wait();
    }

    private static void WriteNewFile(string path, string text)
    {
        // Deleting first lets CreateNew succeed on every run, since CreateNew throws if the file
        // exists; File.Delete does nothing when the file is absent.
        File.Delete(path);
        using var stream = new FileStream(path, FileMode.CreateNew, FileAccess.Write);
        using var writer = new StreamWriter(stream);
        writer.Write(text);
    }

    public static async Task<string> GetCommandOutput(string path, string args = null)
    {
        if (!RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
        {
            return string.Empty;
        }

        args ??= string.Empty;
        var startInfo = new ProcessStartInfo
        {
            FileName = path,
            UseShellExecute = false,
            Arguments = args,
            RedirectStandardOutput = true
        };

        // Stdout is read to the end before waiting for exit, so a full output pipe cannot stall
        // the child; stderr is not redirected and the exit code is not read.
        var p = Process.Start(startInfo);
        var output = await p.StandardOutput.ReadToEndAsync();
        await Task.Run(p.WaitForExit);
        p.Close();
        return output.Trim();
    }

    public static Task<string> GetDmesgText() => GetCommandOutput("/bin/dmesg");

    public static async Task<byte?> GetGpioValue(byte pin)
    {
        var val = await GetCommandOutput(GetGpioScriptPath, $"{pin}");
        if (byte.TryParse(val, out var result))
        {
            return result;
        }

        return null;
    }

    public static Task<string> GetLspciText() => GetCommandOutput("/usr/bin/lspci", "-n");

    public static Task<string> GetLsusbText() => GetCommandOutput("/usr/bin/lsusb");

    public static Task<string> GetMountText() => GetCommandOutput("/bin/mount");

    public static Task<string> GetToradexSerialNumberAsync() => GetCommandOutput("cat", "/proc/device-tree/serial-number");

    public static async Task<string> GetToradexRevAsync()
    {
        var rev = await GetCommandOutput("cat", "/proc/device-tree/toradex,board-rev");
        var prodId = await GetCommandOutput("cat", "/proc/device-tree/toradex,product-id");
        return rev + "," + prodId;
    }

    public static async Task<byte?> I2CReadByte(byte bus, byte chipAddress, byte address)
    {
        // Bus and register are written in decimal and the chip address in hex, e.g.
        // GasGaugeChipAddress 100 becomes 0x64; the 0x prefix is stripped from the reply, so 0x3f
        // parses as 63.
        var value = (await GetCommandOutput("/usr/sbin/i2cget", $"-y {bus} 0x{chipAddress:X2} {address} b"))
            .Replace("0x", "", StringComparison.Ordinal)
            .Trim();
        Console.WriteLine("I2CReadByte: " + value);

        if (byte.TryParse(value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var result))
        {
            return result;
        }

        return null;
    }

    /// <summary>
    ///     Read a range of byte addresses and return them as byte array
    /// </summary>
    /// <param name="bus"></param>
    /// <param name="chipAddress"></param>
    /// <param name="first"></param>
    /// <param name="last"></param>
    /// <returns></returns>
    public static async Task<IList<byte>> I2CReadRange(byte bus, byte chipAddress, byte first, byte last)
    {
        var values = (await GetCommandOutput("/usr/sbin/i2cdump", $"-y -r 0x{first:X2}-0x{last:X2} {bus} 0x{chipAddress:X2} b")).Split('\n');

        var sb = new StringBuilder();
        // Starts at 1 to skip the header row; Substring(4, 48) drops each row's label and keeps 16
        // cells of two characters plus a space, and a row shorter than 52 characters throws.
        for (var i = 1; i < values.Length; i++)
        {
            sb.Append(values[i].Substring(4, 48).Trim());
        }

        // Spaces are removed so ToByteArray receives one unbroken string of cell text.
        return sb.ToString().Trim().Replace(" ", string.Empty, StringComparison.OrdinalIgnoreCase).ToByteArray();
    }

    public static Task<string> I2CSet(byte bus, byte chipAddress, byte address, byte value) => GetCommandOutput("/usr/sbin/i2cset", $"-y {bus} 0x{chipAddress:X2} {address} {value} b");

    public static Task<string> SetGpioDirection(byte pin, bool isOut) => GetCommandOutput(SetGpioScriptPath, $"{(isOut ? "out" : "in")} {pin} direction");

    public static Task<string> SetGpioValue(byte pin, bool high) => GetCommandOutput(SetGpioScriptPath, $"{(high ? 1 : 0)} {pin} value");

    #endregion
}
