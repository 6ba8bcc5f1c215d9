/*
 * Registers the timing, scoreboard, power and ADC stream controllers as container singletons, and
 * brings the hardware up at startup and down at shutdown. RegisterTypes must run before either
 * initializer, because CreateHardwareInterfaces resolves the controllers through the global
 * ContainerLocator and sets their simulator flags from the host environment. The async initializer
 * opens communications on the three boards in parallel and checks the timing and scoreboard buses.
 * It then initializes the power devices and enables any unexpired licensed scoreboard features.
 * Finally it initializes power and timing devices again and calls TryUnlockAllIh232Async. Shutdown
 * stops the ADC stream, shuts the three controllers down together and then disposes them.
 */
using System.Diagnostics;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Prism.Events;
using Prism.Ioc;
using Prism.Modularity;
using Newtonsoft.Json;
using Unity;
using LanviTia.Gen7.Swimming.Common.Interfaces;
using LanviTia.Gen7.Swimming.HardwareModule.Helpers;
using LanviTia.Gen7.Swimming.ServerCommon.Helpers;
using LanviTia.Gen7.Swimming.ServerCommon.Interfaces;

namespace LanviTia.Gen7.Swimming.HardwareModule;

/// <summary>
/// Prism loads and initializes EntityModule before this module.
/// </summary>
[ModuleDependency("EntityModule")]
public class HardwareModule : IModule, IServerModule
{
    private readonly ILogger<HardwareModule> _logger;
    private readonly IEventAggregator _eventAggregator;
    private readonly IServerDebugSettingsMonitor _debugSettings;
    private readonly IHostEnvironment _env;

    /// <summary>
    /// env and debugSettings are optional dependencies and may arrive as null.
    /// </summary>
    public HardwareModule([OptionalDependency] IHostEnvironment? env, ILogger<HardwareModule> logger,
        IEventAggregator eventAggregator, [OptionalDependency] IServerDebugSettingsMonitor? debugSettings)
                                                                                                                {
        _env = env;
        _logger = logger;
        _eventAggregator = eventAggregator;
        _debugSettings = debugSettings;
    }

    /// <summary>
    /// The synchronous path only resolves the controllers and sets their flags; it opens no
    /// communications.
    /// </summary>
    public void OnInitialized(IContainerProvider containerProvider)
    {
        _logger.LogDebug("Initializing HardwareModule ...");

        CreateHardwareInterfaces();

        _logger.LogDebug("Initialized HardwareModule");
    }

    public void RegisterTypes(IContainerRegistry containerRegistry)
    {
        containerRegistry.RegisterSingleton<ITimingControllerInterface, TimingControllerInterface>();
        containerRegistry.RegisterSingleton<IScoreboardControllerInterface, ScoreboardControllerInterface>();
        containerRegistry.RegisterSingleton<IPowerControllerInterface, PowerControllerInterface>();
        containerRegistry.RegisterSingleton<IAdcStreamController, AdcStreamController>();
    }

