/*
 * Turns a token request into claims by finding the configured client whose secret matches. An
 * empty array means authentication failed.
 */
using Microsoft.Extensions.Options;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;

namespace LanviTia.JwtAuthentication
{
    public class ClientAuthenticationService : IClientAuthenticationService
    {
        private readonly ClientAuthenticationServiceConfig _clientServiceConfig;

        public ClientAuthenticationService(IOptions<ClientAuthenticationServiceConfig> clientServiceConfigOptions)
        {
            _clientServiceConfig = clientServiceConfigOptions.Value;
        }

        public Claim[] Authenticate(TokenRequest request)
        {
            return BuildClaims(GetClientFromConfiguration(request.Secret), request.ClientId).ToArray();
        }

        /// <summary>
        /// Example: a client with ClientId svc and scopes read and write, requested with ClientId
        /// abc, yields Name svc, SerialNumber abc, scp read and scp write. The request's ClientId
        /// is never compared with the client's.
        /// </summary>
        private static IEnumerable<Claim> BuildClaims(AuthenticationClient client, string clientId)
        {
            if (client == null)
            {
                return Array.Empty<Claim>();
            }

            var claims = new List<Claim>
            {
                new Claim(ClaimTypes.Name, client.ClientId)
            };

            if (clientId != null)
            {
                claims.Add(new Claim(ClaimTypes.SerialNumber, clientId));
            }

            var scopes = client.AllowedScopes?.Select(x => new Claim("scp", x)) ?? Array.Empty<Claim>();
            claims.AddRange(scopes);

            return claims;
        }

        /// <summary>
        /// Matching uses the secret alone, and the first client with an equal secret wins. An empty
        /// secret, or no configured clients, matches nothing.
        /// </summary>
        private AuthenticationClient GetClientFromConfiguration(string clientSecret)
        {
            if (string.IsNullOrEmpty(clientSecret))
            {
                return null;
            }

            return _clientServiceConfig?.Clients?
                .FirstOrDefault(c => c.Secret == clientSecret);
        }
    }
}
