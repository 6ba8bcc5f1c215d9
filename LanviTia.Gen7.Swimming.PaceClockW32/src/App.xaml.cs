using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using LanviTia.Gen7.Swimming.ClientShared.Helpers;
using LanviTia.Gen7.Swimming.PaceClockCommon.Controllers;
using LanviTia.Gen7.Swimming.PaceClockW32.Services;
using LanviTia.Gen7.Swimming.PaceClockW32.Views;
using LanviTia.Gen7.Swimming.SharedData;
using LanviTia.Gen7.Swimming.WpfCommon.BaseClasses;
using LanviTia.Gen7.Swimming.WpfCommon.Extensions;
using LanviTia.Gen7.Swimming.WpfCommon.Helpers;
using LanviTia.Gen7.Swimming.WpfCommon.Models;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Regions;

namespace LanviTia.Gen7.Swimming.PaceClockW32;

/// <summary>
/// Pace clock application.
/// </summary>
public partial class App : AppBase<CustomSplashScreen, ShellWindow>
{
    /// <summary>
    /// Gets the client certificate used to talk to the server.
    /// </summary>
    protected override X509Certificate2 ClientCertificate =>
        // Application.Properties hides the Properties namespace here. Without the embedded
        // certificate (it is not in the sources) there is none: demo mode, on plain http, needs none.
        PaceClockW32.Properties.Resources.LanviTia_Gen7_Client is { } certificate
            ? new(certificate, SharedDataConstants.CertSecret, X509KeyStorageFlags.UserKeySet)
            : null;

    /// <summary>
    /// Gets the unique application id.
    /// </summary>
    protected override string UniqueApplicationId => "6afc23cb-8905-4fcd-a6dd-17f3d3db57ca";

    /// <summary>
    /// Creates the module catalog.
    /// </summary>
    /// <returns>The module catalog.</returns>
    protected override IModuleCatalog CreateModuleCatalog()
    {
        // Modules are added in code; the main and settings modules provide the views that later
        // navigation requests reach by name.
        ConfigurationModuleCatalog catalog = new();
        catalog.AddModule(typeof(MainModule.MainModule));
        catalog.AddModule(typeof(SettingsModule.SettingsModule));
        return catalog;
    }

    /// <summary>
    /// Gets the logger of this class.
    /// </summary>
    /// <param name="container">The container provider.</param>
    /// <returns>The logger.</returns>
    protected override ILogger GetCurrentClassLogger(IContainerProvider container) => container.Resolve<ILogger<App>>();

    /// <summary>
    /// Starts the local server when running as demo.
    /// </summary>
    /// <param name="args">The command line arguments.</param>
    protected override void Initialize(string[] args)
    {
        // A local server process is started only in demo mode; otherwise no server is started
        // here.
        if (ClientSettings.Instance.IsDemo)
        {
            List<string> serverArgs = new();
            Dictionary<string, string> environment = new();

            if (ClientSettings.Instance.IsDemo)
            {
                environment.Add("ASPNETCORE_ENVIRONMENT", "Demo");
            }

            if (ClientSettings.Instance.IsDemo)
            {
                serverArgs.Add("--sim");
            }

            try
            {
                // A failed start is shown to the user instead of ending start-up, so the client
                // still opens without the local server.
                StartServerProcess("Gen7Server", serverArgs.ToArray(), environment);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }

    /// <summary>
    /// Called when initialized.
    /// </summary>
    protected override void OnInitialized()
    {
        base.OnInitialized();
        // Runs after the base so the shell window, which hosts MainRegion, exists before the
        // navigation request.
        Container.Resolve<IRegionManager>().RequestNavigate("MainRegion", "MainView");
    }

    /// <summary>
    /// Registers the types.
    /// </summary>
    /// <param name="configuration">The configuration.</param>
    /// <param name="containerRegistry">The container registry.</param>
    protected override void RegisterTypes(IConfiguration configuration, IContainerRegistry containerRegistry)
    {
        // CommandService is a singleton so the shell and every view model share the same composite
        // commands; the controller is registered without that scope.
        containerRegistry.RegisterSingleton<CommandService>()
            .Register<ClientPaceClockController>()
            .AddHttpClientFactory(ConfigureHttpClients);
    }

    private void ConfigureHttpClients(IServiceCollection services)
    {
        // The hub timer client gets the client certificate and the server validation callback; its
        // last flag follows demo mode, so demo and live clients are configured differently.
        services.AddHttpClient()
            .AddFirmwareUpdateServiceHttpClient("http://updates.example/software/gen7")
            .AddHubTimerClientHttpClient(ClientCertificate, ServerCertificateCustomValidationCallback, !ClientSettings.Instance.IsDemo);
    }
}
