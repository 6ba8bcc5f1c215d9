/*
 * Pool length units labelled through the Yard and Meter resource keys. None is excluded, so it
 * displays as an empty string.
 */
using System.ComponentModel;
using LanviTia.CommonData.Attributes;

namespace LanviTia.CommonData.Enums
{
    public enum PoolUnit
    {
        [DisplayExclusion]
        [DisplayString(ResourceKey = "None")]
        [Browsable(false)]
        None = 0,

        [DisplayString(ResourceKey = "Yard")]
        Yards = 1,

        [DisplayString(ResourceKey = "Meter")]
        Meters = 2
    }
}
