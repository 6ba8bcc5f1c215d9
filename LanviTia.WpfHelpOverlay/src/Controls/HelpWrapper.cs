using System.Windows;
using System.Windows.Controls;

namespace LanviTia.WpfHelpers.Controls
{
	/// <summary>
	/// Wraps a whole view (or a section of it) and carries its help: the search keywords and the
	/// tooltip text. The lines inside carry their own with HelpLine.
	/// </summary>
	public class HelpWrapper : ContentControl
	{
		public static readonly DependencyProperty HelpKeywordsProperty = DependencyProperty.Register(
			nameof(HelpKeywords), typeof(string), typeof(HelpWrapper), new PropertyMetadata(null));

		public static readonly DependencyProperty HelpToolTipProperty = DependencyProperty.Register(
			nameof(HelpToolTip), typeof(string), typeof(HelpWrapper), new PropertyMetadata(null));

		public string HelpKeywords
		{
			get => (string)GetValue(HelpKeywordsProperty);
			set => SetValue(HelpKeywordsProperty, value);
		}

		public string HelpToolTip
		{
			get => (string)GetValue(HelpToolTipProperty);
			set => SetValue(HelpToolTipProperty, value);
		}
	}
}
