/*
 * Keeps one settings object of type T as JSON in a file under VirtualMeetConstants.DataDir, and
 * Settings stays null until LoadSettings runs. LoadSettings deserializes the file into Settings.
 * If the file is missing, fails to read or parse, or parses to null, it builds a new T, applies
 * RestoreDefaults and writes it back at once through SaveSettings. After that fallback, Settings
 * is non-null.
 */
using LanviTia.VirtualMeets.Common;
using Welvanix.DisplayLink.Inputs.EvraBex.Interfaces;
using Newtonsoft.Json;
using System;
using System.IO;

namespace Welvanix.DisplayLink.Inputs.EvraBex
{
    public class SettingsManager<T> where T : IUserSettings, new()
    {
        private readonly string _filePath;

        public SettingsManager(string fileName)
        {
            _filePath = GetLocalFilePath(fileName);
        }

        public T Settings { get; private set; }

        public void LoadSettings()
        {
            var restoreDefaults = false;

            if (File.Exists(_filePath))
            {
                try
                {
                    var settings = File.ReadAllText(_filePath);
                    Settings = JsonConvert.DeserializeObject<T>(settings);
                    // This is reached only after a successful parse, and a non-null result skips the
                    // default path below.
                    restoreDefaults = Settings != null;
                }
                catch (Exception)
                {
                    // ignored
                }
            }

            // Exceptions from reading or parsing are swallowed and land here too, so a corrupt
            // file is overwritten with defaults rather than reported.
            if (!restoreDefaults)
            {
                Settings = new T();
                Settings.RestoreDefaults();
                SaveSettings();
            }
        }

        public void SaveSettings()
        {
            var directoryPath = Path.GetDirectoryName(_filePath);

            // The data directory is created on first save, so WriteAllText has a folder to write
            // into.
            if (!Directory.Exists(directoryPath))
                Directory.CreateDirectory(directoryPath);

            var json = JsonConvert.SerializeObject(Settings);
            File.WriteAllText(_filePath, json);
        }

        private string GetLocalFilePath(string fileName)
        {
            return Path.Combine(VirtualMeetConstants.DataDir, fileName);
        }
    }
}
