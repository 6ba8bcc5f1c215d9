using System;
using LanviTia.CommonData.Attributes;

namespace LanviTia.Gen7.Diving.Common.Enums
{
    /// <summary>
    /// State of one dive. The scoring states (NotScored, Pending, Incomplete, Complete, Skipped)
    /// combine with the referee's rulings (Failed) and the penalties (Balked, MaxFourAndHalf,
    /// MaxTwo); Penalized is set while any penalty is on the dive.
    /// </summary>
    [Flags]
    public enum DiveStatus
    {
        [DisplayString(ResourceKey = "NotStarted")]
        NotScored = 0,

        [DisplayString(ResourceKey = "Pending")]
        Pending = 0x1,

        [DisplayString(ResourceKey = "InProgress")]
        Incomplete = 0x2,

        [DisplayString(ResourceKey = "Done")]
        Complete = 0x4,

        [DisplayString(ResourceKey = "Skipped")]
        Skipped = 0x8,

        [DisplayString(ResourceKey = "Failed")]
        Failed = 0x10,

        [DisplayString(ResourceKey = "Balk")]
        Balked = 0x20,

        [DisplayString(ResourceKey = "MaxFourAndHalf")]
        MaxFourAndHalf = 0x40,

        [DisplayString(ResourceKey = "MaxTwo")]
        MaxTwo = 0x80,

        [DisplayString(ResourceKey = "Penalty")]
        Penalized = 0x100
    }
}
