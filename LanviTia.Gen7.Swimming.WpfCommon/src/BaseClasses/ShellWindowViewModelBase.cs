/*
 * Serves as the shared view model for the main shell window, holding bindable state for the
 * blocking overlay, help, server connection, battery and version, while derived classes supply the
 * timer tick, escape handling and what's-new display. The constructor wires it up: it hooks
 * Exceptionless submissions, shows the loading overlay, and starts a dispatcher timer that drives
 * the abstract TimerTick. It also subscribes to Prism events that update connection, power, help,
 * settings and firmware state on the UI thread. It registers its handlers on the shared command
 * service, so any part of the client can show or hide the overlay, toggle quick options or request
 * shutdown. Shutdown goes through a confirmation dialog whose callback may ask the timer client to
 * shut down, runs the shutdown operations, then sets CanShutdown before exiting.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using LanviTia.Gen7.Swimming.ClientShared;
using LanviTia.Gen7.Swimming.ClientShared.PubSubEvents;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Extensions;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using LanviTia.Gen7.Swimming.Common.Properties;
using LanviTia.Gen7.Swimming.Common.PubSubEvents;
using LanviTia.Gen7.Swimming.Common.Settings;
using LanviTia.Gen7.Swimming.WpfCommon.Helpers;
using LanviTia.Gen7.Swimming.WpfCommon.Interfaces;
using LanviTia.Gen7.Swimming.WpfCommon.Models;
using LanviTia.Gen7.Swimming.WpfCommon.PubSubEvents;
using LanviTia.Gen7.Swimming.WpfCommon.ViewModels;
using LanviTia.Gen7.Swimming.WpfCommon.Views;
using LanviTia.WpfHelpers.Data;
using LanviTia.WpfHelpers.Data.Commands;
using LanviTia.WpfHelpers.Helpers;
using LanviTia.WpfHelpOverlay;
using Exceptionless;
using Exceptionless.Models;
using MahApps.Metro.Controls;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;

namespace LanviTia.Gen7.Swimming.WpfCommon.BaseClasses;

/// <summary>
/// Derived classes must implement TimerTick, ProcessEscapeKey and ShowWhatsNew; the bindable
/// properties raise change notifications through SetProperty from ModelBase.
/// </summary>
public abstract class ShellWindowViewModelBase : ModelBase
{
    /// <summary>
    /// Holds the shared commands; the constructor registers this instance's handlers on them, and
    /// ShutdownCallback runs its ExecuteShutdownOperationsCommand before the application exits.
    /// </summary>
    protected readonly CommandServiceBase _commandService;

    /// <summary>
    /// Created and started in the constructor with _runningTimeTimerInterval; each tick is
    /// forwarded to the abstract TimerTick.
    /// </summary>
    private readonly DispatcherTimer _runningTimeTimer;

    /// <summary>
    /// The current server connection is looked up through this manager on each use, both by the
    /// TimerClient property and in OnShutdown, rather than being cached.
    /// </summary>
    private readonly ITimerClientManager _timerClientManager;

    protected readonly ILogger<ShellWindowViewModelBase> Logger;

    protected readonly TimeSpan _runningTimeTimerInterval = TimeSpan.FromMilliseconds(99);

    protected DebouncedDelegateCommand<MouseButtonEventArgs> _aboutCommand;

    private string _applicationTitle;

    private double _batteryPercent;

    private string _blockingMessage;

    private double _capacity;

    private int _charge;

    private ServerCommState _commState;

    private ServerConnectionType _connectionType;

    private double _current;

    protected IDialogService _dialogService;

    protected DelegateCommand _escapeHelpCommand;

    protected IEventAggregator _eventAggregator;

    /// <summary>
    /// True when the last power report had a negative battery percent; while it is set, IsLow stays
    /// false.
    /// </summary>
    private bool _firstCharge;

    private int _height;

    private HelpDictionary _helpDictionary;

    private HelpDictionaryCollection _helpDictionaryCollection;

    protected DelegateCommand<string> _hideBlockingMessageCommand;

    private bool _isCharging;

    private bool _isLow;

    private bool _isOnExternalPower;

    private bool _isRunning;

    /// <summary>
    /// Set by FirmwareUpdatingEvent and cleared by FirmwareUpdatedEvent; OnShutdown refuses to
    /// start the exit dialog while it is true.
    /// </summary>
    private bool _isUpdating;

    private TransitionType _mainTransition;

    private DateTime _now;

    protected DelegateCommand<KeyEventArgs> _previewKeyDownCommand;

    private bool _quickOptionsOpen;

    /// <summary>
    /// Null on external power and in demo mode; otherwise it is only recalculated when a non-zero
    /// current is reported.
    /// </summary>
    private TimeSpan? _runtimeRemaining;

    private string _serverAddress;

    private bool _showAdvancedBatteryStats;

    private bool _showBlockingMessage;

    protected DelegateCommand<string> _showBlockingMessageCommand;

    private bool _showHelp;

    protected DelegateCommand _showHelpCommand;

    protected DelegateCommand _showIndexCommand;

    private bool _showTextSizeButton;

    private DelegateCommand _showWhatsNewCommand;

    private double _temperature;

    /// <summary>
    /// Starts as "v" plus the three-part file version, e.g. "v2025.1.8", and is exposed through the
    /// Version property.
    /// </summary>
    protected string _versionStr;

    /// <example>
    /// Major.Minor.Build - e.g 2025.1.8
    /// </example>
    protected Version _version;

    private double _voltage;

    private int _width;

    protected ShellWindowViewModelBase(
        ITimerClientManager timerClientManager,
        IDialogService dialogService,
        IEventAggregator eventAggregator,
        CommandServiceBase commandService,
        ILogger<ShellWindowViewModelBase> logger
    )
    {
        // Hooked first, so events submitted during the rest of start-up already pass through the
        // filtering and feedback prompt in ExceptionlessOnSubmittingEvent.
        ExceptionlessClient.Default.SubmittingEvent += ExceptionlessOnSubmittingEvent;

        // The window starts behind the blocking overlay with the loading text, and it stays there
        // until something executes HideBlockingMessage on the command service.
        BlockingMessage = Resources.Loading;
        ShowBlockingMessage = true;

        this._timerClientManager = timerClientManager;

        this._eventAggregator = eventAggregator;

        this._commandService = commandService;

        this._dialogService = dialogService;

        Logger = logger;

        Now = DateTime.Now;

        // The base dictionary is the first entry of the collection; HelpContextChanged later adds
        // and removes per-view dictionaries alongside it.
        HelpDictionary = new HelpDictionary();
        HelpDictionaryCollection = new HelpDictionaryCollection { HelpDictionary };

        // These are placeholder values that hold until the first ConnectionStateChanged event
        // replaces them.
        CommState = ServerCommState.Found;
        ConnectionType = ServerConnectionType.Network;
        ServerAddress = string.Empty;

        // Send is the highest dispatcher priority, so ticks are not held back behind rendering or
        // input work queued at lower priorities.
        _runningTimeTimer = new DispatcherTimer(DispatcherPriority.Send)
        {
            Interval = _runningTimeTimerInterval
        };
        _runningTimeTimer.Tick += TimerTick;
        _runningTimeTimer.Start();

        // The executing assembly's file version supplies the three parts; for example, file
        // version 2025.1.8.0 gives _version 2025.1.8, and ToString(3) then yields "v2025.1.8".
        FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
        _version = new Version(versionInfo.FileMajorPart, versionInfo.FileMinorPart, versionInfo.FileBuildPart);

        _versionStr = "v" + _version?.ToString(3); //Major.Minor.Build

        // Every subscription uses ThreadOption.UIThread, so the handlers can set bound properties
        // and open dialogs even when an event is published from a background thread.
        this._eventAggregator.GetEvent<LanguageSetEvent>().Subscribe(SetLanguage, ThreadOption.UIThread);

        this._eventAggregator.GetEvent<HelpContextChangedEvent>().Subscribe(HelpContextChanged, ThreadOption.UIThread);

        this._eventAggregator.GetEvent<SettingsChangedEvent>().Subscribe(SetingsChanged, ThreadOption.UIThread);

        this._eventAggregator.GetEvent<PowerStateChangedEvent>().Subscribe(PowerStateChanged, ThreadOption.UIThread);

        this._eventAggregator.GetEvent<ConnectionStateChangedEvent>().Subscribe(ConnectionStateChanged, ThreadOption.UIThread);

        this._eventAggregator.GetEvent<FirmwareUpdatingEvent>().Subscribe(OnFirmwareUpdatingEvent, ThreadOption.UIThread);
        this._eventAggregator.GetEvent<FirmwareUpdatedEvent>().Subscribe(OnFirmwareUpdatedEvent, ThreadOption.UIThread);

        // Registering these handlers lets any code that executes the command service's commands
        // reach this view model, with no direct reference to it.
        _commandService.ShowQuickOptionsCommand.RegisterCommand(new DelegateCommand<bool?>(ShowQuickOptions));

        _commandService.ShutdownCommand.RegisterCommand(new DelegateCommand<CancelEventArgs>(OnShutdown));

        // Reading these properties here creates the lazily built overlay commands.
        _commandService.ShowBlockingMessage.RegisterCommand(ShowBlockingMessageCommand);
        _commandService.HideBlockingMessage.RegisterCommand(HideBlockingMessageCommand);

        // Applies the same rule as SetingsChanged once at start-up: with animations enabled the
        // custom transition is used, otherwise the normal one.
        _dialogService.EnableAnimations = ClientSettings.Instance.EnableAnimations;
        MainTransition = ClientSettings.Instance.EnableAnimations
            ? TransitionType.Custom
            : TransitionType.Normal;

        // Execute.OnUIThread is used by ExceptionlessOnSubmittingEvent to show the feedback window
        // on the UI thread.
        Execute = new Execute();
    }

    public DebouncedDelegateCommand<MouseButtonEventArgs> AboutCommand
    {
        // The command is created on first read and then reused, and the other lazily built
        // commands below follow the same pattern.
        get => _aboutCommand ??= new DebouncedDelegateCommand<MouseButtonEventArgs>(About);
    }

    public string ApplicationTitle
    {
        get => _applicationTitle;
        set => SetProperty(ref _applicationTitle, value);
    }

    public double BatteryPercent
    {
        get => _batteryPercent;
        set => SetProperty(ref _batteryPercent, value);
    }

    public string BlockingMessage
    {
        get => _blockingMessage;
        set => SetProperty(ref _blockingMessage, value);
    }

    /// <summary>
    /// When true, OnShutdown returns without cancelling, so the close goes ahead. ShutdownCallback
    /// sets it true just before Application.Current.Shutdown, and false when the user declines or
    /// the timer refuses.
    /// </summary>
    public bool CanShutdown { get; set; }

    public double Capacity
    {
        get => _capacity;
        set => SetProperty(ref _capacity, value);
    }

    public int Charge
    {
        get => _charge;
        set => SetProperty(ref _charge, value);
    }

    public CommandServiceBase CommandService => _commandService;

    public ServerCommState CommState
    {
        get => _commState;
        set => SetProperty(ref _commState, value);
    }

    public ServerConnectionType ConnectionType
    {
        get => _connectionType;
        set => SetProperty(ref _connectionType, value);
    }

    public double Current
    {
        get => _current;
        set => SetProperty(ref _current, value);
    }

    public DelegateCommand EscapeHelpCommand
    {
        get => _escapeHelpCommand ??= new DelegateCommand(EscapeHelp);
    }

    public IExecute Execute { get; }

    public bool FirstCharge
    {
        get => _firstCharge;
        set => SetProperty(ref _firstCharge, value);
    }

    public int Height
    {
        get => _height;
        set => SetProperty(ref _height, value);
    }

    public HelpDictionary HelpDictionary
    {
        get => _helpDictionary;
        set => SetProperty(ref _helpDictionary, value);
    }

    public HelpDictionaryCollection HelpDictionaryCollection
    {
        get => _helpDictionaryCollection;
        set => SetProperty(ref _helpDictionaryCollection, value);
    }

    public DelegateCommand<string> HideBlockingMessageCommand
    {
        get => _hideBlockingMessageCommand ??= new DelegateCommand<string>(HideBlockingOverlay);
    }

    public bool IsCharging
    {
        get => _isCharging;
        set => SetProperty(ref _isCharging, value);
    }

    public bool IsLow
    {
        get => _isLow;
        set => SetProperty(ref _isLow, value);
    }

    public bool IsOnExternalPower
    {
        get => _isOnExternalPower;
        set => SetProperty(ref _isOnExternalPower, value);
    }

    public bool IsRunning
    {
        get => _isRunning;
        set => SetProperty(ref _isRunning, value);
    }

    public TransitionType MainTransition
    {
        get => _mainTransition;
        set => SetProperty(ref _mainTransition, value);
    }

    public DateTime Now
    {
        get => _now;
        set => SetProperty(ref _now, value);
    }

    public bool QuickOptionsOpen
    {
        get => _quickOptionsOpen;
        set => SetProperty(ref _quickOptionsOpen, value);
    }

    public TimeSpan? RuntimeRemaining
    {
        get => _runtimeRemaining;
        set => SetProperty(ref _runtimeRemaining, value);
    }

    public string ServerAddress
    {
        get => _serverAddress;
        set => SetProperty(ref _serverAddress, value);
    }

    public bool ShowAdvancedBatteryStats
    {
        get => _showAdvancedBatteryStats;
        set => SetProperty(ref _showAdvancedBatteryStats, value);
    }

    public bool ShowBlockingMessage
    {
        get => _showBlockingMessage;
        set => SetProperty(ref _showBlockingMessage, value);
    }

    public DelegateCommand<string> ShowBlockingMessageCommand
    {
        get => _showBlockingMessageCommand ??= new DelegateCommand<string>(ShowBlockingOverlay);
    }

    public bool ShowHelp
    {
        get => _showHelp;
        set => SetProperty(ref _showHelp, value);
    }

    public DelegateCommand ShowHelpCommand
    {
        get => _showHelpCommand ??= new DelegateCommand(ShowHelpNow);
    }

    public DelegateCommand ShowIndexCommand
    {
        get => _showIndexCommand ??= new DelegateCommand(ShowIndex);
    }

    public bool ShowTextSizeButton
    {
        get => _showTextSizeButton;
        set => SetProperty(ref _showTextSizeButton, value);
    }

    public DelegateCommand ShowWhatsNewCommand
    {
        // Always passes true; the derived class decides what allowHide means.
        get => _showWhatsNewCommand ??= new DelegateCommand(() => ShowWhatsNew(true));
    }

    public double Temperature
    {
        get => _temperature;
        set => SetProperty(ref _temperature, value);
    }

    /// <summary>
    /// ShutdownCallback compares this against null before calling it.
    /// </summary>
    private ISwimmingTimerClient TimerClient
    {
        get { return _timerClientManager.GetCurrentConnection<ISwimmingTimerClient>(); }
    }

    /// <summary>
    /// The setter replaces only the display string, while _version keeps the assembly's file
    /// version.
    /// </summary>
    public string Version
    {
        get => _versionStr;
        set => SetProperty(ref _versionStr, value);
    }

    public double Voltage
    {
        get => _voltage;
        set => SetProperty(ref _voltage, value);
    }

    public int Width
    {
        get => _width;
        set => SetProperty(ref _width, value);
    }

    #region Abstracts

    /// <summary>
    /// Called by EscapeHelp after help has been hidden, so every escape press reaches the derived
    /// class whether or not help was open.
    /// </summary>
    protected abstract void ProcessEscapeKey();

    /// <summary>
    /// Runs on the UI thread for each tick of _runningTimeTimer.
    /// </summary>
    protected abstract void TimerTick(object? sender, EventArgs e);

    #endregion

    #region Private Methods

    /// <summary>
    /// The dialog opens only after Initialize has been awaited; server, hardware and license
    /// loading are started before it is shown.
    /// </summary>
    private async void About(MouseButtonEventArgs obj)
    {
        StringBuilder sb = new StringBuilder();
        sb.AppendFormat("Software {0}\r\n", Version);

        // The view model is resolved from the container on each call, and AboutCallback cleans it
        // up and disposes it when the dialog closes.
        AboutViewModel aboutViewModel = ContainerLocator.Current.Resolve<AboutViewModel>();
        aboutViewModel.ClientSoftwareVersion = Version;
        aboutViewModel.ClientSoftwareSemanticVersion = SwimmingConstants.Version;

        await aboutViewModel.Initialize();

        //Get Server info async
        aboutViewModel.LoadServerInfo();

        aboutViewModel.LoadHardwareInfo();

        aboutViewModel.LoadLicenses();

        // The production-data button appears only if both Ctrl and Shift are held when the command
        // runs.
        if (Keyboard.Modifiers.HasFlag(ModifierKeys.Control) && Keyboard.Modifiers.HasFlag(ModifierKeys.Shift))
        {
            aboutViewModel.ShowProdDataButton = true;
        }

        _dialogService.ShowDialogFromViewModel(aboutViewModel, AboutCallback, true);
    }

    /// <summary>
    /// Runs when the About dialog closes, calling CleanUp before Dispose.
    /// </summary>
    private void AboutCallback(AboutViewModel aboutViewModel)
    {
        aboutViewModel.CleanUp();
        aboutViewModel.Dispose();
    }

    /// <summary>
    /// Connecting is displayed as Connected, while every other listed state passes through
    /// unchanged; a value outside the listed states throws ArgumentOutOfRangeException.
    /// </summary>
    private void ConnectionStateChanged(ConnectionStateInfo obj)
    {
        ConnectionType = obj.ConnectionType;

        CommState = obj.CommState switch
        {
            ServerCommState.Connected or ServerCommState.Connecting => ServerCommState.Connected,
            ServerCommState.NotFound or ServerCommState.Faulted or ServerCommState.Found or ServerCommState.Searching or
                ServerCommState.Disconnected => obj.CommState,
            _ => throw new ArgumentOutOfRangeException()
        };

        // Only a Localhost connection shows its address, wrapped in brackets, e.g. "localhost"
        // becomes "[localhost]"; any other type clears the address.
        if (obj.ConnectionType == ServerConnectionType.Localhost)
        {
            ServerAddress = $"[{obj.ServerAddress}]";
        }
        else
        {
            ServerAddress = string.Empty;
        }
    }

    /// <summary>
    /// Closes the help overlay if it is open, then always hands the key to the derived class.
    /// </summary>
    private void EscapeHelp()
    {
        if (ShowHelp)
        {
            ShowHelp = false;
        }

        ProcessEscapeKey();
    }

    /// <summary>
    /// Filters Exceptionless events in order: session starts pass untouched, the two socket cases
    /// are cancelled, and log events and debugger runs pass without a prompt. Any other error opens
    /// a modal feedback window and attaches the current session's data.
    /// </summary>
    private void ExceptionlessOnSubmittingEvent(object? sender, EventSubmittingEventArgs eventSubmittingEventArgs)
    {
        if (eventSubmittingEventArgs.Event.IsSessionStart())
        {
            return;
        }

        // When the event carries no error, type and message are null, and the string checks below
        // then evaluate to false.
        string? type = eventSubmittingEventArgs?.Event?.GetError()?.Type;
        string? message = eventSubmittingEventArgs?.Event?.GetError()?.Message;
        string? source = eventSubmittingEventArgs?.Event?.Source;

        //Suppressing ObjectDisposedException on Sockets
        if ((message?.Contains("Sockets", StringComparison.Ordinal) == true) &&
            (type?.Contains("ObjectDisposedException", StringComparison.Ordinal) == true))
        {
            Logger.LogDebug("Suppressing ObjectDisposedException on Sockets");
            // Setting Cancel stops Exceptionless from sending the event.
            eventSubmittingEventArgs.Cancel = true;
            return;
        }

        //Suppressing SocketException on Zeroconf
        if (eventSubmittingEventArgs.PluginContextData.GetException() is SocketException
            {
                // Only these two native error codes are cancelled; any other socket error
                // continues through the checks below.
                NativeErrorCode: 995 or 10058
            })
        {
            Logger.LogDebug("Suppressing SocketException on Zeroconf");
            eventSubmittingEventArgs.Cancel = true;
            return;
        }

        // Log events are sent without showing the feedback window.
        if (eventSubmittingEventArgs.Event.IsLog())
        {
            return;
        }

        // While a debugger is attached, errors are sent without the modal prompt.
        if (Debugger.IsAttached)
        {
            return;
        }

        // The pending event is handed to the feedback form through Error, with ErrorMessageShowing
        // set.
        FeedbackViewModel feedbackViewModel = new FeedbackViewModel() { ErrorMessageShowing = true };

        feedbackViewModel.Error = eventSubmittingEventArgs.Event;

        bool? res = null;
        Execute.OnUIThread(() =>
        {
            FeedbackView featureRequestWindow = new FeedbackView { DataContext = feedbackViewModel };

            Window w = new Window
            {
                Content = featureRequestWindow,
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                WindowStyle = WindowStyle.ToolWindow
            };

            // Closes the window with the view model's Confirmed value as its DialogResult, which
            // ShowDialog then returns into res.
            void WOnFinishInteraction()
            {
                w.DialogResult = feedbackViewModel.Confirmed;
                w?.Close();
            }

            feedbackViewModel.FinishInteraction += WOnFinishInteraction;

            // If the window is closed without WOnFinishInteraction running, WPF returns false
            // here, so no user description is attached.
            res = w?.ShowDialog();
        });

        // Session details are attached only when a current session is registered. The listed
        // property names are excluded, and serialization errors are ignored for the settings but
        // not for the events.
        if (ContainerLocator.Current.IsRegistered<Session>(ClientConstants.CurrentSession))
        {
            Session session = ContainerLocator.Current.Resolve<Session>(ClientConstants.CurrentSession);

            eventSubmittingEventArgs.Event.AddObject(session.Settings, "SessionSettings", excludedPropertyNames:
                ["ScoreboardMappings", nameof(SessionSpecificSettings.Session)], ignoreSerializationErrors: true);

            eventSubmittingEventArgs.Event.AddObject(session.Events, "Events", excludedPropertyNames:
            [
                "EventDescriptionAndRound", "NumberDescriptionAndRound", "AgeGroupString", "DescriptionString",
                nameof(SwimEvent.Session), nameof(SwimEvent.NextSegment), nameof(SwimEvent.PreviousSegment),
                nameof(SwimEvent.Heats), nameof(SwimEvent.RecordTimes)
            ], ignoreSerializationErrors: false);
        }

        // The user's email, name and message are copied onto the event only when the dialog result
        // is true.
        if (res == true)
        {
            eventSubmittingEventArgs.Event.SetUserDescription(feedbackViewModel.EmailAddress,
                $"Name: {feedbackViewModel.Name}\r\n{feedbackViewModel.Message}");
        }
    }

    /// <summary>
    /// An active view adds its help dictionary and an inactive one removes it; a failed removal is
    /// only logged at trace level.
    /// </summary>
    private void HelpContextChanged(HelpContextChangedEventArgs args)
    {
        Logger.LogInformation($"{nameof(HelpContextChanged)}: {args.ViewName} - {(args.IsActive ? "Adding" : "Removing")}");

        if (args.IsActive)
        {
            HelpDictionaryCollection.Add(args.HelpDictionary);
        }
        else
        {
            if (HelpDictionaryCollection.Remove(args.HelpDictionary) == false)
            {
                Logger.LogTrace($"Could not remove {args.ViewName}");
            }
        }
    }

    /// <summary>
    /// A null message is stored as an empty string while the overlay is hidden.
    /// </summary>
    private void HideBlockingOverlay(string? str)
    {
        BlockingMessage = str ?? string.Empty;
        ShowBlockingMessage = false;
    }

    private void OnFirmwareUpdatedEvent(FirmwareUpdatedEventInfo obj)
    {
        _isUpdating = false;
    }

    private void OnFirmwareUpdatingEvent()
    {
        _isUpdating = true;
    }

    /// <summary>
    /// Returns at once when CanShutdown is true. Otherwise Cancel is set before the first await,
    /// because an async void handler hands control back to the caller at that await, and the close
    /// would already have gone ahead. The real exit happens later in ShutdownCallback.
    /// </summary>
    private async void OnShutdown(CancelEventArgs obj)
    {
        if (CanShutdown)
        {
            return;
        }

        if (ShowHelp)
        {
            ShowHelp = false;
        }

        if (IsRunning)
        {
            obj.Cancel = true;

            await _dialogService.ShowMessageAsync(Resources.CannotExitWhileRunning);
        }
        else if (_isUpdating)
        {
            obj.Cancel = true;

            await _dialogService.ShowMessageAsync(string.Format(Resources.CannotExitWhileUpdating, "Updating"));
        }
        else
        {
            obj.Cancel = true;

            // The checkbox offers the power-off option; its visibility and default state are
            // decided below.
            YesNoWithCheckboxViewModel yn = new YesNoWithCheckboxViewModel(Resources.ConfirmShutdown)
            {
                OptionQuestion = Resources.PowerOffTimer
            };

            ITimerClient? timerClient = _timerClientManager.GetCurrentConnection<ITimerClient>();

            // With a connected client, the option is hidden and unchecked when more than one
            // course is allowed and a course other than the current one is active. For example, a
            // maximum of 2 with another course active hides it. Otherwise the option's hidden and
            // checked state follow the demo setting.
            if (timerClient is { IsConnected: true })
            {
                SystemCourseStatus sysCourseStatus = await timerClient.GetSystemCourseStatusAsync();

                if (sysCourseStatus.MaxSimultaneousCourses > 1 &&
                    sysCourseStatus.CourseStatus.Any(s =>
                        s.IsActive && s.CourseId != ClientConstants.CurrentCourseId))
                {
                    yn.OptionHidden = true;
                    yn.OptionChecked = false;
                }
                else
                {
                    yn.OptionHidden = ClientSettings.Instance.IsDemo;
                    yn.OptionChecked = ClientSettings.Instance.IsDemo;
                }
            }
            else
            {
                yn.OptionHidden = true;
                yn.OptionChecked = false;
            }

            // Demo mode always hides the option, whatever was decided above.
            if (ClientSettings.Instance.IsDemo)
            {
                yn.OptionHidden = true;
            }

            // ShutdownCallback receives the view model when the dialog closes.
            _dialogService.ShowDialogFromViewModel(yn, ShutdownCallback, false);
        }
    }

    /// <summary>
    /// Demo mode forces external power, 100 percent and no runtime before the null check, so it
    /// applies even when obj is null.
    /// </summary>
    private void PowerStateChanged(PowerStateChangedEventInfo obj)
    {
        if (ClientSettings.Instance.IsDemo)
        {
            IsOnExternalPower = true;
            BatteryPercent = 100.0;
            RuntimeRemaining = null;
            return;
        }

        if (obj == null)
        {
            return;
        }

        IsCharging = obj.IsCharging;
        IsOnExternalPower = obj.IsOnExternalPower;

        BatteryPercent = obj.BatteryPercent;

        // Missing readings are stored as 0.
        Voltage = obj.Voltage ?? 0;

        Current = obj.Current ?? 0;

        Charge = obj.Charge ?? 0;

        Temperature = obj.Temperature ?? 0;

        Capacity = obj.Capacity ?? 0;

        // For example, BatteryPercent -1 sets FirstCharge and leaves IsLow false, BatteryPercent
        // 15 sets IsLow, and BatteryPercent 20 does not.
        FirstCharge = obj.BatteryPercent < 0;

        IsLow = obj.BatteryPercent < 20 && FirstCharge == false;

        // Keeps the static flag in step with the bound property.
        ClientConstants.IsOnExternalPower = IsOnExternalPower;

        if (IsOnExternalPower)
        {
            RuntimeRemaining = null;
        }
        else
        {
            // This step is skipped when the current is effectively zero, which avoids dividing by
            // zero, and RuntimeRemaining keeps its previous value. Example: BatteryPercent 50,
            // Capacity 2000 and Current -0.5 give 0.5 * 1800 / 500 = 1.8 hours.
            if (Math.Abs(Current) > double.Epsilon)
            {
                RuntimeRemaining =
                    TimeSpan.FromHours((BatteryPercent / 100.0 * (Capacity * 0.9)) / (Math.Abs(Current) * 1000.0));
            }
        }
    }

    /// <summary>
    /// Re-reads the animation setting from ClientSettings on every settings change, using the same
    /// rule as the constructor.
    /// </summary>
    private void SetingsChanged(string obj)
    {
        _dialogService.EnableAnimations = ClientSettings.Instance.EnableAnimations;

        MainTransition = ClientSettings.Instance.EnableAnimations
            ? TransitionType.Custom
            : TransitionType.Normal;
    }
    
    /// <summary>
    /// Stores and saves the culture, then shows the new-language message without awaiting it; no
    /// resources are reloaded here.
    /// </summary>
    private void SetLanguage(string obj)
    {
        ClientSettings.Instance.Culture = obj;
        ClientSettings.Instance.SaveSettings();

        _ = _dialogService.ShowMessageAsync(Resources.NewLanguageMessage);
    }

    /// <summary>
    /// This is the handler registered on the command service's ShowBlockingMessage.
    /// </summary>
    private void ShowBlockingOverlay(string str)
    {
        BlockingMessage = str;
        ShowBlockingMessage = true;
    }

    /// <summary>
    /// Each call flips the help overlay, so the same command both opens and closes it.
    /// </summary>
    private void ShowHelpNow()
    {
        ShowHelp = !ShowHelp;
    }

    /// <summary>
    /// Hides the help overlay before opening the search dialog, and the dialog task is not awaited.
    /// </summary>
    private void ShowIndex()
    {
        ShowHelp = false;

        _ = _dialogService.ShowDialogFromViewModelAsync(new HelpSearchViewModel(), true, CancellationToken.None);
    }

    /// <summary>
    /// A null argument leaves QuickOptionsOpen unchanged.
    /// </summary>
    private void ShowQuickOptions(bool? obj)
    {
        if (obj != null)
        {
            QuickOptionsOpen = obj.Value;
        }
    }

    protected abstract void ShowWhatsNew(bool allowHide);

    /// <summary>
    /// A declined dialog resets CanShutdown, so the next close prompts again. With the option
    /// checked and a timer client present, a ShutdownTimerAsync result of 0 waits 250 ms, -1 shows
    /// a message and aborts the exit, and any other value continues straight on.
    /// </summary>
    private async void ShutdownCallback(YesNoWithCheckboxViewModel vm)
    {
        if (vm.Confirmed)
        {
            Execute execute = new Execute();

            if (vm.OptionChecked)
            {
                Logger.LogInformationWithCallerName("{0}", nameof(ShutdownCallback));

                if (TimerClient != null)
                {
                    int res = await TimerClient.ShutdownTimerAsync(new ShutdownTimerRequest("die123"));

                    if (res == 0)
                    {
                        await Task.Delay(250);
                    }
                    else if (res == -1)
                    {
                        await _dialogService.ShowMessageAsync(Resources.CannotShutdownTimer);

                        CanShutdown = false;
                        return;
                    }
                }
            }

            // CanShutdown is set only after the shutdown operations finish, so any close request
            // that reaches OnShutdown afterwards returns at once without prompting.
            await _commandService.ExecuteShutdownOperationsCommand.ExecuteAsync();

            CanShutdown = true;

            execute.OnUIThread(Application.Current.Shutdown);
        }
        else
        {
            CanShutdown = false;
        }
    }

    #endregion
}
