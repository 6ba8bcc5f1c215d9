using System.Windows.Controls;

namespace LanviTia.Gen7.Diving.WpfCommon.Views
{
  /// <summary>
  ///   Interaction logic for EditAutomaticCutsView.xaml
  /// </summary>
  public partial class EditAutomaticCutsView : UserControl
  {
    /// <summary>
    /// Only loads the XAML; this view adds no behaviour of its own.
    /// </summary>
    public EditAutomaticCutsView()
    {
      InitializeComponent();
    }
  }
}
