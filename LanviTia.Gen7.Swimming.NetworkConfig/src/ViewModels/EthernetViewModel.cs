/*
 * Ethernet tab view model that reads the device's Ethernet settings over the shared serial
 * interface into the inherited NetworkSettings and writes them back, showing the please-wait
 * overlay around each call. Reading is always allowed and saving only while the settings are
 * valid. Whenever the tab's active state changes, the settings are revalidated and both commands
 * re-queried.
 */
using System.Net.NetworkInformation;
using System.Threading;
using Prism.Commands;
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using LanviTia.Gen7.Swimming.NetworkConfig.Properties;
using LanviTia.Gen7.Swimming.NetworkConfig.Services;
using MahApps.Metro.IconPacks;
using Prism.Events;
using Microsoft.Extensions.Logging.Abstractions;
using Prism.Ioc;
using System.Windows;


namespace LanviTia.Gen7.Swimming.NetworkConfig.ViewModels;

public class EthernetViewModel : NetworkConfigBaseViewModel
{
    #region Public Constructors

    public EthernetViewModel(IEventAggregator eventAggregator) : base(eventAggregator)
    {
        // Prism sets IsActive on an IActiveAware data context when its tab is selected or left,
        // and that arrives here through IsActiveChanged.
        IsActiveChanged += OnIsActiveChanged;
    }

    #endregion Public Constructors
    

    #region Public Properties

    public string HeaderInfo => Resources.Ethernet;

    /// <summary>
    /// Each read builds a new PackIconModern instance.
    /// </summary>
    public object Icon => new PackIconModern
    {
        Width  = 32,
        Height = 32,
        Kind   = PackIconModernKind.SettingsCogs,
        HorizontalAlignment = System.Windows.HorizontalAlignment.Center,
        VerticalAlignment   = VerticalAlignment.Center
    };

    #endregion Public Properties

    #region Protected Methods

    protected override bool CanGetCurrentSettings()
    {
        return true;
    }
    protected override bool CanSaveSettings()
    {
        return NetworkSettings.IsValid;
    }

    /// <summary>
    /// async void: the command returns at the first await while the overlay stays up, and the
    /// caller gets no task to wait on.
    /// </summary>
    protected override async void GetCurrentSettings()
    {
        PleaseWait();
        var ss       = ContainerLocator.Current.Resolve<ClientSideSerialInterface>();
        var settings = await ss.GetEthernetSettings();

        // null means the request got no answer. The fields are copied into the existing
        // NetworkSettings object, which keeps the PropertyChanged subscription made in the base
        // constructor, then validated in full before the commands are re-queried.
        if (settings is not null)
        {
            NetworkSettings.IsDynamic      = settings.IsDynamic;
            NetworkSettings.IsStatic       = settings.IsStatic;
            NetworkSettings.IpAddress      = settings.IpAddress;
            NetworkSettings.SubnetMask     = settings.SubnetMask;
            NetworkSettings.DefaultGateway = settings.DefaultGateway;
            NetworkSettings.NameServer1    = settings.NameServer1;
            NetworkSettings.NameServer2    = settings.NameServer2;
            NetworkSettings.ValidateAllSettings();
            UpdateCommands();
            // The MAC bytes are wrapped in a PhysicalAddress, and the setter also refreshes
            // MacAddressString.
            MacAddress = new PhysicalAddress(settings.MacAddress);
        }
        else
        {
            // MessageBox.Show blocks until dismissed, so the overlay stays behind it and the 750
            // ms clear starts only afterwards.
            MessageBox.Show("Request Timed Out.\r\nCheck Timer power.");
        }
        StopPleaseWait(750);
    }

    private void OnIsActiveChanged(object? sender, EventArgs e)
    {
        NetworkSettings.ValidateAllSettings();
        UpdateCommands();
    }
    protected override void SaveSettings()
    {
        PleaseWait();
        var ss = ContainerLocator.Current.Resolve<ClientSideSerialInterface>();
        // The overlay is cleared 750 ms after SetEthernetSettings returns; its result is not
        // checked here.
        ss.SetEthernetSettings(NetworkSettings);
        StopPleaseWait(750);
    }
    #endregion Protected Methods
}
