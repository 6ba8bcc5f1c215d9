using System.Windows.Controls;

namespace LanviTia.Gen7.Swimming.WpfCommon.Views;

/// <summary>
/// Timer selection dialog of SelectServerViewModel.
/// </summary>
public partial class SelectServerView : UserControl
{
    public SelectServerView()
    {
        InitializeComponent();
    }
}
