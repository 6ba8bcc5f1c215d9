// Stand-in for the timer's timing console (timing controller, device 0x0103) on its serial link.
// It answers version requests with its own version and backplane, and time of day requests from
// its own clock: this computer's clock plus the offset a set-time-of-day message gave it.
using System;

namespace Gen7BusDevices;

public sealed class TimingConsoleDevice : BusDevice
{
    private TimeSpan _clockOffset = TimeSpan.Zero;

    public TimingConsoleDevice() : base(0x0103)
    {
    }

    public Version Version { get; set; } = new(1, 5, 7, 0);

    /// <summary>
    /// BackplaneType value reported with the version (1 legacy, 2 serial).
    /// </summary>
    public byte Backplane { get; set; } = 1;

    public DateTime Now => DateTime.Now + _clockOffset;

    public int TimeOfDayRequests { get; private set; }

    protected override void Handle(byte[] payload)
    {
        switch (payload[0])
        {
            case 0x56:
                Send(0x56, (byte)Version.Major, (byte)Version.Minor, (byte)Version.Build, (byte)Version.Revision, Backplane, 1);
                break;
            case 0x54:
                TimeOfDayRequests++;
                var now = Now;
                Send(0x54, (byte)now.Hour, (byte)now.Minute, (byte)now.Second, (byte)(now.Millisecond / 10), (byte)now.DayOfWeek,
                    (byte)now.Month, (byte)now.Day, (byte)(now.Year >> 8), (byte)now.Year);
                break;
            case 0x53 when payload.Length >= 9:
                var set = new DateTime((payload[7] << 8) | payload[8], payload[5], payload[6], payload[1], payload[2], payload[3]);
                _clockOffset = set - DateTime.Now;
                Send(0x53);
                break;
        }
    }
}
