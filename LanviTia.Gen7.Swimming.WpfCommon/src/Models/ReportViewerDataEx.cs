/*
 * Report viewer data that passes a Telerik ObjectDataSource to its base and adds two print-scope
 * flags.
 */
using LanviTia.ReportingData;

namespace LanviTia.Gen7.Swimming.WpfCommon.Models;

public class ReportViewerDataEx : ReportViewerData
{
    public ReportViewerDataEx(Telerik.Reporting.ObjectDataSource dataSet) : base(dataSet)
    {
    }

    public bool PrintAllRaces { get; set; }

    public bool PrintEntireEvent { get; set; }
}
