// Stand-in for the display host's core (Welvanix.DisplayLink.CentralCore, part of the host program,
// which is not ours): the one core object with its configuration store, demo flag, the loaded inputs
// by module name and the graphics outputs; and the host's data folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Welvanix.DisplayLink.Interfaces.DataInput;

namespace Welvanix.DisplayLink.CentralCore
{
    public class DisplayLinkCore
    {
        private static readonly DisplayLinkCore Core = new DisplayLinkCore();

        private readonly Dictionary<string, IDataInput> _inputs = new Dictionary<string, IDataInput>();

        public static DisplayLinkCore GetDisplayLinkCore()
        {
            return Core;
        }

        public Config Config { get; } = new Config();

        /// <summary>
        /// In demo mode the plug-ins lock their option controls.
        /// </summary>
        public bool DemoMode { get; set; }

        public List<GraphicsOutput> ActiveGraphicsOutputs { get; } = new List<GraphicsOutput>();

        /// <summary>
        /// Makes a loaded input reachable by its module name, as templates name it in SourceClass.
        /// </summary>
        public void RegisterInput(string className, IDataInput input)
        {
            lock (_inputs)
            {
                _inputs[className] = input;
            }
        }

        /// <summary>
        /// Asks the input registered under className for a code, as a template item of that source
        /// class would. An unknown class gives null.
        /// </summary>
        public string GetDataItemFromClass(string className, string code, int? source, int? index, int? repeatOffset)
        {
            IDataInput input;
            lock (_inputs)
            {
                if (!_inputs.TryGetValue(className, out input))
                {
                    return null;
                }
            }

            return input.GetDataItem(code, source, index, repeatOffset, null);
        }
    }

    /// <summary>
    /// The host's settings, by section and key, kept in memory for the life of the process.
    /// </summary>
    public class Config
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public T GetValue<T>(string section, string key, T defaultValue)
        {
            lock (_values)
            {
                if (_values.TryGetValue(section + "\\" + key, out var value) && value != null)
                {
                    return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
                }
            }

            return defaultValue;
        }

        public void SetValue(string section, string key, object value)
        {
            lock (_values)
            {
                _values[section + "\\" + key] = value;
            }
        }
    }

    /// <summary>
    /// A video output of the host. Stand-in: the host's renderer and its NDI sender are not here.
    /// </summary>
    public class GraphicsOutput
    {
        public void StartLiveVideoNdi()
        {
        }
    }

    public static class StaticData
    {
        /// <summary>
        /// The host's data folder: LocalApplicationData\DisplayLink.
        /// </summary>
        public static string StoredDataPath { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DisplayLink");
    }
}
