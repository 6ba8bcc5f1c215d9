using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Properties;
using LanviTia.WpfHelpers.BaseClasses;

namespace LanviTia.Gen7.Diving.OperationsModule.ViewModels;

/// <summary>
/// Asks how the divers are to be ordered. The caller reads DiverOrder once the dialog is
/// confirmed and hands it to DivingEvent.SetDiverOrder.
/// </summary>
public class SetDiverOrderViewModel : ConfirmationViewModelBase
{
    private DiverOrder _diverOrder = DiverOrder.Normal;

    public SetDiverOrderViewModel()
    {
        Title = Resources.SetDiverOrder;
    }

    public DiverOrder DiverOrder
    {
        get => _diverOrder;
        set => SetProperty(ref _diverOrder, value);
    }
}
