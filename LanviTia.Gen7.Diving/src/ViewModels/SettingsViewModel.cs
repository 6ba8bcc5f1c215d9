/*
 * Lets the user edit the diving program's settings, theme, language, scoreboard outputs and
 * meet-management link, working on copies until they are saved. LoadSettings must run before the
 * dialog is used. It copies the stored values into ShadowSettings and a few properties of this
 * class, rebuilds ActiveScoreboards from DataAccessHelpers.Scoreboards, clones the scoreboard
 * mappings and calls FindConnectedDevices to fill the lists of available devices. The activate and
 * deactivate commands move devices between the available and active lists, and a filtered view
 * hides what is already in use. Theme choices take effect at once through OnPropertyChanged, and
 * RevertTheme restores the theme detected at load. SaveSettings writes the copies to the stored
 * record, pushes system and intensity values to the judges control, then calls ApplyPortSettings
 * to rebuild the live outputs and write scoreboards.xml.
 */
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Events;
using LanviTia.Gen7.Diving.Common.FakeData;
using LanviTia.Gen7.Diving.Common.Helpers;
using LanviTia.Gen7.Diving.Common.Interfaces;
using LanviTia.Gen7.Diving.Common.Models;
using LanviTia.Gen7.Diving.Common.Properties;
using LanviTia.Gen7.Diving.Common.Settings;
using LanviTia.Gen7.Diving.DataAccess;
using LanviTia.Gen7.Diving.DataAccess.Helpers;
using LanviTia.Gen7.Diving.Models;
using LanviTia.Gen7.Diving.OutputDevices;
using LanviTia.Gen7.Diving.WpfCommon.ViewModels;
using LanviTia.CommonData.BaseClasses;
using LanviTia.CommonData.Enums;
using LanviTia.DeviceEnumerator;
using LanviTia.DeviceEnumerator.Core;
using LanviTia.JudgesControlData;
using LanviTia.WpfHelpers.BaseClasses;
using LanviTia.WpfHelpers.Data;
using LanviTia.WpfHelpers.Data.Commands;
using DryIoc;
using Ookii.Dialogs.Wpf;
using Prism.DryIoc;
using Prism.Events;
using Prism.Ioc;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Xml.Linq;
using Input = System.Windows.Input;
using ControlzEx.Theming;
using Microsoft.Extensions.Logging;

namespace LanviTia.Gen7.Diving.ViewModels;

/// <summary>
/// OkCommand and Title are not declared in this class; they come from the base type.
/// </summary>
public class SettingsViewModel : ConfirmationViewModelBase
{
    private readonly ICommandService _commandService;
    private readonly IContainerProvider _containerProvider;
    private readonly IDialogService _dialogService;
    private readonly IEventAggregator _eventAggregator;
    /// <summary>
    /// Used by FindConnectedDevices to run changes to the bound collections through OnUIThread.
    /// </summary>
    private readonly IExecute _execute;
    private readonly IFileDialogService _fileDialogService;
    private readonly IJudgesControl _judgesControl;
    private readonly ILogger<SettingsViewModel> _logger;
    private List<AccentColorData> _accents;
    private DebouncedDelegateCommand<AvailableScoreboardViewModel> _activateCommand;
    /// <summary>
    /// The outputs the user has marked active in this dialog. LoadSettings and ActivateScoreboard
    /// fill it with new ScoreboardOutput objects, separate from the live ones in
    /// DataAccessHelpers.Scoreboards, until ApplyPortSettings builds live outputs from them.
    /// </summary>
    private NotifyingObservableCollection<ScoreboardOutput> _activeScoreboards;
    private ICollectionView _activeScoreboardsView;
    private List<NameFormatViewModel> _availableNameFormats;
    /// <summary>
    /// Every device found by FindConnectedDevices, plus any deactivated here. Active entries stay
    /// in this list and are only hidden by AvailableScoreboardsFilter.
    /// </summary>
    private NotifyingObservableCollection<AvailableScoreboardViewModel> _availableScoreboards;
    private ICollectionView _availableScoreboardsView;
    private DebouncedDelegateCommand _browseForBackupCommand;
    /// <summary>
    /// Nullable so the Required attribute on CurrentSystemIdNumber can flag a missing choice.
    /// </summary>
    private int? _currentSystemIdNumber;
    /// <summary>
    /// Holds 1 to ShadowSettings.SystemCount and is rebuilt in ShadowSettingsOnPropertyChanged.
    /// </summary>
    private ObservableCollection<int?> _currentSystemList;
    /// <summary>
    /// The theme detected in LoadSettings. RevertTheme reads it to undo the live theme changes that
    /// OnPropertyChanged makes.
    /// </summary>
    private Theme _currentTheme;
    private DebouncedDelegateCommand<ScoreboardOutput> _deactivateCommand;
    private DebouncedDelegateCommand _editScoreboardMappingsCommand;
    private bool _enableAnimations;
    private DebouncedDelegateCommand _findConnectedDevicesCommand;
    private bool _isDarkTheme;
    private bool _judgesHardwarePresent;
    /// <summary>
    /// LoadSettings matches the current culture's two-letter name against Code and falls back to
    /// the entry whose Name is "Default". SaveSettings never publishes a language change for that
    /// entry.
    /// </summary>
    private List<LanguageCode> _languages = new List<LanguageCode>()
    {
        new LanguageCode() { Code = string.Empty, Name = "Default" },
        new LanguageCode() { Code = "en", Name = "English" },
        new LanguageCode() { Code = "es", Name = "Español" },
        new LanguageCode() { Code = "fr", Name = "Français" },
        new LanguageCode() { Code = "de", Name = "Deutsch" },
        new LanguageCode() { Code = "pt", Name = "Português" },
        new LanguageCode() { Code = "zh", Name = "中文" },
        new LanguageCode() { Code = "ru", Name = "русский язык" },
        new LanguageCode() { Code = "ar", Name = "العربية" }
    };
    /// <summary>
    /// The subset of found devices whose CanBeMeetManagement is true. An entry leaves this list
    /// when it is activated as a scoreboard and comes back when it is deactivated.
    /// </summary>
    private ObservableCollection<AvailableScoreboardViewModel> _meetManagementConnections;
    private DebouncedDelegateCommand _resetAllJtsCommand;
    /// <summary>
    /// Kept outside ShadowSettings. It is cast to byte on load and written back in SaveSettings.
    /// </summary>
    private byte _scoreboardIntensity;
    private AccentColorData _selectedAccent;
    private LanguageCode _selectedLanguage;
    private AvailableScoreboardViewModel _selectedMeetManagementConnection;
    /// <summary>
    /// A detached DivingSettings that receives all edits. Stored settings change only when
    /// SaveSettings copies these values onto the record read from the repository.
    /// </summary>
    private DivingSettings _shadowSettings;
    private DebouncedDelegateCommand _showUpdateCommand;
    private List<int> _systemCountList;
    private DebouncedDelegateCommand _testScoreboardIntensityCommand;
    /// <summary>
    /// One choice that stands for the two booleans EnableReferee and EnableAsstReferee.
    /// OnPropertyChanged writes it through to ShadowSettings.
    /// </summary>
    private WhichRefTerminal _whichRefTerminal;

