/*
 * Element types that XmlSerializer reads and writes for the diving results document: timetable
 * lines, events with their officials, each event's divers, each diver's dives and each dive's
 * judge awards, nested in that order. All are anonymous types, so elements take the property
 * names. Optional diver fields use the Specified pattern, and judge numbers travel as attributes,
 * with the name or the award as the element text.
 */
using System.Xml.Serialization;

// The element types of the World Aquatics "diving" XML document (see diving.cs), in the same
// generated style; their members are those the export fills.
namespace LanviTia.Gen7.Diving.Common.Models
{
    /// <summary>One line of the document's timetable.</summary>
    [System.Serializable]
    [XmlType(AnonymousType = true)]
    public partial class timeTableEntry
    {
        public string name { get; set; }
        public string gender { get; set; }
        public string phase { get; set; }
        public string group { get; set; }
        public string timestamp { get; set; }
        public string height { get; set; }
        /// <summary>
        /// These counts are bytes, so each must lie between 0 and 255.
        /// </summary>
        public byte rounds { get; set; }
        public byte judgecount { get; set; }
        public byte panels { get; set; }
    }

    /// <summary>One event with its officials and divers.</summary>
    [System.Serializable]
    [XmlType(AnonymousType = true)]
    public partial class divingEvent1
    {
        public string name { get; set; }
        public string fullname { get; set; }
        public string rsccode { get; set; }
        public string gender { get; set; }
        public string phase { get; set; }
        public string group { get; set; }
        public string timestamp { get; set; }
        public string height { get; set; }
        public byte rounds { get; set; }
        public byte judgecount { get; set; }
        public byte panels { get; set; }
        public string panel2rounds { get; set; }
        public byte divercount { get; set; }
        public divingEventJudges judges { get; set; }

        /// <summary>
        /// Wrapped: one divers element holds a diver element for each array entry.
        /// </summary>
        [XmlArrayItem("diver", IsNullable = false)]
        public divingEventDiver[] divers { get; set; }
    }

    [System.Serializable]
    [XmlType(AnonymousType = true)]
    public partial class divingEventJudges
    {
        public string refereea { get; set; }
        public string assistanta { get; set; }

        /// <summary>
        /// Not wrapped, unlike divers: each panel-A judge is its own judgea element directly inside
        /// judges.
        /// </summary>
        [XmlElement("judgea")]
        public divingEventJudgesJudgea[] judgea { get; set; }
    }

    /// <summary>A panel-A judge: number attribute, name as the text.</summary>
    [System.Serializable]
    [XmlType(AnonymousType = true)]
    public partial class divingEventJudgesJudgea
    {
        /// <summary>
        /// Written as an attribute, so judge 3 gives a judgea element with n set to 3 and the name
        /// as its text.
        /// </summary>
        [XmlAttribute]
        public byte n { get; set; }

        [XmlText]
        public string Value { get; set; }
    }

    [System.Serializable]
    [XmlType(AnonymousType = true)]
    public partial class divingEventDiver
    {
        public string name1 { get; set; }
        public string surname1 { get; set; }
        public string gender1 { get; set; }
        public string nation1 { get; set; }
        public uint id1 { get; set; }
        public ushort born1 { get; set; }
        public string name2 { get; set; }
        public string surname2 { get; set; }
        public string gender2 { get; set; }
        public string nation2 { get; set; }
        public uint id2 { get; set; }

        /// <summary>
        /// XmlSerializer writes id2 only when this is true, and sets it when id2 is read; born2 and
        /// teamid work the same way. Value fields without such a flag, like id1, are always
        /// written, even when they are 0.
        /// </summary>
        [XmlIgnore]
        public bool id2Specified { get; set; }

        public ushort born2 { get; set; }

        [XmlIgnore]
        public bool born2Specified { get; set; }

        public uint teamid { get; set; }

        [XmlIgnore]
        public bool teamidSpecified { get; set; }

        public byte order { get; set; }
        public string exhibition { get; set; }
        public decimal score { get; set; }
        public string rank { get; set; }

        /// <summary>
        /// Wrapped in a results element, with one dive element per dive.
        /// </summary>
        [XmlArrayItem("dive", IsNullable = false)]
        public divingEventDiverDive[] results { get; set; }
    }

    [System.Serializable]
    [XmlType(AnonymousType = true)]
    public partial class divingEventDiverDive
    {
        public string id { get; set; }
        public string h { get; set; }
        public string balk { get; set; }
        public decimal dd { get; set; }
        public decimal points { get; set; }
        public uint teammemberid { get; set; }

        /// <summary>
        /// Wrapped in a scores element, with one j element per judge award.
        /// </summary>
        [XmlArrayItem("j", IsNullable = false)]
        public divingEventDiverDiveJ[] scores { get; set; }
    }

    /// <summary>One judge's award: judge number attribute, award as the text.</summary>
    [System.Serializable]
    [XmlType(AnonymousType = true)]
    public partial class divingEventDiverDiveJ
    {
        [XmlAttribute]
        public byte n { get; set; }

        /// <summary>
        /// Read and written with invariant formatting, so an award of 7.5 appears as 7.5 whatever
        /// the current culture.
        /// </summary>
        [XmlText]
        public decimal Value { get; set; }
    }
}
