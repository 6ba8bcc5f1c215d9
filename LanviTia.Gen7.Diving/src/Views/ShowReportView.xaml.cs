/*
 * Code-behind that passes the report data from its ShowReportViewModel to the report control once
 * the view has loaded.
 */
using System.Windows;
using System.Windows.Controls;
using LanviTia.Gen7.Diving.ViewModels;

namespace LanviTia.Gen7.Diving.Views;

/// <summary>
///    Interaction logic for ShowReportView.xaml
/// </summary>
public partial class ShowReportView : UserControl
{
    public ShowReportView()
    {
        InitializeComponent();
    }

    private void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
        // When DataContext is not a ShowReportViewModel, the ?. yields null, and null is passed on
        // to ShowReport.
        ReportViewControl.ShowReport((DataContext as ShowReportViewModel)?.ReportViewerData);
    }
}
