using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using LanviTia.AutomaticUpdates;
using LanviTia.DeviceEnumerator;
using LanviTia.Gen7.Diving.Common.BaseClasses;
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Events;
using LanviTia.Gen7.Diving.Common.Helpers;
using LanviTia.Gen7.Diving.Common.Interfaces;
using LanviTia.Gen7.Diving.Common.Models;
using LanviTia.Gen7.Diving.Common.Properties;
using LanviTia.Gen7.Diving.Common.Settings;
using LanviTia.Gen7.Diving.DataAccess.Helpers;
using LanviTia.Gen7.Diving.OutputDevices;
using LanviTia.Gen7.Diving.Services;
using LanviTia.Gen7.Diving.WpfCommon.PubSubEvents;
using LanviTia.Gen7.Diving.WpfCommon.ViewModels;
using LanviTia.JudgesControlData;
using LanviTia.WpfHelpers.Data;
using LanviTia.WpfHelpers.Data.Commands;
using LanviTia.WpfHelpOverlay;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Timer = System.Timers.Timer;

namespace LanviTia.Gen7.Diving.ViewModels;

/// <summary>
/// View model of the main window: the menu (settings, about, help, demo mode, auto advance,
/// overtake, outputs, back), the judges' hardware and the scoreboard outputs the program runs
/// with, the time of day for the scoreboards, the language, the update check and the shutdown.
/// The screens themselves are the modules' views in MainRegion.
/// </summary>
public class MainWindowViewModel : ModelBase
{
    private readonly ICommandService _commandService;
    private readonly IContainerProvider _containerProvider;
    private readonly IDialogService _dialogService;
    private readonly IDivingEntitiesController _divingEntitiesController;
    private readonly IDivingMeetManagement _divingMeetManagement;
    private readonly IEventAggregator _eventAggregator;
    private readonly IFeatureToggle _featureToggle;
    private readonly IJudgesControl _judgesControl;
    private readonly ILogger<MainWindowViewModel> _logger;
    private readonly Timer _timeOfDayTimer = new Timer(1000);
    private string _applicationTitle;
    private HelpDictionaryCollection _helpDictionaryCollection = new HelpDictionaryCollection();
    private string _lastTimeOfDay;
    private bool _showHelp;
    private DebouncedDelegateCommand _showAboutCommand;
    private DelegateCommand _showHelpCommand;
    private DebouncedDelegateCommand _showHelpSearchCommand;
    private DebouncedDelegateCommand _showSettingsCommand;
    private ZipSparkleUpdater _sparkleUpdater;
    private DebouncedDelegateCommand _toggleAutoAdvanceCommand;
    private DebouncedDelegateCommand _toggleDemoModeCommand;
    private DebouncedDelegateCommand _toggleShowOvertakeCommand;
    private DebouncedDelegateCommand _checkForUpdatesCommand;

    public MainWindowViewModel(IContainerProvider containerProvider,
        IEventAggregator eventAggregator,
        ICommandService commandService,
        IDialogService dialogService,
        IJudgesControl judgesControl,
        IDivingMeetManagement divingMeetManagement,
        IDivingEntitiesController divingEntitiesController,
        IFeatureToggle featureToggle,
        ILogger<MainWindowViewModel> logger)
    {
        _containerProvider = containerProvider;
        _eventAggregator = eventAggregator;
        _commandService = commandService;
        _dialogService = dialogService;
        _judgesControl = judgesControl;
        _divingMeetManagement = divingMeetManagement;
        _divingEntitiesController = divingEntitiesController;
        _featureToggle = featureToggle;
        _logger = logger;

        ApplicationTitle = $"{Resources.ApplicationTitle} v{ApplicationConstants.Version}";

        // Closing the window runs the shutdown command with the window's CancelEventArgs.
        _commandService.ShutdownCommand.RegisterCommand(new DelegateCommand<CancelEventArgs>(Shutdown));

        _eventAggregator.GetEvent<SetLanguageEvent>().Subscribe(SetLanguage, ThreadOption.UIThread);
        _eventAggregator.GetEvent<HelpContextChangedEvent>().Subscribe(HelpContextChanged, ThreadOption.UIThread);

        // The scoreboards show the time of day; it is sent whenever the minute changes.
        _timeOfDayTimer.Elapsed += (_, _) => SendTimeOfDay();
        _timeOfDayTimer.Start();
    }

