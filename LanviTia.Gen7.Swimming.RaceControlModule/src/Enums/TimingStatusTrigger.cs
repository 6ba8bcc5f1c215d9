namespace LanviTia.Gen7.Swimming.RaceControlModule.Enums;

/// <summary>
/// What moves one end of a lane's timing state machine (see ServerLaneController): the start, the
/// pad delays running out, touches, the operator's arm, touch and finish corrections, and the reset.
/// </summary>
public enum TimingStatusTrigger
{
    StartSignal,
    StartDelayExpires,
    SplitDelayExpires,
    TouchForSplit,
    TouchForFinish,
    ManualSplitArm,
    ManualFinishArm,
    ManualFinishAdjust,
    PlusOrMinusTouch,
    TimerReset
}
