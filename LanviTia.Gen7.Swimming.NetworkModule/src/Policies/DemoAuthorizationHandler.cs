/*
 * Serves as its own requirement and handler and always succeeds, so any policy built on it admits
 * every request.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;

namespace LanviTia.Gen7.Swimming.NetworkModule.Policies
{
    public class DemoAuthorizationHandler : AuthorizationHandler<DemoAuthorizationHandler>, IAuthorizationRequirement
    {
        protected override async Task HandleRequirementAsync(AuthorizationHandlerContext context, DemoAuthorizationHandler requirement)
        {
            context.Succeed(requirement);
            await Task.CompletedTask;
        }
    }
}
