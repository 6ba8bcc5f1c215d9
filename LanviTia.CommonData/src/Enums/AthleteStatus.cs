/*
 * Combinable athlete status flags with resource-key labels; for example, Exhibition | Foreign is
 * 3, and Normal, zero, means no flag.
 */
using System;
using LanviTia.CommonData.Attributes;

namespace LanviTia.CommonData.Enums
{
    [Flags]
    public enum AthleteStatus
    {
        [DisplayString(ResourceKey = "Normal")]
        Normal = 0,

        [DisplayString(ResourceKey = "Exhibition")]
        Exhibition = 0x1,

        [DisplayString(ResourceKey = "Foreign")]
        Foreign = 0x2,

        [DisplayString(ResourceKey = "JuniorVarsity")]
        JuniorVarsity = 0x4
    }
}
