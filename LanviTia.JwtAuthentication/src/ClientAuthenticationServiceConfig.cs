/*
 * Bound from the ClientAuthentication section: scopes that become authorization policies and the
 * clients allowed to request tokens.
 */
using System.Collections.Generic;

namespace LanviTia.JwtAuthentication
{
    public class ClientAuthenticationServiceConfig
    {
        public const string DefaultConfigSectionName = "ClientAuthentication";

        public IEnumerable<string> ApiScopes { get; set; }

        public IEnumerable<AuthenticationClient> Clients { get; set; }
    }
}
