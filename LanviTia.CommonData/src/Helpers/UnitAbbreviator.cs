/*
 * Returns the short label for a pool unit, "yd" or "m". None and any other value throw
 * ArgumentOutOfRangeException, so callers must pass a real unit.
 */
using System;
using LanviTia.CommonData.Enums;

namespace LanviTia.CommonData.Helpers
{
    public static class UnitAbbreviator
    {
        public static string Shorten(PoolUnit unit)
        {
            switch (unit)
            {
                case PoolUnit.Yards:
                    return "yd";
                case PoolUnit.Meters:
                    return "m";
                default:
                    throw new ArgumentOutOfRangeException(nameof(unit));
            }
        }
    }
}
