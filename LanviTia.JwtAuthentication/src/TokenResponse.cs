namespace LanviTia.JwtAuthentication
{
    public sealed class TokenResponse
    {
        public string AccessToken { get; init; }

        /// <summary>
        /// Lifetime of the token in seconds; 0 when the server did not tell.
        /// </summary>
        public int ExpiresIn { get; init; }

        public string Scope { get; init; }

        public string TokenType { get; init; }
    }
}
