/*
 * Code-behind of the yes/no question view; constructing it only loads its XAML markup.
 */
using System.Windows.Controls;

namespace LanviTia.Gen7.Swimming.WpfCommon.Views;

/// <summary>
/// Question of YesNoWithCheckboxViewModel.
/// </summary>
public partial class YesNoWithCheckboxView : UserControl
{
    public YesNoWithCheckboxView()
    {
        InitializeComponent();
    }
}
