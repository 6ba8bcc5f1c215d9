using LanviTia.Gen7.Swimming.Common.Enums;

namespace LanviTia.Gen7.Swimming.Common.Helpers
{
    public static partial class EnumExtensions
    {
        /// <summary>
        /// True for the diving strokes (1 m, 3 m and platform).
        /// </summary>
        public static bool IsDiving(this Stroke stroke)
        {
            return stroke is Stroke.Diving1m or Stroke.Diving3m or Stroke.DivingPlatform;
        }

        /// <summary>
        /// Near gives Far and Far gives Near; None stays None.
        /// </summary>
        public static TimingEventEnd OppositeEnd(this TimingEventEnd end)
        {
            return end switch
            {
                TimingEventEnd.Near => TimingEventEnd.Far,
                TimingEventEnd.Far => TimingEventEnd.Near,
                _ => end
            };
        }
    }
}
