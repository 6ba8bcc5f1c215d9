namespace LanviTia.Gen7.Diving.Reporting;

/// <summary>
/// The place of the report layouts: ReportGenerator reads the Telerik report packages (.trdp) as
/// resources "LanviTia.Gen7.Diving.Reporting.Reports.&lt;name&gt;.trdp" of this class's assembly.
/// The packages are not part of the repository, so a report gets an empty layout (the renderer
/// stand-in draws nothing anyway); its data (ReportDataHelper) is complete.
/// </summary>
public class Reporting
{
}
