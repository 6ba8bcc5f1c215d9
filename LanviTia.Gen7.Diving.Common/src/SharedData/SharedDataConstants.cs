using System;
using System.Collections.Generic;
using System.IO;
using LanviTia.CommonData.Helpers;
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

        public static string ResolveSettingsFilePath() =>
            SharedSecrets.ResolveSettingsFilePath(SettingsFilePath, SettingsFileVariable, () =>
            {
                try
                {
                    return Path.Combine(ApplicationConstants.ProgramDataDirectory, SettingsFileName);
                }
                catch (ArgumentNullException)
                {
                    // ApplicationConstants.BaseDirectory is not set yet.
                    return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "LanviTia", "Gen7.Diving", SettingsFileName);
                }
            });

        /// <summary>
        /// Loads the secrets. Gives (false, reason) and keeps none when the file is absent or is
        /// not a JSON object of strings.
        /// </summary>
        public static (bool, string) Initialize()
        {
            lock (LoadLock)
            {
                return SharedSecrets.Load(ResolveSettingsFilePath(), out _secrets);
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