    public string ApplicationTitle
    {
        get => _applicationTitle;
        set => SetProperty(ref _applicationTitle, value);
    }

    public DebouncedDelegateCommand CheckForUpdatesCommand => _checkForUpdatesCommand ??= new DebouncedDelegateCommand(() => _ = CheckForUpdatesAsync(false));

    /// <summary>The shared commands (back, outputs, keys, shutdown) the menu and window bind to.</summary>
    public ICommandService CommandService => _commandService;

    public HelpDictionaryCollection HelpDictionaryCollection
    {
        get => _helpDictionaryCollection;
        set => SetProperty(ref _helpDictionaryCollection, value);
    }

    public DebouncedDelegateCommand ShowAboutCommand => _showAboutCommand ??= new DebouncedDelegateCommand(ShowAbout);

    /// <summary>Whether the help overlay of the shown screen is on.</summary>
    public bool ShowHelp
    {
        get => _showHelp;
        set => SetProperty(ref _showHelp, value);
    }

    public DelegateCommand ShowHelpCommand => _showHelpCommand ??= new DelegateCommand(() => ShowHelp = !ShowHelp);

    public DebouncedDelegateCommand ShowHelpSearchCommand => _showHelpSearchCommand ??= new DebouncedDelegateCommand(() => _dialogService.ShowDialogFromViewModel(new HelpSearchViewModel()));

    public DebouncedDelegateCommand ShowSettingsCommand => _showSettingsCommand ??= new DebouncedDelegateCommand(ShowSettings);

    public DebouncedDelegateCommand ToggleAutoAdvanceCommand => _toggleAutoAdvanceCommand ??= new DebouncedDelegateCommand(() => _eventAggregator.GetEvent<ToggleAutoAdvanceEvent>().Publish(true));

    public DebouncedDelegateCommand ToggleDemoModeCommand => _toggleDemoModeCommand ??= new DebouncedDelegateCommand(() => _eventAggregator.GetEvent<ToggleDemoModeEvent>().Publish(true));

    public DebouncedDelegateCommand ToggleShowOvertakeCommand => _toggleShowOvertakeCommand ??= new DebouncedDelegateCommand(() => _eventAggregator.GetEvent<ToggleShowOvertakeEvent>().Publish(true));

    /// <summary>
    /// Asks the update server (AutomaticUpdateCheck.UpdateServerUri, a setting) for this product's
    /// updates through the zip updater. Without a server nothing is asked; quiet checks tell the
    /// user nothing.
    /// </summary>
    public async Task CheckForUpdatesAsync(bool quiet)
    {
        var server = AutomaticUpdateCheck.UpdateServerUri;
        if (server == null || !AutomaticUpdateCheck.IsInternetConnected())
        {
            _logger.LogInformation("No update server set or no network: no update check");
            return;
        }

        // The update signature key is not part of the repository, so no verifier is given.
        _sparkleUpdater ??= new ZipSparkleUpdater(
            new Uri(server, $"{ApplicationConstants.ProductNameForUpdates}/{UpdateType.Core}/appcast.xml").ToString(),
            null,
            Assembly.GetEntryAssembly()?.Location)
        {
            LogWriter = new NetSparkleLogWriter(_logger),
            RelaunchAfterUpdate = true
        };

        var info = quiet ? await _sparkleUpdater.CheckForUpdatesQuietly() : await _sparkleUpdater.CheckForUpdatesAtUserRequest();
        _logger.LogInformation("Update check: {status}", info.Status);
    }

