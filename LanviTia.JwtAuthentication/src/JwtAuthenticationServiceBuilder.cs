/*
 * Carries the service collection and configuration so the Bootstrapper extension methods can chain
 * and each read its own section.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace LanviTia.JwtAuthentication
{
    public class JwtAuthenticationServiceBuilder
    {
        public JwtAuthenticationServiceBuilder(
            IServiceCollection services,
            IConfiguration configuration)
        {
            Services = services;
            Configuration = configuration;
        }

        public IConfiguration Configuration { get; }

        public IServiceCollection Services { get; }
    }
}
