/*
 * Code-behind for a WPF user control that only loads its XAML-declared content.
 */
using System.Windows.Controls;
using LanviTia.Gen7.Swimming.Common;

namespace LanviTia.Gen7.Swimming.WpfCommon.Controls {
  public partial class OkButton : UserControl {
    public OkButton() {
      InitializeComponent();
    }
  }
}
