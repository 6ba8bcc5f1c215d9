/*
 * Meet rounds whose labels come only through resource keys, so EnumToString reads them from the
 * assembly's Properties.Resources. Semis uses the SemiFinals key, and None is still displayed.
 */
using LanviTia.CommonData.Attributes;

namespace LanviTia.CommonData.Enums
{
    public enum EventRound
    {
        [DisplayString(ResourceKey = "None")]
        None = 0,

        [DisplayString(ResourceKey = "Prelims")]
        Prelims = 1,

        [DisplayString(ResourceKey = "SemiFinals")]
        Semis = 2,

        [DisplayString(ResourceKey = "Finals")]
        Finals = 3,

        [DisplayString(ResourceKey = "SwimOff")]
        SwimOff = 4,

        [DisplayString(ResourceKey = "TimeTrial")]
        TimeTrial = 5,

        [DisplayString(ResourceKey = "Consols")]
        Consols = 6,

        [DisplayString(ResourceKey = "Custom")]
        Custom = 7
    }
}
