using System;
using System.Net.Http;
using LanviTia.Gen7.Swimming.WpfCommon.UnityExtensions;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using NLog.Extensions.Logging;
using Prism.Ioc;
using Prism.Unity;
using Unity;

namespace LanviTia.Gen7.Swimming.WpfCommon.Extensions;

/// <summary>
/// Container set-up of the client: logging, options bound from the client settings file, and
/// HttpClients from an IHttpClientFactory.
/// </summary>
public static class ClientContainerRegistryExtensions
{
    /// <summary>
    /// Registers an ILoggerFactory that writes through the client's NLog set-up (ClientLogger),
    /// and resolves every ILogger&lt;T&gt; from it. The callback may add providers or filters.
    /// </summary>
    public static IContainerRegistry AddLogging(this IContainerRegistry containerRegistry, Action<ILoggingBuilder> configure)
    {
        var services = new ServiceCollection();
        services.AddLogging(builder =>
        {
            // NLog's own rules decide what is written.
            builder.SetMinimumLevel(LogLevel.Trace);
            builder.AddNLog();
            configure?.Invoke(builder);
        });

        var factory = services.BuildServiceProvider().GetRequiredService<ILoggerFactory>();
        containerRegistry.RegisterInstance(factory);
        containerRegistry.GetContainer().RegisterType(typeof(ILogger<>), typeof(Logger<>));

        return containerRegistry;
    }

    /// <summary>
    /// Binds the configuration section to a new T and registers it as IOptions&lt;T&gt;; a missing
    /// section gives T's defaults.
    /// </summary>
    public static IContainerRegistry Configure<T>(this IContainerRegistry containerRegistry, IConfiguration section)
        where T : class, new()
    {
        var options = section.Get<T>() ?? new T();
        containerRegistry.RegisterInstance<IOptions<T>>(Options.Create(options));

        return containerRegistry;
    }

    /// <summary>
    /// Builds an IHttpClientFactory from the HttpClients the callback registers (typed clients
    /// are named after their type) and lets the container hand each class the HttpClient named
    /// after it.
    /// </summary>
    public static IContainerRegistry AddHttpClientFactory(this IContainerRegistry containerRegistry, Action<IServiceCollection> configure)
    {
        var services = new ServiceCollection();
        services.AddHttpClient();
        configure?.Invoke(services);

        var factory = services.BuildServiceProvider().GetRequiredService<IHttpClientFactory>();
        containerRegistry.RegisterInstance(factory);
        containerRegistry.GetContainer().AddExtension(new HttpClientExtension(factory));

        return containerRegistry;
    }
}