    /// <summary>
    /// Dependencies are stored first. The handler on this object is attached after Accents is set,
    /// and the ShadowSettings handler is attached right after that instance is created, so later
    /// SystemCount changes rebuild CurrentSystemList.
    /// </summary>
    public SettingsViewModel(IContainerProvider containerProvider,
        IJudgesControl judgesControl,
        ICommandService commandService,
        IEventAggregator eventAggregator,
        IDialogService dialogService,
        ILogger<SettingsViewModel> logger,
        IFileDialogService fileDialogService,
        IExecute execute)
    {
        _containerProvider = containerProvider;
        _judgesControl = judgesControl;
        _commandService = commandService;
        _eventAggregator = eventAggregator;
        _dialogService = dialogService;
        _logger = logger;
        _fileDialogService = fileDialogService;
        _execute = execute;
        CurrentSystemList = new ObservableCollection<int?>();
        Title = Resources.Settings;
        // Themes are grouped by ColorScheme so each accent appears once even though there are
        // light and dark variants. The first theme in each group supplies both brushes; "as Brush"
        // yields null if that resource is not a Brush.
        Accents = ThemeManager.Current.Themes
            .GroupBy(x => x.ColorScheme)
            .OrderBy(a => a.Key)
            .Select(a => new AccentColorData()
            {
                Name = a.Key,
                BorderColorBrush = a.First().Resources["MahApps.Brushes.ThemeForeground"] as Brush,
                ColorBrush = a.First().ShowcaseBrush
            })
            .ToList();
        // The number of systems the user may pick, from 1 to 4.
        SystemCountList = new List<int>() { 1, 2, 3, 4 };
        PropertyChanged += OnPropertyChanged;
        ShadowSettings = new DivingSettings();
        ShadowSettings.PropertyChanged += ShadowSettingsOnPropertyChanged;

        // The view wraps the collection instance that exists at this moment, created lazily by the
        // getter. It sorts by Name and then SerialNumber, and its filter hides entries that are
        // already active or chosen for meet management.
        AvailableScoreboardsView = new ListCollectionView(AvailableScoreboards);
        AvailableScoreboardsView.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
        AvailableScoreboardsView.SortDescriptions.Add(new SortDescription("SerialNumber", ListSortDirection.Ascending));
        AvailableScoreboardsView.Filter += AvailableScoreboardsFilter;

        // The same sort as the available list, with no filter.
        ActiveScoreboardsView = new ListCollectionView(ActiveScoreboards);
        ActiveScoreboardsView.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
        ActiveScoreboardsView.SortDescriptions.Add(new SortDescription("SerialNumber", ListSortDirection.Ascending));

        // The seven name formats, added in display order, each with a localized description and
        // example text.
        AvailableNameFormats = new List<NameFormatViewModel>();
        AvailableNameFormats.Add(new NameFormatViewModel { NameFormat = NameFormat.LastNameOnly, FormatDescription = CommonData.Properties.Resources.LastNameOnly, FormatExample = CommonData.Properties.Resources.LastNameOnlyExample });
        AvailableNameFormats.Add(new NameFormatViewModel { NameFormat = NameFormat.FirstNameOnly, FormatDescription = CommonData.Properties.Resources.FirstNameOnly, FormatExample = CommonData.Properties.Resources.FirstNameOnlyExample });
        AvailableNameFormats.Add(new NameFormatViewModel { NameFormat = NameFormat.LastNameFirstName, FormatDescription = CommonData.Properties.Resources.LastNameFirstName, FormatExample = CommonData.Properties.Resources.LastNameFirstNameExample });
        AvailableNameFormats.Add(new NameFormatViewModel { NameFormat = NameFormat.FirstNameLastName, FormatDescription = CommonData.Properties.Resources.FirstNameLastName, FormatExample = CommonData.Properties.Resources.FirstNameLastNameExample });
        AvailableNameFormats.Add(new NameFormatViewModel { NameFormat = NameFormat.FirstInitLastName, FormatDescription = CommonData.Properties.Resources.FirstInitLastName, FormatExample = CommonData.Properties.Resources.FirstInitLastNameExample });
        AvailableNameFormats.Add(new NameFormatViewModel { NameFormat = NameFormat.FirstNameLastInit, FormatDescription = CommonData.Properties.Resources.FirstNameLastInit, FormatExample = CommonData.Properties.Resources.FirstNameLastNameInitExample });
        AvailableNameFormats.Add(new NameFormatViewModel { NameFormat = NameFormat.LastNameFirstInit, FormatDescription = CommonData.Properties.Resources.LastNameFirstInit, FormatExample = CommonData.Properties.Resources.LastNameFirstNameInitExample });
    }

    public List<AccentColorData> Accents
    {
        get => _accents;
        set => SetProperty(ref _accents, value);
    }

    /// <summary>
    /// This and the other command properties create their command on first access and reuse it
    /// afterwards.
    /// </summary>
    public DebouncedDelegateCommand<AvailableScoreboardViewModel> ActivateCommand => _activateCommand ??= new DebouncedDelegateCommand<AvailableScoreboardViewModel>(ActivateScoreboard);

    public NotifyingObservableCollection<ScoreboardOutput> ActiveScoreboards
    {
        // Created on first read, so the constructor's call to ActiveScoreboards gets a live
        // collection to wrap in a view.
        get => _activeScoreboards ??= new NotifyingObservableCollection<ScoreboardOutput>();
        set => SetProperty(ref _activeScoreboards, value);
    }

    public ICollectionView ActiveScoreboardsView
    {
        get => _activeScoreboardsView;
        set => SetProperty(ref _activeScoreboardsView, value);
    }

    /// <summary>
    /// A new list is built on every read. The labels map to device intensity bytes, so the display
    /// order is not the value order: "Auto" is 1 and "Low" is 0, ahead of 2 to 7.
    /// </summary>
    public List<IntensityMap> AvailableIntensities
    {
        get
        {
            return new List<IntensityMap>()
            {
                new IntensityMap("Auto", 1),
                new IntensityMap("Low", 0),
                new IntensityMap("2", 2),
                new IntensityMap("3", 3),
                new IntensityMap("4", 4),
                new IntensityMap("5", 5),
                new IntensityMap("6", 6),
                new IntensityMap("High", 7)
            };
        }
    }

    public List<NameFormatViewModel> AvailableNameFormats
    {
        get => _availableNameFormats;
        set => SetProperty(ref _availableNameFormats, value);
    }

    public NotifyingObservableCollection<AvailableScoreboardViewModel> AvailableScoreboards
    {
        get => _availableScoreboards ??= new NotifyingObservableCollection<AvailableScoreboardViewModel>();
        set => SetProperty(ref _availableScoreboards, value);
    }

    public ICollectionView AvailableScoreboardsView
    {
        get => _availableScoreboardsView;
        set => SetProperty(ref _availableScoreboardsView, value);
    }

