using System.Windows.Controls;

namespace LanviTia.Gen7.Diving.Views;

/// <summary>
///    Interaction logic for AboutView.xaml
/// </summary>
public partial class AboutView : UserControl
{
    public AboutView()
    {
        // Builds the controls declared in XAML; there is no other logic.
        InitializeComponent();
    }
}
