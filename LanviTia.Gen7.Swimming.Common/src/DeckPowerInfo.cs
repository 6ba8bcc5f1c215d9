/*
 * Same course-and-power shape as DeckPowerChangeEventInfo, yet a separate type, so the two never
 * compare equal.
 */
namespace LanviTia.Gen7.Swimming.Common
{
    public record DeckPowerInfo(int CourseId, bool Power);
}
