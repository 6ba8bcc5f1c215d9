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
    FarEndFinished
}
