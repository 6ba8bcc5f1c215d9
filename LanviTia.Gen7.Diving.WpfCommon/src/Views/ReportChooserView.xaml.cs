using System.Windows.Controls;

namespace LanviTia.Gen7.Diving.WpfCommon.Views
{
  /// <summary>
  ///   Interaction logic for ReportChooserView.xaml
  /// </summary>
  public partial class ReportChooserView : UserControl
  {
    /// <summary>
    /// Only loads the XAML; this view adds no behaviour of its own.
    /// </summary>
    public ReportChooserView()
    {
      InitializeComponent();
    }
  }
}
