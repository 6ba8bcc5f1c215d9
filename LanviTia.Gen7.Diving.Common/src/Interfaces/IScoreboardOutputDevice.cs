using System;
using System.Collections.Generic;
using LanviTia.DeviceEnumerator.Core;
using LanviTia.Gen7.Diving.Common.Enums;

namespace LanviTia.Gen7.Diving.Common.Interfaces
{
    /// <summary>
    /// A port or adapter that scoreboard bytes are written to.
    /// </summary>
    public interface IScoreboardOutputDevice : IDisposable
    {
        /// <summary>Protocol types this device can carry.</summary>
        IReadOnlyList<Type> AllowedProtocols { get; }

        /// <summary>Whether the device can also carry the meet-management link.</summary>
        bool CanBeMeetManagement { get; }

        bool IsInitialized { get; }

        /// <summary>The device's name as the settings list it.</summary>
        string Name { get; }

        /// <summary>The options the device takes, with the kind of editor each needs.</summary>
        IReadOnlyDictionary<OutputOption, ScoreboardOptionType> Options { get; }

        /// <summary>The ids (serial numbers or COM ports) of the attached devices of this kind.</summary>
        IEnumerable<string> GetConnectedDevices(IEnumerable<UsbDeviceInfo> allDevices);

        /// <summary>Opens the device with the options set; false when it cannot.</summary>
        bool Initialize();

        void SafeClose();

        void SafeOpen();

        void SetOption(OutputOption optionName, object value);

        void Write(IList<byte> data);
    }
}
