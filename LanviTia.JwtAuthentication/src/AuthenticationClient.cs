/*
 * Configured client entry: ClientId names it, Secret identifies it at login, and AllowedScopes
 * become scp claims.
 */
using System.Collections.Generic;

namespace LanviTia.JwtAuthentication
{
    public sealed class AuthenticationClient
    {
        public IEnumerable<string> AllowedScopes { get; init; }

        public string ClientId { get; init; }

        public string Secret { get; init; }

        public string ThumbPrint { get; init; }
    }
}
