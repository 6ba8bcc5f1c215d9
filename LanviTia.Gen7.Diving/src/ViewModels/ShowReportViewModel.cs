/*
 * Backs a report preview dialog that exports the shown report to a PDF file or prints it, then
 * closes the dialog through Ok. The printer choice is shared state: AvailablePrinters always
 * starts with the system-default label, and OnPropertyChanged keeps UseDefaultPrinter true exactly
 * when SelectedPrinter equals that first entry. The constructor reads the saved printer from the
 * diving settings, fills the list, then applies the saved name. Export and print both start work
 * on a background task without awaiting it, so the dialog closes while the work continues.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using LanviTia.Gen7.Diving.Common.Helpers;
using LanviTia.Gen7.Diving.Common.Models;
using LanviTia.Gen7.Diving.Common.Properties;
using LanviTia.Gen7.Diving.Common.Settings;
using LanviTia.Gen7.Diving.DataAccess.Helpers;
using LanviTia.ReportingData;
using LanviTia.WpfHelpers.BaseClasses;
using LanviTia.WpfHelpers.Data;
using LanviTia.WpfHelpers.Data.Commands;
using LanviTia.WpfHelpers.Helpers;
using LanviTia.WpfReporting;
using Microsoft.Extensions.Logging;
using Prism.Ioc;

namespace LanviTia.Gen7.Diving.ViewModels;

public class ShowReportViewModel : ConfirmationViewModelBase
{
    #region Constructors

    public ShowReportViewModel(IContainerProvider containerProvider,
                               IExecute execute,
                               IDialogService dialogService,
                               ILogger<ShowReportViewModel> logger,
                               IFileDialogService fileDialogService)
    {
        _containerProvider = containerProvider;
        _execute = execute;
        _dialogService = dialogService;
        _logger = logger;
        _fileDialogService = fileDialogService;
        _settings = _containerProvider.GetDivingSettings();
        PropertyChanged += OnPropertyChanged;
        // The saved value "default" stands for the system default printer; any other value is
        // taken as a printer name.
        UseDefaultPrinter = _settings.SelectedPrinter == "default";
        FindAvailablePrinters();

        // A saved name is applied only after the list is filled, because assigning SelectedPrinter
        // runs OnPropertyChanged, which compares against AvailablePrinters[0].
        if (!UseDefaultPrinter)
        {
            SelectedPrinter = _settings.SelectedPrinter;
        }
    }

    #endregion

    #region Methods

    public void Close()
    {
        Ok();
    }

    private void ExportToPdf()
    {
        // A report named X gets the default file name X.pdf, placed on the user's desktop unless a
        // save dialog picks another path.
        var fileName = $"{ReportViewerData.ReportName.MakeValidFileName()}.pdf";
        var fileType = new FileType("PDF Files", ".pdf");
        var folder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
        var combinedPath = Path.Combine(folder, fileName);
        if (_fileDialogService is not null)
        {
            var response = _fileDialogService.ShowSaveFileDialog(ownerViewModel: null,
                                                                 enumerableFilters: new[] {fileType},
                                                                 defaultFilter: fileType,
                                                                 defaultFileName: fileName);
            // A cancelled or invalid dialog result leaves the dialog open and exports nothing,
            // since Ok is only reached on the valid path.
            if (response.IsValid)
            {
                combinedPath = response.FileName;
                // The export runs on a thread-pool task started from the UI thread and is not
                // awaited, so Ok closes the dialog immediately.
                _ = _execute.OnUIThreadAsync(() => Task.Run(() => ExportPdfFile(combinedPath)));

                Ok();
                return;
            }
        }
        else
        {
            // With no file dialog service the file is written straight to the desktop path built
            // above.
            _ = _execute.OnUIThreadAsync(() => Task.Run(() => ExportPdfFile(combinedPath)));

            Ok();
        }
    }

    /// <summary>
    /// Failures are logged and shown to the user instead of rethrown, because nothing awaits the
    /// task that runs this method.
    /// </summary>
    private void ExportPdfFile(string path)
    {
        try
        {
            ReportExporter.ExportToPdf(ReportViewerData,
                                       path,
                                       ReportingData.PaperSizes.Letter);
        }
        catch (Exception exception)
        {
            _logger.LogError(exception,
                             "Error while exporting to PDF");
            _dialogService.ShowMessageAsync(exception.Message);
        }
    }

    private void FindAvailablePrinters()
    {
        // The handler is detached while the list is rebuilt and the selection is set, so the
        // selection handler does not run during the refresh.
        PropertyChanged -= OnPropertyChanged;
        AvailablePrinters.Clear();
        // The localized default-printer label always sits at index 0; OnPropertyChanged and Print
        // rely on that position.
        AvailablePrinters.Add(Resources.SystemDefaultPrinter);
        AvailablePrinters.AddRange(PrinterSettings.InstalledPrinters.Cast<string>()
                                                  .Select(p => p.ToString()));

        if (UseDefaultPrinter)
        {
            SelectedPrinter = AvailablePrinters[0];
        }

        PropertyChanged += OnPropertyChanged;
    }

    private void OnPropertyChanged(object? sender,
                                   System.ComponentModel.PropertyChangedEventArgs args)
    {
        if (args.PropertyName == nameof(SelectedPrinter))
        {
            // For example, choosing the first entry sets UseDefaultPrinter to true, and choosing
            // an installed printer sets it to false.
            UseDefaultPrinter = SelectedPrinter == AvailablePrinters[0];
        }
    }

    private void Print()
    {
        // A null name is passed when the default is in use, because the label at index 0 is not
        // the name of an installed printer.
        string? printerName = null;
        if (!UseDefaultPrinter)
        {
            printerName = SelectedPrinter;
        }

        Execute execute = new();
        _ = execute.OnUIThreadAsync(() => Task.Run(() =>
                                                   {
                                                       try
                                                       {
                                                           ReportExporter.PrintDirectly(ReportViewerData,
                                                                                        printerName);
                                                       }
                                                       catch (System.ComponentModel.Win32Exception exception)
                                                       {
                                                           _logger.LogError(exception,
                                                                            "Error while printing");
                                                           _dialogService.ShowMessageAsync(Resources.ErrorOccurredWhilePrinting);
                                                       }
                                                   }));

        // The dialog closes right after printing starts, without waiting for the print task to
        // finish.
        Ok();
    }

    #endregion

    #region Fields

    private readonly IContainerProvider _containerProvider;
    private readonly IDialogService _dialogService;
    private readonly IExecute _execute;
    private readonly IFileDialogService _fileDialogService;
    private readonly ILogger<ShowReportViewModel> _logger;
    private readonly DivingSettings _settings;
    private ObservableCollection<string>? _availablePrinters;
    private DebouncedDelegateCommand? _exportToPdfCommand;
    private DebouncedDelegateCommand? _findAvailablePrintersCommand;
    private int _height;
    private DebouncedDelegateCommand? _printCommand;
    private ReportViewerData _reportViewerData;
    private string _selectedPrinter;
    private bool _useDefaultPrinter;
    private int _width;

    #endregion

    #region Properties

    /// <summary>
    /// Created empty on first read, so the constructor can fill it before anything assigns it.
    /// </summary>
    public ObservableCollection<string> AvailablePrinters
    {
        get => _availablePrinters ??= new ObservableCollection<string>();
        set => SetProperty(ref _availablePrinters,
                           value);
    }

    /// <summary>
    /// Each command is created on first access and the same instance is returned afterwards.
    /// </summary>
    public DebouncedDelegateCommand ExportToPdfCommand => _exportToPdfCommand ??= new DebouncedDelegateCommand(ExportToPdf);

    /// <summary>
    /// Lets the view refresh the list, for example after a printer is installed while the dialog is
    /// open.
    /// </summary>
    public DebouncedDelegateCommand FindAvailablePrintersCommand => _findAvailablePrintersCommand ??= new DebouncedDelegateCommand(FindAvailablePrinters);

    public int Height
    {
        get => _height;
        set => SetProperty(ref _height,
                           value);
    }

    public DebouncedDelegateCommand PrintCommand => _printCommand ??= new DebouncedDelegateCommand(Print);

    public ReportViewerData ReportViewerData
    {
        get => _reportViewerData;
        set => SetProperty(ref _reportViewerData,
                           value);
    }

    /// <summary>
    /// Setting this raises PropertyChanged, which drives the UseDefaultPrinter update in
    /// OnPropertyChanged.
    /// </summary>
    public string SelectedPrinter
    {
        get => _selectedPrinter;
        set => SetProperty(ref _selectedPrinter,
                           value);
    }

    public bool UseDefaultPrinter
    {
        get => _useDefaultPrinter;
        set => SetProperty(ref _useDefaultPrinter,
                           value);
    }

    public int Width
    {
        get => _width;
        set => SetProperty(ref _width,
                           value);
    }

    #endregion
}
