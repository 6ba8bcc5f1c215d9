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
    Reconnected,

    // Client-side states: while it looks for timers, and a timer that must be updated (and is
    // then sought again, at its new address).
    [DisplayString(ResourceKey = "Found")]
    Found,
    [DisplayString(ResourceKey = "NotFound")]
    NotFound,
    [DisplayString(ResourceKey = "Searching")]
    Searching,
    [DisplayExclusion]
    BadUpdateNeeded
}
