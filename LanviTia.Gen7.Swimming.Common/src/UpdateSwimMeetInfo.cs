using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Interfaces;

namespace LanviTia.Gen7.Swimming.Common
{
    /// <summary>
    /// Swim meet updated
    /// </summary>
    public record UpdateSwimMeetInfo(int CourseId, SwimMeet Meet) { }
}
