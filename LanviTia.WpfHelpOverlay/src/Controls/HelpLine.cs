namespace LanviTia.WpfHelpers.Controls
{
	/// <summary>
	/// Wraps one line of a view and carries its help, the search keywords and the tooltip text,
	/// as HelpWrapper does for the whole view.
	/// </summary>
	public class HelpLine : HelpWrapper
	{
	}
}
