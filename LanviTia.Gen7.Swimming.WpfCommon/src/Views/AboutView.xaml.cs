using System.Windows.Controls;

namespace LanviTia.Gen7.Swimming.WpfCommon.Views;

/// <summary>
/// About dialog of AboutViewModel.
/// </summary>
public partial class AboutView : UserControl
{
    public AboutView()
    {
        InitializeComponent();
    }
}
