namespace LanviTia.Gen7.Swimming.Common.DatabaseModels
{
    public partial class PaceClockSet
    {
        /// <summary>
        /// A new set with this set's values (Id included) and no group object; the pace clock
        /// program sets the copy's Id to 0 so that it is stored as a new set.
        /// </summary>
        public PaceClockSet Clone()
        {
            return new PaceClockSet
            {
                Id = Id,
                Description = Description,
                IsRestSet = IsRestSet,
                PaceClockWorkoutGroupId = PaceClockWorkoutGroupId,
                ProgTime = ProgTime,
                RepCount = RepCount,
                RepCountDirection = RepCountDirection,
                SetNumber = SetNumber,
                SetTime = SetTime,
                TimeCountDirection = TimeCountDirection
            };
        }
    }
}
