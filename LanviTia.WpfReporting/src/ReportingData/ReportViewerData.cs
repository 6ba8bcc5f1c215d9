/*
 * Holds what the exporter and the viewer controls need to render one report: the data source, the
 * report instance, a display name, the page orientation and string parameters keyed by name.
 */
using System.Collections.Generic;
using Telerik.Reporting;

namespace LanviTia.ReportingData
{
    public class ReportViewerData
    {
        public ReportViewerData(ObjectDataSource dataSet)
        {
            DataSet = dataSet;
            ReportParameters = new Dictionary<string, string>();
        }

        public ObjectDataSource DataSet { get; set; }
        public bool IsLandscape { get; set; }
        public string ReportName { get; set; }
        public Dictionary<string, string> ReportParameters { get; set; }
        public Report ReportInstance { get; set; }
        public string ReportDefinitionName { get; set; }

        /// <summary>
        /// Clears only the per-report values; DataSet, IsLandscape and ReportDefinitionName are
        /// kept for the next report.
        /// </summary>
        public void Reset()
        {
            ReportParameters.Clear();
            ReportInstance = null;
            ReportName = null;
        }
    }
}
