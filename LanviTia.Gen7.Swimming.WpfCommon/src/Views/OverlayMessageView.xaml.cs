/*
 * Code-behind of the overlay message view; its constructor only loads the XAML-defined layout.
 */
using System.Windows.Controls;

namespace LanviTia.Gen7.Swimming.WpfCommon.Views;

/// <summary>
/// Message of OverlayMessageViewModel.
/// </summary>
public partial class OverlayMessageView : UserControl
{
    public OverlayMessageView()
    {
        InitializeComponent();
    }
}
