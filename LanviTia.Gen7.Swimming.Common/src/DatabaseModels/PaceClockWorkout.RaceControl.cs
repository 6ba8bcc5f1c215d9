using System.Linq;

namespace LanviTia.Gen7.Swimming.Common.DatabaseModels
{
    public partial class PaceClockWorkout
    {
        /// <summary>
        /// The lowest group number from 1 up that no group of the workout holds: groups 1, 2 and 4
        /// give 3.
        /// </summary>
        public byte GetNextAvailableGroupNumber()
        {
            var used = Groups.Where(g => g != null).Select(g => g.CurrentGroupNumber).ToHashSet();
            byte number = 1;
            while (used.Contains(number))
            {
                number++;
            }

            return number;
        }
    }
}
