/*
 * Holds one help overlay's text, tooltip, type, offset, keywords and path, and compares entries by
 * the Guid given at construction, never by content.
 */
using System;
using System.Windows;

namespace LanviTia.WpfHelpOverlay
{
	public class HelpEntry
	{
		public string OverlayText
		{
			get; set;
		}

		public string ToolTipContent
		{
			get; set;
		}
		public OverlayType OverlayType
		{
			get; set;
		}

		public Point Offset
		{
			get; set;
		}

		public string Keywords
		{
			get; set;
		}

		public string Path
		{
			get; set;
		}

		internal Guid Guid
		{
			get; set;
		}

		public HelpEntry()
		{
			// Every new entry gets a fresh Guid, so two entries with identical fields still
			// differ.
			Guid = Guid.NewGuid();
		}

		protected bool Equals(HelpEntry other)
		{
			return Guid.Equals(other.Guid);
		}

		public override bool Equals(object obj)
		{
			if (obj == null) return false;
			if (ReferenceEquals(this, obj)) return true;
			// A subclass instance never equals a plain HelpEntry, even with the same Guid.
			if (obj.GetType() != GetType()) return false;
			return Equals((HelpEntry)obj);
		}

		public override int GetHashCode()
		{
			return Guid.GetHashCode();
		}
	}
}
