/*
 * Code-behind for the meet list view; the second constructor lets a container supply
 * MeetsViewModel as the DataContext.
 */
using System.Windows.Controls;

using LanviTia.Gen7.Diving.MeetsModule.ViewModels;

namespace LanviTia.Gen7.Diving.MeetsModule.Views;

public partial class MeetsView : UserControl
{
  public MeetsView()
  {
    InitializeComponent();
  }

  public MeetsView(MeetsViewModel viewModel) : this()
  {
    this.DataContext = viewModel;
  }
}
