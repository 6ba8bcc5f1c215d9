using LanviTia.CommonData.Attributes;

namespace LanviTia.Gen7.Swimming.Common.Enums;

/// <summary>
/// Values are stored data; never reorder or insert, only append after Speedlight.
/// </summary>
public enum TimingEventType
{
    //@NOTE: This can never be changed because stored data in Data folder depends on the value
    //being this

    [DisplayExclusion] None = 0,

    [DisplayString(ResourceKey = "Pad")]
    Pad,

    [DisplayString(ResourceKey = "ButtonA")]
    ButtonA,

    [DisplayString(ResourceKey = "ButtonB")]
    ButtonB,

    [DisplayString(ResourceKey = "ButtonC")]
    ButtonC,

    [DisplayString(ResourceKey = "Rjp")]
    Rjp,

    [DisplayExclusion] Start,
    [DisplayExclusion] Reset,
    [DisplayExclusion] RunningTime,
    [DisplayExclusion] Unknown,
    [DisplayExclusion] Pending,
    [DisplayExclusion] Speedlight,

    // Lane inputs of the legacy backplane's input status test (hardware side only).
    [DisplayExclusion] BackWall,
    [DisplayExclusion] Takeoff,
    [DisplayExclusion] FinishHorizontal,
    [DisplayExclusion] FinishVertical,
    [DisplayExclusion] Reaction,

    // The lane's official finish time, as the client edits it.
    [DisplayExclusion] Finish
}
