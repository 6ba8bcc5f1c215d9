using System.Security.Claims;

namespace LanviTia.JwtAuthentication
{
    public interface IClientAuthenticationService
    {
        /// <summary>
        /// Returns the claims of the configured client whose secret matches, or an
        /// empty array when none does.
        /// </summary>
        Claim[] Authenticate(TokenRequest request);
    }
}
