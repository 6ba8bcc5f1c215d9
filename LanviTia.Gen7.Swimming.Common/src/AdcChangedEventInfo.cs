using LanviTia.Gen7.Swimming.Common.Enums;

namespace LanviTia.Gen7.Swimming.Common
{
    /// <summary>
    /// Indicates that the ADC for a given lane has changed states
    /// </summary>
    public record AdcChangedEventInfo
        (byte CourseId, byte LaneNumber, TimingEventType MessageType, byte NewValue, InputState State, byte Address);
}
