using System.Windows.Controls;

namespace LanviTia.Gen7.Diving.Views;

/// <summary>
/// Interaction logic for ScoreboardMappingsView.xaml
/// </summary>
public partial class ScoreboardMappingsView : UserControl
{
    public ScoreboardMappingsView()
    {
        // Builds the controls declared in XAML; there is no other logic.
        InitializeComponent();
    }
}
