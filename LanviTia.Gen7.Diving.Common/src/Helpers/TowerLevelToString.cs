/*
 * Maps a TowerLevel to its height label, such as "7.5m" for SevenMeter.
 */
using LanviTia.Gen7.Diving.Common.Enums;

namespace LanviTia.Gen7.Diving.Common.Helpers
{
    public static class TowerLevelToString
    {
        public static string TowerLevelString(this TowerLevel level)
        {
            switch (level)
            {
                case TowerLevel.ThreeMeter:
                    return "3m";

                case TowerLevel.FiveMeter:
                    return "5m";

                case TowerLevel.SevenMeter:
                    return "7.5m";

                case TowerLevel.TenMeter:
                    return "10m";

                // Any other value, including an integer cast outside the enum, falls back to "1m".
                default:
                    return "1m";
            }
        }
    }
}
