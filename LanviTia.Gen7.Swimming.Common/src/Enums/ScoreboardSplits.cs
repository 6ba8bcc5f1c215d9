/*
 * Four split display modes with explicit values 0 to 3, each labelled by a DisplayString resource
 * key; renumbering a member changes what its stored or sent number means.
 */
using LanviTia.CommonData.Attributes;

namespace LanviTia.Gen7.Swimming.Common.Enums;

/// <summary>
/// These values correspond to LanviTia.ScoreboardEmulator.Comms.Messages.Outgoing.Display.ScoreboardControl.LengthDisplayMode
/// </summary>
public enum ScoreboardSplits
{
    /// <summary>
    /// Zero, so Cumulative is the default value.
    /// </summary>
    [DisplayString(ResourceKey = "Cumulative")]
    Cumulative = 0,

    [DisplayString(ResourceKey = "Subtractive")]
    Subtractive = 1,

    [DisplayString(ResourceKey = "CumulativeThenSubtractive")]
    CumulativeThenSubtractive = 2,

    [DisplayString(ResourceKey = "SubtractiveThenCumulative")]
    SubtractiveThenCumulative = 3
}
