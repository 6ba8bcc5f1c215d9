using System.Windows.Controls;
using LanviTia.Gen7.Swimming.PaceClockW32.SettingsModule.ViewModels;

namespace LanviTia.Gen7.Swimming.PaceClockW32.SettingsModule.Views;

/// <summary>
/// Interaction logic for SettingsView.xaml
/// </summary>
public partial class SettingsView : UserControl
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SettingsView" /> class.
    /// </summary>
    public SettingsView()
    {
        InitializeComponent();
    }
    /// <summary>
    /// Chained to the parameterless constructor so the markup is loaded before the injected view
    /// model is set.
    /// </summary>
    public SettingsView(SettingsViewModel vm)
        : this() =>
        DataContext = vm;
}