    /// <summary>
    /// Starts the judges' hardware when the settings enable it: the judges control (031
    /// FakeJudgesControl where no hub driver is present), its system and intensity settings,
    /// and the hub as a scoreboard output. Presence changes go out as JudgesPresenceChangedEvent.
    /// </summary>
    public void InitJudgesControl()
    {
        var settings = _containerProvider.GetDivingSettings();
        if (!settings.EnableJudgesHardware)
        {
            _logger.LogInformation("Judges hardware is off in the settings");
            return;
        }

        _judgesControl.JudgesHardwarePresenceChanged += (_, args) => _eventAggregator.GetEvent<JudgesPresenceChangedEvent>().Publish(args.Presence);
        _judgesControl.NewDeviceFound += JudgesControlOnNewDeviceFound;

        // The hub's authorization answer is not part of the repository; the program's own
        // judges control does not check it.
        if (!_judgesControl.Initialize(0))
        {
            _logger.LogError("JudgesControl could not be initialized");
            return;
        }

        _judgesControl.SetMultiSystemMode(settings.SystemCount);
        _judgesControl.SetSystemId(settings.CurrentSystemIdNumber, settings.SystemCount);
        _judgesControl.SetIntensity((byte)settings.ScoreboardIntensity);

        if (DataAccessHelpers.Scoreboards.All(s => s.Name != Resources.JudgesInterfaceHub))
        {
            DataAccessHelpers.Scoreboards.Add(new ScoreboardOutput(Resources.JudgesInterfaceHub, string.Empty, null,
                _containerProvider.Resolve<JudgesInterfaceHub>(), _containerProvider, _eventAggregator));
        }

        _judgesControl.ScanForDevices();
    }

    /// <summary>
    /// Opens the scoreboard outputs and the meet-management port saved by the settings
    /// (scoreboards.xml, written by SettingsViewModel), with the same device options the settings
    /// give them. An output that cannot be opened or spoken to is logged and left out.
    /// </summary>
    public void RestoreOutputs()
    {
        var path = Path.Combine(ApplicationConstants.ProgramDataDirectory, "scoreboards.xml");
        if (!File.Exists(path))
        {
            return;
        }

        var settings = _containerProvider.GetDivingSettings();
        var outputs = XDocument.Load(path).Root;
        foreach (var item in outputs?.Elements("Scoreboard") ?? Enumerable.Empty<XElement>())
        {
            try
            {
                var device = (IScoreboardOutputDevice)_containerProvider.Resolve(typeof(ComPort).Assembly.GetType((string)item.Attribute("OutputDevice"), true));
                var protocol = (IScoreboardProtocol)_containerProvider.Resolve(typeof(IScoreboardProtocol).Assembly.GetType((string)item.Attribute("Protocol"), true));
                var idString = (string)item.Attribute("IdString");
                var output = new ScoreboardOutput(device.Name, idString, protocol, device, _containerProvider, _eventAggregator);

                if (protocol.SupportsRemapping)
                {
                    protocol.SetModuleMappings(settings.ScoreboardMappings.GetMappingDictionary());
                }

                if (device.Options.ContainsKey(OutputOption.Parity) || device.Options.ContainsKey(OutputOption.ParityAdaptiveLed))
                {
                    device.SetOption(OutputOption.Parity, protocol.Parity);
                }

                if (device.Options.ContainsKey(OutputOption.BaudRate) || device.Options.ContainsKey(OutputOption.BaudRateAdaptiveLed))
                {
                    device.SetOption(OutputOption.BaudRate, protocol.BaudRate);
                }

                if (device.Options.ContainsKey(OutputOption.ComPort) || device.Options.ContainsKey(OutputOption.ComPortAdaptiveLed))
                {
                    device.SetOption(OutputOption.ComPort, idString);
                }

                device.Initialize();
                DataAccessHelpers.Scoreboards.Add(output);
            }
            catch (Exception e) when (e is TypeLoadException or NotSupportedException or InvalidOperationException or ArgumentException)
            {
                _logger.LogError(e, "Scoreboard output {output} not restored", item.ToString());
            }
        }

        var meetManagement = outputs?.Element("MMPort");
        var mmDevice = (string)meetManagement?.Attribute("OutputDevice");
        var mmId = (string)meetManagement?.Attribute("IdString");
        if (string.IsNullOrEmpty(mmDevice) || mmDevice == "null")
        {
            return;
        }

        // A serial extender is looked up again by its port in the current USB device list.
        _divingMeetManagement.PortName = mmDevice == typeof(SerialExtender).FullName
            ? UsbDeviceEnumerator.GetUsableDevices().FirstOrDefault(d => d.ComPort == mmId)?.ComPort
            : mmId;
        _divingMeetManagement.Initialize();
        DataAccessHelpers.MMConnectionInfo = new Tuple<string, string>(mmId, mmDevice);
    }

