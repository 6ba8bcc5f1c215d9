/*
 * Names the reports and exports that PrintReportArgs can ask for, each tied through DisplayString
 * to the resource key of its label. The values run from 0 to 10 without gaps.
 */
using LanviTia.CommonData.Attributes;

namespace LanviTia.Gen7.Diving.Common.Enums
{
    public enum ReportType
    {
        [DisplayString(ResourceKey = "StartList")]
        StartList = 0,

        [DisplayString(ResourceKey = "Results")]
        Results = 1,

        [DisplayString(ResourceKey = "DetailedResults")]
        DetailedResults = 2,

        [DisplayString(ResourceKey = "DetailedStartList")]
        DetailedStartList = 3,

        /// <summary>
        /// The label key is Dives, not the member name DiveSheets.
        /// </summary>
        [DisplayString(ResourceKey = "Dives")]
        DiveSheets = 4,

        [DisplayString(ResourceKey = "AnnouncersList")]
        AnnouncersList = 5,

        [DisplayString(ResourceKey = "BroadcastGrid")]
        BroadcastGrid = 6,

        [DisplayString(ResourceKey = "EvaluatorsList")]
        EvaluatorsList = 7,

        [DisplayString(ResourceKey = "JudgesEvaluation")]
        JudgesEval = 8,

        /// <summary>
        /// RosterExcel and WorldAquaticsXml take their labels from the export keys ExportToExcel
        /// and ExportXml.
        /// </summary>
        [DisplayString(ResourceKey = "ExportToExcel")]
        RosterExcel = 9,

        [DisplayString(ResourceKey = "ExportXml")]
        WorldAquaticsXml = 10
    }
}
