/*
 * A single check of whether a client's X.509 certificate is accepted.
 */
using System.Security.Cryptography.X509Certificates;

namespace LanviTia.JwtAuthentication
{
    public interface ICertificateValidationService
    {
        bool ValidateCertificate(X509Certificate2 clientCertificate);
    }
}
