using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using ControlzEx.Theming;
using DatabaseMigrator;
using Exceptionless;
using LanviTia.Gen7.Diving.Common.Helpers;
using LanviTia.Gen7.Diving.Common.Events;
using LanviTia.Gen7.Diving.Common.Feature_Toggle;
using LanviTia.Gen7.Diving.Common.Interfaces;
using LanviTia.Gen7.Diving.Common.Settings;
using LanviTia.Gen7.Diving.DataAccess;
using LanviTia.Gen7.Diving.DataAccess.Helpers;
using LanviTia.Gen7.Diving.Logging;
using LanviTia.Gen7.Diving.OutputDevices;
using LanviTia.Gen7.Diving.Services;
using LanviTia.Gen7.Diving.ViewModels;
using LanviTia.Gen7.Diving.Views;
using LanviTia.Gen7.Diving.WpfCommon.Helpers;
using LanviTia.Gen7.Diving.WpfCommon.Interfaces;
using LanviTia.Gen7.Diving.WpfCommon.PubSubEvents;
using LanviTia.JudgesControlData;
using LanviTia.SingleInstance;
using LanviTia.WpfHelpers.Data;
using LanviTia.WpfHelpers.Helpers;
using LanviTia.WpfHelpers.Services;
using MahApps.Metro.Controls;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using NLog.Config;
using NLog.Extensions.Logging;
using NLog.Filters;
using NLog.Targets;
using NLog.Targets.Wrappers;
using Prism.Events;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Unity;
using SingleInstanceCore;
using SplashScreen = LanviTia.Gen7.Diving.Views.SplashScreen;

namespace LanviTia.Gen7.Diving;

/// <summary>
/// The diving program: one instance per user, the data directory and logs under the common
/// application data folder, the container's services, the database, the four modules in the main
/// window's MainRegion, the judges' hardware and the scoreboard outputs.
/// </summary>
public partial class App : PrismApplication, ISingleInstanceApp, ISingleInstance
{
    private SplashScreen? _splashScreen;

    /// <summary>A second start hands its command line here: the main window comes to the front.</summary>
    public bool SignalExternalCommandLineArgs(IList<string> args)
    {
        MainWindow?.Activate();
        return true;
    }

    public void OnInstanceInvoked(string[] args) => Dispatcher.Invoke(() => SignalExternalCommandLineArgs(args));

    /// <summary>
    /// The data directory comes first (the database, settings files and logs are under it), then
    /// the single-instance check and the splash screen.
    /// </summary>
    protected override void OnStartup(StartupEventArgs e)
    {
        ApplicationConstants.BaseDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        ApplicationConstants.LogDirectory = Path.Combine(ApplicationConstants.ProgramDataDirectory, "Logs");
        Directory.CreateDirectory(ApplicationConstants.LogDirectory);
        // Hours and minutes of the culture's short time, without AM/PM, fit the scoreboards' five
        // characters.
        ApplicationConstants.TimeOfDayFormatForScoreboard = CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern.Replace("tt", string.Empty).Trim();

        if (!Debugger.IsAttached && !this.InitializeAsFirstInstance(ApplicationConstants.UniqueGuid.ToString()))
        {
            Shutdown();
            return;
        }

        if (!Debugger.IsAttached)
        {
            ExceptionlessClient.Default.Register(false);
        }

        _splashScreen = new SplashScreen
        {
            Version = $"v{ApplicationConstants.Version}",
            Copyright = Assembly.GetEntryAssembly()?.GetCustomAttribute<AssemblyCopyrightAttribute>()?.Copyright
        };
        _splashScreen.Show();
        base.OnStartup(e);
    }

    protected override void OnExit(ExitEventArgs e)
    {
        SingleInstanceCore.SingleInstance.Cleanup();
        base.OnExit(e);
    }

