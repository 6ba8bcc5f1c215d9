using System;
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.FirmwareUpdateTypes;
using LanviTia.Gen7.Swimming.Common.Helpers;
using Microsoft.Extensions.Logging;

namespace LanviTia.Gen7.Swimming.HardwareModule;

/// <summary>
/// The simulated timing console (IsSimulator): a legacy-backplane Gen7 timer with one course. It
/// answers version, time of day, voltage and bus test requests from its own state and this
/// computer's clock, and turns injected starts and touches into the console's timing event
/// messages, which take the same receive path as messages from a real console.
/// </summary>
public partial class TimingControllerInterface
{
    private static readonly Version SimulatedVersion = new(1, 5, 9, 0);
    private const ushort SimulatedBatteryMillivolts = 12600;
    private const ushort SimulatedCurrentMilliamps = 350;

    protected override Task SimulateMessage(IInterfaceMessage message)
    {
        if (message.DeviceId != (ushort)ProductTypeGen7.TimingController || message.Payload.Length == 0)
        {
            return Task.CompletedTask;
        }

        var console = (ushort)ProductTypeGen7.TimingController;
        switch (message.Payload[0])
        {
            case VersionCommand:
                return SimulatedReply(console, VersionCommand, (byte)SimulatedVersion.Major, (byte)SimulatedVersion.Minor,
                    (byte)SimulatedVersion.Build, (byte)SimulatedVersion.Revision, (byte)BackplaneType.Legacy, (byte)TimerType.Gen7Timer);
            case GetTimeOfDayCommand:
                var now = DateTime.Now;
                var year = (ushort)now.Year;
                return SimulatedReply(console, GetTimeOfDayCommand, (byte)now.Hour, (byte)now.Minute, (byte)now.Second,
                    (byte)(now.Millisecond / 10), (byte)now.DayOfWeek, (byte)now.Month, (byte)now.Day, year.Hi(), year.Lo());
            case TimerVoltagesCommand:
                return SimulatedReply(console, TimerVoltagesCommand, SimulatedBatteryMillivolts.Hi(), SimulatedBatteryMillivolts.Lo(),
                    SimulatedCurrentMilliamps.Hi(), SimulatedCurrentMilliamps.Lo());
            case BusIntegrityCommand when message.Payload.Length > 1:
                // A healthy bus: 2.50 V low, 4.80 V high, 120 ohm termination, no ground leak.
                return SimulatedReply(console, BusIntegrityCommand, message.Payload[1], 0x00, 0xFA, 0x01, 0xE0, 0x2E, 0xE0, 0xFF, 0xFF);
            default:
                return Task.CompletedTask;
        }
    }

    public Task SimulatorInjectStart(int courseId, TimingEventEnd eventEnd, bool isClosed, long time) =>
        InjectTimingEvent(courseId, 0, eventEnd, 6, isClosed, time);

    public Task SimulatorInjectEvent(int courseId, int laneNumber, TimingEventEnd eventEnd, TimingEventType eventType, bool isClosed, long time)
    {
        byte type = eventType switch
        {
            TimingEventType.ButtonA => 1,
            TimingEventType.ButtonB => 2,
            TimingEventType.ButtonC => 3,
            TimingEventType.Pad => 4,
            TimingEventType.Rjp => 5,
            _ => 0
        };

        if (type == 0)
        {
            _logger.LogWarning("TCI simulator: a console does not report {Type}", eventType);
            return Task.CompletedTask;
        }

        return InjectTimingEvent(courseId, laneNumber, eventEnd, type, isClosed, time);
    }

    /// <summary>
    /// The console message of a timing event; time (100 ns ticks) becomes the console's 250 µs count.
    /// </summary>
    private Task InjectTimingEvent(int courseId, int laneNumber, TimingEventEnd eventEnd, byte type, bool isClosed, long time)
    {
        if (!IsSimulator.ValueOrDefault)
        {
            _logger.LogWarning("TCI: timing events can be injected into the simulator only");
            return Task.CompletedTask;
        }

        var count = (uint)(time / 2500);
        return SimulatedReply((ushort)ProductTypeGen7.TimingController,
            TimingEventMarker,
            (byte)((laneNumber & 0x7F) | (eventEnd == TimingEventEnd.Far ? 0x80 : 0)),
            type,
            (byte)(isClosed ? 1 : 0),
            (byte)(courseId - 1),
            (byte)(count >> 24), (byte)(count >> 16), (byte)(count >> 8), (byte)count);
    }
}
