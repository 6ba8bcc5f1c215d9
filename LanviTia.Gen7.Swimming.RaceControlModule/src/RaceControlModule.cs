/*
 * Registers the race-control controllers in the Prism container, then brings them up and tears
 * them down. RegisterTypes runs first and makes the system controller and pace clock controller
 * singletons. OnInitializedAsync initializes the system controller from the timing controller's
 * backplane type and maximum simultaneous courses, then starts the pace clock and a service timer
 * and registers both. OnShutdownAsync resolves the pace clock by the name that OnInitializedAsync
 * gives it, so shutdown relies on initialization having run.
 */
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Interfaces;
using LanviTia.Gen7.Swimming.MMConnections.Services;
using LanviTia.Gen7.Swimming.RaceControlModule.Controllers;
using LanviTia.Gen7.Swimming.RaceControlModule.Services;
using LanviTia.Gen7.Swimming.ServerCommon.Interfaces;
using Microsoft.Extensions.Logging;
using Prism.Ioc;
using Prism.Modularity;
using System.Threading.Tasks;

namespace LanviTia.Gen7.Swimming.RaceControlModule;

/// <summary>
/// Prism loads and initializes the named modules before this one.
/// </summary>
[ModuleDependency("EntityModule")]
[ModuleDependency("HardwareModule")]
[ModuleDependency("NetworkModule")]
public class RaceControlModule : IServerModule
{
    private ILogger<RaceControlModule> _logger;

    public RaceControlModule (ILogger<RaceControlModule> logger )
    {

        _logger = logger;
        _logger.LogDebug("Created RaceControlModule");
    }
    public Task OnInitializedAsync ( IContainerProvider containerProvider )
    {
        _logger.LogDebug("Initializing RaceControlModule ...");
        var systemController = ContainerLocator.Current.Resolve<ServerSystemController>();
        var timingControllerInterface = ContainerLocator.Current.Resolve<ITimingControllerInterface>();
        systemController.Initialize(timingControllerInterface.BackplaneType ,
                                    timingControllerInterface.MaxSimultaneousCourses );
        // The same singleton that RegisterTypes put behind IServerSystemController (modules that
        // initialize earlier, such as NetworkModule, may already hold it); OnShutdownAsync resolves
        // it through this interface.
        ContainerLocator.Current.RegisterInstance<IServerSystemController>(systemController);

        // Create a Pace Clock 
        var paceClockController = ContainerLocator.Current.Resolve<IServerPaceClockController>();
        // OnShutdownAsync resolves the pace clock by this same name string, so the two must match.
        ContainerLocator.Current.RegisterInstance<IServerPaceClockController>(paceClockController, "ServerPaceClockController");
        paceClockController.Initialize();

        // Creat a Service Timer


        ContainerLocator.Current.RegisterSingleton<Mm6ServiceTimer>();
        ContainerLocator.Current.RegisterSingleton<IMeetManagementApiNotificationService, MeetManagementApiNotificationService>();

        var serviceTimer = ContainerLocator.Current.Resolve<Mm6ServiceTimer>();
        serviceTimer.Initialize();
        // The timer is exposed as IMeetMgmtService only after Initialize, so consumers of that
        // interface get an instance that is already started.
        ContainerLocator.Current.RegisterInstance<IMeetMgmtService>(serviceTimer);

        _logger.LogDebug("Initialized RaceControlModule");
        return Task.CompletedTask;
    }
    public Task OnShutdownAsync ()
    {
        var systemController = ContainerLocator.Current.Resolve<IServerSystemController>();
        systemController.Shutdown();
        var paceClockController = ContainerLocator.Current.Resolve<IServerPaceClockController>("ServerPaceClockController");
        paceClockController.Shutdown();
        // Shutdown all Services
        var serviceTimer = ContainerLocator.Current.Resolve<Mm6ServiceTimer>();
        // Shutdown runs before Dispose; the singleton registration makes this the same timer that
        // OnInitializedAsync started.
        serviceTimer.Shutdown();
        serviceTimer.Dispose();
        return Task.CompletedTask;
    }

    public void RegisterTypes ( IContainerRegistry containerRegistry )
    {
        // Lane and course controllers are transient, so each resolve creates a new instance.
        containerRegistry.Register<IServerLaneController, ServerLaneController>();
        containerRegistry.Register<IServerCourseController, ServerCourseController>();
        // One system controller from the start, so services resolved before OnInitializedAsync
        // (NetworkModule's NotificationService) get the instance that OnInitializedAsync initializes.
        containerRegistry.RegisterSingleton<ServerSystemController>();
        // The factory forwards the interface to the concrete singleton, so both registrations
        // resolve to one object.
        containerRegistry.RegisterSingleton<IServerSystemController>(c => c.Resolve<ServerSystemController>());
        containerRegistry.RegisterSingleton<IServerPaceClockController, ServerPaceClockController>();
    }
}
