/*
 * Main window view model that shows or hides the full-screen message overlay in response to
 * ChangeOnScreenMessageEvent. It opens the serial interface when the window loads and disposes it
 * when the window closes. Loading also selects the Ethernet tab, asks the device for its backplane
 * type to decide whether the Wi-Fi tab is added, and only then sets SweepRunning.
 */
using System.Diagnostics;
using System.Windows;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.NetworkConfig.Services;
using LanviTia.Gen7.Swimming.NetworkConfig.Views;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;
using Prism.Unity;
using Unity;
using LanviTia.Gen7.Swimming.NetworkConfig.Properties;
using LanviTia.Gen7.Swimming.NetworkConfig.PubSubEvents;

namespace LanviTia.Gen7.Swimming.NetworkConfig.ViewModels;
public class MainWindowViewModel : BindableBase
{
    #region Private Fields

    private readonly IUnityContainer  _container;
    private readonly IEventAggregator _eventAggregator;
    private readonly IRegionManager   _regionManager;
    private string  _fullScreenMessage;
    private DelegateCommand _mainWindowClosingCommand;
    private DelegateCommand _mainWindowLoadedCommand;
    private bool    _messageShowing;
    private bool _sweepRunning;
    #endregion Private Fields

    #region Public Constructors

    public MainWindowViewModel(IUnityContainer container,
                               IRegionManager regionManager,
                               IEventAggregator eventAggregator)
    {
        _container       = container;
        _regionManager   = regionManager;
        _eventAggregator = eventAggregator;

        SweepRunning           = false;
        // UIThread matters because StopPleaseWait publishes its null from a task continuation, not
        // from the UI thread.
        _eventAggregator.GetEvent<ChangeOnScreenMessageEvent>().Subscribe(ChangeOnScreenMessage, ThreadOption.UIThread);
    }

    #endregion Public Constructors

    #region Public Properties

    /// <summary>
    /// Both commands are created on first read and reused after that.
    /// </summary>
    public DelegateCommand MainWindowClosingCommand => _mainWindowClosingCommand ?? (_mainWindowClosingCommand = new DelegateCommand(MainWindowClosing));

    public DelegateCommand MainWindowLoadedCommand => _mainWindowLoadedCommand ?? (_mainWindowLoadedCommand = new DelegateCommand(MainWindowLoaded));

    public string ApplicationTitle => Resources.ApplicationTitle;

    public string? FullScreenMessage
    {
        get => _fullScreenMessage;
        set => SetProperty(ref _fullScreenMessage, value);
    }

    public bool MessageShowing
    {
        get => _messageShowing;
        set => SetProperty(ref _messageShowing, value);
    }

    public bool SweepRunning
    {
        get => _sweepRunning;
        set => SetProperty(ref _sweepRunning, value);
    }

    #endregion Public Properties

    #region Private Methods

    /// <summary>
    /// Null or whitespace hides the overlay but keeps the last text. For example, Publish(null)
    /// only sets MessageShowing to false, while "Please Wait..." sets the text and then shows it.
    /// </summary>
    private void ChangeOnScreenMessage(string obj)
    {
        if (string.IsNullOrWhiteSpace(obj))
        {
            MessageShowing = false;
            return;
        }
        FullScreenMessage = obj;
        MessageShowing    = true;
    }

    private void MainWindowClosing()
    {
        // Disposes the singleton shared with the tab view models, so nothing may use the serial
        // interface after the window closes.
        var ss      = _container.Resolve<ClientSideSerialInterface>();
        ss.Dispose();
    }

    private async void MainWindowLoaded()
    {
        var ss      = _container.Resolve<ClientSideSerialInterface>();
        // A failed Initialize only shows a message; the method goes on and still asks for the
        // backplane type below.
        if (!ss.Initialize())
        {
            MessageBox.Show("Unable to find Timer.\r\nCheck cables and drivers.");
        }
        // OnInitialized has already navigated the region to EthernetView; navigating again selects
        // that tab where registering the view would add a second one.
        _regionManager.RequestNavigate("ContentRegionName", nameof(EthernetView));

        BackplaneType? bt = null;
        // SweepRunning becomes true only after this reply arrives.
        bt = await ss.GetBackplaneType();
        // The Wi-Fi tab is added only for a MultiLane backplane or whenever a debugger is
        // attached; a null reply adds nothing without a debugger.
        if (Debugger.IsAttached || bt == BackplaneType.MultiLane)
        {
            _regionManager.RegisterViewWithRegion("ContentRegionName", typeof(WifiView));
        }
        SweepRunning = true;
    }
    #endregion Private Methods
}
