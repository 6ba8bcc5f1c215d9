/*
 * Deprecated version 0 endpoint that exchanges a client id and secret for a signed JWT.
 */
using LanviTia.JwtAuthentication.Controllers;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;

namespace LanviTia.JwtAuthentication.Controllers
{
    [Route("Authenticate")]
    [ApiController]
    [ApiVersion("0.0", Deprecated = true)]
    public class AuthenticateV0Controller : ControllerBase
    {
        private IClientAuthenticationService _clientAuthenticationService;
        private IJwtTokenProvider _tokenProvider;

        public AuthenticateV0Controller(
            IJwtTokenProvider tokenProvider,
            IClientAuthenticationService clientAuthenticationService)
        {
            _tokenProvider = tokenProvider;
            _clientAuthenticationService = clientAuthenticationService;
        }

        /// <summary>
        /// AllowAnonymous lets callers without a token reach this action. The route contains
        /// authenticate, so under certificate authentication it is not forwarded to JWT bearer.
        /// </summary>
        [HttpPost]
        [AllowAnonymous]
        public IActionResult GetToken([FromBody]ClientModel client)
        {
            var request = new TokenRequest() { Secret = client.ClientSecret, ClientId = client.ClientId };
            var claims = _clientAuthenticationService.Authenticate(request);

            // An empty claim set means no client matched the secret, and the caller gets 401.
            if (claims == null || claims.Length == 0)
            {
                return Unauthorized();
            }

            var tokenResponse = _tokenProvider.GenerateToken(claims, DateTime.Now);

            // Only the token is returned; the expiry and scope in the TokenResponse are dropped.
            return Ok(new
            {
                service = "Bearer",
                accessToken = tokenResponse.AccessToken
            });
        }

        public class ClientModel
        {
            public string ClientId { get; set; }

            public string ClientSecret { get; set; }
        }
    }
}
