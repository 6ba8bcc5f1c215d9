using LanviTia.CommonData.Enums;

namespace LanviTia.Gen7.Diving.WpfCommon.ViewModels;

/// <summary>
/// One entry of a Gender choice list: the value and the text shown for it.
/// </summary>
public record GenderDisplay(Gender Gender, string DisplayName)
{
    public override string ToString() => DisplayName;
}
