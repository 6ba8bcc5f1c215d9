/*
 * Holds the date range and an all-logs flag for gathering logs, with the range defaulting to the
 * last 30 days.
 */
using LanviTia.Gen7.Swimming.Common.Properties;
using LanviTia.WpfHelpers.BaseClasses;

namespace LanviTia.Gen7.Swimming.WpfCommon.ViewModels;

public sealed class GatherLogsViewModel : ConfirmationViewModelBase
{
    private DateTime? _startDate;
    private DateTime? _endDate;
    private bool _gatherAllLogs = false;

    public GatherLogsViewModel() {
        Title = Resources.GatherLogs ?? "";
        StartDate = DateTime.Now.AddDays(-30);
        EndDate = DateTime.Now;
    }

    public DateTime? StartDate {
        get => _startDate;
        // Each date is snapped to noon of its day, so 15:42 becomes 12:00; ToLocalTime leaves
        // Local values unchanged but treats Unspecified ones as UTC and converts them.
        set => SetProperty(ref _startDate, value?.Date.AddHours(12).ToLocalTime());
    }

    public DateTime? EndDate {
        get => _endDate;
        set => SetProperty(ref _endDate, value?.Date.AddHours(12).ToLocalTime());
    }

    public bool GatherAllLogs {
        get => _gatherAllLogs;
        set => SetProperty(ref _gatherAllLogs, value);
    }
}
