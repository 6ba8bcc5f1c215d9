using LanviTia.Gen7.Diving.Common.Enums;

namespace LanviTia.Gen7.Diving.WpfCommon.ViewModels;

/// <summary>
/// One entry of a DivingBoard choice list: the value and the text shown for it.
/// </summary>
public record BoardDisplay(DivingBoard DivingBoard, string DisplayName)
{
    public override string ToString() => DisplayName;
}
