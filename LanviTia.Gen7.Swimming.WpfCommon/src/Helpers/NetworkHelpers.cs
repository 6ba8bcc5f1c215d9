/*
 * Asks the Windows wininet InternetGetConnectedState function whether a connection exists. It logs
 * the returned state flags and the result at debug level, then returns the result unchanged.
 */
using Microsoft.Extensions.Logging;
using Prism.Ioc;
using System.Runtime.InteropServices;
using System.Windows;

namespace LanviTia.Gen7.Swimming.WpfCommon.Helpers {
    public class NetworkHelpers
    {
        public static bool IsInternetConnected()
        {
            NativeMethods.ConnectionStates flags = 0;
            // The second argument is reserved and passed as zero; flags may combine several
            // ConnectionStates bits.
            bool connected = NativeMethods.InternetGetConnectedState(out flags, 0);

            // The logger comes from the Prism container locator, so this call depends on that
            // container being set up.
            ContainerLocator.Current.Resolve<ILogger<NetworkHelpers>>().LogDebug($"{nameof(IsInternetConnected)}: {flags}, {connected}");

            return connected;
        }
    }

    public static partial class NativeMethods
    {
        public enum ConnectionStates : int
        {
            Modem = 0X1,
            Lan = 0X2,
            Proxy = 0X4,
            RasInstalled = 0X10,
            Offline = 0X20,
            Configured = 0X40
        }

        [DllImport("wininet", CharSet = CharSet.Auto)]
        public extern static bool InternetGetConnectedState(out ConnectionStates flags, int dw);
    }
}
