using LanviTia.CommonData.Attributes;

namespace LanviTia.Gen7.Diving.Common.Enums
{
    /// <summary>
    /// The penalties the referee can assess on a dive (see Dive.Balk, Dive.MaxFourAndHalf and
    /// Dive.MaxTwo).
    /// </summary>
    public enum PenaltyType
    {
        [DisplayString(ResourceKey = "None")]
        None = 0,

        /// <summary>A balk: two points come off every judge's award.</summary>
        [DisplayString(ResourceKey = "TwoPointDeduct")]
        Balk20PaF = 1,

        /// <summary>No judge's award may exceed 4.5.</summary>
        [DisplayString(ResourceKey = "MaxFourAndHalf")]
        MaxFourAndHalf = 2,

        /// <summary>No judge's award may exceed 2.</summary>
        [DisplayString(ResourceKey = "MaxTwo")]
        MaxTwoInStandBack = 3
    }
}
