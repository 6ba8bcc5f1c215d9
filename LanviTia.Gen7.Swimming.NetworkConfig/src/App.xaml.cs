/*
 * Starts the Prism application on the Unity container. RegisterTypes fills the container,
 * CreateShell resolves the main window and registers it by name, and Initialize checks shared data
 * and ends the process if that fails. InitializeShell then shows the window, and OnInitialized
 * navigates the content region to the Ethernet tab. One serial interface singleton is registered
 * here and shared by every view model that resolves it.
 */
using System.Windows;
using LanviTia.Gen7.Swimming.NetworkConfig.Helpers;
using LanviTia.Gen7.Swimming.NetworkConfig.Services;
using LanviTia.Gen7.Swimming.NetworkConfig.Views;
using LanviTia.Gen7.Swimming.SharedData;
using LanviTia.Gen7.Swimming.WpfCommon.Extensions;
using LanviTia.WpfHelpers.Data;
using LanviTia.WpfHelpers.Helpers;
using LanviTia.WpfHelpers.Services;
using MahApps.Metro.Controls;
using Microsoft.Extensions.Logging;
using Prism.Ioc;
using Prism.Regions;
using Prism.Unity;
using Unity;

namespace LanviTia.Gen7.Swimming.NetworkConfig;

/// <summary>
///     Interaction logic for App.xaml
/// </summary>
public partial class App : PrismApplication
{
    #region Protected Methods

    protected ILogger CreateLogger()
    {
        // Builds a logger that traces every level to console and file, with SQL logging off and
        // communication debugging on.
        return new NetworkConfigLogger
        {
            ConsoleLogLevel = LogLevel.Trace,
            FileLogLevel    = LogLevel.Trace,
            SqlLoggerEnabled = false,
            CommDebugEnabled = true
        };
    }

    protected override Window CreateShell()
    {
        // Create Dispatcher
        Execute.InitializeWithDispatcher();
        // Resolve View MainWindow and register with the container
        var mainWindow = Container.Resolve<MainWindow>();
        // The shell is registered as a MetroWindow named "MainWindow", the same string that
        // nameof(MainWindow) gives the DialogService in RegisterTypes.
        Container.GetContainer().RegisterInstance(typeof(MetroWindow), "MainWindow", mainWindow);
        return mainWindow;
    }

    protected override void Initialize()
    {
        base.Initialize();

        // Runs after base.Initialize(), so Prism's own setup is already done when shared data is
        // checked; a false result shows the error code and ends the process with exit code -1.
        var (started, errorCode) = SharedDataConstants.Initialize();

        if (!started)
        {
            MessageBox.Show($"Could not init shared data {errorCode}");
            Environment.Exit(-1);
        }
    }

    protected override void InitializeShell(Window shell)
    {
        base.InitializeShell(shell);

        // With base.InitializeShell done first, the ?. skips Show when Application.Current has no
        // main window.
        Current.MainWindow?.Show();
    }

    protected override void OnInitialized()
    {
        base.OnInitialized();

        // Prepare NavigationRegion and set start View to EthernetView
        var regionManager = Container.Resolve<IRegionManager>();
        regionManager.RequestNavigate("ContentRegionName", nameof(EthernetView));
    }

    protected override void RegisterTypes(IContainerRegistry containerRegistry)
    {
        // One CommandService is created here and registered as an instance, so every resolve
        // returns this object. ClientSideSerialInterface is a singleton, so the tab view models
        // and the main window's close handler share one connection object.
        var commandService = new CommandService();

        containerRegistry.AddLogging()
                         .Register<IExecute, Execute>()
                         .RegisterInstance(typeof(CommandService), commandService)
                         .RegisterSingleton<ClientSideSerialInterface>();

        // The tabs OnInitialized and MainWindowViewModel put into ContentRegionName.
        containerRegistry.RegisterForNavigation<EthernetView>();
        containerRegistry.RegisterForNavigation<WifiView>();

        // Resolves IExecute from the registration made just above, so this must stay after that
        // chain; IExecute is registered transient, so the dialog service gets its own Execute.
        var dialogService = new DialogService(nameof(MainWindow), Container.Resolve<IExecute>());
        containerRegistry.RegisterInstance<IDialogService>(dialogService);
    }

    #endregion Protected Methods
}
