/*
 * Pairs a header string with an ICommand; the constructor sets both, and both stay settable
 * afterwards.
 */
using System.Windows.Input;

namespace LanviTia.Gen7.Diving.WpfCommon.Models
{
	public class DropDownButtonEntry
	{
		public DropDownButtonEntry(string header, ICommand command)
		{
			Header = header;
			Command = command;
		}

		public ICommand Command { get; set; }
		public string Header { get; set; }
	}
}
