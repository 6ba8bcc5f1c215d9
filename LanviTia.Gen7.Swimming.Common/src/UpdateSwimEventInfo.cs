using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Interfaces;
using MoreLinq;

namespace LanviTia.Gen7.Swimming.Common
{
    /// <summary>
    /// Event update
    /// </summary>
    public record UpdateSwimEventInfo(int CourseId, int HeatNumber, SwimEvent SwimEvent) { }
}
