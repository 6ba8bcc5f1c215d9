namespace LanviTia.Gen7.Swimming.Common.Settings
{
    /// <summary>
    /// A session's copy of a scoreboard channel mapping, stored in the
    /// SessionSpecificScoreboardMapping table under its SessionSpecificSettings row (the
    /// SessionSpecificSettingsId key is a shadow property of the context).
    /// </summary>
    public class SessionSpecificScoreboardMapping : ScoreboardMappingBase
    {
    }
}
