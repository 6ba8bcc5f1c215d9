using System.Windows.Controls;

namespace LanviTia.Gen7.Diving.RunEventModule.Views;

/// <summary>
/// Interaction logic for JumpToDiverView.xaml
/// </summary>
public partial class JumpToDiverView : UserControl
{
    public JumpToDiverView()
    {
        // The combo boxes bind to AvailableDivers and AvailableRounds, so those lists must be set
        // before the dialog is shown.
        InitializeComponent();
    }
}
