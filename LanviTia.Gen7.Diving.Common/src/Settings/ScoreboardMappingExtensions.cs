using System.Collections.Generic;
using System.Linq;

namespace LanviTia.Gen7.Diving.Common.Settings
{
    public static class ScoreboardMappingExtensions
    {
        /// <summary>Channel number to module, as the protocols take their mappings.</summary>
        public static IDictionary<int, int?> GetMappingDictionary(this IEnumerable<ScoreboardMapping> mappings) =>
            mappings.ToDictionary(m => m.ChannelNumber, m => m.MappedModule);
    }
}
