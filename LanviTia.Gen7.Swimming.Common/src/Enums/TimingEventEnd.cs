using LanviTia.CommonData.Attributes;

namespace LanviTia.Gen7.Swimming.Common.Enums;

/// <summary>
/// None is excluded, so only Near or Far can be chosen.
/// </summary>
public enum TimingEventEnd
{
    [DisplayExclusion]
    None,

    [DisplayString(ResourceKey = "Near")]
    Near,

    [DisplayString(ResourceKey = "Far")]
    Far,

    // A start the client takes from the server's current race (after a reconnect), not from an end.
    [DisplayExclusion]
    FromServer
}
