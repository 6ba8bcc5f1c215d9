/*
 * Shows a ReportViewerData in the embedded Telerik WPF viewer. ShowReport binds the data set to
 * the report instance, passes each dictionary entry as a report parameter and sets the viewer to
 * print preview fitted to page width before refreshing. The report name and orientation are not
 * applied here. DoEvents pumps pending dispatcher work until background priority is reached.
 */
using System.Linq;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Threading;
using LanviTia.ReportingData;
using Telerik.Reporting;

namespace LanviTia.WpfReporting
{
    /// <summary>
    /// Interaction logic for ReportViewControl.xaml
    /// </summary>
    public partial class ReportViewControl : UserControl
    {
        public ReportViewControl()
        {
            InitializeComponent();
        }

        // Need to give the ReportViewer a moment to re-sync or it will not show the new data
        private static void DoEvents()
        {
            // The frame ends itself from a Background-priority callback, so PushFrame returns only
            // after the dispatcher has run all higher-priority queued work, such as layout and
            // rendering.
            DispatcherFrame frame = new DispatcherFrame(true);
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background,
                new SendOrPostCallback(
                    delegate (object arg)
                    {
                        DispatcherFrame f = arg as DispatcherFrame;
                        f.Continue = false;
                    }), frame);
            Dispatcher.PushFrame(frame);
        }

        public void ShowReport(ReportViewerData data)
        {
            InstanceReportSource instanceReportSource = new InstanceReportSource();
            data.ReportInstance.DataSource = data.DataSet;
            instanceReportSource.ReportDocument = data.ReportInstance;

            instanceReportSource.Parameters.AddRange(data.ReportParameters
                .Select(x => new Parameter(x.Key, x.Value)));

            // Replaces any report the viewer showed before; RefreshReport below then renders it
            // with the new view and zoom modes.
            FormsReportViewer.ReportSource = instanceReportSource;

            FormsReportViewer.ViewMode = Telerik.ReportViewer.Wpf.ViewMode.PrintPreview;
            FormsReportViewer.ZoomMode = Telerik.ReportViewer.Wpf.ZoomMode.PageWidth;
            FormsReportViewer.RefreshReport();
        }
    }
}
