using System.Windows.Controls;

namespace LanviTia.Gen7.Swimming.WpfCommon.Views;

/// <summary>
/// Name order and casing choice of NameFormattingViewModel.
/// </summary>
public partial class NameFormattingView : UserControl
{
    public NameFormattingView()
    {
        InitializeComponent();
    }
}
