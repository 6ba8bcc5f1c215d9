namespace LanviTia.Gen7.Diving.WpfCommon.Models
{
	/// <summary>
	/// 
	///  The help database entry. Used to abstract one record in the help database.
	/// </summary>
	public class HelpDbEntry
	{
		/// <summary>
		/// Primary key of HelpEntries. SQLite assigns it when a row is inserted.
		/// </summary>
		public int Id { get; set; }

		public string Keywords { get; set; }

		public string OverlayText { get; set; }

		public string Path { get; set; }

		public string ToolTipContent { get; set; }
	}
}
