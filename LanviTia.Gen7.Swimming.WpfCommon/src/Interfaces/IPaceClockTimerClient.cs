using LanviTia.Gen7.Swimming.Common.Interfaces;

namespace LanviTia.Gen7.Swimming.WpfCommon.Interfaces;

/// <summary>
/// A timer the pace clock program talks to: the common timer calls and the server's pace clock
/// calls (workouts, their groups and sets; starting, stopping, advancing and reversing groups).
/// </summary>
public interface IPaceClockTimerClient : ITimerClient, ITimerPaceClockFunctions
{
}
