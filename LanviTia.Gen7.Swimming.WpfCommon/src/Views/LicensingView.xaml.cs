using System.Windows.Controls;

namespace LanviTia.Gen7.Swimming.WpfCommon.Views;

/// <summary>
/// Licensing window of LicensingViewModel.
/// </summary>
public partial class LicensingView : UserControl
{
    public LicensingView()
    {
        InitializeComponent();
    }
}
