namespace LanviTia.JudgesControlData
{
    /// <summary>
    /// One diver's line as the judges' hub shows it.
    /// </summary>
    public class DiverInfo
    {
        public string Name { get; set; }
        public string Team { get; set; }
        public int Order { get; set; }
        public int Place { get; set; }
        public int Round { get; set; }
        public int Page { get; set; }
        public string DiveNumber { get; set; }
        public decimal DegreeOfDifficulty { get; set; }
        public decimal? Score { get; set; }
        public decimal? TotalScore { get; set; }
    }
}