    public DebouncedDelegateCommand BrowseForBackupCommand => _browseForBackupCommand ??= new DebouncedDelegateCommand(BrowseForBackup);

    /// <summary>
    /// Required makes a null choice a validation error. Only when ValidateAndSetProperty returns
    /// true does the OK command re-query whether it can run, so the dialog's confirm state follows
    /// this value.
    /// </summary>
    [Required]
    public int? CurrentSystemIdNumber
    {
        get => _currentSystemIdNumber;
        set
        {
            if (!ValidateAndSetProperty(ref _currentSystemIdNumber, value))
            {
                return;
            }

            OkCommand.RaiseCanExecuteChanged();
        }
    }

    public ObservableCollection<int?> CurrentSystemList
    {
        get => _currentSystemList;
        set => SetProperty(ref _currentSystemList, value);
    }

    public DebouncedDelegateCommand<ScoreboardOutput> DeactivateCommand => _deactivateCommand ??= new DebouncedDelegateCommand<ScoreboardOutput>(DeactivateScoreboard);

    public DebouncedDelegateCommand EditScoreboardMappingsCommand => _editScoreboardMappingsCommand ??= new DebouncedDelegateCommand(EditScoreboardMappings);

    public bool EnableAnimations
    {
        get => _enableAnimations;
        set => SetProperty(ref _enableAnimations, value);
    }
    public DebouncedDelegateCommand FindConnectedDevicesCommand => _findConnectedDevicesCommand ??= new DebouncedDelegateCommand(FindConnectedDevices);

    public bool IsDarkTheme
    {
        get => _isDarkTheme;
        set => SetProperty(ref _isDarkTheme, value);
    }

    public bool JudgesHardwarePresent
    {
        get => _judgesHardwarePresent;
        set => SetProperty(ref _judgesHardwarePresent, value);
    }

    public List<LanguageCode> Languages
    {
        get => _languages;
        set => SetProperty(ref _languages, value);
    }

    public ObservableCollection<AvailableScoreboardViewModel> MeetManagementConnections
    {
        get => _meetManagementConnections ??= new ObservableCollection<AvailableScoreboardViewModel>();
        set => SetProperty(ref _meetManagementConnections, value);
    }

    public DebouncedDelegateCommand ResetAllJtsCommand => _resetAllJtsCommand ??= new DebouncedDelegateCommand(ResetAllJts);

    public byte ScoreboardIntensity
    {
        get => _scoreboardIntensity;
        set => SetProperty(ref _scoreboardIntensity, value);
    }

    public AccentColorData SelectedAccent
    {
        get => _selectedAccent;
        set => SetProperty(ref _selectedAccent, value);
    }

    public LanguageCode SelectedLanguage
    {
        get => _selectedLanguage;
        set => SetProperty(ref _selectedLanguage, value);
    }

    public AvailableScoreboardViewModel SelectedMeetManagementConnection
    {
        get => _selectedMeetManagementConnection;
        set => SetProperty(ref _selectedMeetManagementConnection, value);
    }

    public DivingSettings ShadowSettings
    {
        get => _shadowSettings;
        set => SetProperty(ref _shadowSettings, value);
    }

    /// <summary>
    /// Runs only while ShadowSettings.EnableJudgesHardware is true. ObservesProperty re-queries the
    /// command whenever that property changes.
    /// </summary>
    public DebouncedDelegateCommand ShowUpdateCommand => _showUpdateCommand ??= new DebouncedDelegateCommand(ShowUpdate, CanShowUpdate).ObservesProperty(() => ShadowSettings.EnableJudgesHardware);

    public List<int> SystemCountList
    {
        get => _systemCountList;
        set => SetProperty(ref _systemCountList, value);
    }

    public DebouncedDelegateCommand TestScoreboardIntensityCommand => _testScoreboardIntensityCommand ??= new DebouncedDelegateCommand(TestScoreboardIntensity);

    public WhichRefTerminal WhichRefTerminal
    {
        get => _whichRefTerminal;
        set => SetProperty(ref _whichRefTerminal, value);
    }

    /// <summary>
    /// The matching meet-management entry (same serial number) is removed first, so one port cannot
    /// be both a scoreboard and the meet-management link. The new output has a null protocol. A
    /// JudgesInterfaceHub is built directly around the judges control. Any other device type is
    /// resolved from the container. The final Refresh hides the activated entry from the available
    /// view without removing it from AvailableScoreboards.
    /// </summary>
    private void ActivateScoreboard(AvailableScoreboardViewModel asvm)
    {
        AvailableScoreboardViewModel found = MeetManagementConnections.FirstOrDefault(x => x.SerialNumber == asvm.SerialNumber);
        if (found != null)
        {
            MeetManagementConnections.Remove(found);
        }

        Type deviceType = asvm.OutputType;
        if (asvm.OutputType == typeof(JudgesInterfaceHub))
        {
            var newOutput = new ScoreboardOutput(asvm.Name, asvm.SerialNumber, null, new JudgesInterfaceHub(_judgesControl, _containerProvider.Resolve<ILogger<JudgesInterfaceHub>>()), _containerProvider, _eventAggregator);

            ActiveScoreboards.Add(newOutput);
        }
        else
        {
            var device = (IScoreboardOutputDevice)_containerProvider.Resolve(deviceType);
            var newOutput = new ScoreboardOutput(asvm.Name, asvm.SerialNumber, null, device, _containerProvider, _eventAggregator);

            ActiveScoreboards.Add(newOutput);
        }

        AvailableScoreboardsView.Refresh();
    }

