using System;
using LanviTia.Gen7.Swimming.WpfCommon.Interfaces;
using LanviTia.Gen7.Swimming.WpfCommon.TimerClients;
using Prism.Ioc;

namespace LanviTia.Gen7.Swimming.ClientShared
{
    public static class ContainerRegistryExtensions
    {
        /// <summary>
        /// Runs the configure callback on a fresh options object and registers that instance, so
        /// every resolved HubTimerClient gets the same options. Call once, or a later call replaces
        /// the options.
        /// </summary>
        public static IContainerRegistry AddHubTimerClient(this   IContainerRegistry services,
                                                           Action<HubTimerClientOptions> options)
        {
            if (services == null) throw new ArgumentNullException(nameof(services));

            HubTimerClientOptions opts = new();
            
            options(opts);

            services.RegisterInstance(opts);
            // Registered as transient, so each resolve creates a new client.
            services.Register<HubTimerClient>();

            return services;
        }


        // The Thrift path stays out of the build: nothing creates a Thrift client.
#if THRIFT_CLIENT
        public static IContainerRegistry AddThriftTimerClient(this IContainerRegistry services, Action<ThriftTimerClientOptions> options)
        {
            if (services == null) throw new ArgumentNullException(nameof(services));

            ThriftTimerClientOptions opts = new();

            options(opts);

            services.RegisterInstance(opts);
            services.Register<ThriftTimerClient>();

            return services;
        }
#endif

        /// <summary>
        /// Options are registered on every call, but the manager singleton only on the first, so
        /// repeated calls keep one shared manager.
        /// </summary>
        public static IContainerRegistry AddTimerClientManager(this IContainerRegistry services, Action<TimerClientManagerOptions> options)
        {
            if (services == null) throw new ArgumentNullException(nameof(services));

            TimerClientManagerOptions opts = new();

            options(opts);

            services.RegisterInstance(opts);
            if (!services.IsRegistered<ITimerClientManager>())
            {
                services.RegisterSingleton<ITimerClientManager, TimerClientManager>(); // only register this puppy once!
            }

            return services;
        }
    }
}
