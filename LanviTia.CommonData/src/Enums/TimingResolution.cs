/*
 * The precision a time is printed or parsed at. TimeSpanFormatter maps Tenths through Ticks to one
 * to four fraction digits. None and Ticks are excluded, so EnumToString gives them empty strings.
 */
using System.ComponentModel;
using LanviTia.CommonData.Attributes;

namespace LanviTia.CommonData.Enums
{
    public enum TimingResolution
    {
        [DisplayString(ResourceKey = "None")]
        [DisplayExclusion]
        [Browsable(false)]
        None = 0,

        [DisplayString(ResourceKey = "Seconds")]
        Seconds = 1,

        [DisplayString(ResourceKey = "Tenths")]
        Tenths = 2,

        [DisplayString(ResourceKey = "Hundredths")]
        Hundredths = 3,

        [DisplayString(ResourceKey = "Thousandths")]
        Thousandths = 4,

        [DisplayExclusion]
        Ticks = 5,
    }
}
