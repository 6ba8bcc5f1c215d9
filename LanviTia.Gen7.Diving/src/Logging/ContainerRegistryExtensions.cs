/*
 * Connects Microsoft.Extensions.Logging to a Prism DryIoc container. A logger factory is built
 * from a temporary service collection and stored in the container as an instance. The open generic
 * ILogger<> is then registered so that each request calls the generic CreateLogger<T> extension on
 * that factory.
 */
using System;
using System.Reflection;
using DryIoc;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Prism.DryIoc;
using Prism.Ioc;

namespace LanviTia.Gen7.Diving.Logging
{
    public static class ContainerRegistryExtensions
    {
        #region Methods

        public static IContainerRegistry AddLogging( this IContainerRegistry containerRegistry, Action<ILoggingBuilder> configure )
        {
            var serviceCollection = new ServiceCollection();
            serviceCollection.AddLogging( configure );
            var factory = serviceCollection.BuildServiceProvider().GetRequiredService<ILoggerFactory>();
            var container = containerRegistry.GetContainer();
            container.UseInstance( factory );

            var loggerFactoryMethod = typeof( LoggerFactoryExtensions ).GetMethod( "CreateLogger", new[] { typeof( ILoggerFactory ) } );

            // The lookup keeps only the CreateLogger overload whose sole parameter is
            // ILoggerFactory, which is the generic one. It is closed over the type that asks for
            // the logger, so resolving WirelessAdapter runs CreateLogger<WirelessAdapter> with the
            // factory instance registered above.
            container.Register( typeof( ILogger<> ), made: Made.Of( req => loggerFactoryMethod.MakeGenericMethod( req.Parent.ImplementationType ) ) );

            return containerRegistry;
        }

        public static IContainerRegistry AddLogging( this IContainerRegistry containerRegistry )
        {
            return containerRegistry.AddLogging( builder =>
                                                 {
                                                 } );
        }

        #endregion
    }
}
