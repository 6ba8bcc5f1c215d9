namespace LanviTia.Gen7.Swimming.Common.Enums;

/// <summary>
/// Timing states in race order from Reset to Finished; FarEndFinished comes last.
/// </summary>
public enum TimingStatus
{
    None,
    Reset,
    StartDelay,
    SplitArmed,
    SplitDelay,
    LastSplitDelay,
    LastSplitArmed,
    FinishArmed,
    FinishDelay,
    Finished,
    FarEndFinished,

    // Race control: off the finish end on the last lengths, where the next touch only stubs a split.
    TouchForDummySplit
}
