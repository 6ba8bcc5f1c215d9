using System.Windows.Controls;

namespace LanviTia.Gen7.Swimming.WpfCommon.Views;

/// <summary>
/// Feedback form of FeedbackViewModel; also shown by the shell when an error is reported.
/// </summary>
public partial class FeedbackView : UserControl
{
    public FeedbackView()
    {
        InitializeComponent();
    }
}
