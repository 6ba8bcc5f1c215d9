namespace LanviTia.Gen7.Swimming.Common.Settings
{
    /// <summary>
    /// A global scoreboard channel mapping, stored in the ScoreboardMappings table under the
    /// SwimmingSettings row (the SwimmingSettingsId key is a shadow property of the context).
    /// </summary>
    public class ScoreboardMapping : ScoreboardMappingBase
    {
        /// <summary>
        /// Copies the channel values into a new session mapping. The Id is not copied, so the
        /// copy is saved as a new row of the session's settings.
        /// </summary>
        public SessionSpecificScoreboardMapping CloneSessionSpecifc()
        {
            return new SessionSpecificScoreboardMapping
            {
                ChannelNumber = ChannelNumber,
                Description = Description,
                IsDynamicModule = IsDynamicModule,
                MappedModule = MappedModule,
                RemapDisabled = RemapDisabled
            };
        }
    }
}
