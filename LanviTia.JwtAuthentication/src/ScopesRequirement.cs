/*
 * Authorization requirement that is its own handler, so the ASP.NET Core pass-through handler
 * evaluates it without a separate registration. It succeeds when any scope claim of the user,
 * under the short scp type or the long scope URI, contains one of the accepted scopes.
 */
using Microsoft.AspNetCore.Authorization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;

namespace LanviTia.JwtAuthentication
{
    public class ScopesRequirement : AuthorizationHandler<ScopesRequirement>, IAuthorizationRequirement
    {
        /* 
         * See https://learn.microsoft.com/en-us/aspnet/core/security/authorization/policies 
         * and https://learn.microsoft.com/en-us/azure/active-directory/develop/scenario-protected-web-api-app-registration.
         */
        private const string OnPremScope = "scp";
        private const string ClaimTypesScope = "http://schemas.microsoft.com/identity/claims/scope";

        public ScopesRequirement(
            params string[] acceptedScopes)
        {
            AcceptedScopes = acceptedScopes;
        }

        public string[] AcceptedScopes { get; }

        /// <summary>
        /// Claim values are split on single spaces, so a claim of "read write" matches an accepted
        /// scope of write. The comparison is case-sensitive.
        /// </summary>
        static bool AnyUserScopesIntersectAllowedScopes(IEnumerable<Claim> claims, IEnumerable<string> acceptedScopes)
        {
            return claims
                .Any(c => c.Value
                    .Split(' ')
                    .Intersect(acceptedScopes)
                    .Any());
        }

        /// <summary>
        /// A null context or user yields no claims rather than an exception.
        /// </summary>
        static IEnumerable<Claim> FindAllScopeClaims(AuthorizationHandlerContext context)
        {
            var scopesEmbeddedInAccessToken = context?.User?.FindAll(OnPremScope) ?? Array.Empty<Claim>();
            var scopesClaimedExplicitly = context?.User?.FindAll(ClaimTypesScope) ?? Array.Empty<Claim>();
            return scopesEmbeddedInAccessToken.Concat(scopesClaimedExplicitly);
        }

        /// <summary>
        /// Never calls Fail, so another handler can still satisfy the requirement. With no match,
        /// the policy fails.
        /// </summary>
        protected override Task HandleRequirementAsync(AuthorizationHandlerContext context, ScopesRequirement requirement)
        {
            var claims = FindAllScopeClaims(context);

            if (AnyUserScopesIntersectAllowedScopes(claims.ToArray(), requirement.AcceptedScopes))
            {
                context.Succeed(requirement);
            }

            return Task.CompletedTask;
        }
    }
}
