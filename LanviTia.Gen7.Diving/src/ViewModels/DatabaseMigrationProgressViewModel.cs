/*
 * Bindable state for the progress dialog shown while an old database is migrated: a label for the
 * current step and two integer progress values, one for that step and one for the whole run, each
 * raised through SetProperty.
 */
using LanviTia.WpfHelpers.BaseClasses;

namespace LanviTia.Gen7.Diving.ViewModels;

public class DatabaseMigrationProgressViewModel : ConfirmationViewModelBase
{
    private string _currentOperation;

    private int _currentOperationProgress;

    private int _overallProgress;

    public DatabaseMigrationProgressViewModel()
    {
        // The title is fixed text, not a localized resource.
        Title = "Migrating Old Database";
    }

    public string CurrentOperation
    {
        get => _currentOperation;
        set => SetProperty(ref _currentOperation, value);
    }

    public int CurrentOperationProgress
    {
        get => _currentOperationProgress;
        set => SetProperty(ref _currentOperationProgress, value);
    }

    public int OverallProgress
    {
        get => _overallProgress;
        set => SetProperty(ref _overallProgress, value);
    }
}
