/*
 * Three main-screen extras valued 0 to 2; None carries DisplayExclusion, and the other two use
 * MainScreenExtras_ resource keys.
 */
using LanviTia.CommonData.Attributes;

namespace LanviTia.Gen7.Swimming.Common.Enums;

public enum MainScreenExtras
{
    [DisplayExclusion]
    None,

    [DisplayString(ResourceKey = "MainScreenExtras_RecordsStandardScores")]
    RecordsStandardsScores,

    [DisplayString(ResourceKey = "MainScreenExtras_UDPScoreboardControl")]
    UdpScoreboardControls
}