    /// <summary>
    /// Replaces the live outputs with the ones active in this dialog and rebinds meet management.
    /// The result is saved to scoreboards.xml with one Scoreboard element per active output and one
    /// MMPort element. SaveSettings calls this after the repository work.
    /// </summary>
    private void ApplyPortSettings()
    {
        List<IScoreboardOutput> outputsToClear = new List<IScoreboardOutput>();

        // Outputs named as the judges interface hub are kept. Every other live output has its
        // scoreboard and leaderboard cleared, gets a 100 ms pause, and is disposed before it is
        // removed.
        foreach (IScoreboardOutput scoreboardOutput in DataAccessHelpers.Scoreboards.Where(s => s.Name != Resources.JudgesInterfaceHub))
        {
            scoreboardOutput.ClearScoreboard();
            scoreboardOutput.ClearLeaderboard();
            Thread.Sleep(100);
            scoreboardOutput.Dispose();
            outputsToClear.Add(scoreboardOutput);
        }

        // Removal happens in a second pass because removing inside the first loop would change the
        // collection being enumerated.
        foreach (IScoreboardOutput output in outputsToClear)
        {
            DataAccessHelpers.Scoreboards.Remove(output);
        }

        outputsToClear.Clear();

        // Only outputs named as the judges interface hub are left now. The stored mappings are
        // applied to the first of them if its protocol supports remapping.
        if (DataAccessHelpers.Scoreboards.Any() && DataAccessHelpers.Scoreboards.First().Protocol.SupportsRemapping)
        {
            DataAccessHelpers.Scoreboards.First().Protocol.SetModuleMappings(DataAccessHelpers.GetDivingSettings(_containerProvider).ScoreboardMappings.GetMappingDictionary());
        }

        // Formatted once and padded to exactly five characters, so every output is sent the same
        // time of day.
        string time = DateTime.Now.ToString(ApplicationConstants.TimeOfDayFormatForScoreboard).ExactPadLeft(5);

        XDocument doc = new XDocument(new XDeclaration("1.0", "utf-8", null));
        XElement scoreboards = new XElement("Outputs");
        foreach (var scoreboard in ActiveScoreboards)
        {
            XElement item = new XElement("Scoreboard");
            item.Add(new XAttribute("OutputDevice", scoreboard.OutputDevice.GetType().FullName));
            item.Add(new XAttribute("Protocol", scoreboard.Protocol.GetType().FullName));
            item.Add(new XAttribute("IdString", scoreboard.SerialNumber));

            // The live output wraps the same protocol and device objects as the dialog's entry,
            // with a fresh ScoreboardOutput around them.
            ScoreboardOutput newOutput = new ScoreboardOutput(scoreboard.Name,
                scoreboard.SerialNumber,
                scoreboard.Protocol,
                scoreboard.OutputDevice,
                _containerProvider,
                _eventAggregator);

            if (newOutput.Protocol.SupportsRemapping)
            {
                newOutput.Protocol.SetModuleMappings(DataAccessHelpers.GetDivingSettings(_containerProvider).ScoreboardMappings.GetMappingDictionary());
            }

            // Each device lists the options it supports. A plain key or its AdaptiveLed twin
            // causes the plain option to be set.
            IReadOnlyDictionary<OutputOption, ScoreboardOptionType> options = newOutput.OutputDevice.Options;

            if (options.ContainsKey(OutputOption.Parity) ||
                options.ContainsKey(OutputOption.ParityAdaptiveLed))
            {
                // Only the values "None", "Even" and "Odd" are copied. Any other protocol parity
                // leaves the device's parity as it was.
                switch (newOutput.Protocol.Parity)
                {
                    case "None":
                        newOutput.OutputDevice.SetOption(OutputOption.Parity, "None");
                        break;

                    case "Even":
                        newOutput.OutputDevice.SetOption(OutputOption.Parity, "Even");
                        break;

                    case "Odd":
                        newOutput.OutputDevice.SetOption(OutputOption.Parity, "Odd");
                        break;
                }
            }

            if (options.ContainsKey(OutputOption.BaudRate) ||
                options.ContainsKey(OutputOption.BaudRateAdaptiveLed))
            {
                newOutput.OutputDevice.SetOption(OutputOption.BaudRate, newOutput.Protocol.BaudRate);
            }

            if (options.ContainsKey(OutputOption.ComPort) ||
                options.ContainsKey(OutputOption.ComPortAdaptiveLed))
            {
                // For port-based devices the stored SerialNumber is the COM port name. For
                // example, an entry whose serial is a COM port name gets that same string as its
                // ComPort option.
                newOutput.OutputDevice.SetOption(OutputOption.ComPort, scoreboard.SerialNumber);
            }

            if (options.ContainsKey(OutputOption.ComPortFsu))
            {
                newOutput.OutputDevice.SetOption(OutputOption.ComPortFsu, scoreboard.SerialNumber);
            }

            // The output is added to the live collection before Initialize. Once initialized, it
            // is cleared and sent the shared time of day.
            DataAccessHelpers.Scoreboards.Add(newOutput);

            newOutput.OutputDevice.Initialize();

            newOutput.ClearScoreboard();
            newOutput.ClearLeaderboard();
            newOutput.SendTimeOfDay(time);

            scoreboards.Add(item);
        }

        // Meet management is always shut down before its port changes, and is re-initialized only
        // when a connection is selected.
        XElement meetManagement = new XElement("MMPort");
        IDivingMeetManagement meetManagementInstance = _containerProvider.Resolve<IDivingMeetManagement>();

        if (SelectedMeetManagementConnection != null)
        {
            meetManagement.Add(new XAttribute("OutputDevice", SelectedMeetManagementConnection.OutputType.FullName));
            meetManagement.Add(new XAttribute("IdString", SelectedMeetManagementConnection.SerialNumber));

            MeetManagementConnection mmc = new MeetManagementConnection();
            mmc.OutputType = SelectedMeetManagementConnection.OutputType;
            mmc.IdString = SelectedMeetManagementConnection.SerialNumber;
            meetManagementInstance.Shutdown();

            // For a ComPort the IdString is the port name itself. For a SerialExtender it is
            // looked up among the usable USB devices by ComPort, and PortName becomes null if none
            // matches. Other output types set no port before Initialize.
            if (mmc.OutputType == typeof(ComPort))
            {
                meetManagementInstance.PortName = mmc.IdString;
            }
            else if (mmc.OutputType == typeof(SerialExtender))
            {
                string serialHook = UsbDeviceEnumerator.GetUsableDevices().FirstOrDefault(d => d.ComPort == mmc.IdString)?.ComPort;
                meetManagementInstance.PortName = serialHook;
            }

            meetManagementInstance.Initialize();

            // Stored as (serial number, full type name). LoadSettings uses it to reselect the
            // connection the next time the dialog opens.
            DataAccessHelpers.MMConnectionInfo = new Tuple<string, string>(SelectedMeetManagementConnection.SerialNumber, SelectedMeetManagementConnection.OutputType.FullName);
        }
        else
        {
            // With no connection selected, the file records the literal text "null" for both
            // attributes.
            meetManagement.Add(new XAttribute("OutputDevice", "null"));
            meetManagement.Add(new XAttribute("IdString", "null"));

            meetManagementInstance.Shutdown();
        }

        scoreboards.Add(meetManagement);
        doc.Add(scoreboards);
        // Overwrites scoreboards.xml in the program data directory.
        doc.Save(Path.Combine(ApplicationConstants.ProgramDataDirectory, "scoreboards.xml"));
    }

    /// <summary>
    /// An entry is hidden when it is the selected meet-management connection, or when an active
    /// output has both the same serial number and the same device type. For example, with COM3
    /// active as type A, a COM3 entry of type B stays visible.
    /// </summary>
    private bool AvailableScoreboardsFilter(object obj)
    {
        AvailableScoreboardViewModel output = (AvailableScoreboardViewModel)obj;

        bool result = ActiveScoreboards.All(a => a.SerialNumber != output.SerialNumber || a.OutputDevice.GetType() != output.OutputType);

        return output != SelectedMeetManagementConnection && result;
    }

    /// <summary>
    /// Opens a folder picker over the main window. Choosing the program data directory itself (an
    /// exact string match) shows an error and keeps the old value. Any other choice changes only
    /// ShadowSettings.BackupLocation until save.
    /// </summary>
    private async void BrowseForBackup()
    {
        VistaFolderBrowserDialog folder = new VistaFolderBrowserDialog()
        {
            Multiselect = false,
            Description = "Select Backup Destination",
            UseDescriptionForTitle = true,
            ShowNewFolderButton = true,
            RootFolder = Environment.SpecialFolder.Desktop
        };
        if (folder.ShowDialog(Application.Current.MainWindow).GetValueOrDefault())
        {
            if (folder.SelectedPath == ApplicationConstants.ProgramDataDirectory)
            {
                await _dialogService.ShowErrorAsync("Backup location cannot be main database location");
                return;
            }

            ShadowSettings.BackupLocation = folder.SelectedPath;
        }
    }

