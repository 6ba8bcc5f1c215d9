using System.Windows.Controls;

namespace LanviTia.Gen7.Diving.RunEventModule.Views;

/// <summary>
/// Interaction logic for KeyboardHelpView.xaml
/// </summary>
public partial class KeyboardHelpView : UserControl
{
    public KeyboardHelpView()
    {
        // Only the title is supplied by KeyboardHelpViewModel; the view itself has no content of
        // its own.
        InitializeComponent();
    }
}
