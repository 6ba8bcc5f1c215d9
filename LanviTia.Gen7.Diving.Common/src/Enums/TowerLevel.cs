using LanviTia.CommonData.Attributes;

namespace LanviTia.Gen7.Diving.Common.Enums
{
    /// <summary>
    /// Height of the board or platform a dive is made from.
    /// </summary>
    public enum TowerLevel
    {
        [DisplayString(ResourceKey = "OneMeter")]
        OneMeter = 0,

        [DisplayString(ResourceKey = "ThreeMeter")]
        ThreeMeter = 1,

        [DisplayString(ResourceKey = "FiveMeter")]
        FiveMeter = 2,

        [DisplayString(ResourceKey = "SevenMeter")]
        SevenMeter = 3,

        [DisplayString(ResourceKey = "TenMeter")]
        TenMeter = 4
    }
}
