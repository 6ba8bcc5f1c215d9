/*
 * A Prism application base for WPF clients built on Unity. It shows a splash screen, loads JSON
 * configuration, allows a single running instance unless a debugger is attached, and sets up
 * culture, logging, theme and HTTP defaults. It then registers the shared services before the
 * derived app adds its own types. OnStartup shows the splash and builds Configuration, then calls
 * base.OnStartup. The overridden Initialize ends in base.Initialize, which in Prism runs
 * RegisterTypes, region mappings, CreateShell and InitializeShell; OnInitialized then shows the
 * shell and closes the splash. Timer clients connect either in plain demo mode or over TLS with a
 * client certificate whose root must also issue the server's.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Markup;
using LanviTia.Gen7.Swimming.ClientShared;
using LanviTia.Gen7.Swimming.Common.Extensions;
using LanviTia.Gen7.Swimming.Common.Interfaces;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Logging.Client;
using LanviTia.Gen7.Swimming.SharedData;
using LanviTia.Gen7.Swimming.WpfCommon.Extensions;
using LanviTia.Gen7.Swimming.WpfCommon.Interfaces;
using LanviTia.Gen7.Swimming.WpfCommon.Models;
using LanviTia.Gen7.Swimming.WpfCommon.Services.ClientOptions;
using LanviTia.Gen7.Swimming.WpfCommon.Services.FirmwareUpdateService;
using LanviTia.Gen7.Swimming.WpfCommon.TimerClients;
using LanviTia.WpfHelpers;
using LanviTia.WpfHelpers.Data;
using LanviTia.WpfHelpers.Controls;
using LanviTia.WpfHelpers.Helpers;
using LanviTia.WpfHelpers.Services;
using Exceptionless;
using Exceptionless.Logging;
using MahApps.Metro.Controls;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using Microsoft.Win32;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Prism.Unity;
using SingleInstanceCore;
using Process = System.Diagnostics.Process;
using ClientSettings = LanviTia.Gen7.Swimming.WpfCommon.Models.ClientSettings;
using LanviTia.Gen7.Swimming.WpfCommon.Helpers;

// ReSharper disable PossibleNullReferenceException

namespace LanviTia.Gen7.Swimming.WpfCommon.BaseClasses;

/// <summary>
/// Derived apps supply the client certificate, the single-instance id, a logger and extra
/// registrations through the abstract members.
/// </summary>
public abstract class AppBase<TSplashScreen,TShellWindow> : PrismApplication, ISingleInstance where TSplashScreen : SplashScreenBase, new () where TShellWindow : MetroWindow
{
    /// <summary>
    /// Created in OnStartup and closed in OnInitialized, so it stays visible for the whole
    /// container and shell setup.
    /// </summary>
    private TSplashScreen _splashScreen;
    /// <summary>
    /// Set only by StartServerProcess and null otherwise; it is static, so AppBase_Exit always
    /// reaches the process that was started.
    /// </summary>
    public static Process _serverProcess { get; private set; }
    public IConfiguration Configuration { get; private set; }
    /// <summary>
    /// True when any command-line argument equals "delay", ignoring case.
    /// </summary>
    private bool _startDelay;
    protected abstract X509Certificate2 ClientCertificate { get; }
    protected abstract string UniqueApplicationId { get; }
    protected abstract ILogger GetCurrentClassLogger(IContainerProvider container);
    protected abstract void Initialize(string[] args);
    protected abstract void RegisterTypes(IConfiguration configuration, IContainerRegistry containerRegistry);

    /// <summary>
    /// Runs in the first instance when a later launch is redirected to it; the arguments are
    /// ignored and the existing main window is brought forward on the UI thread.
    /// </summary>
    public virtual void OnInstanceInvoked(string[] args)
    {
        Dispatcher.Invoke(() =>
        {
            MainWindow?.Activate();
        });
    }

    /// <summary>
    /// Subscribed only when StartServerProcess launches a server, so the server ends with the
    /// client; WaitForExit holds up shutdown until the process has ended.
    /// </summary>
    private void AppBase_Exit(object sender, ExitEventArgs e)
    {
        _serverProcess?.Kill();
        _serverProcess?.WaitForExit();
    }

    protected override void ConfigureRegionAdapterMappings(RegionAdapterMappings regionAdapterMappings)
    {
        if (regionAdapterMappings == null) 
            return;
        base.ConfigureRegionAdapterMappings(regionAdapterMappings);
        // Lets a TransitioningContentControl act as a Prism region, using an adapter resolved from
        // the container.
        regionAdapterMappings.RegisterMapping(typeof (TransitioningContentControl), Container.Resolve<TransitionContentControlRegionAdapter>());
    }

    protected override IContainerExtension CreateContainerExtension()
        => new UnityContainerExtension(new Unity.UnityContainer().AddExtension(new Unity.Diagnostic()));

    protected override Window CreateShell()
    {
        var shell = Container.Resolve<TShellWindow>();
        // The shell is also registered as MetroWindow under the name "MainMetroWindow", the same
        // name given to DialogService in RegisterTypes. The externally controlled lifetime means
        // the container does not own or dispose the window.
        Container.GetContainer().RegisterInstance(typeof (MetroWindow), "MainMetroWindow", (object) shell, (Unity.Lifetime.IInstanceLifetimeManager) new Unity.Lifetime.ExternallyControlledLifetimeManager());
        return (Window)shell;
    }

    private static string GetCopyright(Assembly assembly)
    {
        return assembly.GetCustomAttribute<AssemblyCopyrightAttribute>()?.Copyright;
    }

    private static IConfigurationBuilder GetDefaultConfiguration()
    {
        // Both files are required, so a missing one makes Build throw; the Production file is
        // added last, so its values override the base file. Paths resolve against the current
        // working directory.
        return new ConfigurationBuilder()
            .SetBasePath(Directory.GetCurrentDirectory())
            .AddJsonFile("client_appsettings.json", optional: false, reloadOnChange: true)
            .AddJsonFile("client_appsettings.Production.json", optional: false, reloadOnChange: true);
    }

    private static string GetVersion()
    {
        return "v" + SwimmingConstants.FormattedVersion;
    }
    protected override void Initialize()
    {
        try
        {
            // A failed shared-data setup ends the process with exit code -1 before anything else
            // is set up, because Environment.Exit does not return.
            var (initComplete, errorMessage) = SharedDataConstants.Initialize();
            if (!initComplete)
            {
                MessageBox.Show($"Could not init shared data {errorMessage}");
                Environment.Exit(-1);
            }
        }
        catch (Exception e)
        {
            // Exceptions during shared-data setup are shown with their stack trace and also end
            // the process.
            MessageBox.Show($"{e.Message}\n{e.StackTrace}");
            Environment.Exit(-1);
        }

        // A second normal launch shuts down and returns before base.Initialize, so no container,
        // registrations or shell are created for it. With a debugger attached the check is skipped
        // and several instances may run.
        if (!Debugger.IsAttached && !SingleInstance.InitializeAsFirstInstance(this, UniqueApplicationId))
        {
            Current.Shutdown();
            return;
        }

        // Points the base directory at the machine-wide application data folder, shared by all
        // Windows users.
        SwimmingConstants.BaseDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        InitializeCultures();
        InitializeLogging();
        var args = Environment.GetCommandLineArgs();
        // Flags must match a whole argument, ignoring case: "DEMO" sets IsDemo, but "--demo" does
        // not.
        _startDelay = args.Any(a => string.Equals(a, "delay", StringComparison.OrdinalIgnoreCase));
        ClientSettings.Instance.IsDemo = args.Any(a => string.Equals(a, "demo", StringComparison.OrdinalIgnoreCase));
        ClientSettings.Instance.IsDiagMode = args.Any(a => string.Equals(a, "diag", StringComparison.OrdinalIgnoreCase));
        // Demo and diag flags are reset from the arguments on every launch and saved before
        // derived initialization runs.
        ClientSettings.Instance.SaveSettings();
        // The array comes from Environment.GetCommandLineArgs, so its first element is the program
        // path.
        Initialize(args);
        base.Initialize();
    }

    private static void InitializeCultures()
    {
        // A stored culture name changes only the UI culture of the current thread; number and date
        // formatting still follow CurrentCulture.
        if (!string.IsNullOrEmpty(ClientSettings.Instance.Culture))
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(ClientSettings.Instance.Culture);

        // WPF elements default to en-US for formatting in bindings. Overriding the Language
        // metadata makes them use the system culture. OverrideMetadata may run only once per type,
        // so this method must not run twice in a process.
        var currentCulture = XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag);

        #pragma warning disable WPF0040
        FrameworkElement.LanguageProperty.OverrideMetadata(typeof (FrameworkElement), new FrameworkPropertyMetadata(currentCulture));
        #pragma warning restore WPF0040
    }

    private static void InitializeLogging()
    {
        // Logging reads its own build of the same two JSON files, separate from the Configuration
        // property. Errors are reported to Exceptionless only when no debugger is attached.
        ClientLogger.Initialize(GetDefaultConfiguration().Build());
        if(!Debugger.IsAttached)
            ExceptionlessClient.Default.Register(false);
    }

    protected override void InitializeShell(Window shell)
    {
        var theme = string.IsNullOrWhiteSpace(ClientSettings.Instance.Theme) ? "BaseDark" : ClientSettings.Instance.Theme;
        // A stored name such as "BaseDark" becomes "Dark", the base-color form passed to
        // ChangeTheme. Empty settings fall back to Dark with the Blue accent.
        theme = theme.Replace("Base", "");
        var accent = string.IsNullOrWhiteSpace(ClientSettings.Instance.Accent) ? "Blue" : ClientSettings.Instance.Accent;

        ControlzEx.Theming.ThemeManager.Current.ChangeTheme(Current, theme, accent);

        // These are process-wide HTTP settings: up to 100 connections per host, no Expect:
        // 100-continue round trip, and Nagle's algorithm off so small requests are not delayed.
        ServicePointManager.DefaultConnectionLimit = 100;
        ServicePointManager.Expect100Continue = false;
        ServicePointManager.UseNagleAlgorithm = false;

        LanviTia.WpfHelpers.Helpers.Execute.InitializeWithDispatcher();
        base.InitializeShell(shell);
    }

    /// <summary>
    /// Logs the client version, then each non-null public property of Exceptionless's environment
    /// info except Data, then each Data entry, one tab-indented line each.
    /// </summary>
    private static void LogEnvironmentData(Assembly assembly, ILogger logger)
    {
        ApplicationInformation.CompileDate(assembly);
        logger.LogInformation($"Starting Gen7 Client {SwimmingConstants.Version}");

        // appending environment data to logging
        var foo = new Exceptionless.Services.DefaultEnvironmentInfoCollector(ExceptionlessClient.Default.Configuration, new NullExceptionlessLog ());
        var result = foo.GetEnvironmentInfo();
            
        var lines = result.GetType()
                .GetProperties()
                .Where(p => p.Name != "Data" && p.GetValue(result, null) != null)
                .Select(p => (p, p.GetValue(result, null)));

        foreach(var (propertyInfo, value) in lines)
            logger.LogInformation($"\t{propertyInfo.Name} = {value}");

        foreach(var (key, value) in result.Data) 
            logger.LogInformation("\t" + key + " = " + value);
    }

    protected override void OnExit(ExitEventArgs e)
    {
        SingleInstance.Cleanup();
        NativeMethods.SetThreadExecutionState(EXECUTION_STATE.ES_CONTINUOUS);
        base.OnExit(e);
    }

    /// <summary>
    /// Prism's base call shows the shell, so the splash closes only once the main window is on
    /// screen.
    /// </summary>
    protected override void OnInitialized()
    {
        base.OnInitialized();
        ((Window)_splashScreen).Close();
    }

    protected override void OnStartup(StartupEventArgs e)
    {
        var assembly = System.Reflection.Assembly.GetEntryAssembly();
        _splashScreen = new TSplashScreen
        {
            Version = GetVersion(), 
            Copyright = GetCopyright(assembly)
        };
        ((Window)_splashScreen).Show();
        // Pumps the dispatcher so the splash is drawn before the long, blocking initialization in
        // base.OnStartup.
        DispatcherHelper.DoEvents();
        // Must be built before base.OnStartup, because RegisterTypes, which runs inside it, reads
        // Configuration.
        Configuration = GetDefaultConfiguration().Build();
        // Closing the main window ends the application even if other windows are still open.
        Current.ShutdownMode = ShutdownMode.OnMainWindowClose;
        base.OnStartup(e);
        // Asks Windows to keep the display on while the app runs; OnExit sets ES_CONTINUOUS alone,
        // which clears this request.
        NativeMethods.SetThreadExecutionState(EXECUTION_STATE.ES_CONTINUOUS | EXECUTION_STATE.ES_DISPLAY_REQUIRED);

        // Time-zone data is cached by .NET, so it is cleared on clock or locale changes to keep
        // local-time conversions current.
        SystemEvents.UserPreferenceChanged += SystemEventsOnUserPreferenceChanged;
        SystemEvents.TimeChanged += SystemEventsOnTimeChanged;
        // Sets the value that replaces |DataDirectory| in connection strings.
        AppDomain.CurrentDomain.SetData("DataDirectory", SwimmingConstants.ProgramDataDirectory);
    }

    private static void SystemEventsOnTimeChanged(object sender, EventArgs eventArgs)
    {
        TimeZoneInfo.ClearCachedData();
    }

    private static void SystemEventsOnUserPreferenceChanged(object sender, UserPreferenceChangedEventArgs userPreferenceChangedEventArgs)
    {
        if(userPreferenceChangedEventArgs.Category == UserPreferenceCategory.Locale)
            TimeZoneInfo.ClearCachedData();
    }

    protected override async void RegisterTypes(IContainerRegistry containerRegistry)
    {
        containerRegistry.AddLogging(no => { });
        // The logger is obtained before the derived registrations and is used for the startup log
        // lines below.
        var logger = GetCurrentClassLogger(Container);
        // FirmwareUpdateServiceOptions binds to the section named "FirmwareUpdateService" (the
        // service class name), while ClientOptions binds to a section of its own name.
        containerRegistry.RegisterInstance(Configuration)
            .Register<IFileDialogService, FileDialogService>()
            .Register<IExecute, Execute>()
            .Configure<FirmwareUpdateServiceOptions>(Configuration.GetSection(nameof(FirmwareUpdateService)))
            .Configure<ClientOptions>(Configuration.GetSection(nameof(ClientOptions)))
            .RegisterSingleton<IFirmwareUpdateService, FirmwareUpdateService>()
           .RegisterSingleton<IClientFunctionsHandler, EventAggregatorClientFunctionsHandler>()
            .RegisterInstance(ClientSettings.Instance)
            // TimerClientManager reads demo mode through this optional interface; without it a demo
            // client, which looks only on this computer, would never probe the local server.
            .RegisterInstance<IClientSettings>(ClientSettings.Instance)
            .RegisterInstance(ClientAskedQuestions.Instance)
            .AddHubTimerClient(HubOptionsOnConfigureOptions)
            .AddTimerClientManager(options =>
        {
            options.OnlyUseLocalHost = ClientSettings.Instance.IsDemo;
        });

        // Derived registrations come after the shared ones, so a derived app can register the same
        // type again, and in Unity the later registration replaces the shared one.
        RegisterTypes(Configuration, containerRegistry);

        // Setup Common Stuff
        var execute = Container.Resolve<IExecute>();
        // Prism's EventAggregator captures the SynchronizationContext of the thread that creates
        // it. Resolving it first on the UI thread lets UI-thread subscriptions dispatch correctly.
        execute.OnUIThread(() =>
        {
            Container.Resolve<IEventAggregator>();
        });
        // Uses the name the shell is registered under in CreateShell, which runs later.
        DialogService dialogService = new DialogService("MainMetroWindow", execute);
        containerRegistry.RegisterInstance<IDialogService>(dialogService);
        LogEnvironmentData(Assembly.GetCallingAssembly(), logger);

        try
        {
            // scan for local timers in the background as soon as the application starts. this will ensure a discovery request goes out when wifi is already connected or becomes connected.
            var _ = Container.Resolve<ITimerClientManager>().ScanNetworkTimers();
        }
        catch (Exception e)
        {
            logger.LogError($"{e.Message}\r\n{e.StackTrace}");
        }

        logger.LogInformation("called ScanNetworkTimers");

        if (ClientSettings.Instance.IsDemo || (_startDelay && Debugger.IsAttached))
            await Task.Delay(8000);
    }

    /// <summary>
    /// Accepts the server only if its certificate builds a valid chain, for server authentication,
    /// up to the same root that issued certificateToValidate. Any null argument rejects it.
    /// </summary>
    protected virtual bool ServerCertificateCustomValidationCallback(X509Certificate2 certificateToValidate, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
    {
        if (chain == null || certificateToValidate == null || certificate == null)
            return false;

        // determine the root that issued our own certificate; the server must chain to the same root
        var referenceChain = new X509Chain();
        // Revocation is not checked and an unknown root is allowed, so the chain still builds when
        // the root is missing from the machine store. Build's result is ignored; only the elements
        // gathered are used.
        referenceChain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
        referenceChain.ChainPolicy.VerificationFlags = X509VerificationFlags.AllowUnknownCertificateAuthority;
        referenceChain.Build(certificateToValidate);
        if (referenceChain.ChainElements.Count == 0)
            return false;

        // The last element is the root: for a chain client → intermediate → root, this is the
        // root.
        var expectedRoot = referenceChain.ChainElements[referenceChain.ChainElements.Count - 1].Certificate;
        var serverCertificate = certificate as X509Certificate2 ?? new X509Certificate2(certificate);

        // Only expectedRoot is trusted, not the system roots. NoFlag allows no chain errors, and
        // revocation is skipped.
        chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
        chain.ChainPolicy.RevocationFlag = X509RevocationFlag.ExcludeRoot;
        chain.ChainPolicy.VerificationFlags = X509VerificationFlags.NoFlag;
        chain.ChainPolicy.ApplicationPolicy.Add(new Oid("1.3.6.1.5.5.7.3.1")); // server authentication
        chain.ChainPolicy.TrustMode = X509ChainTrustMode.CustomRootTrust;
        chain.ChainPolicy.CustomTrustStore.Clear();
        chain.ChainPolicy.CustomTrustStore.Add(expectedRoot);
        // The intermediates and the client certificate go into the extra store, so a server
        // certificate issued by the same intermediate validates even if the server does not send
        // that intermediate.
        foreach (var element in referenceChain.ChainElements)
        {
            if (!ReferenceEquals(element.Certificate, expectedRoot))
                chain.ChainPolicy.ExtraStore.Add(element.Certificate);
        }

        // Returns true only when the whole server chain builds cleanly against expectedRoot.
        var certificateStatus = chain.Build(serverCertificate);
        return certificateStatus;
    }

    private void HubOptionsOnConfigureOptions(HubTimerClientOptions options)
    {
        // Demo mode connects without authentication or TLS, on a different port from normal mode.
        if (ClientSettings.Instance.IsDemo)
        {
            options.UseAuthentication = false;
            options.UseSsl = false;
            options.Port = 5105;
            return;
        }

        options.UseAuthentication = true;
        options.AuthenticationSecret = SharedDataConstants.ClientSecret;
        options.UseSsl = true;
        options.Port = 7105; // Port of server we are trying to connect to
        options.X509Certificate2 = ClientCertificate;
        // ClientCertificate is read again on every validation rather than captured once.
        options.ServerCertificateCustomValidationCallback = (certificate, chain, errors) => ServerCertificateCustomValidationCallback(
            ClientCertificate,
            certificate, chain, errors);
    }

    protected void StartServerProcess(string processName, IEnumerable<string> serverArgs, Dictionary<string, string> envrionmentVariables)
    {
        // Does nothing if a process with this name is already running, so an already started
        // server is reused.
        if (Process.GetProcessesByName(processName).Length == 0)
        {
            var localPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // Under a debugger the server is taken from a folder relative to the build output;
            // otherwise from its install folder under Program Files (x86).
            var serverPath = Debugger.IsAttached ? Path.Combine(localPath, @"..\..\..\Server\Release") : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), "LanviTia Systems\\Gen7 Swimming Demo\\Server");
            var serverFile = serverPath + "\\" + processName + ".exe";
            if (File.Exists(serverFile))
            {
                var startInfo = new ProcessStartInfo(serverFile)
                {
                    WorkingDirectory = serverPath
                };
                foreach (var s in serverArgs)
                    startInfo.ArgumentList.Add(s);

                // startInfo already holds a copy of the current environment, so Add throws for a
                // key that is already set there.
                foreach(var vars in envrionmentVariables)
                    startInfo.EnvironmentVariables.Add(vars.Key, vars.Value);

                // The exit handler is attached before the process starts, so a started server is
                // always killed when the client exits.
                Exit += AppBase_Exit;
                _serverProcess = Process.Start(startInfo);
            }
            else
                throw new Exception("Could not start server for demo mode");
        }
    }

    private async Task WaitForTimer(ITimerClientManager timerClientManager, int timeout)
    {
        var timeoutTokenSource = new CancellationTokenSource(timeout);

        try
        {
            var localTimerClients = await timerClientManager.ScanForTimersTask;
            while (!timeoutTokenSource.IsCancellationRequested && !localTimerClients.Any(x => x.CanConnect))
            {
                localTimerClients = (await timerClientManager.ScanNetworkTimers(timeoutTokenSource.Token, client =>
                {
                    if (client.CanConnect)
                        timeoutTokenSource?.Cancel();
                    return Task.CompletedTask;
                })).ToList();
            }
        }
        catch (TaskCanceledException)
        {
        }
    }
}
