using System;
using System.Runtime.InteropServices;

namespace LanviTia.Gen7.Swimming.WpfCommon.Helpers
{
    /// <summary>
    /// Power requests of the calling thread (kernel32 SetThreadExecutionState).
    /// </summary>
    [Flags]
    public enum EXECUTION_STATE : uint
    {
        ES_AWAYMODE_REQUIRED = 0x00000040,
        ES_CONTINUOUS = 0x80000000,
        ES_DISPLAY_REQUIRED = 0x00000002,
        ES_SYSTEM_REQUIRED = 0x00000001
    }

    public static partial class NativeMethods
    {
        /// <summary>
        /// With ES_CONTINUOUS the request lasts until the next call; ES_CONTINUOUS alone clears it.
        /// Returns the previous state, or 0 on failure.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern EXECUTION_STATE SetThreadExecutionState(EXECUTION_STATE esFlags);
    }
}
