using LanviTia.WpfHelpers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace LanviTia.Gen7.Swimming.PaceClockW32.MainModule.Views;

/// <summary>
///     Interaction logic for EditGroupDataView.xaml
/// </summary>
public partial class EditGroupDataView : UserControl
{
	public EditGroupDataView()
	{
		InitializeComponent();
	}

	/// <summary>
	/// Enter moves focus to the next control instead of submitting the form.
	/// </summary>
	private void TxtLanesOnPreviewKeyDown(object sender, KeyEventArgs e)
	{
		if (e.Key == Key.Enter)
		{
			// Move focus to next control
			var tRequest = new TraversalRequest(FocusNavigationDirection.Next);
			if (Keyboard.FocusedElement is UIElement focusedElement && focusedElement.MoveFocus(tRequest))
			{
				// Whatever now has focus, a text box or a button, the default button
				// must not be triggered by this Enter.
				e.Handled = true;
			}
		}

		// Always forwarded, whether or not Enter was handled.
		base.OnPreviewKeyDown(e);
	}
}
