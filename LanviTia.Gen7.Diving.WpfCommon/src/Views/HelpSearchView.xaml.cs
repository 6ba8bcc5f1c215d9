/*
 * On load, moves keyboard focus to the search text box through the ControlzEx KeyboardNavigationEx
 * helper, so typing can start at once.
 */
using System.Windows.Controls;
using ControlzEx;

namespace LanviTia.Gen7.Diving.WpfCommon.Views
{
  /// <summary>
  ///   Interaction logic for HelpSearchView.xaml
  /// </summary>
  public partial class HelpSearchView : UserControl
  {
    public HelpSearchView()
    {
      InitializeComponent();

      Loaded += (o, e) => KeyboardNavigationEx.Focus(SearchTextBox);
    }
  }
}
