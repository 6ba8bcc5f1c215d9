using System.ComponentModel;
using LanviTia.CommonData.Attributes;

namespace LanviTia.CommonData.Enums
{
    /// <summary>
    /// None is excluded from labels, so it shows as empty.
    /// </summary>
    public enum Gender
    {
        [DisplayString(ResourceKey = "None")]
        [DisplayExclusion]
        [Browsable(false)]
        None = 0,

        [DisplayString(ResourceKey = "Womens")]
        Womens = 1,

        [DisplayString(ResourceKey = "Mens")]
        Mens = 2,

        [DisplayString(ResourceKey = "Boys")]
        Boys = 3,

        [DisplayString(ResourceKey = "Girls")]
        Girls = 4,

        [DisplayString(ResourceKey = "Mixed")]
        Mixed = 5,

        /// <summary>
        /// Custom is handled only by ToOlder. The switch methods throw for it.
        /// </summary>
        [DisplayString(ResourceKey = "Custom")]
        Custom = 6,

        /// <summary>
        /// Both the boys' and the girls' lists, as a team-score request asks for them; not a label.
        /// </summary>
        [DisplayExclusion]
        [Browsable(false)]
        Both = 7,

        /// <summary>
        /// Masters (age-group) events, as diving meet management sends them.
        /// </summary>
        [DisplayString("Masters")]
        Masters = 8
    }
}
