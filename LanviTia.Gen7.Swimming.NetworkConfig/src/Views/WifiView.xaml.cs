/*
 * Code-behind for the Wi-Fi tab view; it only loads the XAML, and MainWindowViewModel adds this
 * tab only for a MultiLane backplane or with a debugger attached.
 */
using System.Windows.Controls;

namespace LanviTia.Gen7.Swimming.NetworkConfig.Views;

/// <summary>
///     Interaction logic for WifiView.xaml
/// </summary>
public partial class WifiView : UserControl
{
    #region Public Constructors

    public WifiView()
    {
        InitializeComponent();
    }

    #endregion Public Constructors
}
