/*
 * Registers the JWT token issuer, client-secret authentication, JWT bearer validation, optional
 * client-certificate authentication and scope-based authorization policies.
 * AddJwtAuthenticationServices chains the steps over one JwtAuthenticationServiceBuilder, and each
 * step reads its own section from that builder's configuration by name. The JwtToken section
 * drives both issuing and validation, so tokens signed by JwtTokenProvider pass the bearer checks
 * set here. Some steps return the builder unchanged when their section is absent, which leaves
 * that service unregistered.
 */
using LanviTia.JwtAuthentication.Controllers;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Certificate;
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Microsoft.IdentityModel.Tokens;
using System.Text;

namespace LanviTia.JwtAuthentication
{
    public static class Bootstrapper
    {
        /// <summary>
        /// If the JwtToken section is missing, nothing is registered. Otherwise the default scheme
        /// is JWT bearer, or certificate when useCertAuth is set. In the certificate case the
        /// handler forwards most requests to the bearer scheme, so bearer is always added.
        /// </summary>
        public static JwtAuthenticationServiceBuilder AddAuthentication(
            this JwtAuthenticationServiceBuilder builder,
            bool useCertAuth = false,
            string configurationSectionName = JwtTokenProviderConfig.DefaultConfigSectionName)
        {
            var configSection = builder.Configuration.GetSection(configurationSectionName);
            var providerOptions = configSection.Get<JwtTokenProviderConfig>();

            if(providerOptions == null)
            {
                return builder;
            }

            var authScheme = useCertAuth ? CertificateAuthenticationDefaults.AuthenticationScheme : JwtBearerDefaults.AuthenticationScheme;
            var authenticationBuilder = builder.Services.AddAuthentication(authScheme);

            if (useCertAuth)
            {
                CertificateAuthenticationConfigurator.Configure(builder.Configuration, authenticationBuilder);
            }

            // The lambda captures providerOptions as it was read here, so later configuration
            // changes do not reach bearer validation.
            authenticationBuilder.AddJwtBearer(options =>
            {
                ConfigureJwtBearerOptions(options, providerOptions);
            });

            return builder;
        }

        /// <summary>
        /// Binds the CertificateValidation section so the options monitor in
        /// CertificateValidationService sees it. The service is registered per scope, and
        /// OnCertificateValidated resolves it from request services.
        /// </summary>
        public static JwtAuthenticationServiceBuilder AddCertificateValidationService(this JwtAuthenticationServiceBuilder builder)
        {
            var certificateValidationConfigSection = builder.Configuration.GetSection(CertificateValidationServiceConfig.DefaultConfigSectionName);
            builder.Services.Configure<CertificateValidationServiceConfig>(certificateValidationConfigSection);
            builder.Services.AddScoped<ICertificateValidationService, CertificateValidationService>();

            return builder;
        }

        /// <summary>
        /// Registers the service even when the section is absent. In that case the bound options
        /// have no clients, and every authentication yields no claims.
        /// </summary>
        public static JwtAuthenticationServiceBuilder AddClientAuthenticationService(
            this JwtAuthenticationServiceBuilder builder,
            string configurationSectionName = ClientAuthenticationServiceConfig.DefaultConfigSectionName)
        {
            var authenticationServiceOptions = builder.Configuration
                .GetSection(configurationSectionName)
                .Get<ClientAuthenticationServiceConfig>();

            builder.Services.Configure<ClientAuthenticationServiceConfig>(builder.Configuration.GetSection(configurationSectionName));
            builder.Services.AddScoped<IClientAuthenticationService, ClientAuthenticationService>();

            return builder;
        }

        /// <summary>
        /// Wrapping the given object in OptionsWrapper makes
        /// IOptions&lt;ClientAuthenticationServiceConfig&gt; resolve to this fixed instance instead
        /// of a bound section. A null object registers nothing.
        /// </summary>
        public static JwtAuthenticationServiceBuilder AddClientAuthenticationService(
            this JwtAuthenticationServiceBuilder builder,
            ClientAuthenticationServiceConfig serviceOptions)
        {
            if(serviceOptions == null)
            {
                return builder;
            }

            builder.Services.AddSingleton<IOptions<ClientAuthenticationServiceConfig>>(new OptionsWrapper<ClientAuthenticationServiceConfig>(serviceOptions));
            builder.Services.AddScoped<IClientAuthenticationService, ClientAuthenticationService>();

            return builder;
        }