    private bool CanShowUpdate()
    {
        return ShadowSettings.EnableJudgesHardware;
    }

    /// <summary>
    /// The available entry is built from the output before it is disposed, because it reads the
    /// output's device type and capability.
    /// </summary>
    private void DeactivateScoreboard(ScoreboardOutput output)
    {
        ActiveScoreboards.Remove(output);
        AvailableScoreboardViewModel availableScoreboard = new AvailableScoreboardViewModel()
        {
            Name = output.Name,
            SerialNumber = output.SerialNumber,
            OutputType = output.OutputDevice.GetType(),
            CanBeMeetManagement = output.OutputDevice.CanBeMeetManagement
        };

        output.Dispose();

        // ActivateScoreboard leaves the entry in AvailableScoreboards, so it is usually already
        // there. The check on name and serial number avoids a duplicate, and the refresh makes the
        // entry visible again.
        if (!AvailableScoreboards.Any(scbd => scbd.Name == availableScoreboard.Name && scbd.SerialNumber == availableScoreboard.SerialNumber))
        {
            AvailableScoreboards.Add(availableScoreboard);
        }

        // Entries that can serve as meet management are also restored to that list, again only if
        // no entry with the same name and serial number exists.
        if (availableScoreboard.CanBeMeetManagement && !MeetManagementConnections.Any(scbd => scbd.Name == availableScoreboard.Name && scbd.SerialNumber == availableScoreboard.SerialNumber))
        {
            MeetManagementConnections.Add(availableScoreboard);
        }
        AvailableScoreboardsView.Refresh();
    }

    /// <summary>
    /// The dialog works on clones, sorted by channel, so nothing in ShadowSettings changes unless
    /// the user confirms. LastMapping records each channel's starting module. Description and
    /// RemapDisabled come from the default mapping for the same channel number; with no default,
    /// they are null and false.
    /// </summary>
    private void EditScoreboardMappings()
    {
        ScoreboardMappingsViewModel vm = new ScoreboardMappingsViewModel(_containerProvider);
        vm.Mappings.Clear();
        IList<ScoreboardMapping> defaultMappings = ScoreboardDefaults.DefaultMappings;
        foreach (ScoreboardMapping mapping in ShadowSettings.ScoreboardMappings.OrderBy(s => s.ChannelNumber))
        {
            ScoreboardMapping cloneMap = mapping.Clone();
            ScoreboardMapping defaultMapping = defaultMappings?.FirstOrDefault(m => m.ChannelNumber == mapping.ChannelNumber);

            cloneMap.LastMapping = cloneMap.MappedModule;
            cloneMap.Description = defaultMapping?.Description;
            cloneMap.RemapDisabled = defaultMapping?.RemapDisabled ?? false;

            vm.Mappings.Add(cloneMap);
            // A second clone of each mapping is kept untouched in PreSwapMappings. Swap tracking
            // is switched on only after both lists are filled.
            vm.PreSwapMappings.Add(cloneMap.Clone());
        }

        vm.SwapTrackingEnabled = true;

        _dialogService.ShowDialogFromViewModel(vm, EditScoreboardMappingsCallback);
    }

    /// <summary>
    /// If the dialog was cancelled, nothing changes. Otherwise each shadow mapping takes the module
    /// chosen for its channel in the dialog, or null if the dialog has no mapping for that channel.
    /// </summary>
    private void EditScoreboardMappingsCallback(ScoreboardMappingsViewModel obj)
    {
        if (!obj.Confirmed)
        {
            return;
        }

        obj.SwapTrackingEnabled = false;

        foreach (ScoreboardMapping mapping in ShadowSettings.ScoreboardMappings)
        {
            mapping.MappedModule = obj.Mappings.FirstOrDefault(m => m.ChannelNumber == mapping.ChannelNumber)?.MappedModule;
        }
    }

