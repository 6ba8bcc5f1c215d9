using System.Windows.Controls;

namespace LanviTia.Gen7.Diving.Views;

/// <summary>
///    Interaction logic for WiredJudgingUpdateView.xaml
/// </summary>
public partial class WiredJudgingUpdateView : UserControl
{
    public WiredJudgingUpdateView()
    {
        InitializeComponent();
    }
}