    protected override void ConfigureModuleCatalog(IModuleCatalog moduleCatalog)
    {
        moduleCatalog.AddModule<MeetsModule.MeetsModule>();
        moduleCatalog.AddModule<EventsModule.EventsModule>();
        moduleCatalog.AddModule<OperationsModule.OperationsModule>();
        moduleCatalog.AddModule<RunEventModule.RunEventModule>();
    }

    protected override void RegisterTypes(IContainerRegistry containerRegistry)
    {
        containerRegistry.AddLogging(builder => builder.ClearProviders().AddNLog(CreateLoggingConfiguration()));

        containerRegistry.Register<IExecute, Execute>()
            .Register<IFileDialogService, FileDialogService>()
            .Register<IGenericRepository<DivingContext>, DivingRepository>()
            .RegisterSingleton<IDivingEntitiesController, DivingEntitiesController>()
            .RegisterSingleton<IDivingMeetManagement, DivingMeetManagement>()
            .RegisterSingleton<IJudgesControl, FakeJudgesControl>()
            .RegisterSingleton<ICommandService, CommandService>()
            .RegisterSingleton<IPopupService, PopupService>()
            .RegisterSingleton<IFeatureToggle, FeatureToggle>()
            .RegisterSingleton<ReportGenerator>()
            .RegisterSingleton<MainWindowViewModel>()
            // The output devices the settings offer (SettingsViewModel resolves them all).
            .Register<IScoreboardOutputDevice, ComPort>(nameof(ComPort))
            .Register<IScoreboardOutputDevice, SerialExtender>(nameof(SerialExtender))
            .Register<IScoreboardOutputDevice, WirelessAdapter>(nameof(WirelessAdapter))
            .Register<IScoreboardOutputDevice, JudgesInterfaceHub>(nameof(JudgesInterfaceHub));

        // The dialogs' owner is the shell, registered under this name in CreateShell.
        containerRegistry.RegisterInstance<IDialogService>(new DialogService("MainMetroWindow", Container.Resolve<IExecute>()));
    }

    /// <summary>
    /// Before the shell: the database (migrated and seeded by the entities controller, which then
    /// files what meet management sends), the settings that apply at once, reports and help.
    /// </summary>
    protected override Window CreateShell()
    {
        Execute.InitializeWithDispatcher();
        SetStatus("Opening database");

        Container.Resolve<IDivingEntitiesController>().Initialize(Container.Resolve<IDivingMeetManagement>());
        var settings = Container.GetDivingSettings();
        DataAccessHelpers.SetBackupLocation(settings.EnableAutomaticBackup ? settings.BackupLocation : null);
        NameFormatter.UpdateCasingAndFormat(settings);
        Container.Resolve<IDialogService>().EnableAnimations = settings.EnableAnimations;

        var reportGenerator = Container.Resolve<ReportGenerator>();
        Container.Resolve<IEventAggregator>().GetEvent<PrintReport>()
            .Subscribe(args => _ = reportGenerator.GenerateReport(args), ThreadOption.UIThread, true);

        HelpRepo.HelpDb = new HelpDbContext();
        HelpRepo.HelpDb.Database.Migrate();

        var shell = Container.Resolve<MainWindow>();
        Container.GetContainer().RegisterInstance(typeof(MetroWindow), "MainMetroWindow", shell, new Unity.Lifetime.ExternallyControlledLifetimeManager());
        return shell;
    }

    protected override void InitializeShell(Window shell)
    {
        var settings = Container.GetDivingSettings();
        var theme = string.IsNullOrWhiteSpace(settings.ThemeName) ? "Light" : settings.ThemeName.Replace("Base", string.Empty);
        var accent = string.IsNullOrWhiteSpace(settings.AccentName) ? "Blue" : settings.AccentName;
        ThemeManager.Current.ChangeTheme(Current, theme, accent);
        base.InitializeShell(shell);
    }

    /// <summary>
    /// With the main window shown: the outputs the settings saved, then the meets of the older
    /// database, once.
    /// </summary>
    protected override async void OnInitialized()
    {
        base.OnInitialized();
        _splashScreen?.Close();
        Container.Resolve<MainWindowViewModel>().RestoreOutputs();
        await MigrateOldDatabaseAsync();
    }

