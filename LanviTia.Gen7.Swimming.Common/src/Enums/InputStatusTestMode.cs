using LanviTia.CommonData.Attributes;

namespace LanviTia.Gen7.Swimming.Common.Enums;

/// <summary>
/// MaxHold and EsdTest keep display strings but are excluded, so they never appear as selectable
/// modes.
/// </summary>
public enum InputStatusTestMode
{
    [DisplayString(ResourceKey = "PreMeetCheck")]
    PreMeet,

    [DisplayString(ResourceKey = "RealTime")]
    RealTime,

    [DisplayExclusion]
    [DisplayString(ResourceKey = "MaxHold")]
    MaxHold,

    [DisplayExclusion]
    [DisplayString("ESD Tests")]
    EsdTest,

    // Stream modes of the hardware input test: NORMAL keeps the lowest reading, NORMAL_LT takes
    // only lower ones, TEST and ONE_GRAPH take every change.
    [DisplayExclusion]
    NORMAL,

    [DisplayExclusion]
    NORMAL_LT,

    [DisplayExclusion]
    TEST,

    [DisplayExclusion]
    ONE_GRAPH
}
