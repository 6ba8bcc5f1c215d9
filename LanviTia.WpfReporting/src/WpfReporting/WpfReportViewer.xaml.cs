/*
 * Wraps a ReportViewControl and forwards ShowReport to it, so callers pass the same
 * ReportViewerData used by the exporter.
 */
using System.Windows.Controls;
using LanviTia.ReportingData;
using Telerik.Reporting;

namespace LanviTia.WpfReporting
{
    /// <summary>
    /// Interaction logic for WpfReportViewer.xaml
    /// </summary>
    public partial class WpfReportViewer : UserControl
    {
        public WpfReportViewer()
        {
            InitializeComponent();
        }

        public void ShowReport(ReportViewerData rvData)
        {
            ReportViewControl.ShowReport(rvData);
        }
    }
}
