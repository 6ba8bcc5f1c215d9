using LanviTia.CommonData.Enums;

namespace LanviTia.Gen7.Diving.WpfCommon.ViewModels;

/// <summary>
/// One entry of an EventRound choice list: the value and the text shown for it.
/// </summary>
public record RoundDisplay(EventRound EventRound, string DisplayName)
{
    public override string ToString() => DisplayName;
}
