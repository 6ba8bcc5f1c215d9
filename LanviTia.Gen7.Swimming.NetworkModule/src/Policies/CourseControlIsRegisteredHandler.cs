/*
 * Lets a SignalR hub call through only when the caller's connection is registered as controller of
 * the course that the call names. The handler takes the first ICourseControl argument of the
 * invocation and looks up the connection's Items entry under its connection ID. It succeeds only
 * when that entry is an IServerCourseController whose CourseId value equals the argument's
 * CourseId. Every other path ends in Fail.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.Interfaces;
using LanviTia.Gen7.Swimming.ServerCommon.Interfaces;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.SignalR;

namespace LanviTia.Gen7.Swimming.NetworkModule.Policies
{
    public class CourseControlIsRegisteredHandler : AuthorizationHandler<CourseControlIsRegisteredRequirement>
    {
        private readonly IHttpContextAccessor _httpContextAccessor;

        public CourseControlIsRegisteredHandler(IHttpContextAccessor httpContextAccessor)
        {
            _httpContextAccessor = httpContextAccessor ?? throw new ArgumentNullException(nameof(httpContextAccessor));
        }
        
        protected override Task HandleRequirementAsync(AuthorizationHandlerContext context,
            CourseControlIsRegisteredRequirement requirement)
        {
            // Any resource that is not a HubInvocationContext skips the checks and falls through
            // to Fail.
            var firstArgument = context.Resource as HubInvocationContext;

            if (firstArgument != null)
            {
                var courseControl = firstArgument.HubMethodArguments.OfType<ICourseControl>().FirstOrDefault();

                var keyVal = firstArgument.Context.Items.GetValue(firstArgument.Context?.ConnectionId);

                if (keyVal == null)
                {
                    // Nothing is stored for this connection, so the call is refused at once.
                    context.Fail();
                    return Task.CompletedTask;
                }

                var ser = keyVal as IServerCourseController;
                if (ser is not null)
                {
                    if (courseControl is not null && courseControl.CourseId == ser.CourseId.Value)
                    {
                        context.Succeed(requirement);
                        return Task.CompletedTask;
                    }
                }
            }

            context.Fail();
            return Task.CompletedTask;
        }
    }
}
