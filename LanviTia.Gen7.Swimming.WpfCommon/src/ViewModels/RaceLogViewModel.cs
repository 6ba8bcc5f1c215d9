/*
 * Backs a race log view for one swim heat: it wraps the heat's log items in a sorted, filterable
 * collection view and exports them to a protected Excel worksheet. Callers set LogItems and then
 * SwimHeat. The property-changed handler reacts to SwimHeat by building the lane list and the
 * view, and reacts to each filter selection by switching that filter on and refreshing.
 * FilterLogItems is the view's predicate, reading the four selections and their on/off flags.
 * ExportToExcel writes every log item, not only the filtered ones, highlights rows matching
 * official finish times, saves to the desktop and can open the file.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Data;
using ClosedXML.Excel;
using LanviTia.CommonData.Enums;
using LanviTia.CommonData.Helpers;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using LanviTia.Gen7.Swimming.Common.Properties;
using LanviTia.WpfHelpers.Converters;
using LanviTia.WpfHelpers.Data;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Mvvm;
using Enums = LanviTia.Gen7.Swimming.Common.Enums;

namespace LanviTia.Gen7.Swimming.WpfCommon.ViewModels;

public class RaceLogViewModel : BindableBase
{
    private readonly IDialogService _dialogService;
    private readonly ILogger<RaceLogViewModel> _logger;

    private DelegateCommand? _exportToExcelCommand;
    /// <summary>
    /// Filter switches: a selected value below only narrows the view while its matching flag is
    /// true.
    /// </summary>
    private bool _isEventEndFilterOn;
    private bool _isEventTypeFilterOn;
    private bool _isLaneNumberFilterOn;
    private bool _isStateFilterOn;
    private List<int>? _laneNumbers;
    private ObservableCollection<RaceLogLineItem>? _logItems;
    private ListCollectionView? _logItemsView;
    private bool _openExcelAfterExport;
    private TimingEventEnd _selectedEventEnd;
    private TimingEventType _selectedEventType;
    private int _selectedLaneNumber;
    private InputState _selectedState;
    private SwimHeat? _swimHeat;
    private string? _title;
    /// <summary>
    /// The Selected* defaults are assigned before OnPropertyChanged is attached, so they do not
    /// switch any filter on and all four filters start off.
    /// </summary>
    public RaceLogViewModel(IDialogService dialogService, ILogger<RaceLogViewModel> logger)
    {
        _dialogService = dialogService;
        _logger = logger;

        Title = Resources.RaceLog;

        SelectedLaneNumber = 1;
        SelectedEventEnd = Enums.TimingEventEnd.Near;
        SelectedEventType = Enums.TimingEventType.Pad;
        SelectedState = Enums.InputState.Open;

        PropertyChanged += OnPropertyChanged;
    }

    /// <summary>
    /// Created on first access and reused afterwards.
    /// </summary>
    public DelegateCommand ExportToExcelCommand => _exportToExcelCommand ??= new DelegateCommand(ExportToExcel);

    public bool IsEventEndFilterOn
    {
        get => _isEventEndFilterOn;
        set => SetProperty(ref _isEventEndFilterOn, value);
    }

    public bool IsEventTypeFilterOn
    {
        get => _isEventTypeFilterOn;
        set => SetProperty(ref _isEventTypeFilterOn, value);
    }

    public bool IsLaneNumberFilterOn
    {
        get => _isLaneNumberFilterOn;
        set => SetProperty(ref _isLaneNumberFilterOn, value);
    }

    public bool IsStateFilterOn
    {
        get => _isStateFilterOn;
        set => SetProperty(ref _isStateFilterOn, value);
    }

    public List<int>? LaneNumbers
    {
        get => _laneNumbers;
        set => SetProperty(ref _laneNumbers, value);
    }

    public ObservableCollection<RaceLogLineItem>? LogItems
    {
        get => _logItems;
        set => SetProperty(ref _logItems, value);
    }

    public ListCollectionView? LogItemsView
    {
        get => _logItemsView;
        set => SetProperty(ref _logItemsView, value);
    }

    public bool OpenExcelAfterExport
    {
        get => _openExcelAfterExport;
        set => SetProperty(ref _openExcelAfterExport, value);
    }

    public TimingEventEnd SelectedEventEnd
    {
        get => _selectedEventEnd;
        set => SetProperty(ref _selectedEventEnd, value);
    }

    public TimingEventType SelectedEventType
    {
        get => _selectedEventType;
        set => SetProperty(ref _selectedEventType, value);
    }

    public int SelectedLaneNumber
    {
        get => _selectedLaneNumber;
        set => SetProperty(ref _selectedLaneNumber, value);
    }

    public InputState SelectedState
    {
        get => _selectedState;
        set => SetProperty(ref _selectedState, value);
    }

    public SwimHeat? SwimHeat
    {
        get => _swimHeat;
        set => SetProperty(ref _swimHeat, value);
    }

    public string? Title 
    {
        get => _title;
        set => SetProperty(ref _title, value);
    }

    private void ExportToExcel()
    {
        // Needs SwimHeat and LogItems already set, since both are dereferenced without null
        // checks.
        var wb = new XLWorkbook();
        var ws = wb.Worksheets.Add(Resources.RaceLog);
        var heading = $"{Resources.RaceLog} - {SwimHeat.SwimEvent.EventNumber}) {SwimHeat.DescriptionAndRound} - {Resources.Heat} {SwimHeat.HeatNumber} ({Resources.Race}# {SwimHeat.RaceNumber})";

        // Set headers
        ws.Cell(1, 1).Value = Resources.Time;
        ws.Cell(1, 2).Value = Resources.Lane;
        ws.Cell(1, 3).Value = Resources.End;
        ws.Cell(1, 4).Value = Resources.Type;
        ws.Cell(1, 5).Value = Resources.State;

        // Maps a lane number (the index) to the worksheet row to highlight for that lane; 0 means
        // no row, which cannot clash with real data because data starts at row 2.
        var rowsOfButtons = new int[20];
        var endDisplayer = new EnumDisplayer(typeof(Enums.TimingEventEnd));
        var typeDisplayer = new EnumDisplayer(typeof(Enums.TimingEventType));

        // Starts on the header row and is incremented before each write, so the first item lands
        // on row 2 and row ends as the last written row.
        var row = 1;
        foreach (var logItem in LogItems!)
        {
            row++;
            ws.Row(row).Cell(1).Style.Alignment.SetHorizontal(XLAlignmentHorizontalValues.Right);
            ws.Row(row).Cell(1).SetValue(TimeSpanFormatter.TimeSpanToString(logItem.TimeStamp, SwimHeat.TimingResolution));   // Keep Time
            ws.Row(row).Cell(2).Value = logItem.LaneNumber;   // Keep Lane
            ws.Row(row).Cell(3).Value = endDisplayer.Convert(logItem.End, null!, null!, null!)?.ToString() ?? string.Empty;   // Turn End into Off/Finish/Restart
            ws.Row(row).Cell(4).Value = typeDisplayer.Convert(logItem.EventType, null!, null!, null!)?.ToString() ?? string.Empty; // Turn Type into Band/Inband/Button
            ws.Row(row).Cell(5).Value = logItem.IsClosed ? Resources.Closed : Resources.Open;   // Make State Open/Closed

            // Now check for input that should be highlighted
            var time = ws.Row(row).Cell(1).Value.ToString(); // Time
            if (!int.TryParse(ws.Row(row).Cell(2).Value.ToString(), out var laneNumber)) // Lane
                continue;

            // Check if this is an out-of-the-ordinary input (which would be displayed if we queried an official, such as the starter, promoting this pad to the official finish time
            var lane = SwimHeat.Lanes.FirstOrDefault(r => r.LaneNumber == laneNumber);
            if (lane is null)
                continue;

            var type = ws.Row(row).Cell(4); // Type
            var state = ws.Row(row).Cell(5); // State
            // Stays empty when the lane has no official finish time.
            var officialTime = "";
            if (lane.OfficialFinishTime is not null)
                officialTime = TimeSpanFormatter.TimeSpanToString((TimeSpan)lane.OfficialFinishTime, SwimHeat.TimingResolution);
            // Example: lane 4 has a promoted backup time, official 31.25. A row for lane 4 reading
            // Closed at 31.25 whose type text starts with "Button" is marked. Without promotion
            // the type text must start with "Pad".
            var preferredType = "Pad";
            if (lane.IsPromotedBackupTime)
                preferredType = "Button";

            if (state.Value.ToString().Trim().Equals("Closed", StringComparison.OrdinalIgnoreCase) && officialTime == time) // Official for this lane
            {
                if (type.Value.ToString().Trim().StartsWith(preferredType, StringComparison.OrdinalIgnoreCase)) // Those 4 lines produce a match only on an input that should be highlighted
                    rowsOfButtons[laneNumber] = row;
            }
        }

        // The table spans the header row plus every data row written above.
        ws.Range(1, 1, row, 5).CreateTable();

        // Highlight the rows that have promoted backup inputs
        for (var i = 0; i < rowsOfButtons.Length; i++)
        {
            var whichRowToChange = rowsOfButtons[i];
            if (whichRowToChange == 0)
                continue;

            // Only cells with content get the yellow fill and bold font.
            foreach (var cell in ws.Row(whichRowToChange).CellsUsed())
            {
                cell.Style.Fill.BackgroundColor = XLColor.Yellow;
                cell.Style.Font.SetBold();
            }
        }

        // Set printing details
        ws.PageSetup.Margins.Top = .75;
        ws.PageSetup.Margins.Bottom = .75;
        ws.PageSetup.Margins.Left = .70;
        ws.PageSetup.Margins.Right = .70;
        ws.PageSetup.Margins.Header = .30;
        ws.PageSetup.Margins.Footer = .30;
        ws.PageSetup.Header.Center.AddText(heading);
        ws.PageSetup.Footer.Center.AddText($"{Resources.StartTime}: {SwimHeat.StartTime}");

        // Locks the worksheet so its cells cannot be edited in Excel without the password.
        ws.Protect("123cts");

        // Save the Spreadsheet
        var nicerFileName = heading + ".xlsx";
        var fileName = StringHelpers.MakeValidFileName(nicerFileName);
        var fullLocation = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), fileName);
        wb.SaveAs(fullLocation);

        // Opening happens only after the save completes, so the launched application reads the
        // finished file.
        if (OpenExcelAfterExport)
            StartExcel(fullLocation);
    }

    /// <summary>
    /// Each enabled filter must match (a logical AND); with no filter on, every item passes.
    /// Example: lane filter on with lane 3 and end filter on with Near: a lane 3 item at the far
    /// end is hidden, and so is a lane 5 item at the near end. Objects that are not RaceLogLineItem
    /// are rejected.
    /// </summary>
    private bool FilterLogItems(object obj)
    {
        if (obj is not RaceLogLineItem item)
            return false;
        
        var laneNumberIsOkay = item.LaneNumber == SelectedLaneNumber;
        var endIsOkay = item.End == SelectedEventEnd;
        var typeIsOkay = item.EventType == SelectedEventType;

        var matches = true;

        if (IsLaneNumberFilterOn)
            matches &= laneNumberIsOkay;

        if (IsEventEndFilterOn)
            matches &= endIsOkay;

        if (IsEventTypeFilterOn)
            matches &= typeIsOkay;

        if (IsStateFilterOn)
        {
            // Open keeps items that are not closed, Closed keeps closed ones; any other value
            // throws.
            var stateIsOkay = SelectedState switch
            {
                Enums.InputState.Open => item.IsClosed is false,
                Enums.InputState.Closed => item.IsClosed,
                _ => throw new ArgumentOutOfRangeException()
            };

            matches &= stateIsOkay;
        }

        return matches;
    }

    private void OnPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        switch (e.PropertyName)
        {
            case nameof(SwimHeat):
            {
                if (SwimHeat is not null)
                {
                    Title = Resources.RaceLog + " - " +  SwimHeat.DescriptionAndRound;

                    // The view is built only when the log already has items, which is why LogItems
                    // must be set before SwimHeat.
                    if (LogItems?.Any() ?? false)
                    {
                        var minVal = 1;
                        var range = LogItems?.DefaultIfEmpty(new RaceLogLineItem{LaneNumber = 8});

                        // Lane choices run from 1 to the highest lane number in the log; e.g. a
                        // highest lane of 6 gives 1 to 6. The fallback of 8 applies only to an
                        // empty or null sequence.
                        LaneNumbers = Enumerable.Range(minVal, range?.Max(i => i?.LaneNumber ?? 8) ?? 8).ToList();
                        LogItemsView = new ListCollectionView(LogItems);
                    }

                    // With no view there is nothing to sort or filter.
                    if (LogItemsView is null)
                        break;

                    // Log entries are shown in time order.
                    LogItemsView.SortDescriptions.Add(new SortDescription(nameof(RaceLogLineItem.TimeStamp), ListSortDirection.Ascending));

                    // Attaching the predicate makes the view apply FilterLogItems immediately and
                    // on every Refresh.
                    LogItemsView.Filter += FilterLogItems;
                }
                else
                {
                    // Without a heat, the title is reset, lanes default to 1 through 8, and the
                    // view is dropped.
                    Title = Resources.RaceLog;
                    LaneNumbers = Enumerable.Range(1,8).ToList();
                    LogItemsView = null;
                }
                break;
            }
            case nameof(IsLaneNumberFilterOn):
            case nameof(IsEventEndFilterOn):
            case nameof(IsEventTypeFilterOn):
            case nameof(IsStateFilterOn):
                // These refreshes apply only once LogItemsView exists, i.e. SwimHeat set with log items.
                LogItemsView?.Refresh();
                break;
            // Picking a value switches its filter on; that assignment raises its own change and
            // refresh through the case above, then the view is refreshed again here.
            case nameof(SelectedLaneNumber):
                IsLaneNumberFilterOn = true;
                LogItemsView?.Refresh();
                break;

            case nameof(SelectedEventEnd):
                IsEventEndFilterOn = true;
                LogItemsView?.Refresh();
                break;

            case nameof(SelectedEventType):
                IsEventTypeFilterOn = true;
                LogItemsView?.Refresh();
                break;

            case nameof(SelectedState):
                IsStateFilterOn = true;
                LogItemsView?.Refresh();
                break;
        }
    }

    /// <summary>
    /// UseShellExecute opens the file with the shell's associated application rather than launching
    /// a named program. Any exception is logged as a warning and not rethrown, so a failed launch
    /// leaves the saved file in place.
    /// </summary>
    private void StartExcel(string fileName)
    {
        try
        {
            var info = new ProcessStartInfo(fileName)
            {
                UseShellExecute = true
            };

            Process.Start(info);
        }
        catch
        {
            _logger.LogWarning("Unable to start Excel");
        }
    }
}
