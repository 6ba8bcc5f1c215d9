/*
 * View model for the Wi-Fi tab: it lists the networks the device reports, lets the user connect,
 * disconnect or delete one, and reads or writes the Wi-Fi IP settings held by the base class. Each
 * device call goes through ClientSideSerialInterface, resolved from the Prism container. Lists
 * arrive asynchronously: a refresh enqueues a scan request, and NewSsid adds each SsidInfo
 * published through NewSsidEvent. Connect, disconnect and delete wait a fixed 1.5 s for the device
 * to act, then request a fresh list. Command availability is refreshed through UpdateCommands
 * whenever the selection, the typed name or the active state changes.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using MahApps.Metro.IconPacks;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using LanviTia.WpfHelpers.Data;
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using LanviTia.Gen7.Swimming.NetworkConfig.PubSubEvents;
using LanviTia.Gen7.Swimming.NetworkConfig.Services;
using LanviTia.Gen7.Swimming.SharedData;

namespace LanviTia.Gen7.Swimming.NetworkConfig.ViewModels;

public class WifiViewModel : NetworkConfigBaseViewModel
{
    #region Constructors

    public WifiViewModel(IEventAggregator eventAggregator, IDialogService dialogService) : base(eventAggregator)
    {
        _dialogService = dialogService;
        IsActiveChanged += OnIsActiveChanged;

        AvailableSsids = new ObservableCollection<SsidInfo>();
        AvailableSsidsView = new ListCollectionView(AvailableSsids);
        // Secured networks sort first, then the strongest signal; the property names are strings,
        // so renaming them on SsidInfo silently breaks the sort.
        AvailableSsidsView.SortDescriptions.Add(new SortDescription("IsSecured", ListSortDirection.Descending));
        AvailableSsidsView.SortDescriptions.Add(new SortDescription("SignalStrength", ListSortDirection.Descending));

        ConnectDisconnectString = Properties.Resources.Connect;
        // Delivered on the UI thread because NewSsid changes a collection shown through a
        // ListCollectionView, which WPF requires to change on its dispatcher thread.
        eventAggregator.GetEvent<NewSsidEvent>().Subscribe(NewSsid, ThreadOption.UIThread);
        SaveWiFiSettingsCommand.RaiseCanExecuteChanged();
        PropertyChanged += OnPropertyChanged;
    }
    #endregion

    #region Fields

    private readonly IDialogService _dialogService;

    private ListCollectionView _availableSsidsView;
    private string _connectDisconnectString;
    private DelegateCommand _deleteNetworkCommand;
    private DelegateCommand _getWiFiCurrentSettingsCommand;
    private string _manualSsidName;
    private DelegateCommand _saveWifiSettingsCommand;
    private SsidInfo _selectedSsid;

    #endregion

    #region Properties

    /// <summary>
    /// Commands are created on first access and then reused, so RaiseCanExecuteChanged in
    /// UpdateCommands always reaches the instance the view is bound to.
    /// </summary>
    public DelegateCommand DeleteNetworkCommand => _deleteNetworkCommand ??=
        new DelegateCommand(DeleteNetwork, CanDeleteNetwork);

    public DelegateCommand GetWiFiCurrentSettingsCommand => _getWiFiCurrentSettingsCommand ??=
        new DelegateCommand(GetWiFiCurrentSettings);

    public DelegateCommand SaveWiFiSettingsCommand => _saveWifiSettingsCommand ??=
        new DelegateCommand(SaveWiFiSettings, CanSaveWiFiSettings);

    public ObservableCollection<SsidInfo> AvailableSsids { get; set; }


    public ListCollectionView AvailableSsidsView
    {
        get => _availableSsidsView;
        set => SetProperty(ref _availableSsidsView, value);
    }

    public string ConnectDisconnectString
    {
        get => _connectDisconnectString;
        set => SetProperty(ref _connectDisconnectString, value);
    }

    public string HeaderInfo => Properties.Resources.Wifi;

    /// <summary>
    /// A new icon element is built each time this property is read.
    /// </summary>
    public object Icon => new PackIconModern
    {
        Kind = PackIconModernKind.Wifi,
        Width = 32,
        Height = 32,
        HorizontalAlignment = HorizontalAlignment.Center,
        VerticalAlignment = VerticalAlignment.Center
    };

    public string ManualSsidName
    {
        get => _manualSsidName;
        set => SetProperty(ref _manualSsidName, value);
    }

    public SsidInfo SelectedSsid
    {
        get => _selectedSsid;
        set => SetProperty(ref _selectedSsid, value);
    }

    #endregion

    #region Methods

    private bool CanDeleteNetwork()
    {
        // Only networks the device already has configured can be deleted; with no selection the
        // result is false.
        return SelectedSsid?.IsConfigured ?? false;
    }

    protected override bool CanGetCurrentSettings()
    {
        return true;
    }

    protected override bool CanSaveSettings()
    {
        return NetworkSettings.IsValid;
    }

    private bool CanSaveWiFiSettings()
    {
        // Saving needs either a selected network or a non-blank typed name; OnPropertyChanged
        // re-raises CanExecute when either one changes.
        return (SelectedSsid != null) || !string.IsNullOrWhiteSpace(ManualSsidName);
    }

    private async void DeleteNetwork()
    {
        PleaseWait();
        if (SelectedSsid != null)
        {
            var serialInterface = Prism.Ioc.ContainerLocator.Current.Resolve<ClientSideSerialInterface>();

            // Only the name is copied into the request payload.
            serialInterface.DeleteWifiNetwork(new SsidInfo { SsidName = SelectedSsid.SsidName });

            // The fixed delay gives the device time to act before the list is requested again; the
            // list is cleared after the scan request, and NewSsid refills it as replies come in.
            await Task.Delay(1500);
            await serialInterface.GetAvailableWiFis();
            AvailableSsids.Clear();
        }

        StopPleaseWait(750);
    }

    protected override async void GetCurrentSettings()
    {
        PleaseWait();
        var settings = await Prism.Ioc.ContainerLocator.Current.Resolve<ClientSideSerialInterface>()
            .GetWiFiSettings();

        // settings is null when the device did not answer within the half-second poll in
        // GetWiFiSettings.
        if (settings != null)
        {
            // Values are copied into the existing NetworkSettings object field by field, then
            // revalidated, so CanSaveSettings and the commands reflect what was fetched.
            NetworkSettings.IsDynamic = settings.IsDynamic;
            NetworkSettings.IsStatic = settings.IsStatic;
            NetworkSettings.IpAddress = settings.IpAddress;
            NetworkSettings.SubnetMask = settings.SubnetMask;
            NetworkSettings.DefaultGateway = settings.DefaultGateway;
            NetworkSettings.NameServer1 = settings.NameServer1;
            NetworkSettings.NameServer2 = settings.NameServer2;
            NetworkSettings.ValidateAllSettings();
            UpdateCommands();
            MacAddress = new System.Net.NetworkInformation.PhysicalAddress(settings.MacAddress);
        }

        else
        {
            MessageBox.Show("Request Timed Out.\r\nCheck Timer power.");
        }

        StopPleaseWait(750);
    }

    private async void GetWiFiCurrentSettings()
    {
        PleaseWait();
        var serialInterface = Prism.Ioc.ContainerLocator.Current.Resolve<ClientSideSerialInterface>();
        // Clearing first lets NewSsid rebuild the list from the device's replies, and its name
        // check keeps out duplicates.
        AvailableSsids.Clear();
        await serialInterface.GetAvailableWiFis();

        StopPleaseWait(2000);
    }

    private void NewSsid(SsidInfo obj)
    {
        // Entries are deduplicated by name only, so a repeat report of a known SSID with a new
        // signal or state is ignored until the list is cleared.
        if (AvailableSsids.All(a => a.SsidName != obj.SsidName))
        {
            AvailableSsids.Add(obj);
        }
    }

    private void OnIsActiveChanged(object sender, EventArgs e)
    {
        // Revalidates on each change of the active state so command availability matches the
        // current settings.
        NetworkSettings.ValidateAllSettings();
        UpdateCommands();
    }

    private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(SelectedSsid) || e.PropertyName == nameof(ManualSsidName))
        {
            UpdateCommands();
            // The label uses the same IsConnected test that SaveWiFiSettings uses to choose
            // between disconnecting and connecting.
            if (SelectedSsid?.IsConnected ?? false)
            {
                ConnectDisconnectString = Properties.Resources.Disconnect;
            }
            else
            {
                ConnectDisconnectString = Properties.Resources.Connect;
            }
        }
    }

    protected override void SaveSettings()
    {
        PleaseWait();
        // Sends the Wi-Fi IP settings without waiting for any reply.
        Prism.Ioc.ContainerLocator.Current.Resolve<ClientSideSerialInterface>()
            .SetWifiSettings(NetworkSettings);
        StopPleaseWait(750);
    }

    private async void SaveWiFiSettings()
    {
        PleaseWait();
        var serialInterface = Prism.Ioc.ContainerLocator.Current.Resolve<ClientSideSerialInterface>();
        // A selected network takes precedence over the typed name.
        var newSsid = new SsidInfo { SsidName = SelectedSsid != null ? SelectedSsid.SsidName : ManualSsidName };
        if (SelectedSsid?.IsConnected ?? false)
        {
            serialInterface.SetDisconnectWiFi(newSsid);
            await Task.Delay(1500);
            await serialInterface.GetAvailableWiFis();
            AvailableSsids.Clear();
        }
        else
        {
            // A passphrase is asked for only when the network is not configured, which includes
            // any typed name; for configured networks EncryptedPassword is left untouched.
            if (!(SelectedSsid?.IsConfigured ?? false))
            {
                var password = await _dialogService.ShowLoginDialogAsync("Enter Passphase", true, true);
                // Only Item2 of the dialog result is read, and it is treated as the passphrase.
                if (!string.IsNullOrWhiteSpace(password.Item2))
                {
                    // The passphrase is AES-encrypted under a key derived from a shared constant
                    // before it is sent; a blank entry sends an empty password instead.
                    newSsid.EncryptedPassword = CryptoService.EncryptStringAES(password.Item2,
                        SharedDataConstants.WifiSecret.ReverseString());
                }
                else
                {
                    newSsid.EncryptedPassword = string.Empty;
                }
            }

            serialInterface.SetCurrentWiFi(newSsid);
            await Task.Delay(1500);
            await serialInterface.GetAvailableWiFis();
            AvailableSsids.Clear();
        }

        StopPleaseWait(750);
    }

    public override void UpdateCommands()
    {
        // Adds the three Wi-Fi commands to the base refresh, so one call updates every command on
        // this tab.
        base.UpdateCommands();
        GetWiFiCurrentSettingsCommand.RaiseCanExecuteChanged();
        SaveWiFiSettingsCommand.RaiseCanExecuteChanged();
        DeleteNetworkCommand.RaiseCanExecuteChanged();
    }


    #endregion
}
