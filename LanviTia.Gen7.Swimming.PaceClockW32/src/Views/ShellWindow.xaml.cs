/*
 * Code-behind for the main window: it binds to its view model and publishes ClosePopupsEvent
 * whenever the window is deactivated or a mouse press lands outside any popup. Its closing handler
 * routes through the shared shutdown command.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using LanviTia.Gen7.Swimming.ClientShared.PubSubEvents;
using LanviTia.Gen7.Swimming.PaceClockW32.Services;
using LanviTia.Gen7.Swimming.PaceClockW32.ViewModels;
using MahApps.Metro.Controls;
using Microsoft.Extensions.Logging;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;

namespace LanviTia.Gen7.Swimming.PaceClockW32.Views;

/// <summary>
/// ShellWindow.xaml code behind.
/// </summary>
public partial class ShellWindow : MetroWindow
{
    private readonly CommandService _commandService;
    private readonly IEventAggregator _eventAggregator;
    private readonly ILogger<ShellWindow> _logger;
    private readonly ShellWindowViewModel _vm;

    /// <summary>
    /// Initializes a new instance of the <see cref="ShellWindow" /> class.
    /// </summary>
    /// <param name="vm">The <see cref="ShellWindowViewModel" /> object.</param>
    /// <param name="commandService">The command service.</param>
    /// <param name="logger">The logger.</param>
    /// <param name="eventAggregator">The event aggregator.</param>
    public ShellWindow(ShellWindowViewModel vm, CommandService commandService, ILogger<ShellWindow> logger, IEventAggregator eventAggregator)
    {
        InitializeComponent();
        _vm = vm;
        _logger = logger;
        _commandService = commandService;
        _eventAggregator = eventAggregator;
        DataContext = _vm;
        PreviewMouseDown += OnPreviewMouseDown;
        Deactivated += OnDeactivated;

        // Attaching the container's region manager to QuickOptionsFlyout lets regions declared
        // inside the flyout register with the same manager App navigates with.
        IRegionManager regionManager = ContainerLocator.Current.Resolve<IRegionManager>();
        RegionManager.SetRegionManager(QuickOptionsFlyout, regionManager);
    }

    private void OnDeactivated(object? sender, EventArgs eventArgs) =>
        _eventAggregator.GetEvent<ClosePopupsEvent>().Publish();

    private void OnPreviewMouseDown(object sender, MouseButtonEventArgs mouseButtonEventArgs)
    {
        // OriginalSource is the innermost element pressed; a missing event or a source that is not
        // a DependencyObject leaves source null, so popup is null and the event is still
        // published.
        DependencyObject? source = mouseButtonEventArgs?.OriginalSource as DependencyObject;
        Popup? popup = source?.TryFindParent<Popup>();

        // A press inside a popup must not close it, so it returns before publishing.
        if (popup != null)
        {
            return;
        }

        _eventAggregator.GetEvent<ClosePopupsEvent>().Publish();
    }

    private void ShellWindow_OnClosing(object? sender, CancelEventArgs e)
    {
        // CanExecute is checked first; when it returns false the window closes without the command
        // running.
        if (_commandService.ShutdownCommand.CanExecute(e))
        {
            _commandService.ShutdownCommand.Execute(e);
        }
    }
}
