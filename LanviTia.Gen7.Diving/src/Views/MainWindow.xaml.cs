/*
 * Main application window. It gets its view model and services through the constructor and sets
 * the view model as DataContext. Once loaded, it starts the update check and sets up the judges
 * control. Closing the window goes through the shared shutdown command.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using LanviTia.Gen7.Diving.Common.Interfaces;
using LanviTia.Gen7.Diving.ViewModels;
using MahApps.Metro.Controls;
using Prism.Ioc;

namespace LanviTia.Gen7.Diving.Views;

/// <summary>
/// Interaction logic for MainWindow.xaml
/// </summary>
public partial class MainWindow : MetroWindow
{
    private readonly ICommandService _commandService;

    private readonly IContainerProvider _containerProvider;

    private readonly MainWindowViewModel _vm;

    public MainWindow(MainWindowViewModel vm, ICommandService commandService,
        IContainerProvider containerProvider)
    {
        _vm = vm;
        _commandService = commandService;
        _containerProvider = containerProvider;

        InitializeComponent();
        DataContext = _vm;
        Loaded += OnLoaded;


        // With a debugger attached, the window is placed in the top-right corner of the work area,
        // which excludes the taskbar.
        if (Debugger.IsAttached)
        {
            var screenSize = SystemParameters.WorkArea;
            Left = screenSize.Right - Width;
            Top = screenSize.Top;
        }
    }

    private void MainWindow_OnClosing(object? sender, CancelEventArgs e)
    {
        // The close event's arguments are passed as the command parameter, so the command can act
        // on that close.
        if (_commandService.ShutdownCommand.CanExecute(e))
        {
            _commandService.ShutdownCommand.Execute(e);
        }
    }

    /// <summary>
    /// Calls the update check with true as its argument, then sets up the judges control; both
    /// calls go through DataContext cast to MainWindowViewModel.
    /// </summary>
    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        (DataContext as MainWindowViewModel).CheckForUpdatesAsync(true);
        (DataContext as MainWindowViewModel).InitJudgesControl();
    }
}
