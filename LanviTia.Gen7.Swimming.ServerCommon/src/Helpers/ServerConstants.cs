/*
 * Holds server-only settings: fixed module names and flags, paths under the temp and program data
 * directories, and repository lookups for the single swimming-settings row and per-session
 * settings. InitVars picks SwimmingConstants.BaseDirectory by platform and, on Linux, by the
 * kernel check in Trdx, so calling it runs Trdx's static setup. The repository helpers only build
 * the filter and the names to include.
 */
#region Using

using System.Runtime.InteropServices;
using LanviTia.Gen7.Swimming.Common.FirmwareUpdateTypes;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.Settings;
using LanviTia.Gen7.Swimming.DataAccess;
using LanviTia.Gen7.Swimming.DataAccess.Interfaces;

#endregion

namespace LanviTia.Gen7.Swimming.ServerCommon.Helpers;

// These only used at server
public static class ServerConstants
{
    public static class Environments
    {
        public const string Demo = "Demo";
    }

    public const bool DisableHardware = false;
    public const string HardwareModule = "HardwareModule";
    public const string EntityModule = "EntityModule";
    public const string NetworkModule = "NetworkModule";
    public const string RaceControlModule = "RaceControlModule";
    public const string ServerPaceClockController = "ServerPaceClockController";
    public const string Led6Swap = "LED6SWAP";

    public static readonly Guid UniqueGuid = new("{B266A015-68CE-4AD8-BF0C-AF85508AA51A}");
    public static readonly WriteOnce<bool> EnumerateHardware = new();

    public static readonly WriteOnce<bool> RunningTestEnum = new();
    public const double InDeckMaxCurrent = 1500; // 1.5 amps

    #region Properties

    /// <summary>
    /// Rebuilt from the temp path on each read; nothing here creates the directory.
    /// </summary>
    public static string FirmwareTempDirectory => Path.Combine(Path.GetTempPath(), "gen7Fw");
    public static WriteOnce<bool> IsDiagMode { get; } = new();

    /// <summary>
    /// Computed on each read, so it follows whatever SwimmingConstants.ProgramDataDirectory returns
    /// at that time.
    /// </summary>
    public static string LicenseFilePath => Path.Combine(SwimmingConstants.ProgramDataDirectory, "capabilities.json");

    #endregion

    #region Methods

    /// <summary>
    /// Device ids that DefinedCast rejects with InvalidCastException map to ProductTypeGen7.None;
    /// any other exception still reaches the caller.
    /// </summary>
    public static ProductTypeGen7 GetProductTypeFromDeviceId(ushort deviceId)
    {
        try
        {
            return EnumUtil<ProductTypeGen7>.DefinedCast(deviceId);
        }
        catch (InvalidCastException)
        {
            return ProductTypeGen7.None;
        }
    }

    /// <summary>
    /// Includes only ScoreboardMappings, while the async version below also includes
    /// PerCourseLaneMappings, so callers that need lane mappings must use the async one.
    /// </summary>
    public static SessionSpecificSettings
        GetSessionSpecificSettings(int sessionId, IGenericRepository<SwimmingContext> repo) =>
        repo.GetSingleReadOnly<SessionSpecificSettings>(ss => ss.SessionId == sessionId, "ScoreboardMappings");

    public static Task<SessionSpecificSettings>
        GetSessionSpecificSettingsAsync(int sessionId, IGenericRepository<SwimmingContext> repo) =>
        repo.GetSingleReadOnlyAsync<SessionSpecificSettings>(ss => ss.SessionId == sessionId, "ScoreboardMappings",
            "PerCourseLaneMappings");

    public static SwimmingSettings GetSwimmingSettings(IGenericRepository<SwimmingContext> repo)
    {
        // We know there will only be one
        // Could use function above with session id of 0 (na), but let's try to create faster code
        return repo.GetSingle<SwimmingSettings>(s => s.Id == 1, "ScoreboardMappings");
    }

    public static Task<SwimmingSettings> GetSwimmingSettingsAsync(IGenericRepository<SwimmingContext> repo)
    {
        // We know there will only be one
        // Could use function above with session id of 0 (na), but let's try to create faster code
        return repo.GetSingleAsync<SwimmingSettings>(s => s.Id == 1, "ScoreboardMappings");
    }

    /// <summary>
    /// Returns the first line of serial.txt untrimmed; an existing empty file yields null, and a
    /// missing file yields the fixed default.
    /// </summary>
    public static string GetTimerSerialNumber()
    {
        var path = Path.Combine(SwimmingConstants.ProgramDataDirectory, "serial.txt");
        if (!File.Exists(path))
        {
            return "201709101";
        }

        return File.ReadLines(path).FirstOrDefault();
    }

    /// <summary>
    /// Reading Trdx.NewKernel runs the Trdx static constructor first, which on Linux writes the
    /// GPIO scripts and calls uname before any directory is chosen.
    /// </summary>
    public static void InitVars()
    {
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
        {
            // Because of the &&, the mount check runs only on a new kernel; with '/' as separator
            // the path is /media/sda2/home, and both must hold to use the .config folder there.
            if ((Trdx.NewKernel) && Directory.Exists(Path.Combine($"{ Path.DirectorySeparatorChar}", "media", "sda2", "home")))
            {
                SwimmingConstants.NewKernelOnServer = true;

                SwimmingConstants.BaseDirectory = Path.Combine($"{Path.DirectorySeparatorChar}", "media", "sda2", "home", "root", ".config");
                
                #pragma warning disable CA1416 // This call site is reachable on all platforms. 'Directory.CreateDirectory(string)' is unsupported on: 'freebsd'
                // Does nothing if the folder already exists, so repeated calls to InitVars are
                // harmless here.
                Directory.CreateDirectory(SwimmingConstants.BaseDirectory);
                #pragma warning restore CA1416
            }
            else
            {
                // Officials timer uses config directory
                SwimmingConstants.BaseDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            }
        }
        else
        {
            // On Windows Officials Timer and Server use same directory
            SwimmingConstants.BaseDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        }
    }

    #endregion
}
