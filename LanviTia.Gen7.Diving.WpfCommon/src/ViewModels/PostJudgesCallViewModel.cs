/*
 * Asks which judging panel to use. Each of the two commands records the choice in IsPanelB and
 * then confirms the dialog with Ok(null), so IsPanelB holds the answer when the confirmation
 * completes.
 */
#nullable enable

using LanviTia.Gen7.Diving.WpfCommon.Helpers;
using LanviTia.WpfHelpers.BaseClasses;
using LanviTia.WpfHelpers.Data.Commands;

namespace LanviTia.Gen7.Diving.WpfCommon.ViewModels;

public class PostJudgesCallViewModel : ConfirmationViewModelBase
{
    private bool _isPanelB;

    private DebouncedDelegateCommand? _panelACommand;
    private DebouncedDelegateCommand? _panelBCommand;

    public PostJudgesCallViewModel()
    {
        Title = Common.Properties.Resources.WhichPanel;
    }

    public bool IsPanelB
    {
        get => _isPanelB;
        set => SetProperty(ref _isPanelB, value);
    }

    public DebouncedDelegateCommand PanelACommand => _panelACommand ??= new DebouncedDelegateCommand(PanelA);

    public DebouncedDelegateCommand PanelBCommand => _panelBCommand ??= new DebouncedDelegateCommand(PanelB);

    private void PanelA()
    {
        // The flag is set before Ok so the choice is already stored when the dialog is confirmed.
        IsPanelB = false;
        Ok(null);
    }

    private void PanelB()
    {
        IsPanelB = true;
        Ok(null);
    }
}
