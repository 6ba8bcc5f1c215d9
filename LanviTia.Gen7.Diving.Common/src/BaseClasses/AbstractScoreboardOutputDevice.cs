/*
 * Abstract base of the scoreboard output devices: the device list, port handling, options and
 * writing are all left to each device. The public Dispose hands the cleanup to the device's
 * Dispose(bool), then turns off finalization.
 */
using System;
using System.Collections.Generic;
using LanviTia.DeviceEnumerator.Core;
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Interfaces;
using Microsoft.Extensions.Logging;

namespace LanviTia.Gen7.Diving.Common.BaseClasses
{
    /// <summary>
    /// Base of the scoreboard output devices: holds the logger and the disposed flag; each device
    /// releases its own port in Dispose(bool).
    /// </summary>
    public abstract class AbstractScoreboardOutputDevice : IScoreboardOutputDevice
    {
        /// <summary>
        /// This class never sets or reads the flag; the devices' Dispose(bool) overrides own it.
        /// </summary>
        protected bool _isDisposed;

        protected AbstractScoreboardOutputDevice(ILogger logger)
        {
            Logger = logger;
        }

        protected ILogger Logger { get; }

        public abstract IReadOnlyList<Type> AllowedProtocols { get; }

        public abstract bool CanBeMeetManagement { get; }

        public abstract bool IsInitialized { get; }

        public abstract string Name { get; }

        public abstract IReadOnlyDictionary<OutputOption, ScoreboardOptionType> Options { get; }

        public void Dispose()
        {
            Dispose(true);
            // Runs after Dispose(true), so a finalizer a device may declare does not clean up a
            // second time.
            GC.SuppressFinalize(this);
        }

        public abstract IEnumerable<string> GetConnectedDevices(IEnumerable<UsbDeviceInfo> allDevices);

        public abstract bool Initialize();

        public abstract void SafeClose();

        public abstract void SafeOpen();

        public abstract void SetOption(OutputOption optionName, object value);

        public abstract void Write(IList<byte> data);

        /// <summary>
        /// This class calls it only from Dispose, with true, and declares no finalizer that would
        /// pass false.
        /// </summary>
        protected abstract void Dispose(bool isDisposing);
    }
}
