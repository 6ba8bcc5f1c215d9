/*
 * Code-behind for the Ethernet tab view; it only loads the XAML, and the tab is reached by
 * navigating to its type name.
 */
using System.Windows.Controls;

namespace LanviTia.Gen7.Swimming.NetworkConfig.Views;

/// <summary>
///     Interaction logic for EthernetView.xaml
/// </summary>
public partial class EthernetView : UserControl
{
    #region Public Constructors

    public EthernetView()
    {
        InitializeComponent();
    }

    #endregion Public Constructors
}
