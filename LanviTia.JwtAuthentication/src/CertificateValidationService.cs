/*
 * Approves a client certificate only when its thumbprint is listed in the current
 * CertificateValidation configuration. Settings are read through an options monitor, so reloaded
 * settings apply to the next check.
 */
using Microsoft.Extensions.Options;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace LanviTia.JwtAuthentication
{
    public class CertificateValidationService : ICertificateValidationService
    {
        private readonly IOptionsMonitor<CertificateValidationServiceConfig> _configMonitor;

        public CertificateValidationService(IOptionsMonitor<CertificateValidationServiceConfig> configMonitor)
        {
            _configMonitor = configMonitor;
            _configMonitor.OnChange(ConfigurationListener);
        }

        public IEnumerable<X509Certificate2> Certificates { get; private set; }

        public bool ValidateCertificate(X509Certificate2 clientCertificate)
        {
            return CheckIfThumbprintIsValid(clientCertificate);
        }

        private bool CheckIfThumbprintIsValid(X509Certificate2 clientCertificate)
        {
            // Contains uses exact string equality, so configured thumbprints must match the
            // uppercase hex Thumbprint string. The list must be non-null.
            return _configMonitor.CurrentValue.ValidCertificateThumbprints.Contains(clientCertificate.Thumbprint);
        }

        private void ConfigurationListener(CertificateValidationServiceConfig config)
        {
            Certificates = config.CustomTrustStorage
                .Select(credential => new X509Certificate2(credential.FilePath, credential.Password, X509KeyStorageFlags.UserKeySet));
        }
    }
}
