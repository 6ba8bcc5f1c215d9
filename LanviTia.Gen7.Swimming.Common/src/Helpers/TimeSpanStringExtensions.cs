using System;
using LanviTia.CommonData.Enums;
using LanviTia.CommonData.Helpers;

namespace LanviTia.Gen7.Swimming.Common.Helpers
{
    /// <summary>
    /// Display text of race times (lane, split and backup times) at a heat's timing resolution.
    /// </summary>
    public static class TimeSpanStringExtensions
    {
        /// <summary>
        /// A missing time gives an empty string; otherwise the text of TimeSpanFormatter, such as
        /// "5.23" or "1:05.23" at Hundredths.
        /// </summary>
        public static string ToTimeString(this TimeSpan? time, TimingResolution? resolution)
        {
            return time.HasValue ? TimeSpanFormatter.TimeSpanToString(time.Value, resolution) : string.Empty;
        }
    }
}
