/*
 * Code-behind for the main window; it loads its XAML and, when given a view model, sets it as
 * DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using LanviTia.WpfHelpers.Data;
using MahApps.Metro.Controls;
using Prism.Events;
using Microsoft.Extensions.Logging;
using Prism.Regions;
using Microsoft.Extensions.Logging.Abstractions;
using LanviTia.Gen7.Swimming.NetworkConfig.ViewModels;
using Prism.Ioc;

namespace LanviTia.Gen7.Swimming.NetworkConfig.Views;

/// <summary>
///     Interaction logic for MainWindow.xaml
/// </summary>
public partial class MainWindow : MetroWindow
{
    #region Public Constructors

    public MainWindow()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Unity picks the constructor with the most parameters it can resolve, so CreateShell's
    /// resolve comes through here with a MainWindowViewModel.
    /// </summary>
    public MainWindow(MainWindowViewModel vm) : this()
    {
        DataContext = vm;
    }

    #endregion Public Constructors
}
