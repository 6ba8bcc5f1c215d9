/*
 * Code-behind for the add/edit meet dialog; once loaded, keyboard focus moves to the title text
 * box.
 */
using System.Windows;
using System.Windows.Controls;

using ControlzEx;

namespace LanviTia.Gen7.Diving.MeetsModule.Views;

public partial class AddEditMeetView : UserControl
{
  public AddEditMeetView()
  {
    InitializeComponent();
    Loaded += (o, e) => KeyboardNavigationEx.Focus(TextBoxTitle);
  }
}
