using System.Runtime.InteropServices;

namespace LanviTia.Gen7.Diving.WpfCommon.Helpers;

internal static class NativeMethods
{
    /// <summary>
    /// wininet: whether the machine has a connection; flags describes it (modem, LAN, proxy…).
    /// The second argument is reserved and must be 0.
    /// </summary>
    [DllImport("wininet", CharSet = CharSet.Auto)]
    internal static extern bool InternetGetConnectedState(out int flags, int reserved);
}