    private void HelpContextChanged(HelpContextChangedEventArgs args)
    {
        if (args.IsActive)
        {
            HelpDictionaryCollection.Add(args.HelpDictionary);
        }
        else
        {
            HelpDictionaryCollection.Remove(args.HelpDictionary);
        }
    }

    /// <summary>The hub's serial number and version key the feature toggle and the firmware checks.</summary>
    private void JudgesControlOnNewDeviceFound(object sender, FirmwareUpdateEventArgs args)
    {
        if (args.Device.DeviceType != DeviceType.Hub)
        {
            return;
        }

        DataAccessHelpers.SetHubSerialNumber(args.Device.SerialNumber);
        DataAccessHelpers.SetHubVersion(args.Device.Version);
        _featureToggle.SetInterfaceHubSerialNumber(args.Device.SerialNumber);
    }

    /// <summary>Later windows and resource lookups use the chosen language.</summary>
    private void SetLanguage(string languageCode)
    {
        var culture = new CultureInfo(languageCode);
        CultureInfo.DefaultThreadCurrentUICulture = culture;
        Thread.CurrentThread.CurrentUICulture = culture;
        Resources.Culture = culture;
    }

    private void SendTimeOfDay()
    {
        var time = DateTime.Now.ToString(ApplicationConstants.TimeOfDayFormatForScoreboard).ExactPadLeft(5);
        if (time == _lastTimeOfDay)
        {
            return;
        }

        _lastTimeOfDay = time;
        _eventAggregator.GetEvent<NewTimeOfDayEvent>().Publish(time);
    }

    private void ShowAbout()
    {
        var vm = _containerProvider.Resolve<AboutViewModel>();
        vm.SoftwareVersion = ApplicationConstants.Version.ToString();
        _dialogService.ShowDialogFromViewModel(vm);
    }

    /// <summary>
    /// The settings dialog edits a copy: OK saves it (database, judges' hardware, outputs) and
    /// tells the screens; Cancel puts the theme back.
    /// </summary>
    private void ShowSettings()
    {
        var vm = _containerProvider.Resolve<SettingsViewModel>();
        vm.LoadSettings();
        _dialogService.ShowDialogFromViewModel(vm, settings =>
        {
            if (settings.Confirmed)
            {
                settings.SaveSettings();
                _eventAggregator.GetEvent<SettingsChangedEvent>().Publish(nameof(DivingSettings));
            }
            else
            {
                settings.RevertTheme();
            }
        });
    }

    /// <summary>
    /// Closes the outputs, the meet-management port and the judges' hardware before the window
    /// closes.
    /// </summary>
    private void Shutdown(CancelEventArgs args)
    {
        _timeOfDayTimer.Stop();
        foreach (var output in DataAccessHelpers.Scoreboards.ToList())
        {
            output.Dispose();
        }

        _divingMeetManagement.Shutdown();
        _divingEntitiesController.Shutdown();
        _judgesControl.Shutdown();
    }
}
