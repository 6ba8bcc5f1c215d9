/*
 * The client id and secret a client presents for a token, settable only at creation.
 */
namespace LanviTia.JwtAuthentication
{
    public sealed class TokenRequest
    {
        public string ClientId { get; init; }

        public string Secret { get; init; }
    }
}
