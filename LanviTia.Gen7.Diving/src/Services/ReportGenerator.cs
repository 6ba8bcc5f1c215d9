/*
 * Turns a print or export request for the current diving event into output. GenerateReport handles
 * the exports first and returns: an Excel roster written through a save dialog, or a World
 * Aquatics XML file built from the meet. Otherwise a Prep method builds a ReportViewerData from a
 * list data source and a Telerik report unpacked from an embedded .trdp resource, and the result
 * is shown in a report dialog. CurrentMeet and CurrentEvent are the shared state: every path that
 * reads them first calls UpdateCurrentMeetAndEvent, which reloads both from the repository by the
 * current ids. AddJudgeLabels and AddReportParameters then add the string parameters that the
 * report layouts consume.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using ClosedXML.Excel;
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Events;
using LanviTia.Gen7.Diving.Common.Helpers;
using LanviTia.Gen7.Diving.Common.Interfaces;
using LanviTia.Gen7.Diving.Common.Models;
using LanviTia.Gen7.Diving.DataAccess;
using LanviTia.Gen7.Diving.DataAccess.Helpers;
using LanviTia.Gen7.Diving.ViewModels;
using LanviTia.ReportingData;
using LanviTia.WpfHelpers.Data;
using MoreLinq;
using Prism.Ioc;
using Telerik.Reporting;

namespace LanviTia.Gen7.Diving.Services;

public class ReportGenerator
{
    private readonly IContainerProvider _containerProvider;
    private readonly IDialogService _dialogService;
    private readonly IFileDialogService _fileDialogService;

    public ReportGenerator(IContainerProvider containerProvider, IDialogService dialogService,
        IFileDialogService fileDialogService)
    {
        _containerProvider = containerProvider;
        _dialogService = dialogService;
        _fileDialogService = fileDialogService;
    }

    /// <summary>
    /// Set by UpdateCurrentMeetAndEvent at the start of each export or Prep method; the other
    /// members read it only after that call.
    /// </summary>
    private DivingEvent? CurrentEvent { get; set; }
    private DivingMeet? CurrentMeet { get; set; }

    /// <summary>
    /// Adds one JnLabel parameter for each slot up to JudgePattern.MaxJudges. Slots past
    /// NumberOfJudges get an empty label, non-synchro events get J1, J2 and so on, and synchro
    /// events get a letter from JudgeTypeString plus a number that restarts at 1 at the first
    /// synchronization judge. For example, with 11 judges where slots 0 to 5 are execution and
    /// slots 6 to 10 are synchronization, the labels are E1 to E6, then S1 to S5. The loop reads
    /// judgeTypes for every slot, unused ones included, so the pattern must hold at least MaxJudges
    /// judge types.
    /// </summary>
    private void AddJudgeLabels(ReportViewerData rvData, JudgePattern judgePattern, bool isSynchro)
    {
        // Ordering by Number makes the list index match the judge slot, which the labels below
        // depend on.
        var judgeTypes = judgePattern.JudgeTypes.OrderBy(jt => jt.Number).ToList();
        var foundSynchroJudges = false;
        var judgeNumberOffset = 0;
        for (var judgeIndex = 0; judgeIndex < JudgePattern.MaxJudges; judgeIndex++)
        {
            if (!foundSynchroJudges && judgeTypes[judgeIndex].JudgeType == JudgeType.Synchronization)
            {
                foundSynchroJudges = true;
                // The offset is set only once, so the first synchronization judge gets number 1
                // and every later slot, whatever its type, counts on from there.
                judgeNumberOffset = judgeIndex - 1;
            }

            if (judgeIndex + 1 > judgePattern.NumberOfJudges)
            {
                rvData.ReportParameters.Add($"J{judgeIndex + 1}Label", string.Empty);
            }
            else
            {
                if (isSynchro)
                    rvData.ReportParameters.Add($"J{judgeIndex + 1}Label",
                        $"{JudgeTypeString(judgeTypes[judgeIndex])}{(foundSynchroJudges ? judgeIndex - judgeNumberOffset : judgeIndex + 1)}");
                else
                    rvData.ReportParameters.Add($"J{judgeIndex + 1}Label", $"J{judgeIndex + 1}");
            }
        }
    }

    /// <summary>
    /// Stamps each viewer report with the product name and the file version of the running
    /// assembly, using the major, minor and build parts and leaving out the revision.
    /// </summary>
    private static void AddReportParameters(ReportViewerData rvData)
    {
        //report parameters
        var assemblyVersion =
            FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
        var versionString = $"v{assemblyVersion.FileMajorPart}.{assemblyVersion.FileMinorPart}.{assemblyVersion.FileBuildPart}";
        rvData.ReportParameters.Add("VersionString", "Gen7 Diving " + versionString);
    }

    /// <summary>
    /// Writes every dive of the current event to a workbook with one sheet: a header row, one row
    /// per dive, then number formats. The workbook is saved only if the user picks a file.
    /// </summary>
    private void ExportToExcel(IFileDialogService fileDialogService)
    {
        UpdateCurrentMeetAndEvent(_containerProvider);
            
        var wb = new XLWorkbook();
        // 31 characters is the Excel limit for a worksheet name; Trim removes any surrounding
        // spaces before the sheet is added.
        var wsName = CurrentEvent.ShortTitle.ExactPad(31).Trim();
        var ws = wb.Worksheets.Add(wsName);
        var colIndex = 1;
        var startRowNumber = 1;
        // Dives are ranked by their diver's total score, highest first, then by round, so the
        // dives of divers with equal totals end up interleaved by round.
        var rosterList = CurrentEvent.Divers.SelectMany(diver => diver.Dives)
            .OrderByDescending(dive => dive.Diver.TotalScore).ThenBy(dive => dive.Order)
            .ToList();

        ws.Row(startRowNumber).Cell(colIndex++).Value = "Order";
        ws.Row(startRowNumber).Cell(colIndex++).Value = "Name";
        ws.Row(startRowNumber).Cell(colIndex++).Value = "Round";
        ws.Row(startRowNumber).Cell(colIndex++).Value = "Dive#";
        ws.Row(startRowNumber).Cell(colIndex++).Value = "DD";
        // One column is written per judge in the pattern, so the header width follows
        // NumberOfJudges.
        for (var i = 1; i <= CurrentEvent.JudgePattern.NumberOfJudges; i++)
            ws.Row(startRowNumber).Cell(colIndex++).Value = $"J{i}";
        ws.Row(startRowNumber).Cell(colIndex++).Value = "Score";
        ws.Row(startRowNumber).Cell(colIndex++).Value = "Status";

        startRowNumber++;
        foreach (var dive in rosterList)
        {
            colIndex = 1;
            ws.Row(startRowNumber).Cell(colIndex++).Value = dive.Diver.Order;
            ws.Row(startRowNumber).Cell(colIndex++).Value = dive.Diver.DisplayName;
            ws.Row(startRowNumber).Cell(colIndex++).Value = dive.Order;
            ws.Row(startRowNumber).Cell(colIndex++).Value = dive.DiveNumber;
            ws.Row(startRowNumber).Cell(colIndex++).Value = dive.DegreeOfDifficulty;
            // Awards fill consecutive cells, so the Score and Status cells line up with their
            // headers only when FilteredAwards has exactly NumberOfJudges entries.
            foreach (var j in dive.FilteredAwards)
                ws.Row(startRowNumber).Cell(colIndex++).Value = j.Award;
            ws.Row(startRowNumber).Cell(colIndex++).Value = dive.Score;
            // Complete dives leave Status blank; any other status is written as its enum name.
            ws.Row(startRowNumber).Cell(colIndex++).Value = dive.DiveStatus != DiveStatus.Complete
                ? dive.DiveStatus.ToString()
                : string.Empty;
            startRowNumber++;
        }

        //formatting the column
        colIndex = 1;
        // These steps skip Order, Name, Round and Dive#, so formatting starts at DD in column 5.
        // With five judges, for example, DD is column 5, J1 to J5 are columns 6 to 10, and Score
        // is column 11 with two decimals.
        colIndex++;
        colIndex++;
        colIndex++;
        colIndex++;
        ws.Column(colIndex++).Style.NumberFormat.Format = "0.0";
        for (var i = 1; i <= CurrentEvent.JudgePattern.NumberOfJudges; i++)
            ws.Column(colIndex++).Style.NumberFormat.Format = "0.0";
        ws.Column(colIndex++).Style.NumberFormat.Format = "0.00";

        // Sizing runs after the values and formats are set, so the widths fit the formatted text.
        ws.Columns().ForEach(c => { c.AdjustToContents(); });

        //save
        var excelType = new FileType("Excel Workbook (*.xlsx)", ".xlsx");

        var result = fileDialogService.ShowSaveFileDialog(Application.Current.MainWindow,
            new[] { excelType }, excelType,
            $"Detailed Results - {CurrentEvent}.xlsx");

        // If the dialog result is not valid, the workbook is dropped and nothing is written.
        if (result.IsValid) wb.SaveAs(result.FileName);
    }

    private void ExportWorldAquaticsXml(IContainerProvider containerProvider)
    {
        UpdateCurrentMeetAndEvent(containerProvider);
        // The meet passed here was reloaded just above, so the export works from the stored state.
        WorldAquaticsExportGenerator.GenerateWorldAquaticsExport(containerProvider, CurrentMeet);
    }

    /// <summary>
    /// Exports return before any viewer work. A viewer report gets its data from the matching Prep
    /// method, then the version parameter, then a dialog sized to 80 percent of the main window
    /// height.
    /// </summary>
    public async Task GenerateReport(PrintReportArgs args)
    {
        var isExport = args.IsExport;
        var reportType = args.ReportType;
        var sortByOrder = args.SortByOrder;
        var withResults = args.WithResults;

        // Report types that this switch does not list fall through and return with no output and
        // no error.
        if (isExport)
        {
            switch (reportType)
            {
                case ReportType.RosterExcel:
                    ExportToExcel(_fileDialogService);
                    break;
                case ReportType.WorldAquaticsXml:
                    ExportWorldAquaticsXml(_containerProvider);
                    break;
            }

            return;
        }

        ReportViewerData? rvData;
        switch (reportType)
        {
            case ReportType.StartList:
                rvData = PrepStartList();
                break;
            case ReportType.Results:
                rvData = PrepResults(sortByOrder);
                break;
            case ReportType.DetailedResults:
                rvData = PrepDetailedResults(sortByOrder);
                break;
            case ReportType.DetailedStartList:
                rvData = PrepDetailedStartList();
                break;
            case ReportType.AnnouncersList:
                rvData = PrepAnnouncersList();
                break;
            case ReportType.DiveSheets:
                rvData = PrepDiveSheets(withResults);
                break;
            case ReportType.JudgesEval:
                rvData = PrepJudgesEval();
                break;
            case ReportType.BroadcastGrid:
                rvData = PrepBroadcastGrid();
                break;
            case ReportType.EvaluatorsList:
                rvData = PrepEvaluatorsList();
                break;
            default:
                rvData = null;
                break;
        }

        // A null here, from an unmatched report type or from a Prep method that returns null,
        // shows an error dialog and stops before the view model is resolved.
        if (rvData is null)
        {
            await _dialogService.ShowErrorAsync("Invalid Report Selected");
            return;
        }

        AddReportParameters(rvData);

        var vm = _containerProvider.Resolve<ShowReportViewModel>();
        vm.Height = (int)(Application.Current.MainWindow.Height * 0.8);
        vm.ReportViewerData = rvData;
        vm.Title = rvData.ReportName;
        // The dialog task is discarded, so this method completes once the dialog has started, not
        // when it closes.
        _ = _dialogService.ShowDialogFromViewModelAsync(vm);
    }

    /// <summary>
    /// The resource name is built inside the Reports folder of the reporting assembly: "Results"
    /// maps to LanviTia.Gen7.Diving.Reporting.Reports.Results.trdp. GetManifestResourceStream
    /// returns null when no resource has that name.
    /// </summary>
    private static Stream GetReportStream(string reportName)
    {
        return typeof(LanviTia.Gen7.Diving.Reporting.Reporting).Assembly
            .GetManifestResourceStream("LanviTia.Gen7.Diving.Reporting.Reports." + reportName + ".trdp");
    }

    /// <summary>
    /// Execution maps to E, synchronization to S, and every other judge type to J.
    /// </summary>
    private static string JudgeTypeString(JudgeNumberAndType jnt)
    {
        return jnt.JudgeType switch
        {
            JudgeType.Execution => "E",
            JudgeType.Synchronization => "S",
            _ => "J"
        };
    }

    private ReportViewerData PrepAnnouncersList()
    {
        UpdateCurrentMeetAndEvent(_containerProvider);
        var data = new ObjectDataSource();
        // ToList fixes the rows at this moment, so the report binds to a materialized list; the
        // other Prep methods build their data the same way.
        data.DataSource = ReportDataHelper.GetStartListData(CurrentEvent).ToList();
        var reportName = $"Announcer's List {CurrentEvent}";
        var rvData = new ReportViewerData(data) { ReportName = reportName };
        // The using declaration keeps the stream open until the method returns, after
        // UnpackageDocument has read it.
        using var reportStream = GetReportStream("AnnouncersList");
        var reportInstance = new ReportPackager();

        rvData.ReportInstance = (Report)reportInstance.UnpackageDocument(reportStream);
        return rvData;
    }

    private ReportViewerData? PrepBroadcastGrid()
    {
        return null;
    }

    private ReportViewerData PrepDetailedResults(bool sortByOrder)
    {
        UpdateCurrentMeetAndEvent(_containerProvider);
        var data = new ObjectDataSource();
        data.DataSource = ReportDataHelper.GetResults(CurrentEvent).ToList();
        var reportName = $"Detailed Results {CurrentEvent}";
        var rvData = new ReportViewerData(data) { ReportName = reportName };
        using (var reportStream = GetReportStream("DetailedResults_Unified"))
        {
            var reportInstance = new ReportPackager();

            rvData.ReportInstance = (Report)reportInstance.UnpackageDocument(reportStream);
        }

        // Parameters are passed as strings, so booleans arrive as True or False and the judge
        // count as its decimal text.
        rvData.ReportParameters.Add("SortByOrder", sortByOrder.ToString());
        rvData.ReportParameters.Add("IsSynchro", CurrentEvent.IsSynchro.ToString());
        rvData.ReportParameters.Add("JudgeCount", CurrentEvent.JudgePattern.NumberOfJudges.ToString());

        // For a combined event with sub-events, synchro judge labels are used when any sub-event
        // is synchro; otherwise the event's own flag decides. The IsSynchro parameter above still
        // carries only the event's own flag.
        var synchroJudges = CurrentEvent.EventType == EventType.Combined && CurrentEvent.SubEventCount > 0
            ? CurrentEvent.SubEvents.Any(se => se.IsSynchro)
            : CurrentEvent.IsSynchro;
        AddJudgeLabels(rvData, CurrentEvent.JudgePattern, synchroJudges);
        return rvData;
    }

    private ReportViewerData PrepDetailedStartList()
    {
        UpdateCurrentMeetAndEvent(_containerProvider);
        var data = new ObjectDataSource();
        data.DataSource = ReportDataHelper.GetStartListData(CurrentEvent).ToList();
        var reportName = $"Detailed Start List {CurrentEvent}";
        var rvData = new ReportViewerData(data) { ReportName = reportName };
        using var reportStream = GetReportStream("DetailedStartList");
        var reportInstance = new ReportPackager();

        rvData.ReportInstance = (Report)reportInstance.UnpackageDocument(reportStream);
        return rvData;
    }

    private ReportViewerData PrepDiveSheets(bool withResults)
    {
        UpdateCurrentMeetAndEvent(_containerProvider);
        var data = new ObjectDataSource();
        data.DataSource = ReportDataHelper.GetResults(CurrentEvent).ToList();
        var reportName = $"Dive Sheets {CurrentEvent}";
        var rvData = new ReportViewerData(data) { ReportName = reportName };
        // Text-judge layouts apply when the event itself, or any tandem sub-event, uses a
        // NFHS (text-judge) event type, six or eleven dives.
        var textJudgesEvent = CurrentEvent.EventType == EventType.Combined && CurrentEvent.SubEventCount > 0
            ? CurrentEvent.SubEvents.Any(se => se.EventType is EventType.NfhsElevenDive or EventType.NfhsSixDive)
            : CurrentEvent.EventType is EventType.NfhsElevenDive or EventType.NfhsSixDive;
        // This follows the same rule as the detailed results. For non-text events it also chooses
        // the synchro sheet below.
        var synchroJudges = CurrentEvent.EventType == EventType.Combined && CurrentEvent.SubEventCount > 0
            ? CurrentEvent.SubEvents.Any(se => se.IsSynchro)
            : CurrentEvent.IsSynchro;

        Stream reportStream;
        if (textJudgesEvent)
        {
            // Events with an eleven-dive (PlatformTarget) element use the NFHS11 sheet, whether the
            // element is a tandem sub-event or the event itself. Other text events use NFHS6.
            if (CurrentEvent.EventType == EventType.Combined && CurrentEvent.SubEventCount > 0
                                                           && CurrentEvent.SubEvents.Any(se =>
                                                               se.EventType == EventType.NfhsElevenDive))
            {
                //if the event is Tandem Diving and has a Target
                reportStream = GetReportStream("DiveSheets_NFHS11");
            }
            else if (CurrentEvent.EventType == EventType.NfhsElevenDive)
            {
                //if the event is Target Diving
                reportStream = GetReportStream("DiveSheets_NFHS11");
            }
            else
            {
                reportStream = GetReportStream("DiveSheets_NFHS6");
            }
        }
        else
        {
            // Non-text events choose between the synchro and the standard sheet using the same
            // decision that drives the judge labels.
            reportStream = GetReportStream(synchroJudges ? "DiveSheets_Sync" : "DiveSheets");
        }

        var reportInstance = new ReportPackager();

        rvData.ReportInstance = (Report)reportInstance.UnpackageDocument(reportStream);
        // The stream is opened in several branches, so it is disposed explicitly here once the
        // document has been unpackaged (null when the report package is not present).
        reportStream?.Dispose();

        // The withResults flag goes through as a string parameter, and the labels use the synchro
        // decision that chose the layout.
        rvData.ReportParameters.Add("WithResults", withResults.ToString());
        AddJudgeLabels(rvData, CurrentEvent.JudgePattern, synchroJudges);
        return rvData;
    }

    private ReportViewerData? PrepEvaluatorsList()
    {
        return null;
    }

    private ReportViewerData? PrepJudgesEval()
    {
        return null;
    }

    private ReportViewerData PrepResults(bool sortByOrder)
    {
        UpdateCurrentMeetAndEvent(_containerProvider);
        var data = new ObjectDataSource();
        data.DataSource = ReportDataHelper.GetResults(CurrentEvent).ToList();
        var reportName = $"Results {CurrentEvent}";
        var rvData = new ReportViewerData(data) { ReportName = reportName };
        using var reportStream = GetReportStream("Results");
        var reportInstance = new ReportPackager();

        rvData.ReportInstance = (Report)reportInstance.UnpackageDocument(reportStream);
        // Only the sort flag is added here; this report gets no judge labels.
        rvData.ReportParameters.Add("SortByOrder", sortByOrder.ToString());
        return rvData;
    }

    private ReportViewerData PrepStartList()
    {
        UpdateCurrentMeetAndEvent(_containerProvider);
        var data = new ObjectDataSource();
        data.DataSource = ReportDataHelper.GetStartListData(CurrentEvent).ToList();
        var reportName = $"Start List {CurrentEvent}";
        var rvData = new ReportViewerData(data) { ReportName = reportName };
        using var reportStream = GetReportStream("StartList");
        var reportInstance = new ReportPackager();

        rvData.ReportInstance = (Report)reportInstance.UnpackageDocument(reportStream);
        return rvData;
    }

    /// <summary>
    /// Loads the meet and the event whose ids DataAccessHelpers holds as current; each include path
    /// names related data loaded along with the entity. The repository is resolved for this call
    /// only and is disposed when the method returns.
    /// </summary>
    private void UpdateCurrentMeetAndEvent(IContainerProvider containerProvider)
    {
        using var genericRepository = containerProvider.Resolve<IGenericRepository<DivingContext>>();
        CurrentMeet = genericRepository.GetSingle<DivingMeet>(
            m => m.Id == DataAccessHelpers.CurrentMeetId, "EventsDb.JudgePattern");

        // The event's paths load divers with their dives and awards, the judge types used for
        // labels, athletes and synchro partners with their teams, the officials, and the
        // sub-events, which the exports and Prep methods all read.
        CurrentEvent = genericRepository.GetSingle<DivingEvent>(
            m => m.Id == DataAccessHelpers.CurrentEventId, "DiversDb.DivesDb.AwardsDb", "JudgePattern.JudgeTypes",
            "DiversDb.Athlete.Team", "DiversDb.SynchroAthlete.Team", "Referee", "AsstReferee", "PanelJudges",
            "SubEvents");
    }
}
