using LanviTia.CommonData.Attributes;

namespace LanviTia.Gen7.Diving.Common.Enums
{
    public enum DivingBoard
    {
        [DisplayString(ResourceKey = "None")]
        None = 0,

        [DisplayString(ResourceKey = "OneMeterAbbrev")]
        OneMeter = 1,

        [DisplayString(ResourceKey = "ThreeMeterAbbrev")]
        ThreeMeter = 2,

        [DisplayString(ResourceKey = "Platform")]
        Platform = 3,

        /// <summary>Dives from both the 1 m and the 3 m springboard in one event.</summary>
        [DisplayString(ResourceKey = "ComboSpringboard")]
        ComboSpringboard = 4
    }
}
