using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Interfaces;

namespace LanviTia.Gen7.Swimming.Common
{
    /// <summary>
    /// A request to set the live ADC lane numbers to zero.
    /// </summary>
    public record ClearAdcLaneDeviceInfo(int CourseId, TimingEventEnd EventEnd, TimingEventType EventType, int LaneNumber) : ICourseControl;
}
