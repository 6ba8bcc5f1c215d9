/*
 * WPF user control code-behind; the second constructor binds an injected EventsViewModel as
 * DataContext.
 */
using System.Windows.Controls;

using LanviTia.Gen7.Diving.EventsModule.ViewModels;

namespace LanviTia.Gen7.Diving.EventsModule.Views;

/// <summary>
/// Interaction logic for EventsView.xaml
/// </summary>
public partial class EventsView : UserControl
{
  public EventsView()
  {
    InitializeComponent();
  }

  /// <summary>
  /// Chaining to this() loads the XAML before DataContext is set.
  /// </summary>
  public EventsView(EventsViewModel viewModel) : this()
  {
    DataContext = viewModel;
  }
}
