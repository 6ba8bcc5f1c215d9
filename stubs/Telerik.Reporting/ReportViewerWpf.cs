// Stand-in for Telerik.ReportViewer.Wpf (Telerik Reporting's WPF viewer, not served): the viewer
// control with its report source and view settings; it displays nothing.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Telerik.Reporting;

[assembly: XmlnsDefinition("http://schemas.telerik.com/wpf", "Telerik.ReportViewer.Wpf")]

namespace Telerik.ReportViewer.Wpf
{
    public enum ViewMode
    {
        Interactive,
        PrintPreview
    }

    public enum ZoomMode
    {
        FullPage,
        PageWidth,
        Percentage
    }

    public class ReportViewer : Control
    {
        public ReportSource ReportSource { get; set; }
        public ViewMode ViewMode { get; set; }
        public ZoomMode ZoomMode { get; set; }

        public void RefreshReport()
        {
        }
    }
}
