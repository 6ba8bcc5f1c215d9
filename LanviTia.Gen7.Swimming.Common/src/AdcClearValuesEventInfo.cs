namespace LanviTia.Gen7.Swimming.Common
{
    /// <summary>
    /// Indicates that ADC readings for a course should be cleared.
    /// </summary>
    public record AdcClearValuesEventInfo(int CourseId);
}
