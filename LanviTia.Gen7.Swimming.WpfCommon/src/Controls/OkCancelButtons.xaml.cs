/*
 * Code-behind for a WPF user control whose constructor only builds the content declared in its
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;
using LanviTia.Gen7.Swimming.Common;

namespace LanviTia.Gen7.Swimming.WpfCommon.Controls {
  /// <summary>
  /// Interaction logic for OkCancelButtons.xaml
  /// </summary>
  public partial class OkCancelButtons : UserControl {
    public OkCancelButtons() {
      // Without this call, the control would show none of its markup.
      InitializeComponent();
    }
  }
}
