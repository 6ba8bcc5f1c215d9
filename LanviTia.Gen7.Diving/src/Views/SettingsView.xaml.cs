using System.Windows.Controls;

namespace LanviTia.Gen7.Diving.Views;

/// <summary>
///    Interaction logic for SettingsView.xaml
/// </summary>
public partial class SettingsView : UserControl
{
    public SettingsView()
    {
        // Builds the controls declared in XAML; there is no other logic.
        InitializeComponent();
    }
}
