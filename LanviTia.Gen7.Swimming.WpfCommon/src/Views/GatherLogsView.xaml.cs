using System.Windows.Controls;

namespace LanviTia.Gen7.Swimming.WpfCommon.Views;

/// <summary>
/// Date range of GatherLogsViewModel.
/// </summary>
public partial class GatherLogsView : UserControl
{
    public GatherLogsView()
    {
        InitializeComponent();
    }
}
