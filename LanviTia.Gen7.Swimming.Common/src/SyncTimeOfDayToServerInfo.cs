/*
 * Record carrying separate date and time parts, a day-of-week number, time-zone text and the
 * showOnScbd flag. Nothing checks that the parts form a valid date.
 */
namespace LanviTia.Gen7.Swimming.Common;

public record SyncTimeOfDayToServerInfo(int Year, int Month, int Day, int Hour, int Minute, int Second, int DayOfWeek,
    string TimeZone, bool showOnScbd);