    public async Task OnInitializedAsync(IContainerProvider containerProvider)
    {
        _logger.LogDebug("Initializing HardwareModule ...");

        CreateHardwareInterfaces();

        var tbInterface = containerProvider.Resolve<ITimingControllerInterface>();
        var scbdInterface = containerProvider.Resolve<IScoreboardControllerInterface>();
        var powerInterface = containerProvider.Resolve<IPowerControllerInterface>();

        // Unless already set by simulator test program, set RunningTest to false
        // RunningTest is used to spoof device probes for power and timing board with a successful HOST probe return
        // Then booting the timer with a ConfigModel used by the HOST test harness
        if (!ServerConstants.RunningTestEnum.HasValue)
        {
            ServerConstants.RunningTestEnum.Value = false;
        }
        
        var sw = Stopwatch.StartNew();

        // All three comms channels must be open before the bus test and device initialization
        // below use them.
        await Task.WhenAll(new List<Task>
        {
            powerInterface.InitializeComms(), tbInterface.InitializeComms(), scbdInterface.InitializeComms()
        });

        await TestTimingAndScoreboardBuses(tbInterface, scbdInterface);

        // The flag passed is the inverse of RunningTest: true in normal runs, false when a test
        // harness has set RunningTest.
        await powerInterface.InitializeDevs(!ServerConstants.RunningTestEnum.Value);

        if (File.Exists(ServerConstants.LicenseFilePath))
        {
            string fileContents = await File.ReadAllTextAsync(ServerConstants.LicenseFilePath);
            // Any failure while parsing the license or enabling features is swallowed, and
            // start-up continues without licensed features.
            try
            {
                var license = JsonConvert.DeserializeObject<License>(fileContents);
                // A feature counts only if its Expiration is later than now. If every feature has
                // expired, or the collection is null or empty, EnableLicensedFeatures is not
                // called.
                if (license?.FeatureCollection?.Any(lf => lf.Expiration > DateTimeOffset.Now) == true)
                {
                    var licensedFeatures = license.FeatureCollection
                        .Where(lf => lf.Expiration > DateTimeOffset.Now)
                        .Select(lf => lf.Name)
                        .ToList();
                    await scbdInterface.EnableLicensedFeatures(licensedFeatures);
                }
            }
            catch (Exception)
            {
                // I guess it's no big deal if it can't be read
            }
        }

        // Must init boards again because we expect this to fail the first time on LTM systems
        await Task.WhenAll(new List<Task>
        {
            powerInterface.InitializeDevs(!ServerConstants.RunningTestEnum.Value),
            tbInterface.InitializeDevs(!ServerConstants.RunningTestEnum.Value)
        });

        await scbdInterface.TryUnlockAllIh232Async();

        sw.Stop();

        _logger.LogDebug($"Hardware Init took: {sw.ElapsedMilliseconds}ms");

        _logger.LogDebug("Initialized HardwareModule");
    }

    public async Task OnShutdownAsync()
    {
        // The ADC stream is stopped first, before the controllers it may depend on are shut down.
        ContainerLocator.Current.Resolve<IAdcStreamController>().Shutdown();
        var tbInterface = ContainerLocator.Current.Resolve<ITimingControllerInterface>();
        var scbdInterface = ContainerLocator.Current.Resolve<IScoreboardControllerInterface>();
        var powerInterface = ContainerLocator.Current.Resolve<IPowerControllerInterface>();
        await Task.WhenAll(new List<Task>
        {
            tbInterface.Shutdown(), scbdInterface.Shutdown(), powerInterface.Shutdown()
        });
        // Disposal waits until all three Shutdown tasks have completed.
        tbInterface.Dispose();
        scbdInterface.Dispose();
        powerInterface.Dispose();
    }

    private void CreateHardwareInterfaces()
    {
        var tbInterface = ContainerLocator.Current.Resolve<ITimingControllerInterface>();
        _logger.LogInformation("Created tbInterface");
        var scbdInterface = ContainerLocator.Current.Resolve<IScoreboardControllerInterface>();
        _logger.LogInformation("Created scbdInterface");
        var powerInterface = ContainerLocator.Current.Resolve<IPowerControllerInterface>();
        _logger.LogInformation("Created powerInterface");

        // With no host environment the null-coalescing yields false, so every controller runs as
        // real hardware rather than simulator.
        tbInterface.IsSimulator.Value = _env?.IsDemo() ?? false;
        tbInterface.IsForTimeOfDayService.Value = false;
        scbdInterface.IsSimulator.Value = _env?.IsDemo() ?? false;
        powerInterface.IsSimulator.Value = _env?.IsDemo() ?? false;
    }

    /// <summary>
    /// The scoreboard controller is handed to the timing controller, which runs the integrity test
    /// across both buses.
    /// </summary>
    private async Task TestTimingAndScoreboardBuses(ITimingControllerInterface tbInterface,
        IScoreboardControllerInterface scbdInterface)
    {
        await tbInterface.TestTimingAndScoreboardBusIntegrity(scbdInterface);
    }
}
