/*
 * Row shape of the legacy diving application's settings, covering referee, printing, theme,
 * multi-system, leaderboard and terminal display options, plus scoreboard channel mappings. No
 * relation for it is set up in OldDivingContext. Its link to the mappings comes from EF
 * conventions.
 */
using LanviTia.ReportingData;
using System.Collections.Generic;

namespace DatabaseMigrator.Diving.Models
{
    public class OldDivingSettings
    {
        public bool EnableReferee { get; set; }
        public bool EnableAsstReferee { get; set; }
        public bool EnableAnimations { get; set; }
        public bool PrintSponsorMessage { get; set; }
        public PaperSizes PaperSize { get; set; }
        public string SelectedPrinter { get; set; }
        public string AccentName { get; set; }
        public int CurrentSystemIdNumber { get; set; }
        public bool EnableJudgesHardware { get; set; }
        public bool EnableMultiSystem { get; set; }
        public bool InHoldMode { get; set; }
        /// <summary>
        /// Nullable, unlike LeaderboardScrollTime, so a missing count stays null instead of
        /// becoming zero.
        /// </summary>
        public int? LeaderboardCount { get; set; }
        public int LeaderboardScrollTime { get; set; }
        public int OvertakeBplace { get; set; }
        public int OvertakeCplace { get; set; }
        public bool ScrollLeaderboard { get; set; }
        public string SettingsVersionBlobbed { get; set; }
        public bool ShowDiveDdOnTerminals { get; set; }
        public bool ShowDiverAffiliationOnTerminals { get; set; }
        public bool ShowDiverNameOnTerminals { get; set; }
        public bool ShowJudgesAwardsOnTerminals { get; set; }
        public int SystemCount { get; set; }
        public string ThemeName { get; set; }
        public int Id { get; set; }

        /// <summary>
        /// EF pairs this with OldScoreboardMapping.SwimmingSettings by convention. It uses
        /// SwimmingSettingsId as the foreign key because that is the navigation name followed by
        /// the key name Id.
        /// </summary>
        public virtual ICollection<OldScoreboardMapping> ScoreboardMappings { get; set; }
    }
}
