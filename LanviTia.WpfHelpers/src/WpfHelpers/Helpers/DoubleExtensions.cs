namespace LanviTia.WpfHelpers.Helpers
{
    using System;

    public static class DoubleExtensions
    {
        /// <summary>
        /// True for finite values without a fractional part, e.g. 2.0 but not 2.04.
        /// </summary>
        public static bool IsInteger(this double value)
        {
            return !double.IsNaN(value) && !double.IsInfinity(value) && Math.Floor(value) == value;
        }
    }
}
