using Microsoft.Extensions.Logging;
using Prism.Ioc;

namespace LanviTia.Gen7.Swimming.ClientShared.Helpers
{
    public class NetworkHelpers
    {
        /// <summary>
        /// Get the user's internet connected state.
        /// <para>Don't call this method too often, as it can lag the system.</para>
        /// </summary>
        /// <returns></returns>
        public static bool IsInternetConnected()
        {
            // Filled by the native call; the initial value is only there because the out argument
            // needs one.
            NativeMethods.ConnectionStates connectionDescription = 0;
            var isConnected = NativeMethods.InternetGetConnectedState(out connectionDescription, 0);

            // Needs a Prism container set up through ContainerLocator before the first call, or
            // resolving the logger fails.
            var log = ContainerLocator.Current.Resolve<ILogger<NetworkHelpers>>();
            log.LogDebug($"{nameof(IsInternetConnected)}: {connectionDescription}, {isConnected}");

            return isConnected;
        }
    }
}
