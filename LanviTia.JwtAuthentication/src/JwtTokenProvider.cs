/*
 * Issues HMAC-SHA256 signed JWTs from a claim array, using the issuer, audience, lifetime and
 * secret from JwtTokenProviderConfig. These are the same values the bearer validation checks.
 */
using Microsoft.Extensions.Options;
using Microsoft.IdentityModel.Tokens;
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Security.Claims;
using System.Text;

namespace LanviTia.JwtAuthentication
{
    public class JwtTokenProvider : IJwtTokenProvider
    {
        private readonly JwtTokenProviderConfig _jwtTokenConfig;
        private readonly byte[] _secret;

        public JwtTokenProvider(IOptions<JwtTokenProviderConfig> jwtTokenConfigOptions)
        {
            _jwtTokenConfig = jwtTokenConfigOptions.Value;
            // The key bytes are computed once per provider instance, so Secret must be non-null.
            _secret = Encoding.UTF8.GetBytes(_jwtTokenConfig.Secret);
        }

        public TokenResponse GenerateToken(Claim[] claims, DateTime now)
        {
            var audienceClaim = claims?.FirstOrDefault(x => x.Type == "aud");

            // Expiry is now plus AccessTokenExpiration seconds: with 3600 and now at 10:00, the
            // token expires at 11:00.
            var securityToken = new JwtSecurityToken(
                issuer: _jwtTokenConfig.Issuer,
                audience: string.IsNullOrWhiteSpace(audienceClaim?.Value) ? _jwtTokenConfig.Audience : string.Empty,
                claims: claims,
                expires: now.AddSeconds(_jwtTokenConfig.AccessTokenExpiration),
                signingCredentials: new SigningCredentials(new SymmetricSecurityKey(_secret), SecurityAlgorithms.HmacSha256));

            var encodedToken = new JwtSecurityTokenHandler().WriteToken(securityToken);
            // Scope values under either claim type are joined with a comma and a space, so scp
            // read and scp write give "read, write". Null claims give an empty scope.
            var roleClaim = claims?
                .Where(x => x.Type == "scp" || x.Type == "http://schemas.microsoft.com/identity/claims/scope")
                .Select(x => x.Value).ToArray();

            var availableRoles = roleClaim ?? Array.Empty<string>();

            return new TokenResponse()
            {
                TokenType = "bearer",
                AccessToken = encodedToken,
                ExpiresIn = _jwtTokenConfig.AccessTokenExpiration,
                Scope = string.Join(", ", availableRoles)
            };
        }
    }
}
