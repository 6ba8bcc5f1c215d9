/*
 * Extension methods mapping a Gender to its adult, opposite-generation or opposite-sex
 * counterpart. The youth categories Boys and Girls pair with Mens and Womens, and None and Mixed
 * map to themselves in each method. The methods differ on Custom, Both, Masters and undefined
 * values: ToOlder returns these unchanged, while both switch methods throw
 * ArgumentOutOfRangeException.
 */
using System;
using LanviTia.CommonData.Enums;

namespace LanviTia.CommonData.Helpers
{
    public static class GenderChanger
    {
        public static Gender ToOlder(this Gender gender)
        {
            switch (gender)
            {
                case Gender.None:
                // Adult categories are already the older form and come back unchanged.
                case Gender.Womens:
                case Gender.Mens:
                    return gender;
                case Gender.Boys:
                    return Gender.Mens;
                case Gender.Girls:
                    return Gender.Womens;
                case Gender.Mixed:
                    return Gender.Mixed;
                default:
                    return gender;
            }
        }

        /// <summary>
        /// Maps each adult category to its youth counterpart and back, for example Womens to Girls
        /// and Girls to Womens. Applying it twice returns the original value.
        /// </summary>
        public static Gender SwitchGeneration(this Gender gender)
        {
            switch (gender)
            {
                case Gender.None:
                    return Gender.None;
                case Gender.Womens:
                    return Gender.Girls;
                case Gender.Mens:
                    return Gender.Boys;
                case Gender.Boys:
                    return Gender.Mens;
                case Gender.Girls:
                    return Gender.Womens;
                case Gender.Mixed:
                    return Gender.Mixed;
                default:
                    throw new ArgumentOutOfRangeException(nameof(gender));
            }
        }

        /// <summary>
        /// Swaps Womens with Mens and Boys with Girls within the same generation, and applying it
        /// twice also returns the original value.
        /// </summary>
        public static Gender SwitchGender(this Gender gender)
        {
            switch (gender)
            {
                case Gender.None:
                    return Gender.None;
                case Gender.Womens:
                    return Gender.Mens;
                case Gender.Mens:
                    return Gender.Womens;
                case Gender.Boys:
                    return Gender.Girls;
                case Gender.Girls:
                    return Gender.Boys;
                case Gender.Mixed:
                    return Gender.Mixed;
                default:
                    throw new ArgumentOutOfRangeException(nameof(gender));
            }
        }
    }
}
