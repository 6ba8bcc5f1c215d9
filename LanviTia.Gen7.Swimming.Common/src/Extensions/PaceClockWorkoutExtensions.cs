/*
 * Converts a pace clock workout into a status object holding the workout id and, for each group in
 * order, its id, current set, rep count, state and set time.
 */
using System.Linq;

using LanviTia.Gen7.Swimming.Common.DatabaseModels;

namespace LanviTia.Gen7.Swimming.Common.Extensions
{
    public static class PaceClockWorkoutExtensions
    {
        private static PaceClockGroupStatus ToPaceClockGroupStatus(this PaceClockWorkoutGroup group)
        {
            return new PaceClockGroupStatus(group.Id, group.CurrentSetId, group.CurrentRepCount, group.WorkoutGroupState, group.CurrentSetTime);
        }

        public static PaceClockWorkoutStatus ToPaceClockWorkoutStatus(this PaceClockWorkout workout)
        {
            return new PaceClockWorkoutStatus(workout.Id, workout.Groups.Select(ToPaceClockGroupStatus).ToList());
        }
    }

}
