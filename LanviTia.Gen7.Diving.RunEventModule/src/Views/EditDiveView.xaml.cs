/*
 * Code-behind for the edit-dive control; once loaded, keyboard focus moves to the dive number box
 * so typing starts there.
 */
using System.Windows;
using System.Windows.Controls;
using ControlzEx;

namespace LanviTia.Gen7.Diving.RunEventModule.Views;

/// <summary>
/// Interaction logic for EditDiveView.xaml
/// </summary>
public partial class EditDiveView : UserControl
{
    public EditDiveView()
    {
        InitializeComponent();

        Loaded += (_, _) =>
        {
            KeyboardNavigationEx.Focus(DiveNumberTextBox);
        };
    }
}
