using LanviTia.CommonData.Attributes;

namespace LanviTia.Gen7.Swimming.Common.Enums;

/// <summary>
/// None is excluded from display; the other three are the selectable ways a disqualified time is
/// shown.
/// </summary>
public enum ScoreboardDisplayForDq
{
    // The scoreboard module does not care about these values.  They are related to the admin client only
    [DisplayExclusion]
    None,

    [DisplayString(ResourceKey = "Blank")]
    BlankTime,

    [DisplayString(ResourceKey = "Dashes")]
    ShowDashes,

    [DisplayString(ResourceKey = "ShowFinishTime")]
    ShowFinishTime
}
