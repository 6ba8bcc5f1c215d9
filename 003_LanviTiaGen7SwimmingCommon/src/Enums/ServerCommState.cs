using LanviTia.CommonData.Attributes;

namespace LanviTia.Gen7.Swimming.Common.Enums;

/// <summary>
/// Faulted is shown with the Error key; None has no display string and means no state yet.
/// </summary>
public enum ServerCommState
{
    None,
    [DisplayString(ResourceKey = "Connected")]
    Connected,
    [DisplayString(ResourceKey = "Connecting")]
    Connecting,
    [DisplayString(ResourceKey = "Error")]
    Faulted,
    [DisplayString(ResourceKey = "Disconnected")]
    Disconnected,
    [DisplayString(ResourceKey = "Reconnecting")]
    Reconnecting,
    [DisplayString(ResourceKey = "Reconnected")]
    Reconnected
}
