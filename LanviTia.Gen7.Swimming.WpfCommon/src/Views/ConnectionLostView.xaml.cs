using System.Windows.Controls;

namespace LanviTia.Gen7.Swimming.WpfCommon.Views;

/// <summary>
/// Reconnecting dialog of ConnectionLostViewModel.
/// </summary>
public partial class ConnectionLostView : UserControl
{
    public ConnectionLostView()
    {
        InitializeComponent();
    }
}
