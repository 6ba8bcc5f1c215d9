/*
 * Immutable record pairing a course id with an on/off power flag.
 */
namespace LanviTia.Gen7.Swimming.Common
{
    public record DeckPowerChangeEventInfo(int CourseId, bool Power);
}