        /// <summary>
        /// Adds one policy per ApiScopes entry, named after the scope and met by a
        /// ScopesRequirement for that one scope. For ApiScopes ["read"], a policy named "read"
        /// passes only when the user has a read scope claim. serviceOptions and its ApiScopes must
        /// be non-null.
        /// </summary>
        public static void AddConfiguredAuthorizationPolicies(
            this AuthorizationOptions options,
            ClientAuthenticationServiceConfig serviceOptions)
        {
            foreach (var scope in serviceOptions.ApiScopes)
            {
                options.AddPolicy(scope, policy =>
                {
                    policy.Requirements.Add(new ScopesRequirement(scope));
                });
            }
        }

        /// <summary>
        /// Reads the client section and delegates to the overload above, so the section must exist
        /// and list ApiScopes.
        /// </summary>
        public static void AddConfiguredAuthorizationPolicies(
            this AuthorizationOptions options,
            IConfiguration configuration,
            string configurationSectionName = ClientAuthenticationServiceConfig.DefaultConfigSectionName)
        {
            var clientOptions = configuration.GetSection(configurationSectionName).Get<ClientAuthenticationServiceConfig>();
            options.AddConfiguredAuthorizationPolicies(clientOptions);
        }


        /// <summary>
        /// Uses the default section names. Client authentication is always registered, while the
        /// token provider and authentication need the JwtToken section. The certificate validation
        /// service is added only with useCertAuth, which lets OnCertificateValidated resolve it.
        /// </summary>
        public static JwtAuthenticationServiceBuilder AddJwtAuthenticationServices(
            this IServiceCollection services,
            IConfiguration configuration,
            bool useCertAuth = false)
        {
            var builder = new JwtAuthenticationServiceBuilder(services, configuration);

            builder
                .AddClientAuthenticationService()
                .AddJwtTokenProvider()
                .AddAuthentication(useCertAuth);

            if (useCertAuth)
            {
                builder.AddCertificateValidationService();
            }

            return builder;
        }

        /// <summary>
        /// Skipped entirely when the section is missing. Otherwise the section is bound so
        /// IOptions&lt;JwtTokenProviderConfig&gt; feeds JwtTokenProvider.
        /// </summary>
        public static JwtAuthenticationServiceBuilder AddJwtTokenProvider(
            this JwtAuthenticationServiceBuilder builder,
            string configurationSectionName = JwtTokenProviderConfig.DefaultConfigSectionName)
        {
            var jwtTokenProviderConfigSection = builder.Configuration.GetSection(configurationSectionName);
            var jwtTokenProviderConfig = jwtTokenProviderConfigSection.Get<JwtTokenProviderConfig>();

            if(jwtTokenProviderConfig == null)
            {
                return builder;
            }

            builder.Services.Configure<JwtTokenProviderConfig>(jwtTokenProviderConfigSection);
            builder.Services.AddScoped<IJwtTokenProvider, JwtTokenProvider>();

            return builder;
        }

        public static JwtAuthenticationServiceBuilder AddJwtTokenProvider(
            this JwtAuthenticationServiceBuilder builder,
            JwtTokenProviderConfig providerOptions)
        {
            builder.Services.AddSingleton<IOptions<JwtTokenProviderConfig>>(new OptionsWrapper<JwtTokenProviderConfig>(providerOptions));
            builder.Services.AddScoped<IJwtTokenProvider, JwtTokenProvider>();

            return builder;
        }

        /// <summary>
        /// These settings mirror JwtTokenProvider: the issuer, the audience and the UTF-8 bytes of
        /// Secret as the symmetric key must all equal what signing used, and expired tokens are
        /// rejected. SaveToken keeps the raw token in the authentication properties.
        /// </summary>
        private static void ConfigureJwtBearerOptions(JwtBearerOptions options, JwtTokenProviderConfig providerOptions)
        {
            options.RequireHttpsMetadata = true;
            options.SaveToken = true;
            options.TokenValidationParameters = new TokenValidationParameters
            {
                ValidateIssuer = true,
                ValidIssuer = providerOptions.Issuer,
                ValidateIssuerSigningKey = true,
                ValidateAudience = true,
                ValidAudience = providerOptions.Audience,
                ValidateLifetime = true,
                IssuerSigningKey = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(providerOptions?.Secret))
            };
        }
    }
}
