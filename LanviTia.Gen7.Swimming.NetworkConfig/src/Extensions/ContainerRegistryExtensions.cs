using LanviTia.Gen7.Swimming.NetworkConfig.Helpers;
using Microsoft.Extensions.Logging;
using Prism.Ioc;
using Prism.Unity;
using Unity;

// App imports this namespace for AddLogging(). 013 (WpfCommon) holds an AddLogging(configure) of its
// own there that writes through the timer client's NLog set-up; this program does not use 013 and
// logs through its NetworkConfigLogger.
namespace LanviTia.Gen7.Swimming.WpfCommon.Extensions;

/// <summary>
/// Container set-up of the network settings tool.
/// </summary>
public static class NetworkConfigContainerRegistryExtensions
{
    /// <summary>
    /// Registers an ILoggerFactory whose loggers are NetworkConfigLoggers, and resolves every
    /// ILogger&lt;T&gt; from it.
    /// </summary>
    public static IContainerRegistry AddLogging(this IContainerRegistry containerRegistry)
    {
        var factory = LoggerFactory.Create(builder => builder.SetMinimumLevel(LogLevel.Trace).AddProvider(new NetworkConfigLogger()));

        containerRegistry.RegisterInstance(factory);
        containerRegistry.GetContainer().RegisterType(typeof(ILogger<>), typeof(Logger<>));

        return containerRegistry;
    }
}
