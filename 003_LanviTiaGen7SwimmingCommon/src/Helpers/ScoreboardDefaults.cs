using System.Collections.Generic;

using LanviTia.Gen7.Swimming.Common.Settings;

using static LanviTia.Gen7.Swimming.Common.Properties.Resources;

namespace LanviTia.Gen7.Swimming.Common.Helpers
{
    public static class ScoreboardDefaults
    {

        #region Fields

        public const int ScoreboardLaneCount = 12;

        #endregion Fields

        #region Properties

        private static IList<ScoreboardMapping> _defaultMappings;

        public static IList<ScoreboardMapping> DefaultMappings => _defaultMappings ?? (_defaultMappings = GetDefaultMappings());

        #endregion Properties

        #region Methods

        private static IList<ScoreboardMapping> GetDefaultMappings()
        {
            var results = new List<ScoreboardMapping>();
            for (var i = 0; i < ScoreboardLaneCount; i++)
                results.Add(new ScoreboardMapping {
                    Description = string.Format("{0} {1}", Lane, i + 1),
                    MappedModule = i < 10 ? i + 1 : i + 13,
                    ChannelNumber = 1 + i,
                });

            results.Add(new ScoreboardMapping {
                Description = $"{Lengths}/{Record}",
                MappedModule = 11,
                ChannelNumber = 13,
            });

            results.Add(new ScoreboardMapping {
                Description = $"{Event}/{Heat}",
                MappedModule = 12,
                ChannelNumber = 14,
            });

            results.Add(new ScoreboardMapping {
                Description = $"{Home}/{Guest} 1/{Guest} 2",
                MappedModule = 13,
                ChannelNumber = 15,
            });

            results.Add(new ScoreboardMapping {
                Description = $"{PlacePick} 1-8",
                MappedModule = 14,
                ChannelNumber = 16,
            });
            results.Add(new ScoreboardMapping {
                Description = $"{SingleLine} {PlaceOrder}",
                MappedModule = 15,
                ChannelNumber = 17,
                RemapDisabled = true,
            });

            results.Add(new ScoreboardMapping {
                Description = $"{Lane} 1 ({Scores} {OnReset})",
                MappedModule = 17,
                ChannelNumber = 18,
            });

            results.Add(new ScoreboardMapping {
                Description = $"{Lane} 1 ({Event}/{Heat} {OnReset})",
                ChannelNumber = 19,
            });

            results.Add(new ScoreboardMapping {
                Description = $"{Home}/{Guest} 1/{Guest} 2/{Guest} 3",
                MappedModule = 19,
                ChannelNumber = 20,
            });

            results.Add(new ScoreboardMapping {
                Description = $"{Home}/{Guest} 1",
                MappedModule = 20,
                ChannelNumber = 21,
            });

            results.Add(new ScoreboardMapping {
                Description = $"{Guest} 2/{Guest} 3",
                MappedModule = 21,
                ChannelNumber = 22,
            });

            results.Add(new ScoreboardMapping {
                Description = $"{TimeOfDay}",
                MappedModule = 22,
                ChannelNumber = 23,
            });
            results.Add(new ScoreboardMapping {
                Description = "TV Module",
                MappedModule = 18,
                ChannelNumber = 24,
            });

            return results;
        }

        #endregion Methods

        #region Method Definitions

        public static List<int> SingleLineChannels = new List<int> {
            13,
            14,
            15,
            21,
            22,
            20,
            16,
            23,
            };

        #endregion Method Definitions

    }
}
