/*
 * Holds one announcer-list row as settable properties: round and order each as number and text,
 * plus an identifier and an announcement string.
 */
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Models;

namespace LanviTia.Gen7.Diving.Common.ReportData
{
    public class AnnouncersListReportData
    {
        public int RoundNumber { get; set; }
        public string Order { get; set; }
        public int OrderNumber { get; set; }
        public string Round { get; set; }
        public int Id { get; set; }
        public string AnnounceString { get; set; }
    }
}