    /// <summary>
    /// The selected connection's type and serial number are captured as strings before the lists
    /// are cleared, because clearing discards the selected object. The selection is restored by
    /// value at the end.
    /// </summary>
    private void FindConnectedDevices()
    {
        Stopwatch sw = Stopwatch.StartNew();
        string mmOutputType = SelectedMeetManagementConnection?.OutputType.FullName;
        string mmSerial = SelectedMeetManagementConnection?.SerialNumber;

        _execute.OnUIThread(() =>
        {
            MeetManagementConnections.Clear();
            AvailableScoreboards.Clear();
        });

        // All registered IScoreboardOutputDevice implementations are resolved, and USB devices are
        // enumerated once for all of them. A missing native driver (DllNotFoundException) is
        // logged and ends the search with the lists left empty. ArgumentOutOfRangeException ends
        // it silently.
        IEnumerable<IScoreboardOutputDevice> devices = _containerProvider.GetContainer().ResolveMany<IScoreboardOutputDevice>();
        IList<UsbDeviceInfo> usableDevices;
        try
        {
            usableDevices = UsbDeviceEnumerator.GetUsableDevices();
        }
        catch (DllNotFoundException)
        {
            _logger.LogError("No FTDI driver loaded. Maybe no device was ever connected");
            return;
        }
        catch (ArgumentOutOfRangeException)
        {
            return;
        }

        foreach (IScoreboardOutputDevice device in devices)
        {
            try
            {
                // Each device type picks its own serial numbers out of the shared USB list.
                // Exceptions from one device are swallowed so the remaining devices are still
                // checked.
                IEnumerable<string> deviceList = device.GetConnectedDevices(usableDevices);
                if (deviceList != null)
                {
                    foreach (string serialNumber in deviceList)
                    {
                        _logger.LogInformation("Found device: {device.Name} - {serial}", device.Name, serialNumber);

                        // Devices already active under the same name and serial number are
                        // skipped.
                        if (ActiveScoreboards.Any(scbd => scbd.Name == device.Name && scbd.SerialNumber == serialNumber) == false)
                        {
                            // The USB entry is matched by serial number or by COM port. The
                            // available entry stores that entry's ComPort as its SerialNumber,
                            // except for JudgesInterfaceHub, which gets an empty string.
                            var deviceInfo = usableDevices.FirstOrDefault(x => x.SerialNumber == serialNumber || x.ComPort == serialNumber);
                            var availableScoreboard = new AvailableScoreboardViewModel()
                            {
                                Name = device.Name,
                                SerialNumber = device.GetType() == typeof(JudgesInterfaceHub) ? string.Empty : deviceInfo.ComPort,
                                OutputType = device.GetType(),
                                CanBeMeetManagement = device.CanBeMeetManagement
                            };

                            _execute.OnUIThread(() => { AvailableScoreboards.Add(availableScoreboard); });

                            if (availableScoreboard.CanBeMeetManagement)
                            {
                                _execute.OnUIThread(() => { MeetManagementConnections.Add(availableScoreboard); });
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        // Meet-management entries whose serial number starts with "UU" are shown under the
        // UsbConnect resource name.
        foreach (AvailableScoreboardViewModel connection in MeetManagementConnections)
        {
            if (connection.SerialNumber.StartsWith("UU"))
            {
                connection.Name = Resources.UsbConnect;
            }
        }

        // The earlier selection is reselected by full type name and serial number. If it is no
        // longer found, the selection becomes null.
        if (!string.IsNullOrWhiteSpace(mmOutputType) && !string.IsNullOrWhiteSpace(mmSerial))
        {
            var last = MeetManagementConnections.FirstOrDefault(a => a.OutputType.FullName == mmOutputType && a.SerialNumber == mmSerial);
            SelectedMeetManagementConnection = last;
        }
        sw.Stop();
        _logger.LogInformation($"{nameof(FindConnectedDevices)}: {sw.ElapsedMilliseconds}ms");
    }

    /// <summary>
    /// Must run before the dialog is used, because it fills the theme, language and shadow values
    /// and the device lists. Setting IsDarkTheme and SelectedAccent here goes through
    /// OnPropertyChanged and reapplies the theme just detected.
    /// </summary>
    public void LoadSettings()
    {
        DivingSettings existingSettings = DataAccessHelpers.GetDivingSettings(_containerProvider);

        _currentTheme = ThemeManager.Current.DetectTheme(Application.Current);
        // Dark when the detected base scheme contains "Dark" (ordinal comparison); light when no
        // theme was detected.
        IsDarkTheme = _currentTheme?.BaseColorScheme.Contains("Dark", StringComparison.Ordinal) ?? false;
        SelectedAccent = Accents.FirstOrDefault(a => a.Name == _currentTheme.ColorScheme);

        // The current culture's two-letter language name picks the entry. For example, a "fr-CA"
        // culture gives "fr" and selects Français, while an unlisted language falls back to
        // "Default".
        SelectedLanguage = Languages.FirstOrDefault(c => c.Code == CultureInfo.CurrentCulture.TwoLetterISOLanguageName);
        if (SelectedLanguage == null)
        {
            SelectedLanguage = Languages.FirstOrDefault(c => c.Name == "Default");
        }

        EnableAnimations = true;

        ShadowSettings.EnableReferee = existingSettings.EnableReferee;
        ShadowSettings.EnableAsstReferee = existingSettings.EnableAsstReferee;
        // Referee only gives RefOnly, and both gives Both. An assistant without a referee gives
        // None. Because OnPropertyChanged writes WhichRefTerminal back, stored values of false for
        // the referee and true for the assistant leave both false in ShadowSettings.
        if (ShadowSettings.EnableReferee)
        {
            if (ShadowSettings.EnableAsstReferee)
            {
                WhichRefTerminal = WhichRefTerminal.Both;
            }
            else
            {
                WhichRefTerminal = WhichRefTerminal.RefOnly;
            }
        }
        else
        {
            WhichRefTerminal = WhichRefTerminal.None;
        }

        ShadowSettings.PaperSize = existingSettings.PaperSize;
        ShadowSettings.InHoldMode = existingSettings.InHoldMode;
        ShadowSettings.ShowJudgesAwardsOnTerminals = existingSettings.ShowJudgesAwardsOnTerminals;
        ShadowSettings.EnableJudgesHardware = existingSettings.EnableJudgesHardware;
        ShadowSettings.ShowDiveDdOnTerminals = existingSettings.ShowDiveDdOnTerminals;
        ShadowSettings.ShowDiverNameOnTerminals = existingSettings.ShowDiverNameOnTerminals;
        ShadowSettings.ShowDiverAffiliationOnTerminals = existingSettings.ShowDiverAffiliationOnTerminals;
        // Setting SystemCount to a new value rebuilds CurrentSystemList and selects 1 through
        // ShadowSettingsOnPropertyChanged. CurrentSystemIdNumber is therefore assigned after it;
        // in the reverse order the stored id would be replaced by 1.
        ShadowSettings.SystemCount = existingSettings.SystemCount;
        CurrentSystemIdNumber = existingSettings.CurrentSystemIdNumber;
        ShadowSettings.ScrollLeaderboard = existingSettings.ScrollLeaderboard;
        ShadowSettings.LeaderboardCount = existingSettings.LeaderboardCount;
        ShadowSettings.LeaderboardScrollTime = existingSettings.LeaderboardScrollTime;
        ShadowSettings.OvertakeBPlace = existingSettings.OvertakeBPlace;
        ShadowSettings.OvertakeCPlace = existingSettings.OvertakeCPlace;
        ScoreboardIntensity = (byte)existingSettings.ScoreboardIntensity;
        ShadowSettings.ScreenNameFormatIndiv = existingSettings.ScreenNameFormatIndiv;
        ShadowSettings.ScreenNameCasingIndiv = existingSettings.ScreenNameCasingIndiv;
        ShadowSettings.ScreenNameFormatSynchro = existingSettings.ScreenNameFormatSynchro;
        ShadowSettings.ScreenNameCasingSynchro = existingSettings.ScreenNameCasingSynchro;
        ShadowSettings.ScoreboardNameFormatIndiv = existingSettings.ScoreboardNameFormatIndiv;
        ShadowSettings.ScoreboardNameCasingIndiv = existingSettings.ScoreboardNameCasingIndiv;
        ShadowSettings.ScoreboardNameFormatSynchro = existingSettings.ScoreboardNameFormatSynchro;
        ShadowSettings.ScoreboardNameCasingSynchro = existingSettings.ScoreboardNameCasingSynchro;
        ShadowSettings.LeaderboardNameFormatIndiv = existingSettings.LeaderboardNameFormatIndiv;
        ShadowSettings.LeaderboardNameCasingIndiv = existingSettings.LeaderboardNameCasingIndiv;
        ShadowSettings.LeaderboardNameFormatSynchro = existingSettings.LeaderboardNameFormatSynchro;
        ShadowSettings.LeaderboardNameCasingSynchro = existingSettings.LeaderboardNameCasingSynchro;
        ShadowSettings.ReportNameFormatIndiv = existingSettings.ReportNameFormatIndiv;
        ShadowSettings.ReportNameCasingIndiv = existingSettings.ReportNameCasingIndiv;
        ShadowSettings.ReportNameFormatSynchro = existingSettings.ReportNameFormatSynchro;
        ShadowSettings.ReportNameCasingSynchro = existingSettings.ReportNameCasingSynchro;
        ShadowSettings.UseHighSchoolDDsByDefault = existingSettings.UseHighSchoolDDsByDefault;
        ShadowSettings.EnableAutomaticBackup = existingSettings.EnableAutomaticBackup;
        ShadowSettings.BackupLocation = existingSettings.BackupLocation;

        // Active entries are rebuilt from the live outputs, skipping those named as the judges
        // interface hub. Each one keeps its live protocol but gets a new device instance, so the
        // dialog does not touch the running outputs.
        foreach (IScoreboardOutput scoreboardOutput in DataAccessHelpers.Scoreboards)
        {
            if (scoreboardOutput.Name == Resources.JudgesInterfaceHub)
            {
                continue;
            }

            Type deviceType = scoreboardOutput.OutputDevice.GetType();
            ScoreboardOutput newOutput;
            if (deviceType == typeof(JudgesInterfaceHub))
            {
                newOutput = new ScoreboardOutput(scoreboardOutput.Name, scoreboardOutput.SerialNumber, scoreboardOutput.Protocol, new JudgesInterfaceHub(_judgesControl, _containerProvider.Resolve<ILogger<JudgesInterfaceHub>>()), _containerProvider, _eventAggregator);
            }
            else
            {
                var device = (IScoreboardOutputDevice)_containerProvider.Resolve(deviceType);
                newOutput = new ScoreboardOutput(scoreboardOutput.Name, scoreboardOutput.SerialNumber, scoreboardOutput.Protocol, device, _containerProvider, _eventAggregator);
            }

            ActiveScoreboards.Add(newOutput);
        }

        // The stored mappings are cloned into ShadowSettings, with Description and RemapDisabled
        // taken from the default mapping for each channel.
        IList<ScoreboardMapping> defaultMappings = ScoreboardDefaults.DefaultMappings;
        foreach (ScoreboardMapping mapping in existingSettings.ScoreboardMappings)
        {
            ScoreboardMapping cloneMap = mapping.Clone();
            ScoreboardMapping defaultMapping = defaultMappings?.FirstOrDefault(m => m.ChannelNumber == mapping.ChannelNumber);

            cloneMap.Description = defaultMapping?.Description;
            cloneMap.RemapDisabled = defaultMapping?.RemapDisabled ?? false;

            ShadowSettings.ScoreboardMappings.Add(cloneMap);
        }

        // Searches for connected devices, then selects the meet-management connection recorded by
        // ApplyPortSettings. When MMConnectionInfo is null, nothing matches and the selection is
        // null.
        FindConnectedDevices();

        AvailableScoreboardViewModel last = MeetManagementConnections.FirstOrDefault(a => a.OutputType.FullName == DataAccessHelpers.MMConnectionInfo?.Item2 && a.SerialNumber == DataAccessHelpers.MMConnectionInfo?.Item1);
        SelectedMeetManagementConnection = last;
    }

    private void MeetManagementConnectionsViewOnCurrentChanged(object sender, EventArgs eventArgs)
    {
    }

    /// <summary>
    /// Accepts entries that can serve as meet management and that match no active output on both
    /// serial number and device type.
    /// </summary>
    private bool MMFilter(object o)
    {
        AvailableScoreboardViewModel output = (AvailableScoreboardViewModel)o;

        bool result = ActiveScoreboards.All(a => a.SerialNumber != output.SerialNumber || a.OutputDevice.GetType() != output.OutputType);

        return output.CanBeMeetManagement && result;
    }

    /// <summary>
    /// Handles changes to this view model's own properties. Accent and base color apply to the
    /// application immediately, which is why RevertTheme exists.
    /// </summary>
    private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
    {
        switch (propertyChangedEventArgs.PropertyName)
        {
            case nameof(SelectedAccent):
                ThemeManager.Current.ChangeThemeColorScheme(Application.Current, SelectedAccent.Name);
                break;

            case nameof(IsDarkTheme):
                ThemeManager.Current.ChangeThemeBaseColor(Application.Current, IsDarkTheme ? "Dark" : "Light");
                break;

            // Refreshing re-runs AvailableScoreboardsFilter, so the newly selected connection
            // leaves the available view and the previous one returns.
            case nameof(SelectedMeetManagementConnection):
                AvailableScoreboardsView.Refresh();
                break;

            // Turns the single choice back into the two referee flags, so the flags and the choice
            // stay in step.
            case nameof(WhichRefTerminal):
                switch (WhichRefTerminal)
                {
                    case WhichRefTerminal.None:
                        ShadowSettings.EnableReferee = ShadowSettings.EnableAsstReferee = false;
                        break;

                    case WhichRefTerminal.RefOnly:
                        ShadowSettings.EnableReferee = true;
                        ShadowSettings.EnableAsstReferee = false;
                        break;

                    case WhichRefTerminal.Both:
                        ShadowSettings.EnableReferee = ShadowSettings.EnableAsstReferee = true;
                        break;
                }

                break;
        }
    }

    /// <summary>
    /// Asks for confirmation first; the reset happens in the callback.
    /// </summary>
    private void ResetAllJts()
    {
        _dialogService.ShowOkCancelQuestionWithCallback(Resources.ConfirmResetAllJts, ResetAllJtsCallback);
    }

    /// <summary>
    /// Switches to system id 127, sets CrossCheck display mode generally and for terminals 99 and
    /// 98, then restores the selected system id. The last call reads CurrentSystemIdNumber.Value,
    /// so a system id must be selected.
    /// </summary>
    private void ResetAllJtsCallback(bool confirmed)
    {
        if (!confirmed)
        {
            return;
        }

        _judgesControl.SetSystemId(127, ShadowSettings.SystemCount);
        _judgesControl.SetDisplayMode(JudgesDisplayMode.CrossCheck);
        _judgesControl.SetDisplayMode(99, JudgesDisplayMode.CrossCheck);
        _judgesControl.SetDisplayMode(98, JudgesDisplayMode.CrossCheck);
        _judgesControl.SetSystemId(CurrentSystemIdNumber.Value, ShadowSettings.SystemCount);
    }

    /// <summary>
    /// Restores the accent and base color detected in LoadSettings, so LoadSettings must have run.
    /// The ?? binds before the ?:, so a null detected theme falls to "Light".
    /// </summary>
    public void RevertTheme()
    {
        ThemeManager.Current.ChangeThemeColorScheme(Application.Current, _currentTheme.ColorScheme);
        ThemeManager.Current.ChangeThemeBaseColor(Application.Current, _currentTheme?.BaseColorScheme.Contains("Dark", StringComparison.Ordinal) ?? false ? "Dark" : "Light");
    }

    /// <summary>
    /// Reads the stored record with Id 1 and its ScoreboardMappings, copies the dialog values onto
    /// it and updates it inside the repository's using block. ApplyPortSettings runs after the
    /// repository is disposed.
    /// </summary>
    public void SaveSettings()
    {
        using (IGenericRepository<DivingContext> repository = _containerProvider.Resolve<IGenericRepository<DivingContext>>())
        {
            DivingSettings existingSettings = repository.GetSingle<DivingSettings>(ss => ss.Id == 1, "ScoreboardMappings");

            existingSettings.PaperSize = ShadowSettings.PaperSize;
            existingSettings.InHoldMode = ShadowSettings.InHoldMode;
            existingSettings.ShowJudgesAwardsOnTerminals = ShadowSettings.ShowJudgesAwardsOnTerminals;
            // Theme and accent are stored by name. EnableAnimations is also pushed to the dialog
            // service in the same assignment.
            existingSettings.ThemeName = IsDarkTheme ? "BaseDark" : "BaseLight";
            existingSettings.AccentName = SelectedAccent.Name;
            existingSettings.EnableAnimations = _dialogService.EnableAnimations = EnableAnimations;
            existingSettings.EnableReferee = ShadowSettings.EnableReferee;
            existingSettings.EnableAsstReferee = ShadowSettings.EnableAsstReferee;
            existingSettings.EnableJudgesHardware = ShadowSettings.EnableJudgesHardware;
            existingSettings.ShowDiveDdOnTerminals = ShadowSettings.ShowDiveDdOnTerminals;
            existingSettings.ShowDiverNameOnTerminals = ShadowSettings.ShowDiverNameOnTerminals;
            existingSettings.ShowDiverAffiliationOnTerminals = ShadowSettings.ShowDiverAffiliationOnTerminals;
            existingSettings.SystemCount = ShadowSettings.SystemCount;
            // A missing system id is saved as 1.
            existingSettings.CurrentSystemIdNumber = CurrentSystemIdNumber ?? 1;
            existingSettings.ScrollLeaderboard = ShadowSettings.ScrollLeaderboard;
            existingSettings.LeaderboardCount = ShadowSettings.LeaderboardCount;
            existingSettings.LeaderboardScrollTime = ShadowSettings.LeaderboardScrollTime;
            existingSettings.OvertakeBPlace = ShadowSettings.OvertakeBPlace;
            existingSettings.OvertakeCPlace = ShadowSettings.OvertakeCPlace;
            existingSettings.ScreenNameFormatIndiv = ShadowSettings.ScreenNameFormatIndiv;
            existingSettings.ScreenNameCasingIndiv = ShadowSettings.ScreenNameCasingIndiv;
            existingSettings.ScreenNameFormatSynchro = ShadowSettings.ScreenNameFormatSynchro;
            existingSettings.ScreenNameCasingSynchro = ShadowSettings.ScreenNameCasingSynchro;
            existingSettings.ScoreboardNameFormatIndiv = ShadowSettings.ScoreboardNameFormatIndiv;
            existingSettings.ScoreboardNameCasingIndiv = ShadowSettings.ScoreboardNameCasingIndiv;
            existingSettings.ScoreboardNameFormatSynchro = ShadowSettings.ScoreboardNameFormatSynchro;
            existingSettings.ScoreboardNameCasingSynchro = ShadowSettings.ScoreboardNameCasingSynchro;
            existingSettings.LeaderboardNameFormatIndiv = ShadowSettings.LeaderboardNameFormatIndiv;
            existingSettings.LeaderboardNameCasingIndiv = ShadowSettings.LeaderboardNameCasingIndiv;
            existingSettings.LeaderboardNameFormatSynchro = ShadowSettings.LeaderboardNameFormatSynchro;
            existingSettings.LeaderboardNameCasingSynchro = ShadowSettings.LeaderboardNameCasingSynchro;
            existingSettings.ReportNameFormatIndiv = ShadowSettings.ReportNameFormatIndiv;
            existingSettings.ReportNameCasingIndiv = ShadowSettings.ReportNameCasingIndiv;
            existingSettings.ReportNameFormatSynchro = ShadowSettings.ReportNameFormatSynchro;
            existingSettings.ReportNameCasingSynchro = ShadowSettings.ReportNameCasingSynchro;
            existingSettings.UseHighSchoolDDsByDefault = ShadowSettings.UseHighSchoolDDsByDefault;
            existingSettings.ScoreboardIntensity = ScoreboardIntensity;
            existingSettings.EnableAutomaticBackup = ShadowSettings.EnableAutomaticBackup;
            existingSettings.BackupLocation = ShadowSettings.BackupLocation;

            // Each stored mapping takes the shadow module for its channel, and a channel missing
            // from the shadow list becomes null. The value is assigned only when it differs, so
            // unchanged mappings are left as they are.
            foreach (ScoreboardMapping mapping in existingSettings.ScoreboardMappings)
            {
                int? module = ShadowSettings.ScoreboardMappings.FirstOrDefault(m => m.ChannelNumber == mapping.ChannelNumber)?.MappedModule;
                if (mapping.MappedModule != module)
                {
                    mapping.MappedModule = module;
                }
            }

            // The judges control receives the system count, the saved system id and the intensity
            // before the record is updated.
            _judgesControl.SetMultiSystemMode(ShadowSettings.SystemCount);
            _judgesControl.SetSystemId(existingSettings.CurrentSystemIdNumber, ShadowSettings.SystemCount);
            _judgesControl.SetIntensity((byte)existingSettings.ScoreboardIntensity);
            // A language event is published only for a real language that differs from the current
            // culture. Choosing "Default" or the language already in use publishes nothing.
            if ((SelectedLanguage.Name != "Default") && (SelectedLanguage.Code != CultureInfo.CurrentCulture.TwoLetterISOLanguageName))
            {
                _eventAggregator.GetEvent<SetLanguageEvent>().Publish(SelectedLanguage.Code);
            }
            repository.Update(existingSettings);
            // The backup location is passed on only while automatic backup is on; otherwise null
            // is passed.
            DataAccessHelpers.SetBackupLocation(existingSettings.EnableAutomaticBackup ? existingSettings.BackupLocation : null);

            NameFormatter.UpdateCasingAndFormat(existingSettings);
        }
        ApplyPortSettings();
    }

    /// <summary>
    /// Reacts only to SystemCount. The choices become 1 to the new count and the first is selected.
    /// For example, a count of 3 gives [1, 2, 3] with 1 selected, so any earlier system id choice
    /// is reset.
    /// </summary>
    private void ShadowSettingsOnPropertyChanged(object sender, PropertyChangedEventArgs args)
    {
        if (args.PropertyName == nameof(DivingSettings.SystemCount))
        {
            CurrentSystemList.Clear();
            for (int i = 1; i <= ShadowSettings.SystemCount; i++)
            {
                CurrentSystemList.Add(i);
            }

            CurrentSystemIdNumber = CurrentSystemList[0];
        }
    }

    /// <summary>
    /// Holding Shift and Control while the command runs also shows the button for choosing an
    /// update file.
    /// </summary>
    private void ShowUpdate()
    {
        WiredJudgingUpdateViewModel judgingUpdateVm = _containerProvider.Resolve<WiredJudgingUpdateViewModel>();
        if (Input.Keyboard.Modifiers.HasFlag(Input.ModifierKeys.Shift) && Input.Keyboard.Modifiers.HasFlag(Input.ModifierKeys.Control))
        {
            judgingUpdateVm.ShowSelectUpdateFileButton = true;
        }

        _dialogService.ShowDialogFromViewModel(judgingUpdateVm);
    }

    /// <summary>
    /// Sends the unsaved intensity to the judges control right away so the user can see it. Nothing
    /// is stored until SaveSettings.
    /// </summary>
    private void TestScoreboardIntensity()
    {
        _judgesControl?.SetIntensity(ScoreboardIntensity);
    }
}
