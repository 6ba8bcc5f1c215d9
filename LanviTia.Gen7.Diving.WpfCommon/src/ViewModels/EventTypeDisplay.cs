using LanviTia.Gen7.Diving.Common.Enums;

namespace LanviTia.Gen7.Diving.WpfCommon.ViewModels;

/// <summary>
/// One entry of an EventType choice list: the value and the text shown for it.
/// </summary>
public record EventTypeDisplay(EventType EventType, string DisplayName)
{
    public override string ToString() => DisplayName;
}
