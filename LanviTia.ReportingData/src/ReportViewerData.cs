/*
 * Carries a report's name, named data objects, string parameters, landscape flag and source
 * stream; the constructor creates both dictionaries so callers can add entries at once.
 */
using System.Collections.Generic;
using System.IO;

namespace LanviTia.ReportingData
{
    public class ReportViewerData
    {
		public ReportViewerData()
		{
			DataSet = new Dictionary<string, object>();
			ReportParameters = new Dictionary<string, string>();
		}

		public Dictionary<string, object> DataSet { get; set; }
		public bool IsLandscape { get; set; }
		public string ReportName { get; set; }
		public Dictionary<string, string> ReportParameters { get; set; }
		public Stream ReportStream { get; set; }

		/// <summary>
		/// ReportName and IsLandscape keep their values, and the stream is dropped without being
		/// disposed; throws if either dictionary was set to null.
		/// </summary>
		public void Reset()
		{
			DataSet.Clear();
			ReportParameters.Clear();
			ReportStream = null;
		}
	}
}
