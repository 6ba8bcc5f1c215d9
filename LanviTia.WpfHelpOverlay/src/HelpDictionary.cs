using System;
using System.Collections.Generic;

namespace LanviTia.WpfHelpOverlay
{
	/// <summary>
	/// The help entries of one view, keyed by each entry's own identity, so an entry can be added
	/// once and found or removed again by the entry itself.
	/// </summary>
	public class HelpDictionary : Dictionary<Guid, HelpEntry>
	{
		public void Add(HelpEntry entry)
		{
			this[entry.Guid] = entry;
		}

		public bool Contains(HelpEntry entry)
		{
			return ContainsKey(entry.Guid);
		}

		public bool Remove(HelpEntry entry)
		{
			return Remove(entry.Guid);
		}
	}
}
