using LanviTia.CommonData.Attributes;

namespace LanviTia.Gen7.Swimming.Common.Enums;

///<see cref="Gen7.Protocol.Swimming.Timing.Messages.MessageIds.TimingFlags.TimingTableExtended.BlankRunningTimeType"/>
public enum BlankRunningTime
{
    /// <summary>
    /// Values are explicit so they stay fixed to the linked timing flag type; renumbering breaks
    /// that match.
    /// </summary>
    [DisplayString(ResourceKey = "Never")]
    Never = 0,

    [DisplayString(ResourceKey = "BlankOnFinish")]
    OnAllFinish = 1,

    [DisplayString(ResourceKey = "BlankOnReset")]
    OnReset = 2,

    // Pace-clock mode: the running time shown without leading zeros.
    [DisplayExclusion]
    RemoveLeadingZeros = 3
}
