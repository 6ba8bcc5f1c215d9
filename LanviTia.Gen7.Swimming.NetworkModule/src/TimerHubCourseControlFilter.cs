using System;
using System.Linq;
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.NetworkModule.Hubs;
using LanviTia.Gen7.Swimming.ServerCommon.Interfaces;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;

namespace LanviTia.Gen7.Swimming.NetworkModule
{
    /// <summary>
    /// Ties each SignalR connection to one course controller. When a client calls
    /// RegisterControlForCourseAsync, the filter connects the requested course's controller and
    /// stores it in the connection's Items under the connection id. On every other call it hands
    /// the stored controller to the TimerHub's swimming and log services before the method runs. On
    /// disconnect it disconnects that controller.
    /// </summary>
    public class TimerHubCourseControlFilter : IHubFilter
    {
        readonly ILogger<TimerHubCourseControlFilter> _logger;
        private readonly IServerSystemController _serverSystemController;

        public TimerHubCourseControlFilter(
            IServerSystemController serverSystemController,
            ILogger<TimerHubCourseControlFilter> logger)
        {
            _serverSystemController = serverSystemController;
            _logger = logger;
        }

        public async ValueTask<object?> InvokeMethodAsync(

            HubInvocationContext invocationContext, Func<HubInvocationContext, ValueTask<object?>> next)
        {
            // Any failure, including the argument errors from registration, is logged and rethrown
            // unchanged, so the hub method does not run.
            try
            {
                if (invocationContext.HubMethodName == nameof(TimerHub.RegisterControlForCourseAsync))
                {
                    RegisterCourseForClient(invocationContext);
                }
                else
                {
                    PassCourseControllerToClient(invocationContext);
                }

                return await next(invocationContext);
            }
            catch (Exception ex)
            {
                _logger.LogError($"Exception setting CourseController '{invocationContext.HubMethodName}': {ex}");
                throw;
            }
        }

        public Task OnDisconnectedAsync(HubLifetimeContext context, Exception exception, Func<HubLifetimeContext, Exception, Task> next)
        {
            // A connection that never registered has no stored controller and passes straight on.
            var controller = context.Context.Items.GetValue(context.Context?.ConnectionId);
            if (controller == null)
            {
                return next(context, exception);
            }
            else if (controller is IServerCourseController serverCourseControler)
            {
                serverCourseControler?.Disconnect();
            }
            return next(context, exception);
        }

        /// <summary>
        /// SignalR creates hub instances per call, so the services get the controller on each
        /// invocation. Nothing is set if the connection has not registered or the hub is not a
        /// TimerHub.
        /// </summary>
        static private void PassCourseControllerToClient(HubInvocationContext invocationContext)
        {
            var controller = invocationContext.Context.Items.GetValue(invocationContext.Context?.ConnectionId);
            if (controller is IServerCourseController serverCourseControler)
            {
                if (invocationContext.Hub is TimerHub timerHub)
                {
                    timerHub.TimerSwimmingFunctionService.ServerCourseController = serverCourseControler;
                    timerHub.TimerLogFunctionsService.ServerCourseController = serverCourseControler;
                }
            }
        }

        private void RegisterCourseForClient(HubInvocationContext invocationContext)
        {
            // Takes the first RegisterControlForCourseInfo among the arguments. A missing argument
            // and a null CourseId both give null here and are rejected below.
            var courseId = invocationContext.HubMethodArguments.OfType<RegisterControlForCourseInfo>().FirstOrDefault()?.CourseId;
            if (courseId == null)
            {
                throw new ArgumentException(invocationContext.HubMethodName + " : CourseID Was null");
            }

            var controller = _serverSystemController?.GetControllerForCourse(courseId.Value);
            if (controller == null)
            {
                throw new ArgumentException(invocationContext.HubMethodName + " : Course not found");
            }

            // Connect runs on every registration call, but the Items entry is added only the first
            // time. A second registration on the same connection therefore keeps the first
            // course's controller stored.
            controller?.Connect();
            if (!invocationContext.Context.Items.ContainsKey(invocationContext.Context.ConnectionId))
            {
                invocationContext.Context.Items.Add(invocationContext.Context.ConnectionId, controller);
            }
        }
    }
}
