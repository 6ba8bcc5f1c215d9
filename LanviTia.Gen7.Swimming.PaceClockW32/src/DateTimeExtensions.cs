using System;

namespace LanviTia.Gen7.Swimming.PaceClockW32;

public static class DateTimeExtensions
{
    /// <summary>
    /// The start of the hour after the given time: 09:20 gives 10:00, and 09:00 gives 10:00.
    /// </summary>
    public static DateTime NextHour(this DateTime dateTime)
    {
        return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, 0, 0, dateTime.Kind).AddHours(1);
    }
}
