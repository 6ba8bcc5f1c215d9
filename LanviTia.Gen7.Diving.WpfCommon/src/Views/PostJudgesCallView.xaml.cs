/*
 * Focuses ButtonA on load and turns the A and B keys into the panel A and panel B commands of the
 * view model.
 */
using System.Windows.Controls;
using System.Windows.Input;
using LanviTia.Gen7.Diving.WpfCommon.ViewModels;

namespace LanviTia.Gen7.Diving.WpfCommon.Views
{
  /// <summary>
  ///   Interaction logic for PostJudgesCallView.xaml
  /// </summary>
  public partial class PostJudgesCallView : UserControl
  {
    public PostJudgesCallView()
    {
      InitializeComponent();
      Loaded += (o, e) => FocusManager.SetFocusedElement(this, ButtonA);
    }

    /// <summary>
    /// Handling this in the preview phase catches A and B before a focused child sees them, and
    /// other keys pass on unhandled.
    /// </summary>
    private void PostJudgesCallView_OnPreviewKeyDown(object sender, KeyEventArgs e)
    {
      if (e.Key == Key.A)
      {
        (DataContext as PostJudgesCallViewModel).PanelACommand.Execute();
        e.Handled = true;
      }
      else if (e.Key == Key.B)
      {
        (DataContext as PostJudgesCallViewModel).PanelBCommand.Execute();
        e.Handled = true;
      }
    }
  }
}
