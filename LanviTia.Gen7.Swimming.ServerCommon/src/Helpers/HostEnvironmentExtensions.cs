/*
 * Reports whether the host runs in the environment named Demo.
 */
using Microsoft.Extensions.Hosting;

namespace LanviTia.Gen7.Swimming.ServerCommon.Helpers;

public static class HostEnvironmentExtensions {
    public static bool IsDemo(this IHostEnvironment environment) => environment.IsEnvironment("Demo");
}
