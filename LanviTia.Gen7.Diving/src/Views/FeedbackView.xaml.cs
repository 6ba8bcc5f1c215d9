using System.Windows.Controls;

namespace LanviTia.Gen7.Diving.Views;

/// <summary>
///     Interaction logic for FeedbackView.xaml
/// </summary>
public partial class FeedbackView : UserControl
{
    public FeedbackView()
    {
        // Builds the controls declared in XAML; there is no other logic.
        InitializeComponent();
    }
}
