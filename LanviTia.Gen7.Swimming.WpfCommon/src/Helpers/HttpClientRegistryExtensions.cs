/*
 * Registers typed HttpClient instances with the dependency injection container. The firmware
 * update service's client gets a fixed base address. The hub timer client can optionally get a
 * primary handler that presents a client certificate and hands server certificate checks to a
 * callback from the caller. Both methods return the same collection, so calls can be chained.
 */
using LanviTia.Gen7.Swimming.WpfCommon.Services.FirmwareUpdateService;
using LanviTia.Gen7.Swimming.WpfCommon.TimerClients;
using Microsoft.Extensions.DependencyInjection;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace LanviTia.Gen7.Swimming.WpfCommon.Helpers {
    public static class HttpClientRegistryExtensions
    {
        public static IServiceCollection AddFirmwareUpdateServiceHttpClient(
            this IServiceCollection services,
            string endpointUrl)
        {
            services.AddHttpClient<FirmwareUpdateService>(client =>
            {
                // The Uri is built when a client is created, not at registration, so a malformed
                // or relative endpoint string throws only when the service is first resolved.
                client.BaseAddress = new Uri(endpointUrl);
            });

            return services;
        }

        public static IServiceCollection AddHubTimerClientHttpClient(
            this IServiceCollection services,
            X509Certificate2? clientCertificate,
            Func<X509Certificate2?, X509Certificate2?, X509Chain?, SslPolicyErrors, bool> serverCertificateCustomValidationCallback,
            bool useClientCertificate)
        {
            var httpClientBuilder = services.AddHttpClient<HubTimerClient>();

            // When false, the certificate and callback arguments are ignored and the factory's
            // default primary handler is used.
            if (useClientCertificate)
            {
                httpClientBuilder.ConfigurePrimaryHttpMessageHandler(() =>
                {
                    return new HttpClientHandler
                    {
                        ClientCertificates = { clientCertificate! },
                        ServerCertificateCustomValidationCallback = (_, certificate2, chain, errors) =>
                        {
                            // The handler's request-message argument is dropped, and the
                            // configured client certificate is passed first. The callback
                            // therefore judges the server's certificate, chain and errors
                            // alongside the certificate this client presents; returning true
                            // accepts the connection.
                            return serverCertificateCustomValidationCallback.Invoke(clientCertificate, certificate2, chain, errors);
                        }
                    };
                });
            }

            return services;
        }
    }
}
