/*
 * Issues a token response for given claims, timed from the caller-supplied now.
 */
using System;
using System.Security.Claims;

namespace LanviTia.JwtAuthentication
{
    public interface IJwtTokenProvider
    {
        TokenResponse GenerateToken(Claim[] claims, DateTime now);
    }
}
