using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using LanviTia.Gen7.Diving.Common.Helpers;

namespace LanviTia.Gen7.Diving.SharedData
{
    /// <summary>
    /// Shared secrets of the diving program. Their values are not part of the program: Initialize
    /// reads them from a JSON settings file, one string per secret named like the property, e.g.
    /// <c>{ "FwpSharedSecret": "…" }</c>. A secret absent from the file reads as null.
    /// </summary>
    public static class SharedDataConstants
    {
        /// <summary>Environment variable naming the settings file when SettingsFilePath is not set.</summary>
        public const string SettingsFileVariable = "GEN7_DIVING_SHARED_DATA_FILE";

        public const string SettingsFileName = "shareddata.json";

        private static readonly object LoadLock = new object();
        private static Dictionary<string, string> _secrets;

        /// <summary>
        /// Settings file to read. When null, the file named by SettingsFileVariable, else
        /// SettingsFileName in the program data directory.
        /// </summary>
        public static string SettingsFilePath { get; set; }

        /// <summary>Key of the encrypted firmware package (.fwp) contents.</summary>
        public static string FwpSharedSecret => Read(nameof(FwpSharedSecret));

        public static string ResolveSettingsFilePath()
        {
            if (!string.IsNullOrWhiteSpace(SettingsFilePath))
            {
                return SettingsFilePath;
            }

            var fromEnvironment = Environment.GetEnvironmentVariable(SettingsFileVariable);
            if (!string.IsNullOrWhiteSpace(fromEnvironment))
            {
                return fromEnvironment;
            }

            try
            {
                return Path.Combine(ApplicationConstants.ProgramDataDirectory, SettingsFileName);
            }
            catch (ArgumentNullException)
            {
                // ApplicationConstants.BaseDirectory is not set yet.
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "LanviTia", "Gen7.Diving", SettingsFileName);
            }
        }

        /// <summary>
        /// Loads the secrets. Gives (false, reason) and keeps none when the file is absent or is
        /// not a JSON object of strings.
        /// </summary>
        public static (bool, string) Initialize()
        {
            var path = ResolveSettingsFilePath();

            lock (LoadLock)
            {
                _secrets = new Dictionary<string, string>(StringComparer.Ordinal);

                if (!File.Exists(path))
                {
                    return (false, $"shared data file not found: {path}");
                }

                try
                {
                    var values = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path));
                    if (values == null)
                    {
                        return (false, $"shared data file is empty: {path}");
                    }

                    _secrets = new Dictionary<string, string>(values, StringComparer.Ordinal);
                    return (true, string.Empty);
                }
                catch (Exception e) when (e is JsonException or IOException or UnauthorizedAccessException)
                {
                    return (false, $"shared data file could not be read: {path}: {e.Message}");
                }
            }
        }

        /// <summary>A read before any Initialize loads the file once.</summary>
        private static string Read(string name)
        {
            if (_secrets == null)
            {
                Initialize();
            }

            return _secrets.TryGetValue(name, out var value) ? value : null;
        }
    }
}
