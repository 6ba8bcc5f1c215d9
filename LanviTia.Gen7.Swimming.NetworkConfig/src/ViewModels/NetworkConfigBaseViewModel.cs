/*
 * Shared base for the network tabs, owning one NetworkSettings object, a MAC address with its text
 * form, and the get and save commands whose handlers and CanExecute checks each tab supplies. A
 * change of the settings' mode revalidates all fields and re-queries the commands, while field
 * changes only re-query them. It takes part in Prism's active-tab tracking through IActiveAware
 * and drives the shared please-wait overlay by publishing ChangeOnScreenMessageEvent.
 */
using System.ComponentModel;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using LanviTia.Gen7.Swimming.NetworkConfig.PubSubEvents;
using LanviTia.WpfHelpers.Data;
using MahApps.Metro.IconPacks;
using Prism;
using Prism.Commands;
using Prism.Events;
using Microsoft.Extensions.Logging.Abstractions;
using Prism.Ioc;
using Prism.Mvvm;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using Prism.Regions;
using Microsoft.Extensions.Logging;
using System.Windows;


namespace LanviTia.Gen7.Swimming.NetworkConfig.ViewModels;

public abstract class NetworkConfigBaseViewModel : ModelBase, IActiveAware
{
    #region Private Fields

    private DelegateCommand? _getCurrentSettingsCommand;
    private bool _isActive;
    private PhysicalAddress _macAddress;
    private NetworkSettings _networkSettings;

    private DelegateCommand? _saveSettingsCommand;
    #endregion Private Fields

    #region Public Constructors

    public NetworkConfigBaseViewModel(IEventAggregator eventAggregator)
    {
        EventAggregator = eventAggregator;
        // Starts in dynamic mode and is validated at once, so its validity reflects that default
        // before any device read.
        NetworkSettings = new NetworkSettings
        {
            IsDynamic = true
        };
        NetworkSettings.ValidateAllSettings();
        // The handler is attached to this object only.
        NetworkSettings.PropertyChanged += NetworkSettingsOnPropertyChanged;
    }

    #endregion Public Constructors

    #region Public Properties

    /// <summary>
    /// Each command ties a tab's handler to that tab's CanExecute check.
    /// </summary>
    public DelegateCommand GetCurrentSettingsCommand => _getCurrentSettingsCommand ?? (_getCurrentSettingsCommand = new DelegateCommand(GetCurrentSettings, CanGetCurrentSettings));

    public DelegateCommand SaveSettingsCommand => _saveSettingsCommand ?? (_saveSettingsCommand = new DelegateCommand(SaveSettings, CanSaveSettings));

    protected IEventAggregator EventAggregator { get; }

    public PhysicalAddress MacAddress
    {
        get => _macAddress;
        set
        {
            // Skips the update when the same instance is set again; any other instance also raises
            // a change for MacAddressString, which is derived from it.
            if (ReferenceEquals(value, _macAddress))
            {
                return;
            }
            SetProperty(ref _macAddress, value);
            RaisePropertyChanged(nameof(MacAddressString));
        }
    }

    /// <summary>
    /// Empty until an address is set; otherwise the address bytes as hex, joined with '-'.
    /// </summary>
    public string MacAddressString => MacAddress?.GetAddressBytes().ToHexString('-') ?? string.Empty;
    public NetworkSettings NetworkSettings
    {
        get => _networkSettings;
        set => SetProperty(ref _networkSettings, value);
    }

    #endregion Public Properties

    #region Public Events

    public event EventHandler? IsActiveChanged;

    #endregion Public Events

    #region Public Properties

    public bool IsActive
    {
        get => _isActive;
        set
        {
            // The event fires on every set, even when the value does not change.
            _isActive = value;
            IsActiveChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    #endregion Public Properties

    #region Protected Methods
    protected abstract bool CanGetCurrentSettings();
    protected abstract bool CanSaveSettings();
    protected abstract void GetCurrentSettings();
    private void NetworkSettingsOnPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        switch (e.PropertyName)
        {
            // A mode change revalidates every field before the commands are re-queried.
            case nameof(NetworkSettings.IsStatic):
            case nameof(NetworkSettings.IsDynamic):
                NetworkSettings.ValidateAllSettings();
                UpdateCommands();
                break;

            // Field edits only re-query the commands; any other property name is ignored.
            case nameof(NetworkSettings.IpAddress):
            case nameof(NetworkSettings.SubnetMask):
            case nameof(NetworkSettings.DefaultGateway):
            case nameof(NetworkSettings.NameServer1):
            case nameof(NetworkSettings.NameServer2):
                UpdateCommands();
                break;
        }
    }
    protected void PleaseWait()
    {
        // Publishes the text that MainWindowViewModel shows as the full-screen overlay.
        EventAggregator.GetEvent<ChangeOnScreenMessageEvent>().Publish("Please Wait...");
    }
    protected void StopPleaseWait(int delay = 750)
    {
        // Returns at once, and after the delay a continuation publishes null, which hides the
        // overlay; callers go on while it is still visible.
        Task.Delay(delay).ContinueWith(t =>
        {
            EventAggregator.GetEvent<ChangeOnScreenMessageEvent>().Publish(null);
        });
    }
    protected abstract void SaveSettings();

    #endregion Protected Methods

    #region Public Methods

    public virtual void UpdateCommands()
    {
        // Reading the properties creates the commands if needed, so neither call is skipped; each
        // makes bound controls re-query CanExecute.
        GetCurrentSettingsCommand?.RaiseCanExecuteChanged();
        SaveSettingsCommand?.RaiseCanExecuteChanged();
    }

    #endregion Public Methods
}
