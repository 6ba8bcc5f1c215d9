/*
 * Builds the default table that maps scoreboard channels to display modules. The table is made on
 * the first read of DefaultMappings and then cached in a static field. Lane entries come first,
 * followed by fixed entries for lengths/record, event/heat, team scores, place pick, single line,
 * reset behaviour, time of day and the TV module. Most descriptions are built from resource
 * strings when the table is first created. SingleLineChannels is a separate list of eight of those
 * channel numbers.
 */
using System.Collections.Generic;

using LanviTia.Gen7.Swimming.Common.Settings;

using static LanviTia.Gen7.Swimming.Common.Properties.Resources;

namespace LanviTia.Gen7.Swimming.Common.Helpers
{
    public static class ScoreboardDefaults
    {

        #region Fields

        /// <summary>
        /// Sets how many lane entries the loop creates, lanes 1 to 12.
        /// </summary>
        public const int ScoreboardLaneCount = 12;

        #endregion Fields

        #region Properties

        private static IList<ScoreboardMapping> _defaultMappings;

        /// <summary>
        /// Built on the first read; every later read returns that same list instance.
        /// </summary>
        public static IList<ScoreboardMapping> DefaultMappings => _defaultMappings ?? (_defaultMappings = GetDefaultMappings());

        #endregion Properties

        #region Methods

        private static IList<ScoreboardMapping> GetDefaultMappings()
        {
            var results = new List<ScoreboardMapping>();
            // Lanes 1-10 map to modules 1-10, while lanes 11 and 12 (i = 10 and 11) jump to
            // modules 23 and 24, clear of the modules 11, 14, 15 and 17-22 used by the numbered
            // entries below. Channels run on from ScbdBaseLaneChannel, so lane 3 uses base + 2.
            for (var i = 0; i < ScoreboardLaneCount; i++)
                results.Add(new ScoreboardMapping {
                    Description = string.Format("{0} {1}", Lane, i + 1),
                    MappedModule = i < 10 ? i + 1 : i + 13,
                    ChannelNumber = SwimmingConstants.ScbdBaseLaneChannel + i,
                });

            results.Add(new ScoreboardMapping {
                Description = $"{Lengths}/{Record}",
                MappedModule = 11,
                ChannelNumber = SwimmingConstants.ScbdLengthsRecordChannel,
            });

            results.Add(new ScoreboardMapping {
                Description = $"{Event}/{Heat}",
                MappedModule = SwimmingConstants.ScbdDefaultEventHeatModule,
                ChannelNumber = SwimmingConstants.ScbdEventHeatChannel,
            });

            results.Add(new ScoreboardMapping {
                Description = $"{Home}/{Guest} 1/{Guest} 2",
                MappedModule = SwimmingConstants.ScbdDefaultHomeGuest1Guest2Module,
                ChannelNumber = SwimmingConstants.ScbdHomeGuest1Guest2,
            });

            results.Add(new ScoreboardMapping {
                Description = $"{PlacePick} 1-8",
                MappedModule = 14,
                ChannelNumber = SwimmingConstants.ScbdPlacePickChannel,
            });
            // The only default entry with RemapDisabled set.
            results.Add(new ScoreboardMapping {
                Description = $"{SingleLine} {PlaceOrder}",
                MappedModule = 15,
                ChannelNumber = SwimmingConstants.ScbdSingleLine,
                RemapDisabled = true,
            });

            results.Add(new ScoreboardMapping {
                Description = $"{Lane} 1 ({Scores} {OnReset})",
                MappedModule = 17,
                ChannelNumber = SwimmingConstants.ScbdLane1ScoresOnResetChannel,
            });

            results.Add(new ScoreboardMapping {
                Description = $"{Lane} 1 ({Event}/{Heat} {OnReset})",
                ChannelNumber = SwimmingConstants.ScbdLane1EventHeatOnReset,
            });

            results.Add(new ScoreboardMapping {
                Description = $"{Home}/{Guest} 1/{Guest} 2/{Guest} 3",
                MappedModule = 19,
                ChannelNumber = SwimmingConstants.ScbdFourScores,
            });

            results.Add(new ScoreboardMapping {
                Description = $"{Home}/{Guest} 1",
                MappedModule = 20,
                ChannelNumber = SwimmingConstants.ScbdHomeGuest1,
            });

            results.Add(new ScoreboardMapping {
                Description = $"{Guest} 2/{Guest} 3",
                MappedModule = 21,
                ChannelNumber = SwimmingConstants.ScbdGuest2Guest3,
            });

            results.Add(new ScoreboardMapping {
                Description = $"{TimeOfDay}",
                MappedModule = 22,
                ChannelNumber = SwimmingConstants.ScbdTimeOfDay,
            });
            // Its description is a literal rather than a resource string.
            results.Add(new ScoreboardMapping {
                Description = "TV Module",
                MappedModule = 18,
                ChannelNumber = SwimmingConstants.ScbdTvChannel,
            });

            return results;
        }

        #endregion Methods

        #region Method Definitions

        /// <summary>
        /// Eight of the fixed channels from the table above. Lane channels, ScbdSingleLine, the two
        /// lane 1 reset channels and the TV channel are not in it.
        /// </summary>
        public static List<int> SingleLineChannels = new List<int> {
            SwimmingConstants.ScbdLengthsRecordChannel,
            SwimmingConstants.ScbdEventHeatChannel,
            SwimmingConstants.ScbdHomeGuest1Guest2,
            SwimmingConstants.ScbdHomeGuest1,
            SwimmingConstants.ScbdGuest2Guest3,
            SwimmingConstants.ScbdFourScores,
            SwimmingConstants.ScbdPlacePickChannel,
            SwimmingConstants.ScbdTimeOfDay,
            };

        #endregion Method Definitions

    }
}
