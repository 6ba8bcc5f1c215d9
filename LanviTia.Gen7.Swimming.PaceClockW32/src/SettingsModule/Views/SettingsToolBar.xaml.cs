using System.Windows;
using System.Windows.Controls;
using LanviTia.Gen7.Swimming.PaceClockW32.SettingsModule.ViewModels;

namespace LanviTia.Gen7.Swimming.PaceClockW32.SettingsModule.Views;

/// <summary>
/// Interaction logic for SettingsToolBar.xaml
/// </summary>
public partial class SettingsToolBar
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SettingsToolBar" /> class.
    /// </summary>
    public SettingsToolBar()
    {
        InitializeComponent();
    }
    /// <summary>
    /// Chained to the parameterless constructor so the markup is loaded before the injected view
    /// model becomes the binding source.
    /// </summary>
    public SettingsToolBar(SettingsToolBarViewModel vm)
        : this() =>
        DataContext = vm;
}
