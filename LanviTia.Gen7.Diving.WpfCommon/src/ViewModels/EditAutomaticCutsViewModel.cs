#nullable enable

using LanviTia.CommonData.BaseClasses;
using LanviTia.Gen7.Diving.Common.Models;
using LanviTia.WpfHelpers.BaseClasses;

namespace LanviTia.Gen7.Diving.WpfCommon.ViewModels;

/// <summary>
/// Edits the automatic cuts of one event. The caller fills CutDescriptions with copies and, when
/// the dialog is confirmed, stores the list back into the event's CutDescriptionString.
/// </summary>
public class EditAutomaticCutsViewModel : ConfirmationViewModelBase
{
    private bool _canEditScoring;

    public EditAutomaticCutsViewModel()
    {
        Title = Common.Properties.Resources.EditAutomaticCuts;
    }

    public bool CanEditScoring
    {
        get => _canEditScoring;
        set => SetProperty(ref _canEditScoring, value);
    }

    public NotifyingObservableCollection<CutDescription> CutDescriptions { get; } = new();
}
