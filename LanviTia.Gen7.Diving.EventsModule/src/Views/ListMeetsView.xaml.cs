using System.Windows.Controls;

namespace LanviTia.Gen7.Diving.EventsModule.Views;

/// <summary>
/// Interaction logic for ListMeetsView.xaml
/// </summary>
public partial class ListMeetsView : UserControl
{
  /// <summary>
  /// Sets no DataContext; nothing here binds it to a view model.
  /// </summary>
  public ListMeetsView()
  {
    InitializeComponent();
  }
}
