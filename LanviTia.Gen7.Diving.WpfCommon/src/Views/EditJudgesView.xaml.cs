/*
 * Once loaded, the control puts logical focus in PanelAJudges on the first TextBox found inside
 * its first item container.
 */
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using LanviTia.Gen7.Diving.WpfCommon.Helpers;

namespace LanviTia.Gen7.Diving.WpfCommon.Views
{
  /// <summary>
  ///   Interaction logic for EditJudgesView.xaml
  /// </summary>
  public partial class EditJudgesView : UserControl
  {
    public EditJudgesView()
    {
      InitializeComponent();
      Loaded += (o, e) =>
      {
        // Runs on Loaded, after the list has generated its item containers.
        var firstPanelA = PanelAJudges.ItemContainerGenerator.ContainerFromIndex(0)
          .FindVisualChildren<TextBox>()
          .FirstOrDefault();
        FocusManager.SetFocusedElement(PanelAJudges, firstPanelA);
      };
    }
  }
}
