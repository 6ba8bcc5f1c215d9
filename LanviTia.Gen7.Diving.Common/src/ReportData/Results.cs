/*
 * Carries one flat record per report line and has no behaviour of its own. Every member is a
 * public get/set auto-property, so whatever fills a row sets all values and nothing here checks
 * them. Nothing ties a text property to its numeric twin, so a writer must set both. The eleven
 * judges are numbered properties rather than a collection, so code that reads them must name
 * Judge1 to Judge11 one by one.
 */
namespace LanviTia.Gen7.Diving.Common.ReportData
{
    /// <summary>
    /// One report row: a dive of a diver, with the event, meet and diver data repeated on every
    /// row, and the ranks and points behind after the round (031 ReportDataHelper fills it).
    /// The "…Number" properties hold the values the text properties show, for sorting.
    /// </summary>
    public class Results
    {
        /// <summary>
        /// Meet and event data, dates and times included, are plain strings, so they print as given
        /// and any ordering on them compares text, not calendar values.
        /// </summary>
        public string EventTitle { get; set; }
        public string MeetTitle { get; set; }
        public string MeetLocation { get; set; }
        public string MeetDate { get; set; }
        public string StartTime { get; set; }
        public string StartDate { get; set; }
        public string ReportDate { get; set; }
        /// <summary>
        /// These default to false, so a row that never sets them reads false for both.
        /// </summary>
        public bool IsSynchro { get; set; }
        public bool IsPlatform { get; set; }
        public string EventGender { get; set; }
        public string SubEventTitle { get; set; }
        /// <summary>
        /// An int, so ordering by it is numeric: 2 comes before 10, where comparing the texts "10"
        /// and "2" puts "10" first.
        /// </summary>
        public int SubEventOrderNumber { get; set; }

        /// <summary>The diver's id; all rows of one diver share it.</summary>
        public int Id { get; set; }

        public string Order { get; set; }
        /// <summary>
        /// Set separately from Order: changing Order leaves OrderNumber as it was. The same holds
        /// for each text and number pair below.
        /// </summary>
        public int OrderNumber { get; set; }
        public string Name { get; set; }
        public string Team { get; set; }
        public string SynchroName { get; set; }
        public string SynchroTeam { get; set; }
        public string SchoolGrade { get; set; }
        /// <summary>
        /// Nullable: null means no round is set and stays distinct from 0.
        /// </summary>
        public int? CutAfterRound { get; set; }

        public string Score { get; set; }
        public decimal ScoreNumber { get; set; }
        public string Rank { get; set; }
        public int RankNumber { get; set; }
        public string PointsBehind { get; set; }
        public decimal PointsBehindNumber { get; set; }

        public int RoundNumber { get; set; }
        public string DiveNumber { get; set; }
        public string DegreeOfDifficulty { get; set; }
        public string DiveDescription { get; set; }
        public string DiveDescriptionWithoutPosition { get; set; }
        public string DivePosition { get; set; }
        public string TowerLevel { get; set; }
        public string VolOrOpt { get; set; }
        /// <summary>
        /// Nullable decimals, so a missing total (null) can be told apart from a total of 0.
        /// </summary>
        public decimal? TotalDD { get; set; }
        public decimal? TotalVolDD { get; set; }
        public decimal? TotalOptDD { get; set; }
        public bool InsertBlankLineInDiveSheetHere { get; set; }

        public string DiveScore { get; set; }
        public decimal DiveScoreNumber { get; set; }
        public string SubTotal { get; set; }
        public string DiveRank { get; set; }
        public int DiveRankNumber { get; set; }
        public string ScoreAfterRound { get; set; }
        public decimal ScoreAfterRoundNumber { get; set; }
        public string DivePointsBehind { get; set; }
        public decimal DivePointsBehindNumber { get; set; }
        public string OverallRoundRank { get; set; }
        public int OverallRoundRankNumber { get; set; }

        /// <summary>
        /// Nullable, so a judge with no score reads null rather than 0. JudgeNScore, JudgeNCastout
        /// and JudgeNTookAverage with the same N belong to one judge.
        /// </summary>
        public decimal? Judge1Score { get; set; }
        public decimal? Judge2Score { get; set; }
        public decimal? Judge3Score { get; set; }
        public decimal? Judge4Score { get; set; }
        public decimal? Judge5Score { get; set; }
        public decimal? Judge6Score { get; set; }
        public decimal? Judge7Score { get; set; }
        public decimal? Judge8Score { get; set; }
        public decimal? Judge9Score { get; set; }
        public decimal? Judge10Score { get; set; }
        public decimal? Judge11Score { get; set; }

        /// <summary>
        /// Flags default to false, so a judge whose flags are never set reads as neither cast out
        /// nor averaged.
        /// </summary>
        public bool Judge1Castout { get; set; }
        public bool Judge2Castout { get; set; }
        public bool Judge3Castout { get; set; }
        public bool Judge4Castout { get; set; }
        public bool Judge5Castout { get; set; }
        public bool Judge6Castout { get; set; }
        public bool Judge7Castout { get; set; }
        public bool Judge8Castout { get; set; }
        public bool Judge9Castout { get; set; }
        public bool Judge10Castout { get; set; }
        public bool Judge11Castout { get; set; }

        public bool Judge1TookAverage { get; set; }
        public bool Judge2TookAverage { get; set; }
        public bool Judge3TookAverage { get; set; }
        public bool Judge4TookAverage { get; set; }
        public bool Judge5TookAverage { get; set; }
        public bool Judge6TookAverage { get; set; }
        public bool Judge7TookAverage { get; set; }
        public bool Judge8TookAverage { get; set; }
        public bool Judge9TookAverage { get; set; }
        public bool Judge10TookAverage { get; set; }
        public bool Judge11TookAverage { get; set; }
    }
}
