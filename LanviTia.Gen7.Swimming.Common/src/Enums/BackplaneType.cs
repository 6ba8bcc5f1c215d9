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
    Unknown,

    // Backplane kinds the client tells apart: serial over USB (a multiplex adapter), where the
    // lane mapping is always reset, and the backplane series its About dialog reports.
    SerialUsb,
    MultiplexAdapter,
    Series2,
    Series2E,
    Series3,
    Series3E,
    Vertical,

    // The multi-lane backplane, the one the network settings tool (021) offers Wi-Fi for.
    MultiLane
}
