/*
 * Rounds a tick-based timestamp down to a timing resolution by integer division followed by
 * multiplication.
 */
using System;

using LanviTia.CommonData.Enums;

namespace LanviTia.Gen7.Swimming.Common.Helpers
{
    public static class TimeHelpers
    {
        /// <summary>
        /// A tick is 100 ns, so Tenths steps by 1,000,000 ticks: 12,345,678 gives 12 steps, which
        /// is 12,000,000. Hundredths steps by 100,000 and Thousandths by 10,000. Integer division
        /// truncates toward zero, so negative values move up toward zero. Any other resolution
        /// returns the input unchanged.
        /// </summary>
        public static long Truncate(long timeStamp, TimingResolution resolution)
        {
            long truncatedTime = timeStamp;
            switch (resolution)
            {
                case TimingResolution.Seconds:
                    truncatedTime /= TimeSpan.TicksPerSecond;
                    truncatedTime *= TimeSpan.TicksPerSecond;
                    break;
                case TimingResolution.Tenths:
                    truncatedTime /= TimeSpan.TicksPerSecond / 10;
                    truncatedTime *= TimeSpan.TicksPerSecond / 10;
                    break;
                case TimingResolution.Hundredths:
                    truncatedTime /= TimeSpan.TicksPerSecond / 100;
                    truncatedTime *= TimeSpan.TicksPerSecond / 100;
                    break;
                case TimingResolution.Thousandths:
                    truncatedTime /= TimeSpan.TicksPerSecond / 1000;
                    truncatedTime *= TimeSpan.TicksPerSecond / 1000;
                    break;
            }
            return truncatedTime;
        }
    }
}
