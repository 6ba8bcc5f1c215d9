/*
 * Reports connectivity by returning NativeMethods.InternetGetConnectedState, passing zero and
 * discarding its flags.
 */
namespace LanviTia.Gen7.Diving.WpfCommon.Helpers;

public class NetworkHelpers
{
    public static bool IsInternetConnected()
    {
        return NativeMethods.InternetGetConnectedState(out _, 0);
    }
}
