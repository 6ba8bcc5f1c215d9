using LanviTia.CommonData.Attributes;

namespace LanviTia.Gen7.Diving.Common.Enums
{
    /// <summary>
    /// Kind of diving event, as offered in the event dialog.
    /// </summary>
    public enum EventType
    {
        [DisplayString(ResourceKey = "None")]
        None = 0,

        [DisplayString(ResourceKey = "OneMeterAbbrev")]
        OneMeter = 1,

        [DisplayString(ResourceKey = "ThreeMeterAbbrev")]
        ThreeMeter = 2,

        [DisplayString(ResourceKey = "Platform")]
        Platform = 3,

        [DisplayString(ResourceKey = "OneMeterAbbrevSynchro")]
        OneMeterSynchro = 4,

        [DisplayString(ResourceKey = "ThreeMeterAbbrevSynchro")]
        ThreeMeterSynchro = 5,

        [DisplayString(ResourceKey = "PlatformSynchro")]
        PlatformSynchro = 6,

        /// <summary>High-school six-dive event (NFHS DD table).</summary>
        [DisplayString(ResourceKey = "Nfhs6Dive")]
        NfhsSixDive = 7,

        /// <summary>High-school eleven-dive event (NFHS DD table).</summary>
        [DisplayString(ResourceKey = "Nfhs11Dive")]
        NfhsElevenDive = 8,

        [DisplayString(ResourceKey = "ComboSpringboard")]
        ComboSpringboard = 9,

        /// <summary>Several sub-events run together and ranked per sub-event.</summary>
        [DisplayString(ResourceKey = "Combined")]
        Combined = 10,

        /// <summary>Sub-events grouped by SubEventKey for ranking.</summary>
        Golf = 11,

        [DisplayString(ResourceKey = "Custom")]
        Custom = 12
    }
}
