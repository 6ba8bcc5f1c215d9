using System;
using System.ComponentModel;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;

namespace LanviTia.Gen7.Swimming.RaceControlModule.Controllers;

/// <summary>
/// The timing of one lane of a course (see ServerLaneController): the course controller hands it the
/// start and the lane's touches, buttons and take-offs as race times, and the operator's corrections.
/// It raises PropertyChanged for IsTimeWarning, NearEndTimingStatus and FarEndTimingStatus.
/// </summary>
public interface IServerLaneController : INotifyPropertyChanged
{
    Session CurrentSession { get; set; }

    TimingStatus FarEndTimingStatus { get; }

    bool IsActive { get; }

    bool IsFinished { get; }

    bool IsTimeWarning { get; }

    bool IsTurnedOff { get; }

    Lane Lane { get; }

    int LengthsCompleted { get; }

    TimingStatus NearEndTimingStatus { get; }

    RaceOptions RaceOptions { get; set; }

    /// <summary>
    /// Returns true when the lane's finish changed, so places need working out again.
    /// </summary>
    bool AdjustRaceDistance(int newLengths, DateTime? startTime);

    int FinishArm();

    int MinusTouch();

    int PlusTouch();

    void ProcessButton(TimeSpan time, TimingEventEnd end, TimingEventType type, bool isClosed);

    void ProcessRelayExchange(TimeSpan time, TimingEventEnd end, TimingEventType type, bool isClosed);

    void ProcessTouchPad(TimeSpan time, TimingEventEnd end, bool isClosed);

    void PromoteCalculatedBackup();

    void RemoveRjpTime(int splitIndex);

    void Reset(bool isActive, bool isTurnedOff, int lengthsRequired);

    void RestoreOriginalPadTime();

    void SetDiscardBackup(bool shouldDiscardA, bool shouldDiscardB, bool shouldDiscardC);

    void SetDisqualify(bool dq);

    void SetExhibition(bool isExhib);

    /// <summary>
    /// End None marks a time entered by hand.
    /// </summary>
    void SetFinishTime(TimeSpan? time, TimingEventEnd end, bool latePad);

    void SetNoShow(bool noShow);

    void SetOnOff(bool on);

    void SetStartFinishEnd(TimingEventEnd startEnd, TimingEventEnd finishEnd);

    void SplitArm();

    void Start(TimingEventEnd startEnd);

    void UnlinkLane();

    /// <summary>
    /// Moves the pad-delay states on to the race time given; end None moves both ends.
    /// </summary>
    void UpdateTimingStatus(TimeSpan currentTime, TimingEventEnd end = TimingEventEnd.None);
}
