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
        Custom = 6
    }
}
