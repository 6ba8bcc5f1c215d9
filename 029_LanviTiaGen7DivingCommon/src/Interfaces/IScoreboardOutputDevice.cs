using System;
using System.Collections.Generic;

namespace LanviTia.Gen7.Diving.Common.Interfaces
{
    /// <summary>
    /// A port or adapter that scoreboard bytes are written to.
    /// </summary>
    public interface IScoreboardOutputDevice : IDisposable
    {
        /// <summary>Protocol types this device can carry.</summary>
        List<Type> AllowedProtocols { get; }

        bool IsInitialized { get; }

        void Write(IList<byte> data);
    }
}
