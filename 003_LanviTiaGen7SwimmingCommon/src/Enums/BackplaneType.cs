using LanviTia.CommonData.Attributes;

namespace LanviTia.Gen7.Swimming.Common.Enums;

/// <summary>
/// None is value 0 and has no display string, so it stands for an unset backplane.
/// </summary>
public enum BackplaneType
{
    None,
    [DisplayString(ResourceKey = "Legacy")]
    Legacy,
    [DisplayString(ResourceKey = "Serial")]
    Serial,

    /// <summary>
    /// Hardware-side values: a starting-system timer backplane, and a backplane that did not identify itself.
    /// </summary>
    StartingTimer,
    Unknown
}
