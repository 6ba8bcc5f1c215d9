using System;
using System.Collections.Generic;
using System.IO;
using LanviTia.CommonData.Helpers;
using LanviTia.Gen7.Swimming.Common.Helpers;

namespace LanviTia.Gen7.Swimming.SharedData;

/// <summary>
/// Shared secrets of the swimming programs. Their values are not part of the program: Initialize
/// reads them from a JSON settings file, one string per secret named like the property, e.g.
/// <c>{ "ClientSecret": "…", "WifiSecret": "…" }</c>. A secret absent from the file reads as null.
/// </summary>
public static class SharedDataConstants
{
    /// <summary>
    /// Environment variable that names the settings file when <see cref="SettingsFilePath"/> is not set.
    /// </summary>
    public const string SettingsFileVariable = "GEN7_SHARED_DATA_FILE";

    public const string SettingsFileName = "shareddata.json";

    private static readonly object LoadLock = new();
    private static Dictionary<string, string> _secrets;

    /// <summary>
    /// Settings file to read. When null, the file named by <see cref="SettingsFileVariable"/> is read,
    /// else <see cref="SettingsFileName"/> in the program data directory.
    /// </summary>
    public static string SettingsFilePath { get; set; }

    /// <summary>
    /// Secret a timer client presents for its JWT.
    /// </summary>
    public static string ClientSecret => Read(nameof(ClientSecret));

    /// <summary>
    /// Password of the client certificate.
    /// </summary>
    public static string CertSecret => Read(nameof(CertSecret));

    /// <summary>
    /// Key of the encrypted firmware package description.
    /// </summary>
    public static string FwpSharedSecret => Read(nameof(FwpSharedSecret));

    /// <summary>
    /// Key (reversed by the callers) of Wi-Fi passphrases sent over the serial link.
    /// </summary>
    public static string WifiSecret => Read(nameof(WifiSecret));

    /// <summary>
    /// Secret a timer presents to the diagnostics service for its JWT.
    /// </summary>
    public static string TimerDiagClientSecret => Read(nameof(TimerDiagClientSecret));

    /// <summary>
    /// Key of debug logs streamed encrypted to a client.
    /// </summary>
    public static string DebugLogSecret => Read(nameof(DebugLogSecret));

    /// <summary>
    /// The settings file in use: <see cref="SettingsFilePath"/>, else the environment variable, else the
    /// default under the program data directory (the common application data folder while
    /// SwimmingConstants.BaseDirectory is not yet set).
    /// </summary>
    public static string ResolveSettingsFilePath() =>
        SharedSecrets.ResolveSettingsFilePath(SettingsFilePath, SettingsFileVariable, () =>
            string.IsNullOrWhiteSpace(SwimmingConstants.BaseDirectory)
                ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "LanviTia", "Gen7.Swimming", SettingsFileName)
                : Path.Combine(SwimmingConstants.ProgramDataDirectory, SettingsFileName));

    /// <summary>
    /// Loads the secrets. Gives (false, reason) and keeps none when the file is absent or is not a
    /// JSON object of strings.
    /// </summary>
    public static (bool, string) Initialize()
    {
        lock (LoadLock)
        {
            return SharedSecrets.Load(ResolveSettingsFilePath(), out _secrets);
        }
    }

    /// <summary>
    /// A read before any Initialize loads the file once (the server reads secrets without calling
    /// Initialize itself).
    /// </summary>
    private static string Read(string name)
    {
        if (_secrets == null)
        {
            Initialize();
        }

        return _secrets.TryGetValue(name, out var value) ? value : null;
    }
}
