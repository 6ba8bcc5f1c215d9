using LanviTia.CommonData.Attributes;

namespace LanviTia.Gen7.Swimming.Common.Enums;

/// <summary>
/// Determines where the Timer can get event data from.
///
/// <para>The <see cref="GoverningBody"/> also determines which Hy-Tek data service is used.</para>
/// </summary>
public enum ServerConnectionType
{
    /// <summary>
    /// None has no display string and means no source is chosen.
    /// </summary>
    None,
    [DisplayString(ResourceKey = "Network")]
    Network,
    [DisplayString(ResourceKey = "USB")]
    USB,
    [DisplayString(ResourceKey = "InDeck")]
    InDeck,

    // A server on this computer (the client shows its address).
    [DisplayString(ResourceKey = "Localhost")]
    Localhost
}
