using System.Windows.Controls;

namespace LanviTia.Gen7.Swimming.WpfCommon.Views;

/// <summary>
/// Race log of RaceLogViewModel.
/// </summary>
public partial class RaceLogView : UserControl
{
    public RaceLogView()
    {
        InitializeComponent();
    }
}