    private static LoggingConfiguration CreateLoggingConfiguration()
    {
        // The program log, and the "raw" per-event scoring log (event id 900, LoggerExtensions),
        // whose file LoggerExtensions.RawNewLog moves to each event's folder.
        var config = new LoggingConfiguration();
        var file = new AsyncTargetWrapper("file", new FileTarget("fileTarget")
        {
            FileName = Path.Combine(ApplicationConstants.LogDirectory, "Gen7Diving_${shortdate}.log"),
            Layout = "${longdate} ${level:uppercase=true} ${logger:shortName=true} ${message} ${exception:format=tostring}"
        });
        var raw = new AsyncTargetWrapper("raw", new FileTarget("rawTarget")
        {
            FileName = Path.Combine(ApplicationConstants.LogDirectory, "Raw.log"),
            Layout = "${message}"
        });
        config.AddTarget(file);
        config.AddTarget(raw);

        var fileRule = new LoggingRule("*", NLog.LogLevel.Debug, file);
        fileRule.Filters.Add(new ConditionBasedFilter { Condition = "'${event-properties:item=EventId}' == '900'", Action = FilterResult.Ignore });
        var rawRule = new LoggingRule("*", NLog.LogLevel.Info, raw);
        rawRule.Filters.Add(new ConditionBasedFilter { Condition = "'${event-properties:item=EventId}' != '900'", Action = FilterResult.Ignore });
        config.LoggingRules.Add(fileRule);
        config.LoggingRules.Add(rawRule);
        NLog.LogManager.Configuration = config;
        return config;
    }

    /// <summary>
    /// Moves the meets of the pre-EF Core database (Diving.db) into the current one the first
    /// time the program runs beside it (DivingSettings.PreEfCoreDataMigrated), with the migrator's
    /// own steps (018 MigrationService), showing the progress.
    /// </summary>
    private async Task MigrateOldDatabaseAsync()
    {
        var settings = Container.GetDivingSettings();
        if (settings.PreEfCoreDataMigrated || !File.Exists(ApplicationConstants.OldDatabasePath))
        {
            return;
        }

        var dialogService = Container.Resolve<IDialogService>();
        var progress = new DatabaseMigrationProgressViewModel();
        dialogService.ShowDialogFromViewModel(progress, null, false);
        try
        {
            var oldDb = $"Data Source={ApplicationConstants.OldDatabasePath}";
            var newDb = $"Data Source={ApplicationConstants.DatabasePath}";
            progress.CurrentOperation = "Reading Diving.db";
            var meets = await Task.Run(() => MigrationService.MapToDivingMeets(MigrationService.LoadDivingMeetDataModel(oldDb)));
            var done = 0;
            foreach (var meet in meets)
            {
                progress.CurrentOperation = meet.Title;
                await Task.Run(() => MigrationService.AddDivingMeetToEfCore2Db(meet, newDb));
                progress.OverallProgress = ++done * 100 / meets.Count;
                progress.CurrentOperationProgress = 100;
            }

            settings.PreEfCoreDataMigrated = true;
            using (var repository = Container.Resolve<IGenericRepository<DivingContext>>())
            {
                repository.Update(settings);
            }

            Container.Resolve<IEventAggregator>().GetEvent<ReloadMeetsEvent>().Publish();
        }
        catch (Exception exception) when (exception is DbUpdateException or InvalidOperationException or IOException)
        {
            Container.Resolve<ILogger<App>>().LogError(exception, "Old database not migrated");
            await dialogService.ShowErrorAsync($"The old database could not be migrated: {exception.Message}");
        }
        finally
        {
            progress.OkCommand.Execute(null);
        }
    }

    private void SetStatus(string status)
    {
        if (_splashScreen != null)
        {
            _splashScreen.CurrentStatus = status;
        }
    }
}
