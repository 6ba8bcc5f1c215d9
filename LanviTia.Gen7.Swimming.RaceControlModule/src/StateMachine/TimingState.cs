/*
 * Tracks timing for both ends of a length, each end with its own state machine and a status that
 * raises property-change notifications. Triggers go to an end's machine under a lock on that
 * machine. IsFinished is true once either end reports Finished. Reset clears times, current end
 * and length count, and sets both statuses back to Reset.
 */
using System;
using System.ComponentModel;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.RaceControlModule.Enums;
using Prism.Mvvm;

namespace LanviTia.Gen7.Swimming.RaceControlModule.StateMachine;

internal class TimingState : BindableBase
{
    private TimingStatus _nearEndTimingStatus;
    private TimingStatus _farEndTimingStatus;

    /// <summary>
    /// Both machines start as null and must be assigned before FarEndFire or NearEndFire, because
    /// locking on null throws.
    /// </summary>
    public TimingStateMachine FarEndStateMachine { get; set; } = null!;
    public TimingStateMachine NearEndStateMachine { get; set; } = null!;
    public TimingStatus FarEndTimingStatus
    {
        get => _farEndTimingStatus;
        set => SetProperty(ref _farEndTimingStatus, value);
    }
    public bool IsFinished => NearEndTimingStatus == TimingStatus.Finished || FarEndTimingStatus == TimingStatus.Finished;

    public TimingEventEnd CurrentEnd { get; set; } = TimingEventEnd.None;

    public TimeSpan LastFarEndTime { get; set; }

    public TimeSpan LastNearEndTime { get; set; }

    public int LengthsCompleted { get; set; }

    public TimingStatus NearEndTimingStatus
    {
        get => _nearEndTimingStatus;
        set => SetProperty(ref _nearEndTimingStatus, value);
    }
    public void FarEndFire ( TimingStatusTrigger trigger )
    {
        // Fire calls for one end are serialized; the two ends lock separate objects, so they don't
        // block each other.
        lock (FarEndStateMachine)
            FarEndStateMachine.Fire(trigger);
    }
    public void NearEndFire ( TimingStatusTrigger trigger )
    {
        lock (NearEndStateMachine)
            NearEndStateMachine.Fire(trigger);
    }

    public void Reset ()
    {
        LastNearEndTime = default;
        LastFarEndTime = default;
        CurrentEnd = TimingEventEnd.None;
        LengthsCompleted = 0;
        // The backing fields are written directly, so no per-property events are raised; the
        // null-name event at the end tells listeners that every property changed.
        _nearEndTimingStatus = TimingStatus.Reset;
        _farEndTimingStatus = TimingStatus.Reset;
        OnPropertyChanged(new PropertyChangedEventArgs(null));
    }
}
