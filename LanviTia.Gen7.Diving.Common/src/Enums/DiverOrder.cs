using LanviTia.CommonData.Attributes;

namespace LanviTia.Gen7.Diving.Common.Enums
{
    /// <summary>
    /// How divers are put in order, at the start of an event or after a cut.
    /// </summary>
    public enum DiverOrder
    {
        /// <summary>Keep the current order.</summary>
        [DisplayString(ResourceKey = "DiversWillNotBeReordered")]
        None = 0,

        /// <summary>Alphabetically by family name.</summary>
        [DisplayString(ResourceKey = "DiversWillBeReorderedNormal")]
        Normal = 1,

        /// <summary>Reverse alphabetically by family name.</summary>
        [DisplayString(ResourceKey = "DiversWillBeReorderedReverse")]
        Reverse = 2,

        [DisplayString(ResourceKey = "DiversWillBeReorderedRandomly")]
        Random = 3,

        /// <summary>The order in which meet management sent the divers.</summary>
        RecvdOrder = 4,

        /// <summary>By total score, highest first.</summary>
        High = 5,

        /// <summary>By total score, lowest first.</summary>
        Low = 6,

        /// <summary>Keeps the present running order and numbers it again from 1, closing gaps.</summary>
        UseSeedListAndReseed = 7
    }
}
