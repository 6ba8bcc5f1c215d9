/*
 * Lists the three states an event passes through, each tied through DisplayString to a label
 * resource key.
 */
using LanviTia.CommonData.Attributes;

namespace LanviTia.Gen7.Diving.Common.Enums
{
    public enum DivingEventStatus
    {
        [DisplayString(ResourceKey = "NotStarted")]
        NotStarted = 0,

        [DisplayString(ResourceKey = "InProgress")]
        Incomplete = 1,

        [DisplayString(ResourceKey = "EventCompleted")]
        Completed = 2
    }
}
