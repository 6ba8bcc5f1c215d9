using System.Collections.ObjectModel;

namespace LanviTia.WpfHelpOverlay
{
	/// <summary>
	/// The help dictionaries of the views now active; views add theirs when they become active
	/// and remove it when they leave.
	/// </summary>
	public class HelpDictionaryCollection : ObservableCollection<HelpDictionary>
	{
	}
}
