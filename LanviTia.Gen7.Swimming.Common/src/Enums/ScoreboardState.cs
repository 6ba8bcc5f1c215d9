using LanviTia.CommonData.Attributes;

namespace LanviTia.Gen7.Swimming.Common.Enums;

/// <summary>
/// Only None through TotalBlank carry display strings; SelfTest, ShowDefs, ShowTempDefs and
/// PaceClock have none.
/// </summary>
public enum ScoreboardState
{
    [DisplayString(ResourceKey = "None")]
    [DisplayExclusion(true)]    // do not show this option in timer select screen
    None,
    [DisplayString(ResourceKey = "On")]
    On,
    [DisplayString(ResourceKey = "BlankWithTime")]
    BlankWithTime,
    [DisplayString(ResourceKey = "TotalBlank")]
    TotalBlank,

    SelfTest,

    ShowDefs,

    ShowTempDefs,

    PaceClock,
}
