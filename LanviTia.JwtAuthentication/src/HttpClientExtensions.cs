using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace LanviTia.JwtAuthentication
{
    /// <summary>
    /// Client side of <see cref="Controllers.AuthenticateV0Controller"/>: posts the client id and secret to
    /// <c>POST /Authenticate</c> (relative to the client's base address) and reads the token it returns.
    /// </summary>
    public static class HttpClientExtensions
    {
        public const string AuthenticateRoute = "Authenticate";

        /// <summary>
        /// Returns null when the server refuses the client (any non-success status).
        /// The server answers <c>{ service, accessToken }</c> and sends no lifetime, so
        /// <see cref="TokenResponse.ExpiresIn"/> stays 0.
        /// </summary>
        public static async Task<TokenResponse> GetJwtTokenAsync(this HttpClient httpClient, TokenRequest request)
        {
            var body = new AuthenticateBody { ClientId = request.ClientId, ClientSecret = request.Secret };

            using var response = await httpClient.PostAsJsonAsync(AuthenticateRoute, body);

            if (!response.IsSuccessStatusCode)
            {
                return null;
            }

            var reply = await response.Content.ReadFromJsonAsync<AuthenticateReply>();

            if (string.IsNullOrEmpty(reply?.AccessToken))
            {
                return null;
            }

            return new TokenResponse
            {
                TokenType = reply.Service,
                AccessToken = reply.AccessToken
            };
        }

        private sealed class AuthenticateBody
        {
            public string ClientId { get; set; }

            public string ClientSecret { get; set; }
        }

        private sealed class AuthenticateReply
        {
            public string Service { get; set; }

            public string AccessToken { get; set; }
        }
    }
}
