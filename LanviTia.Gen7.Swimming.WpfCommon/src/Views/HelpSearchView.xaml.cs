using System.Windows;
using System.Windows.Controls;
using ControlzEx;

namespace LanviTia.Gen7.Swimming.WpfCommon.Views;

/// <summary>
/// Interaction logic for HelpSearchView.xaml
/// </summary>
public partial class HelpSearchView
{
    /// <summary>
    /// Focus waits for Loaded because SearchTextBox cannot take keyboard focus earlier.
    /// </summary>
    public HelpSearchView()
    {
        InitializeComponent();
            
        // re-focus control to enable 'Escape' keyboard event.
        Loaded += (o, e) =>
        {
            KeyboardNavigationEx.Focus(SearchTextBox);
        };
    }
}
