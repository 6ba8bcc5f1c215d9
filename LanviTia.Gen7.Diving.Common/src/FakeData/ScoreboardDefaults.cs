using System.Collections.Generic;
using LanviTia.Gen7.Diving.Common.Helpers;
using LanviTia.Gen7.Diving.Common.Properties;
using LanviTia.Gen7.Diving.Common.Settings;

namespace LanviTia.Gen7.Diving.Common.FakeData
{
    /// <summary>
    /// The scoreboard mappings a new database starts with: every channel 1 to
    /// ApplicationConstants.MaxScoreboardModule shown on the module of the same number.
    /// </summary>
    public static class ScoreboardDefaults
    {
        public static List<ScoreboardMapping> DefaultMappings
        {
            get
            {
                var mappings = new List<ScoreboardMapping>();
                for (var channel = 1; channel <= ApplicationConstants.MaxScoreboardModule; channel++)
                {
                    mappings.Add(new ScoreboardMapping
                    {
                        ChannelNumber = channel,
                        MappedModule = channel,
                        Description = $"{Resources.Module} {channel}"
                    });
                }
                return mappings;
            }
        }
    }
}
