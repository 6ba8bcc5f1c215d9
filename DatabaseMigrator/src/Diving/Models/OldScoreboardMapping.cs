/*
 * Maps a scoreboard channel to a module for one settings row; SwimmingSettings is typed
 * OldDivingSettings and keyed by SwimmingSettingsId.
 */
namespace DatabaseMigrator.Diving.Models
{
    public class OldScoreboardMapping
    {
        public int SwimmingSettingsId { get; set; }
        public int ChannelNumber { get; set; }
        public bool IsDynamicModule { get; set; }
        public int MappedModule { get; set; }
        public int Id { get; set; }

        public virtual OldDivingSettings SwimmingSettings { get; set; }
    }
}
