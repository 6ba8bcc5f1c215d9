using System;
using System.Collections.Generic;
using System.Linq;

namespace LanviTia.Gen7.Diving.Common.Helpers
{
    /// <summary>
    /// Class for handling the rounding of decimal values in individual diving scores
    /// </summary>
    public static class MathHelper
    {
        /// <summary>
        /// Calculate the average and round it to the nearest half
        /// for the use of diving score averages
        /// </summary>
        /// <param name="scores">List of scores for an individual dive.</param>
        public static decimal GetAverage(this IEnumerable<decimal> scores)
        {
            var list = scores.ToList();
            // An empty list averages to 0 rather than dividing by zero.
            if (list.Count() == 0) return 0;
            var average = ((list.Sum() / list.Count()));

            // Doubling, rounding to a whole number and halving gives the nearest half point; exact
            // quarters go up. For example 7.75 becomes 15.5, then 16, then 8.0; an average of 7.67
            // becomes 7.5.
            return Math.Round(average * 2, MidpointRounding.AwayFromZero) / 2;

        }
    }
}
