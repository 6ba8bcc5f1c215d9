/*
 * Path and password for loading one trusted CA certificate file.
 */
namespace LanviTia.JwtAuthentication
{
    public sealed class CertificateCredentials
    {
        public string FilePath { get; init; }

        public string Password { get; init; }
    }
}
