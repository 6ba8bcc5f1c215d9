/*
 * Adds client-certificate authentication to an existing authentication builder, reading the
 * certificate validation settings once at registration. Any listed CA files are loaded into a
 * custom trust store, and both chained and self-signed certificates are accepted. Requests whose
 * path does not mention authenticate are forwarded to the JWT bearer scheme. After the handler
 * checks the chain, OnCertificateValidated asks ICertificateValidationService for a final verdict
 * and turns an accepted certificate into a principal with subject, serial and thumbprint claims.
 */
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Certificate;
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace LanviTia.JwtAuthentication
{
    public static class CertificateAuthenticationConfigurator
    {
        /// <summary>
        /// Does nothing when the config or its CustomTrustStorage is null or empty, which leaves
        /// chain trust to the platform default. Otherwise each entry is loaded from its file with
        /// its password into the user key set. CustomRootTrust then makes these certificates the
        /// roots a chain must end at.
        /// </summary>
        private static void AddCertificatesToCustomTrustedStorage(
            CertificateAuthenticationOptions options,
            CertificateValidationServiceConfig certificateValidationServiceConfig)
        {
            if (!(certificateValidationServiceConfig?.CustomTrustStorage?.Any() ?? false))
            {
                return;
            }

            var customTrustedCaCertificates = certificateValidationServiceConfig.CustomTrustStorage
                .Select(credential => new X509Certificate2(credential.FilePath, credential.Password, X509KeyStorageFlags.UserKeySet))
                .ToArray();

            options.CustomTrustStore.AddRange(customTrustedCaCertificates);
            options.ChainTrustValidationMode = X509ChainTrustMode.CustomRootTrust;
        }

        public static void Configure(IConfiguration configuration, AuthenticationBuilder authenticationBuilder)
        {
            var certificateValidationServiceConfigSection = configuration.GetSection(CertificateValidationServiceConfig.DefaultConfigSectionName);
            var certificateValidationServiceConfig = certificateValidationServiceConfigSection.Get<CertificateValidationServiceConfig>();
            authenticationBuilder.AddCertificate(options =>
            {
                AddCertificatesToCustomTrustedStorage(options, certificateValidationServiceConfig);

                options.AllowedCertificateTypes = CertificateTypes.Chained | CertificateTypes.SelfSigned;
                options.RevocationMode = X509RevocationMode.NoCheck;
                options.ForwardDefaultSelector = GetSchemeForwarder(options);

                options.Events = new CertificateAuthenticationEvents()
                {
                    OnCertificateValidated = OnCertificateValidated()
                };
            });
            // Caches validation results so the same certificate presented again is not revalidated
            // each time.
            authenticationBuilder.AddCertificateCache();
        }

        private static Func<HttpContext, string> GetSchemeForwarder(CertificateAuthenticationOptions options)
        {
            return context =>
            {
                // This is a case-insensitive substring test: /Authenticate and /api/reauthenticate
                // stay on the certificate scheme, while /orders is forwarded to JWT bearer.
                if (!context.Request.Path.ToString().Contains("authenticate", StringComparison.OrdinalIgnoreCase))
                {
                    return JwtBearerDefaults.AuthenticationScheme;
                }

                return CertificateAuthenticationDefaults.AuthenticationScheme;
            };
        }

        private static Func<CertificateValidatedContext, Task> OnCertificateValidated()
        {
            return context =>
            {
                // The lookup runs per request. Without a registered ICertificateValidationService,
                // the certificate is treated as valid.
                var isCertificateValid = context.HttpContext.RequestServices
                    .GetService<ICertificateValidationService>()?
                    .ValidateCertificate(context.ClientCertificate) ?? true;

                if (isCertificateValid)
                {
                    // Subject fills both NameIdentifier and Name, and a missing serial number or
                    // thumbprint becomes an empty string.
                    var claims = new[]
                    {
                        new Claim(
                            ClaimTypes.NameIdentifier,
                            context.ClientCertificate.Subject,
                            ClaimValueTypes.String,
                            context.Options.ClaimsIssuer),
                        new Claim(
                            ClaimTypes.Name,
                            context.ClientCertificate.Subject,
                            ClaimValueTypes.String,
                            context.Options.ClaimsIssuer),
                        new Claim(
                            ClaimTypes.SerialNumber,
                            context.ClientCertificate.SerialNumber ?? string.Empty,
                            ClaimValueTypes.String,
                            context.Options.ClaimsIssuer),
                        new Claim(
                            ClaimTypes.Thumbprint,
                            context.ClientCertificate.Thumbprint ?? string.Empty,
                            ClaimValueTypes.String,
                            context.Options.ClaimsIssuer)
                    };
                    // Replaces the handler's own principal, so only these four claims remain.
                    context.Principal = new ClaimsPrincipal(new ClaimsIdentity(claims, context.Scheme.Name));

                    context.Success();
                }
                else
                {
                    context.Fail("This Certificate is not valid");
                }

                return Task.CompletedTask;
            };
        }
    }
}
