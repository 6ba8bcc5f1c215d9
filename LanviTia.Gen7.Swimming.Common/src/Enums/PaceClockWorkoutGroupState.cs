/*
 * Five workout-group states valued 0 to 4; None is zero, the default.
 */
namespace LanviTia.Gen7.Swimming.Common.Enums;

public enum PaceClockWorkoutGroupState
{
    None,
    Stopped,
    Running,
    Empty,
    Done
}
