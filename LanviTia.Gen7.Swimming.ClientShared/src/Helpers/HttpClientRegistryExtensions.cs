using System;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using LanviTia.Gen7.Swimming.ClientShared.Services;
using LanviTia.Gen7.Swimming.ClientShared.TimerClients;
using Microsoft.Extensions.DependencyInjection;

namespace LanviTia.Gen7.Swimming.ClientShared.Helpers
{
    /// <summary>
    /// Provides a set of static methods for extending <see cref="IServiceCollection"/>.
    /// </summary>
    public static class HttpClientRegistryExtensions
    {
        /// <summary>
        /// Adds typed HttpClients for use in building firmware update requests to the firmware update service.
        /// </summary>
        /// <param name="services">The <see cref="IServiceCollection" /> to add the services to.</param>
        /// <param name="endpointUrl">The URL of the firmware update service.</param>
        public static IServiceCollection AddFirmwareUpdateServiceHttpClient(
            this IServiceCollection services,
            string endpointUrl)
        {
            // endpointUrl must be absolute, or the Uri constructor throws. The check runs each
            // time a client is built, not at registration.
            services.AddHttpClient<FirmwareUpdateService>(client => client.BaseAddress = new Uri(endpointUrl));
            return services;
        }

        /// <summary>
        /// Registers the typed HubTimerClient. When useClientCertificate is false, the default
        /// handler is kept and the certificate and callback are ignored.
        /// </summary>
        public static IServiceCollection AddHubTimerClientHttpClient(
            this IServiceCollection services,
            X509Certificate2 clientCertificate,
            Func<X509Certificate2, X509Certificate2, X509Chain, System.Net.Security.SslPolicyErrors, bool> serverCertificateCustomValidationCallback,
            bool useClientCertificate)
        {
            var httpClientBuilder = services
                .AddHttpClient<HubTimerClient>();

            if (useClientCertificate)
            {
                // The factory runs each time the handler pool creates a handler; every handler
                // shares the same certificate instance.
                httpClientBuilder.ConfigurePrimaryHttpMessageHandler(() =>
                {
                    return new HttpClientHandler()
                    {
                        ClientCertificates = { clientCertificate },
                        ServerCertificateCustomValidationCallback = (_, certificate2, chain, errors) =>
                        {
                            // The handler's request argument is dropped and the registered client
                            // certificate is passed as the first argument, so the callback decides
                            // trust from both certificates.
                            return serverCertificateCustomValidationCallback(clientCertificate, certificate2, chain, errors);
                        }
                    };
                });
            }

            return services;
        }
    }
}
