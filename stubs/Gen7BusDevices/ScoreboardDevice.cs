// Stand-in for the timer's scoreboard controller (device 0x0101) on its serial link. It answers
// version and radio requests and records every message; ShowTimeOfDay prints the time-of-day
// messages it received as a scoreboard would take them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gen7BusDevices;

public sealed class ScoreboardDevice : BusDevice
{
    public ScoreboardDevice() : base(0x0101)
    {
    }

    /// <summary>
    /// Time-of-day messages received: hour, minute, second, month, day, year (a word, as sent), and
    /// whether the clock is to be shown.
    /// </summary>
    public IReadOnlyList<(int Hour, int Minute, int Second, int Month, int Day, int Year, bool Show)> TimeOfDayMessages =>
        Received.Where(m => m.Length >= 11 && ((m[0] << 8) | m[1]) == DeviceId && m[2] == 0x54)
            .Select(m => ((int)m[3], (int)m[4], (int)m[5], (int)m[6], (int)m[7], (m[8] << 8) | m[9], m[10] != 0))
            .ToList();

    public string ShowTimeOfDay() => string.Join(Environment.NewLine, TimeOfDayMessages.Select(t =>
        $"Scoreboard received time of day: {t.Hour:00}:{t.Minute:00}:{t.Second:00}, month {t.Month}, day {t.Day}, year {t.Year}, show clock {t.Show}"));

    protected override void Handle(byte[] payload)
    {
        switch (payload[0])
        {
            case 0x56:
                Send(0x56, 1, 8, 9, 0);
                break;
            case 0x5B:
                Send(0x5B, 0x00, 0x13, 0xA2, 0x00, 0x41, 0x00, 0x00, 0x02, 0x20, 0x1E, 0x40, 0x5F);
                break;
        }
    }
}
