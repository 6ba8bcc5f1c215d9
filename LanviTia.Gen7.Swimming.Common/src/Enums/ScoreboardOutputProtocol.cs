/*
 * Scoreboard output protocols with explicit values; Invalid is zero, so an unset value reads as
 * Invalid, and the usable protocols run 1 to 6.
 */
using LanviTia.CommonData.Attributes;

namespace LanviTia.Gen7.Swimming.Common.Enums;

public enum ScoreboardOutputProtocol
{
    [DisplayExclusion]
    Invalid = 0,

    /// <summary>
    /// Value one is labelled by the ProtocolGen7Standard resource key rather than a Welvanix one.
    /// </summary>
    [DisplayString(ResourceKey = "ProtocolGen7Standard")]
    WelvanixEnhanced = 1,

    [DisplayString(ResourceKey = "ProtocolWelvanixLegacy")]
    WelvanixLegacy = 2,

    [DisplayString(ResourceKey = "ProtocolWelvanixRealtime")]
    WelvanixRealTime = 3,

    [DisplayString(ResourceKey = "ProtocolDakRtd")]
    DaktronicsRtd = 4,

    [DisplayString(ResourceKey = "ProtocolOmega")]
    OmegaGalactica = 5,

    [DisplayString(ResourceKey = "ProtocolDelayedRealTime")]
    DelayedRealTime = 6
}
