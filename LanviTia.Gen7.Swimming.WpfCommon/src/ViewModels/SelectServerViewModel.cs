/*
 * Backs a dialog that lists timers found on the network, plus timers the user adds by IP address,
 * and connects to the one the user selects. The constructor first restores the saved manual
 * addresses and merges the initial clients. It then starts a background loop that repeatedly asks
 * the timer client manager to scan and merges each result through UpdateTimersCollection. All
 * collection changes are marshalled to the UI thread through _execute. Connecting cancels the
 * scan, and manual addresses persist in client settings as one semicolon-joined string.
 */
using LanviTia.Gen7.Swimming.WpfCommon.BaseClasses;
using LanviTia.Gen7.Swimming.WpfCommon.Helpers;
using LanviTia.Gen7.Swimming.WpfCommon.Interfaces;
using LanviTia.Gen7.Swimming.WpfCommon.Models;
using LanviTia.Gen7.Swimming.WpfCommon.TimerClients;
using LanviTia.WpfHelpers.Data;
using LanviTia.WpfHelpers.Data.Commands;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Ioc;
using System.Net;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Diagnostics;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.Properties;
using System.ComponentModel.DataAnnotations;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace LanviTia.Gen7.Swimming.WpfCommon.ViewModels
{
  /// <summary>
  /// Inherits OK/Cancel handling, IsOk, CanClose and the validation errors container from its
  /// confirmation base class.
  /// </summary>
  public sealed class SelectServerViewModel : ConfirmationViewModelBindableBase
  {
    #region Fields
    private readonly IDialogService _dialogService;
    private readonly IExecute _execute;
    private readonly ILogger<SelectServerViewModel> _logger;
    private readonly ITimerClientManager _timerClientManager;

    private DelegateCommand<string> _addTimerManuallyCommand;
    private DelegateCommand _autoConnectCommand;
    private DelegateCommand _cancelScanForTimersCommand;
    private DelegateCommand<TimerClientViewModel> _deleteManualTimerCommand;
    private DelegateCommand _doubleClickCommand;
    private bool _fromFailure;
    private bool _isAutoConnect;
    private bool _isConnecting;
    private bool _isScanningForTimers;
    private bool _manualNetworkSelected;
    private bool _networkSelected;
    /// <summary>
    /// Replaced on every ExecuteScanForTimers call; its token is cancelled by CancelScanForTimers
    /// and before each connection attempt.
    /// </summary>
    private CancellationTokenSource? _scanForTimersCancellationTokenSource;
    private readonly Regex _myRegex = new(@"^((25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.){3}(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)$", RegexOptions.Compiled | RegexOptions.CultureInvariant);
    private DelegateCommand _scanForTimersCommand;
    /// <summary>
    /// Holds the task of the most recently started scan loop.
    /// </summary>
    private Task _scanForTimersTask = Task.CompletedTask;
    private TimerClientViewModel? _selectedTimer;
    private string _serverAddress;
    private ObservableCollection<TimerClientViewModel> _timersCollection;

    #endregion Fields

    #region Constructors

    public SelectServerViewModel(IEnumerable<ITimerClient> initialClients, ITimerClientManager timerClientManager, bool fromFailure, IExecute execute, ILogger<SelectServerViewModel> logger, IDialogService dialogService)
    {
      _timerClientManager = timerClientManager;
      _fromFailure = fromFailure;
      _execute = execute;
      _logger = logger;
      _dialogService = dialogService;

      // Subscribed before NetworkSelected and ServerAddress are assigned below, so those
      // assignments already run ValidateNetworkSettings. With NetworkSelected true and
      // ManualNetworkSelected false, that run clears the errors and sets IsOk true.
      PropertyChanged += OnPropertyChanged;

      CanEscape = true;
      OkText = Resources.Ok;
      CancelText = Resources.Exit;
      Title = Resources.SelectTimerConnection;

      NetworkSelected = true;
      ServerAddress = string.Empty;
      IsAutoConnect = ClientAskedQuestions.Instance.AutoConnectTimer;

      // Observing SelectedTimer.CanConnect lets the OK button follow the selected timer's state as
      // well as a change of selection. Observing IsConnecting disables it while a connection
      // attempt is awaited.
      OkCommand = new DebouncedDelegateCommand<object>(ConnectToTimer, CanConnectToTimer)
        .ObservesProperty(() => SelectedTimer)
        .ObservesProperty(() => SelectedTimer!.CanConnect)
        .ObservesProperty(() => IsConnecting);
      logger.LogTrace("started SelectServerViewModel ctor");
      // Manual entries are added first and flagged IsManuallyCreated, so the later merges update
      // their clients by address but never remove them.
      foreach (string x in GetManuallyAddedIpAddresses())
      {
        TimerManualAdd(x);
      }
      logger.LogTrace("SelectServerViewModel ctor A");
      UpdateTimersCollection(initialClients);
      logger.LogTrace("SelectServerViewModel ctor B");
      // Scanning starts as soon as the dialog is built and keeps looping until it is cancelled.
      ExecuteScanForTimers();
      logger.LogTrace("SelectServerViewModel ctor C");
      logger.LogTrace("Finished SelectServerViewModel ctor");
    }
    #endregion Constructors

    #region Properties

    /// <summary>
    /// The address is checked against the errors that ValidateNetworkSettings records, and is
    /// rechecked whenever ServerAddress changes.
    /// </summary>
    public DelegateCommand<string> AddTimerManuallyCommand => _addTimerManuallyCommand ??= new DelegateCommand<string>(TimerManualAddExecute, CanTimerManuallyAdd)
      .ObservesProperty(() => ServerAddress);

    public DelegateCommand AutoConnectCommand => _autoConnectCommand ??= new DelegateCommand(AutoConnect);

    public DelegateCommand CancelScanForTimersCommand => _cancelScanForTimersCommand ??= new DelegateCommand(CancelScanForTimers, CanCancelScanForTimers)
      .ObservesProperty(() => IsScanningForTimers);

    public bool DebugMode => Debugger.IsAttached;

    public DelegateCommand<TimerClientViewModel> DeleteManualTimerCommand => _deleteManualTimerCommand ??= new DelegateCommand<TimerClientViewModel>(ManualTimerDelete, CanManualTimerDelete);

    public DelegateCommand DoubleClickCommand => _doubleClickCommand ??= new DelegateCommand(DoubleClick);

    public bool FromFailure
    {
      get => _fromFailure;
      set => SetProperty(ref _fromFailure, value);
    }

    public bool IsAutoConnect
    {
      get => _isAutoConnect;
      set => SetProperty(ref _isAutoConnect, value);
    }

    public bool IsConnecting
    {
      get => _isConnecting;
      set => SetProperty(ref _isConnecting, value);
    }

    public bool IsScanningForTimers
    {
      get => _isScanningForTimers;
      set => SetProperty(ref _isScanningForTimers, value);
    }

    public bool ManualNetworkSelected
    {
      get => _manualNetworkSelected;
      set => SetProperty(ref _manualNetworkSelected, value);
    }

    public bool NetworkSelected
    {
      get => _networkSelected;
      set => SetProperty(ref _networkSelected, value);
    }

    public DelegateCommand ScanForTimersCommand => _scanForTimersCommand ??= new DelegateCommand(ExecuteScanForTimers, CanExecuteScanForTimers)
      .ObservesProperty(() => IsScanningForTimers);

    public TimerClientViewModel? SelectedTimer
    {
      // If no timer is chosen by the user, highlight whichever client is first in the collection
      get => _selectedTimer ??= TimersCollection.FirstOrDefault();
      set
      {
        SetProperty(ref _selectedTimer, value);
      }
    }

    public string ServerAddress
    {
      get => _serverAddress;
      set
      {
        SetProperty(ref _serverAddress, value);
      }
    }

    public ObservableCollection<TimerClientViewModel> TimersCollection
    {
      get => _timersCollection ??= new ObservableCollection<TimerClientViewModel>();
      set => SetProperty(ref _timersCollection, value);
    }
    #endregion Properties

    #region Methods

    private void AutoConnect()
    {
      // Persists the checkbox state so the next session starts with the same choice.
      ClientAskedQuestions.Instance.AutoConnectTimer = IsAutoConnect;
      ClientAskedQuestions.Instance.SaveSettings();
    }

    private bool CanCancelScanForTimers()
    {
      return IsScanningForTimers;
    }

    private void CancelScanForTimers()
    {
      // The scan loop sees the cancelled token after its current ScanNetworkTimers call and exits
      // without merging.
      _scanForTimersCancellationTokenSource.Cancel();
    }

    private bool CanConnectToTimer(object obj)
    {
      // Reads the field directly; together with the IsConnecting observation on OkCommand, it
      // blocks a second connect while one is awaited.
      return SelectedTimer is not null && SelectedTimer.CanConnect && !_isConnecting;
    }

    private bool CanExecuteScanForTimers()
    {
      return !IsScanningForTimers;
    }

    private bool CanManualTimerDelete(TimerClientViewModel timer)
    {
      return timer.IsManuallyCreated;
    }

    private bool CanTimerManuallyAdd(string ipAddress)
    {
      IEnumerable<ValidationResult> nameErrors = _errorsContainer.GetErrors(nameof(ServerAddress)).Cast<ValidationResult>();
      return !nameErrors.Any();
    }

    private async void ConnectToTimer(object obj)
    {
      // The method is an async void command handler, so failures are handled inside it and
      // IsConnecting is reset in the finally block.
      IsConnecting = true;
      ITimerClient? client = SelectedTimer!.TimerClient;
      // The shutdown prompts apply only to a hub timer on a serial backplane with no cable
      // harnesses whose firmware needs no update. An in-deck overcurrent is checked before a zero
      // node count, so at most one question is asked.
      if (client is HubTimerClient { ServerInfo.BackplaneType: BackplaneType.Serial, SerialConnectionInfo.AnyCableHarnesses: false } hubTimerClient)
      {
        if (SelectedTimer!.IsFirmwareUpdateRequired == false)
        {
          if (hubTimerClient.SerialConnectionInfo.InDeckOverCurrent)
          {
            bool? inDeckQuestionAnswer = await _dialogService.ShowQuestionWithAnswersAsync(Resources.InDeckOvercurrentDetected, Resources.Continue, Resources.Shutdown);
            // The answer false stands for the Shutdown choice; true and null (dialog dismissed)
            // both go on to connect.
            const bool shutDown = false;
            if (inDeckQuestionAnswer == shutDown)
            {
              // Asks the timer to shut down, waits briefly, then closes the whole application.
              await hubTimerClient.ShutdownTimerHttpAsync(new ShutdownTimerRequest("<shutdown-key>"));
              await Task.Delay(250);
              Application.Current.Shutdown();
            }
          }
          else if (hubTimerClient.SerialConnectionInfo.NodeCount == 0)
          {
            bool? noSerialQuestionAnswer = await _dialogService.ShowQuestionWithAnswersAsync(Resources.NoSerialConnections, Resources.Continue, Resources.Shutdown);
            const bool shutDown = false;

            if (noSerialQuestionAnswer == shutDown)
            {
              await hubTimerClient.ShutdownTimerHttpAsync(new ShutdownTimerRequest("<shutdown-key>"));
              await Task.Delay(250);
              Application.Current.Shutdown();
            }
          }
        }
      }

      try
      {
        // Stops the scan loop so a new scan result does not replace timer clients while the
        // connection is made.
        _scanForTimersCancellationTokenSource.Cancel();
        // The dialog closes through Ok only when the manager reports success and CanClose allows
        // it. Otherwise FromFailure is set and the dialog stays open.
        if (await _timerClientManager.ConnectTimer(SelectedTimer!.TimerClient) && CanClose)
        {
          Ok(obj);
        }
        else
        {
          FromFailure = true;
        }
      }
      catch (Exception ex)
      {
        _logger.LogError(ex, "Connecting to the selected timer failed");
        FromFailure = true;
      }
      finally
      {
        IsConnecting = false;
      }
    }

    private void DoubleClick()
    {
      // Double-click uses the same guard as the OK button and then goes through OkCommand, so its
      // debouncing also applies.
      if (CanConnectToTimer(null))
      {
        OkCommand.Execute(null);
      }
    }

    private void ExecuteScanForTimers()
    {
      _scanForTimersCancellationTokenSource = new CancellationTokenSource();
      // Task.Run moves the scan loop off the UI thread; the scan command stays disabled while
      // IsScanningForTimers is true.
      _scanForTimersTask = Task.Run(async () => await ScanForTimers(_scanForTimersCancellationTokenSource.Token));
    }

    private List<string> GetManuallyAddedIpAddresses()
    {
      return ClientSettings.Instance.ManuallyAddedIpAddresses != null ?
        ClientSettings.Instance.ManuallyAddedIpAddresses.Split(';').Where(s => s != string.Empty).ToList() :
        [];
    }

    private void ManualTimerDelete(TimerClientViewModel timer)
    {
      List<string> manuallyAddedIpAddresses = GetManuallyAddedIpAddresses();
      // Matches on the address's string form. If the address is not in the saved list, the method
      // returns without touching the collection either.
      string? foundString = manuallyAddedIpAddresses.FirstOrDefault(a => a == timer.TimerClient!.Address.ToString());
      if (foundString == null)
      {
        return;
      }
      manuallyAddedIpAddresses.Remove(foundString);
      SetManuallyAddedIpAddresses(manuallyAddedIpAddresses);
      TimersCollection.Remove(timer);
    }

    private void OnPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
      // Only the network-selection fields and the address trigger revalidation; other property
      // changes are ignored.
      if (e.PropertyName is nameof(ManualNetworkSelected) or nameof(NetworkSelected) or nameof(ServerAddress))
      {
        ValidateNetworkSettings();
      }
    }

    /// <summary>
    /// Each pass awaits a full network scan and then merges it. A cancellation that arrives during
    /// a scan returns before merging, and the finally block clears IsScanningForTimers so scanning
    /// can be started again.
    /// </summary>
    private async Task ScanForTimers(CancellationToken ct)
    {
      IsScanningForTimers = true;
      try
      {
        while (!ct.IsCancellationRequested)
        {
          IEnumerable<ITimerClient> incomingClients = await _timerClientManager.ScanNetworkTimers(ct);
          if (ct.IsCancellationRequested)
          {
            return;
          }

          UpdateTimersCollection(incomingClients);
        }
      }
      finally
      {
        IsScanningForTimers = false;
      }
    }

    private void SetManuallyAddedIpAddresses(List<string> addresses)
    {
      // Writes the inverse of GetManuallyAddedIpAddresses and saves the settings immediately.
      ClientSettings.Instance.ManuallyAddedIpAddresses = string.Join(';', addresses);
      ClientSettings.Instance.SaveSettings();
    }

    private Task TimerClientManagerOnTimerFound(ITimerClient client)
    {
      // An existing row with the same address keeps its place in the collection and only gets the
      // new client. An unknown address gets a new row, added on the UI thread.
      TimerClientViewModel? toAdd = TimersCollection.FirstOrDefault(t => t.TimerClient?.Address?.Equals(client.Address) == true);
      if (toAdd is not null)
      {
        toAdd.TimerClient = client;
      }
      else
      {
        _execute.OnUIThread(() => TimersCollection.Add(new TimerClientViewModel(client)));
      }

      return Task.CompletedTask;
    }

    private TimerClientViewModel? TimerManualAdd(string ipAddress)
    {
      // An address already in the list returns null, so TimerManualAddExecute leaves the selection
      // unchanged.
      if (TimersCollection.Any(t => Equals(t.TimerClient.Address, IPAddress.Parse(ipAddress))))
      {
        return null;
      }

      if (IPAddress.TryParse(ipAddress, out IPAddress? _) == false)
      {
        return null;
      }

      IPAddress parsedAddress = IPAddress.Parse(ipAddress);
      // A DefaultTimerClient lets the row appear at once. The continuation below swaps in the
      // client built by the manager.
      TimerClientViewModel newTimer = new(new DefaultTimerClient(IPAddress.Parse(ipAddress), ContainerLocator.Current.Resolve<ILogger<DefaultTimerClient>>()))
      {
        IsManuallyCreated = true
      };
      _execute.OnUIThread(() => TimersCollection.Add(newTimer));

      List<string> manuallyAddedIpAddresses = GetManuallyAddedIpAddresses();
      string newAddressString = newTimer.TimerClient.Address.ToString();
      // The address is saved only when it is not already in the stored list.
      if (manuallyAddedIpAddresses.All(a => a != newAddressString))
      {
        manuallyAddedIpAddresses.Add(newAddressString);
        SetManuallyAddedIpAddresses(manuallyAddedIpAddresses);
      }
      int port = 7105;
      // The client is created in the background. The method returns newTimer without waiting, and
      // the continuation assigns the created client to it when it completes.
      Task.Run(() => _timerClientManager.CreateTimerClient(parsedAddress, port, CancellationToken.None)).ContinueWith(async task1 =>
      {
        ITimerClient newClient = await task1;
        newTimer.TimerClient = newClient;

        return newClient;
      });
      return newTimer;
    }

    private void TimerManualAddExecute(string ipAddress)
    {
      try
      {
        TimerClientViewModel? newTimer = TimerManualAdd(ipAddress);
        if (newTimer != null)
        {
          // Selecting the new row makes it the target of the OK button.
          SelectedTimer = newTimer;
        }
      }
      catch (Exception)
      {
      }
    }

    private void UpdateTimersCollection(IEnumerable<ITimerClient> incomingClients)
    {
      try
      {
        // Null clients are dropped, and when several clients share an address only the first is
        // kept.
        IEnumerable<ITimerClient?> incomingClientsEnumerable = incomingClients.Where(tc => tc != null).DistinctBy(client => client.Address);
        ITimerClient[] timerClients = incomingClientsEnumerable as ITimerClient[] ?? incomingClientsEnumerable.ToArray();
        // The join pairs existing rows with incoming clients by address. Matched rows get the new
        // client object in place, so their identity and the selection are kept.
        foreach ((TimerClientViewModel model, ITimerClient newClient) in TimersCollection.Where(tcvm => tcvm.TimerClient != null).Join(timerClients,
          model => model.TimerClient.Address,
          client => client.Address,
          (model, newClient) => (Model: model, NewClient: newClient)))
        {
          _execute.OnUIThread(() => { model.TimerClient = newClient; });
        }

        // Scanned rows whose address is absent from this result are removed; manually created rows
        // stay even when not found.
        TimerClientViewModel[] toRemove = TimersCollection.Where(tc => !tc.IsManuallyCreated).Where(vm => vm.TimerClient == null || timerClients.All(tc => !Equals(vm.TimerClient.Address, tc.Address))).ToArray();
        foreach (TimerClientViewModel model in toRemove)
        {
          _execute.OnUIThread(() => TimersCollection.Remove(model));
        }

        // Clients with an address not yet listed become new rows, added in one batch on the UI
        // thread.
        List<TimerClientViewModel> clientsToAdd = timerClients.Where(tc => TimersCollection.All(vm => !Equals(vm.TimerClient.Address, tc.Address))).Select(tc => new TimerClientViewModel(tc)).ToList();
        _execute.OnUIThread(() =>
        {
          TimersCollection.AddRange(clientsToAdd);
        });

        // The merge may change the selected timer's CanConnect, so the OK button is asked to
        // re-evaluate.
        _execute.OnUIThread(OkCommand.RaiseCanExecuteChanged);
      }
      catch (Exception)
      {
      }
    }

    private void ValidateNetworkSettings()
    {
      // Validation applies only when both flags are set. For example, ServerAddress "10.0.0" then
      // records InvalidIpAddress and sets IsOk false; any other combination clears the error.
      if (NetworkSelected && ManualNetworkSelected)
      {
        if (string.IsNullOrWhiteSpace(ServerAddress) || !_myRegex.IsMatch(ServerAddress))
        {
          _errorsContainer.SetErrors(nameof(ServerAddress), [new ValidationResult(Resources.InvalidIpAddress)]);
          IsOk = false;
          return;
        }
      }
      _errorsContainer.ClearErrors(nameof(ServerAddress));
      IsOk = true;
    }
    #endregion Methods
  }
}
