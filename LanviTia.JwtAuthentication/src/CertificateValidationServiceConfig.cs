/*
 * Bound from the CertificateValidation section: CA files to trust and the thumbprints accepted
 * after chain validation.
 */
using System.Collections.Generic;

namespace LanviTia.JwtAuthentication
{
    public class CertificateValidationServiceConfig
    {
        public const string DefaultConfigSectionName = "CertificateValidation";

        public IEnumerable<CertificateCredentials> CustomTrustStorage { get; set; }

        public IEnumerable<string> ValidCertificateThumbprints { get; set; }
    }
}
