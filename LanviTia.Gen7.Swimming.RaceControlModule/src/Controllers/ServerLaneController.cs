/*
 * Tracks the race timing of one lane. It turns touch-pad, backup-button and relay-takeoff signals
 * into split and finish records on the Lane, and it handles manual commands such as arming,
 * plus/minus touch and finish edits. Four TimingState objects (pad and buttons A to C) each carry
 * a near-end and a far-end Stateless machine, and all eight share one transition table whose
 * dynamic destinations depend on lengths completed, the finish end and the session's primary
 * finish type. Start moves the machines out of Reset, and UpdateTimingStatus, called with race
 * time, expires the pad delays so the machines re-arm. Each split or finish change is published
 * through the event aggregator with a cloned Lane, and the course controller recomputes and
 * transmits places.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.PubSubEvents;
using LanviTia.Gen7.Swimming.RaceControlModule.Enums;
using LanviTia.Gen7.Swimming.RaceControlModule.StateMachine;
using LanviTia.Gen7.Swimming.ServerCommon.Interfaces;
using LanviTia.Gen7.Swimming.ServerCommon.PubSubEvents;
using MoreLinq;
using Prism.Events;

using LanviTia.Gen7.Swimming.ServerCommon;
using Microsoft.Extensions.Logging;
using Stateless;

namespace LanviTia.Gen7.Swimming.RaceControlModule.Controllers
{
  /// <summary>
  /// Controls a single Lane. The pad state is the one that creates splits and supplies the lane's
  /// reported NearEndTimingStatus and FarEndTimingStatus, while the button states mainly record
  /// finish times and keep their own length counts. CurrentSession and the start and finish ends
  /// must be set before inputs arrive, because nearly every decision reads CurrentSession.Settings
  /// or compares against FinishEnd.
  /// </summary>
  public class ServerLaneController : ModelBase, IServerLaneController
  {
    private readonly IServerCourseController _courseController;
    private readonly IEventAggregator _eventAggregator;
    private readonly ILogger<ServerLaneController> _logger;
    /// <summary>
    /// Maps each input type to its state, so code that receives a TimingEventType can reach the
    /// matching machines and length count; it holds exactly the four states created in the
    /// constructor.
    /// </summary>
    private readonly Dictionary<TimingEventType, TimingState> _timingStates;

    private bool _hasEvenLengthCount;
    private bool _isTimeWarning;
    private Lane _lane;
    private RaceOptions _raceOptions;
    /// <summary>
    /// Holds 0 or 1. It lets one pad touch after a manual or promoted finish be stored as a late
    /// pad, and Reset clears it for the next race.
    /// </summary>
    private int latePadTouches;

    /// <summary>
    /// Missed-touch threshold. The warning turns on once the time since the last pad touch exceeds
    /// 1.5 times the last split's time.
    /// </summary>
    private const decimal TimeWarningFactor = 1.5M;


    public ServerLaneController(IServerCourseController courseController, Lane lane, IEventAggregator eventAggregator,
      ILogger<ServerLaneController> logger)
    {
      _eventAggregator = eventAggregator;
      _courseController = courseController;
      Lane = lane;
      latePadTouches = 0;
      _logger = logger;
      // All four states share one PropertyChanged handler, so a status change on any of them
      // raises this controller's NearEndTimingStatus or FarEndTimingStatus notice, even though
      // those properties read only the pad state.
      PadTimingState = new TimingState();
      PadTimingState.PropertyChanged += PadTimingStateOnPropertyChanged;

      BackupATimingState = new TimingState();
      BackupATimingState.PropertyChanged += PadTimingStateOnPropertyChanged;

      BackupBTimingState = new TimingState();
      BackupBTimingState.PropertyChanged += PadTimingStateOnPropertyChanged;

      BackupCTimingState = new TimingState();
      BackupCTimingState.PropertyChanged += PadTimingStateOnPropertyChanged;

      _timingStates = new Dictionary<TimingEventType, TimingState>
      {
        {TimingEventType.Pad, PadTimingState},
        {TimingEventType.ButtonA, BackupATimingState},
        {TimingEventType.ButtonB, BackupBTimingState},
        {TimingEventType.ButtonC, BackupCTimingState}
      };

      // Statuses are set to Reset before ConfigureStateMachines runs. Its machines read and write
      // status through these properties, so every machine starts in Reset, where StartSignal is
      // permitted.
      PadTimingState.NearEndTimingStatus = TimingStatus.Reset;
      BackupATimingState.NearEndTimingStatus = TimingStatus.Reset;
      BackupBTimingState.NearEndTimingStatus = TimingStatus.Reset;
      BackupCTimingState.NearEndTimingStatus = TimingStatus.Reset;

      PadTimingState.FarEndTimingStatus = TimingStatus.Reset;
      BackupATimingState.FarEndTimingStatus = TimingStatus.Reset;
      BackupBTimingState.FarEndTimingStatus = TimingStatus.Reset;
      BackupCTimingState.FarEndTimingStatus = TimingStatus.Reset;

      ConfigureStateMachines();

      // Subscribed last and removed again by UnlinkLane; while the lane is linked, its flag
      // changes are forwarded as status notices.
      Lane.PropertyChanged += LaneOnPropertyChanged;
    }


    private TimingState BackupATimingState { get; }

    private TimingState BackupBTimingState { get; }

    private TimingState BackupCTimingState { get; }

    /// <summary>
    /// ExpectedFinishEnd and ExpectedStartEnd simply read FinishEnd and StartEnd, which
    /// SetStartFinishEnd assigns; most of the state selectors compare an end against them.
    /// </summary>
    private TimingEventEnd ExpectedFinishEnd => FinishEnd;


    private TimingEventEnd ExpectedStartEnd => StartEnd;

    public TimingEventEnd FinishEnd { get; set; }

    /// <summary>
    /// True when the session's primary finish at the finish end is buttons without splits. In that
    /// mode, start and split transitions send the finish end straight to FinishArmed and the other
    /// end to None.
    /// </summary>
    private bool IsButtonFinish =>
      (FinishEnd == TimingEventEnd.Near && CurrentSession.Settings.NearEndPrimaryFinish == FinishType.ButtonsWithoutSplits) ||
      (FinishEnd == TimingEventEnd.Far && CurrentSession.Settings.FarEndPrimaryFinish == FinishType.ButtonsWithoutSplits);

    /// <summary>
    /// Last relay takeoff seen at each end. TestRelay pairs it with the last pad touch at the same
    /// end, and Reset sets both to zero.
    /// </summary>
    private TimeSpan LastFarEndRelayTakeoff { get; set; }

    private TimeSpan LastNearEndRelayTakeoff { get; set; }

    private TimingState PadTimingState { get; }

    public TimingEventEnd StartEnd { get; set; }


    /// <summary>
    /// Changes the required length count and re-derives finish and arming state from the existing
    /// splits. Returns false with nothing changed when the count is the same; otherwise it returns
    /// true only when a finish was set or removed. startTime, when given, is the wall-clock race
    /// start used to tell whether the last touch is still inside the pad delay.
    /// </summary>
    public bool AdjustRaceDistance(int newLengths, DateTime? startTime)
    {
      var oldLengths = Lane.LengthsRequired;

      var shouldRecalc = false;
      if (oldLengths == newLengths) return false;
      Lane.LengthsRequired = newLengths;

      // A split already at the new length becomes the finish. For example, shortening 8 lengths to
      // 6 when a split exists at 6 makes that split's pad time the official finish through
      // ManualFinishAdjust. If that pad time already is the official finish, nothing changes and
      // shouldRecalc stays false.
      var existingSplit = Lane.SplitTimes.FirstOrDefault(spl => spl.Length == newLengths);
      if (existingSplit != null)
      {
        if (Lane.OfficialFinishTime != existingSplit.PadTime)
        {
          ManualFinishAdjust(existingSplit);
          shouldRecalc = true;
        }
      }
      else
      {
        // No split reaches the new length, so any existing finish no longer applies. It is removed
        // while the splits are kept, and the pad state rolls back to the longest split below the
        // new length.
        if (Lane.OfficialFinishTime != null)
        {
          RemoveFinish(false);
          shouldRecalc = true;

          if (Lane.SplitTimes.Any())
          {
            // DefaultIfEmpty with Length 0 stops Max from throwing when every split is at or
            // beyond the new length; in that case the lookup below searches for length 0.
            var newLastSplitLength = Lane.SplitTimes
              .Where(spl => spl.Length < newLengths)
              .DefaultIfEmpty(new SplitTime {Length = 0})
              .Max(spl => spl.Length);

            var matchingSplit =
              Lane.SplitTimes.FirstOrDefault(spl => spl.Length == newLastSplitLength);

            // Splits without a pad time, such as dummies, are not used to restore the last touch
            // time or position.
            if (matchingSplit is not null && matchingSplit.PadTime is not null)
            {
              PadTimingState.CurrentEnd = matchingSplit.End;
              PadTimingState.LengthsCompleted = matchingSplit.Length;


              if (PadTimingState.CurrentEnd == TimingEventEnd.Near)
                PadTimingState.LastNearEndTime = matchingSplit.PadTime.Value;
              else
                PadTimingState.LastFarEndTime = matchingSplit.PadTime.Value;
            }
          }
        }
      }

      // relativeTime is the race time now. With no startTime it is null, so the lifted comparisons
      // below are false and no TouchForSplit is fired.
      var now = DateTime.Now;
      TimeSpan? relativeTime = startTime == null ? null : now - startTime;
      // Re-arms for the new distance. At the required lengths it arms and immediately finishes; on
      // the finish lap it arms the finish. Otherwise it arms a split and, if the last touch at the
      // current end is still within that end's pad delay, fires TouchForSplit so the machine
      // returns to a delay state that UpdateTimingStatus will expire.
      if (_timingStates[TimingEventType.Pad].LengthsCompleted == Lane.LengthsRequired)
      {
        PadTimingState.NearEndFire(TimingStatusTrigger.ManualFinishArm);
        PadTimingState.FarEndFire(TimingStatusTrigger.ManualFinishArm);

        PadTimingState.NearEndFire(TimingStatusTrigger.TouchForFinish);
        PadTimingState.FarEndFire(TimingStatusTrigger.TouchForFinish);
      }
      else if (IsOnFinishLap(TimingEventType.Pad, PadTimingState.CurrentEnd))
      {
        PadTimingState.NearEndFire(TimingStatusTrigger.ManualFinishArm);
        PadTimingState.FarEndFire(TimingStatusTrigger.ManualFinishArm);
      }
      else
      {
        PadTimingState.NearEndFire(TimingStatusTrigger.ManualSplitArm);
        PadTimingState.FarEndFire(TimingStatusTrigger.ManualSplitArm);
        if (PadTimingState.CurrentEnd == TimingEventEnd.Near)
        {
          var timeBetweenTouches = relativeTime - PadTimingState.LastNearEndTime;
          var delay = CurrentSession.Settings.NearEndPadDelay;
          if (timeBetweenTouches <= delay)
          {
            PadTimingState.NearEndFire(TimingStatusTrigger.TouchForSplit);
            PadTimingState.FarEndFire(TimingStatusTrigger.TouchForSplit);
          }
        }
        else if (PadTimingState.CurrentEnd == TimingEventEnd.Far)
        {
          var timeBetweenTouches = relativeTime - PadTimingState.LastFarEndTime;
          var delay = CurrentSession.Settings.FarEndPadDelay;
          if (timeBetweenTouches <= delay)
          {
            PadTimingState.NearEndFire(TimingStatusTrigger.TouchForSplit);
            PadTimingState.FarEndFire(TimingStatusTrigger.TouchForSplit);
          }
        }
      }

      return shouldRecalc;
    }

    public Session CurrentSession { get; set; }

    public TimingStatus FarEndTimingStatus => PadTimingState.FarEndTimingStatus;


    /// <summary>
    /// Arms the finish on all eight machines and returns the pad's length count. A recorded finish
    /// is removed together with its last split batch, and the pad takes the lengths and end that
    /// RemoveFinish restored. Otherwise a pad more than two lengths short is advanced: with 8
    /// required and 2 completed, LengthsCompleted becomes 6 and a dummy split at 6 is appended, so
    /// AppendSplit also stubs length 4 when FarEndSplits is off.
    /// </summary>
    public int FinishArm()
    {
      var (wasAnyRemoved, lengths, currentEnd) = RemoveFinish(true);

      if (wasAnyRemoved)
      {
        PadTimingState.LengthsCompleted = lengths;
        PadTimingState.CurrentEnd = currentEnd;
      }
      else
      {
        if (PadTimingState.LengthsCompleted < Lane.LengthsRequired - 2)
        {
          PadTimingState.LengthsCompleted = Lane.LengthsRequired - 2;
          var time = DateTime.Now;
          var padDummy = new SplitTime
          {
            Length = PadTimingState.LengthsCompleted,
            IsDummy = true,
            SplitAddTime = time
          };
          AppendSplit(Lane, TimingEventType.Pad, padDummy, false);
          _eventAggregator.GetEvent<LaneDataChangedEvent>()
            .Publish(new LaneDataChangedEventInfo((int) _courseController.CourseId, Lane.GetValueClone(),
              padDummy.Index.GetValueOrDefault(), padDummy.End, LaneDataChangeFlag.Split));
        }
      }

      // ManualFinishArm's destination is chosen per machine: FinishArmed at the finish end, and
      // TouchForDummySplit or LastSplitArmed at the other end.
      _timingStates.ForEach(tsm => tsm.Value.NearEndFire(TimingStatusTrigger.ManualFinishArm));
      _timingStates.ForEach(tsm => tsm.Value.FarEndFire(TimingStatusTrigger.ManualFinishArm));

      var args = new LaneData((int)_courseController.CourseId, Lane);
      _eventAggregator.GetEvent<FinishArmEvent>().Publish(args);

      return PadTimingState.LengthsCompleted;
    }


    public bool HasEvenLengthCount
    {
      get => _hasEvenLengthCount;
      set => SetProperty(ref _hasEvenLengthCount, value);
    }

    /// <summary>
    /// True once any backup button time has been recorded for the lane, whether or not its discard
    /// flag is set.
    /// </summary>
    public bool HasFinishButtons =>
      _lane.BackupATime.HasValue || _lane.BackupBTime.HasValue || _lane.BackupCTime.HasValue;


    public bool IsActive => Lane?.IsActive ?? false;

    /// <summary>
    /// A lane counts as finished when any of its four states has finished or when it is marked
    /// no-show.
    /// </summary>
    public bool IsFinished => PadTimingState.IsFinished || BackupATimingState.IsFinished ||
                              BackupBTimingState.IsFinished || BackupCTimingState.IsFinished || Lane.IsNoShow;

    public bool IsTimeWarning
    {
      get => _isTimeWarning;
      set => SetProperty(ref _isTimeWarning, value);
    }

    /// <summary>
    /// After UnlinkLane the lane reports itself as turned off and inactive.
    /// </summary>
    public bool IsTurnedOff => Lane?.IsTurnedOff ?? true;


    public Lane Lane
    {
      get => _lane;
      set => _lane = value;
    }


    /// <summary>
    /// The later of the pad's last near-end and far-end touch times; UpdateTimingStatus measures
    /// the missed-touch gap from it.
    /// </summary>
    public TimeSpan LastTime =>
      new TimeSpan(Math.Max(PadTimingState.LastNearEndTime.Ticks, PadTimingState.LastFarEndTime.Ticks));

    public int LengthsCompleted => PadTimingState.LengthsCompleted;

    /// <summary>
    /// Highest length count across the pad and all three buttons. It can exceed LengthsCompleted
    /// when a button has reached the finish before the pad.
    /// </summary>
    public int MaxLengthsCompleted => _timingStates.Max(t => t.Value.LengthsCompleted);


    /// <summary>
    /// Undoes the last touch and returns the pad's new length count. On a finished lane it re-arms
    /// the finish instead, and FinishArm then removes the finish and its last split batch.
    /// </summary>
    public int MinusTouch()
    {
      if (IsFinished)
      {
        FinishArm();
      }
      else if (Lane.SplitTimes.Any())
      {
        // removes last split for lane
        var split = Lane.SplitTimes.OrderBy(s => s.Length).Last();
        Lane.SplitTimes.Remove(split);

        _logger.LogDebug($"Removed {split.Length}");

        // Keeps removing while the removed split was added at the same instant as its predecessor,
        // so the stubs created in one AppendSplit call go together with their real split. For
        // example, a touch at length 8 that stubbed 4 and 6 is removed as a whole, and the pad
        // returns to 2 lengths.
        if (Lane.SplitTimes.Any())
        {
          while (split.PreviousSplit?.SplitAddTime == split.SplitAddTime)
          {
            split = Lane.SplitTimes.OrderBy(s => s.Length).Last();
            Lane.SplitTimes.Remove(split);

            _logger.LogDebug($"Removed {split.Length}");
          }

          // The pad resumes from the predecessor of the last removed split, or from the start end
          // with zero lengths when that split has no predecessor.
          PadTimingState.LengthsCompleted = split.PreviousSplit?.Length ?? 0;
          PadTimingState.CurrentEnd = split.PreviousSplit?.End ?? StartEnd;
        }
        else
        {
          PadTimingState.CurrentEnd = StartEnd;
          PadTimingState.LengthsCompleted = 0;
        }
        // PlusOrMinusTouch chooses an armed or a delay state from the new length count.
        PadTimingState.NearEndFire(TimingStatusTrigger.PlusOrMinusTouch);
        PadTimingState.FarEndFire(TimingStatusTrigger.PlusOrMinusTouch);
      }

      return PadTimingState.LengthsCompleted;
    }

    public TimingStatus NearEndTimingStatus => PadTimingState.NearEndTimingStatus;


    /// <summary>
    /// Credits a missed touch by adding a dummy split and returns the new length count. Without
    /// FarEndSplits a touch adds two lengths; with FarEndSplits it adds one and flips the current
    /// end. For example, with 8 required and no far-end splits, a count of 6 or more is returned
    /// unchanged.
    /// </summary>
    public int PlusTouch()
    {
      var now = DateTime.Now;

      var backwards = RaceOptions.HasFlag(RaceOptions.FarEndSplits);

      // need to be two lengths away from the end, since you only get points for completed lengths
      var leeway = backwards ? 1 : 2;
      if (PadTimingState.LengthsCompleted >= Lane.LengthsRequired - leeway) return PadTimingState.LengthsCompleted;

      // adds dummy split
      var lastSplit = Lane.SplitTimes.OrderBy(s => s.Length).ToList().LastOrDefault();
      PadTimingState.LengthsCompleted += leeway;
      var dummySplit = new SplitTime
      {
        Id = SplitTime.NextTempId(),
        Length = PadTimingState.LengthsCompleted,
        PreviousSplit = lastSplit,
        PreviousSplitId = lastSplit?.Id,
        IsDummy = true,
        SplitAddTime = now,
        Index = lastSplit?.Index + 1 ?? null
      };
      // Additions to SplitTimes lock on the collection, as they do in AppendSplit.
      lock (Lane.SplitTimes)
      {
        Lane.SplitTimes.Add(dummySplit);
      }

      _eventAggregator.GetEvent<LaneDataChangedEvent>()
        .Publish(new LaneDataChangedEventInfo((int)_courseController.CourseId,
          Lane.GetValueClone(), dummySplit.Index.GetValueOrDefault(), dummySplit.End, LaneDataChangeFlag.Split));

      if (RaceOptions.HasFlag(RaceOptions.FarEndSplits))
        PadTimingState.CurrentEnd = PadTimingState.CurrentEnd.OppositeEnd();

      PadTimingState.NearEndFire(TimingStatusTrigger.PlusOrMinusTouch);
      PadTimingState.FarEndFire(TimingStatusTrigger.PlusOrMinusTouch);

      return PadTimingState.LengthsCompleted;
    }


    /// <summary>
    /// When promotion is on at an end whose primary finish is buttons, each input is treated as the
    /// next one down: pad as A, A as B, B as C, and C unchanged.
    /// </summary>
    public void ProcessButton(TimeSpan time, TimingEventEnd end, TimingEventType type, bool isClosed)
    {
      if (ShouldPromoteInputs(end)) type = ConvertToNextInput(type, end);
      ProcessButtonAfterPromotion(time, end, type, isClosed);
    }

    public void ProcessManualBackupTime(TimeSpan? time, TimingEventType type)
    {
    }


    /// <summary>
    /// An open contact is handled as a relay takeoff, or as a start reaction during StartDelay; a
    /// closed contact from button A goes to finish handling. Far-end inputs count only when the
    /// heat has FarEndSplits, except during the start delay.
    /// </summary>
    public void ProcessRelayExchange(TimeSpan time, TimingEventEnd end, TimingEventType type, bool isClosed)
    {
      if (!isClosed)
      {
        var status = end == TimingEventEnd.Near ? PadTimingState.NearEndTimingStatus : PadTimingState.FarEndTimingStatus;
        if (end == TimingEventEnd.Far)
          if (!_courseController.CurrentHeat.RaceOptions.HasFlag(RaceOptions.FarEndSplits) &&
              status != TimingStatus.StartDelay)
            return;

        // A takeoff is judged only in split-phase states. It is stored for its end, and TestRelay
        // compares it with the last pad touch at that end.
        if (status == TimingStatus.SplitArmed || status == TimingStatus.LastSplitArmed ||
            status == TimingStatus.LastSplitDelay || status == TimingStatus.SplitDelay ||
            status == TimingStatus.FinishDelay || status == TimingStatus.TouchForDummySplit)
        {
          if (end == TimingEventEnd.Near)
            LastNearEndRelayTakeoff = time;
          else
            LastFarEndRelayTakeoff = time;
          TestRelay(end);
        }
        else if (status == TimingStatus.StartDelay) SetStartReaction(time, end);
      }
      else
      {
        if (type == TimingEventType.ButtonA)
          ProcessButtonForFinish(time, end, type, isClosed);
      }
    }

    /// <summary>
    /// Handles a pad contact at one end. Where pads are not the primary finish, the contact is
    /// passed on as button A if promotion is enabled there, and is dropped otherwise. A far-end pad
    /// is ignored outside the start delay unless the heat records far-end splits.
    /// </summary>
    public void ProcessTouchPad(TimeSpan time, TimingEventEnd end, bool isClosed)
    {
      if (UsingPadsAtThisEnd(end))
      {
        var status = end == TimingEventEnd.Near ? PadTimingState.NearEndTimingStatus : PadTimingState.FarEndTimingStatus;
        if (end == TimingEventEnd.Far)
          if (!_courseController.CurrentHeat.RaceOptions.HasFlag(RaceOptions.FarEndSplits) &&
              status != TimingStatus.StartDelay)
            return;

        var touchFinishIsPrimary = end == TimingEventEnd.Near
          ? CurrentSession.Settings.NearEndPrimaryFinish == FinishType.Pads
          : CurrentSession.Settings.FarEndPrimaryFinish == FinishType.Pads;
        if (touchFinishIsPrimary)
          if (isClosed)
          {
            // Touches count only while the pad is armed, or once as a late pad after a manual or
            // promoted finish. In other unarmed states they fall inside the pad delay and are ignored.
            if (status == TimingStatus.SplitArmed || status == TimingStatus.LastSplitArmed)
            {
              AddSplitTime(time, end);
            }
            else if (status == TimingStatus.FinishArmed)
            {
              SetFinishTime(time, end, false);
            }
            else if (status == TimingStatus.Finished &&
                     (Lane.IsManaualFinishTime || Lane.IsPromotedBackupTime) &&
                     latePadTouches == 0)
            {
              // The counter is set before recording so only the first late touch is stored.
              // latePad leaves OfficialFinishTime at the manual or promoted value.
              latePadTouches = 1;
              SetFinishTime(time, end, true);
            }
          }
          else
          {
            // A pad release during the start delay records the start reaction unless that is
            // disabled. When the setting limits it to backstroke events, it applies only to
            // backstroke events or medley relays; because && binds tighter than ||, the IsRelay
            // test applies only to medley.
            if (status == TimingStatus.StartDelay && !CurrentSession.Settings.DisableStartReactionForBackstroke &&
                (!CurrentSession.Settings.OnlyUseBackstrokeStartReactionForBackstrokeEvents ||
                 _courseController.CurrentEvent.Stroke == Stroke.Backstroke ||
                 _courseController.CurrentEvent.Stroke == Stroke.Medley && _courseController.CurrentEvent.IsRelay))
              SetStartReaction(time, end);
          }
      }
      else
      {
        if (ShouldPromoteInputs(end))
          ProcessButtonAfterPromotion(time, end, TimingEventType.ButtonA, isClosed);
      }
    }

    /// <summary>
    /// Makes the calculated backup time the official finish at the finish end and flags it as
    /// promoted. That flag also allows one later pad touch to be stored as a late pad.
    /// </summary>
    public void PromoteCalculatedBackup()
    {
      SetFinishTimeInternal(Lane.CalculatedBackupTime, ExpectedFinishEnd, false, true);
    }


    public RaceOptions RaceOptions
    {
      get => _raceOptions;
      set => SetProperty(ref _raceOptions, value);
    }


    public void RefreshLaneNumbers()
    {
      Lane.RefreshLaneNumber();
    }


    /// <summary>
    /// Prepares the lane for a new race. WasFinishedInLastRace is captured first, while the
    /// previous race's states are still in place.
    /// </summary>
    public void Reset(bool isActive, bool isTurnedOff, int lengthsRequired)
    {
      WasFinishedInLastRace = IsFinished;
      IsTimeWarning = false;
      LastNearEndRelayTakeoff = new TimeSpan();
      LastFarEndRelayTakeoff = new TimeSpan();
      PadTimingState.Reset();
      BackupATimingState.Reset();
      BackupBTimingState.Reset();
      BackupCTimingState.Reset();
      Lane.Reset();

      Lane.IsActive = isActive;
      Lane.IsTurnedOff = isTurnedOff;
      Lane.LengthsRequired = lengthsRequired;

      latePadTouches = 0;
    }


    /// <summary>
    /// Restores the pad finish kept in OriginalOfficialFinishTime and clears the manual and
    /// promoted flags. The restoring flag makes AppendSplit pass false as SetComponentTime's last
    /// argument instead of true.
    /// </summary>
    public void RestoreOriginalPadTime()
    {
      SetFinishTimeInternal(Lane.OriginalOfficialFinishTime, ExpectedFinishEnd, true);
    }


    /// <summary>
    /// Sets which button times to leave out, recomputes the calculated backup from the rest, and
    /// publishes it on the same event that carries single button times.
    /// </summary>
    public void SetDiscardBackup(bool shouldDiscardA, bool shouldDiscardB, bool shouldDiscardC)
    {
      Lane.DiscardBackupATime = shouldDiscardA;
      Lane.DiscardBackupBTime = shouldDiscardB;
      Lane.DiscardBackupCTime = shouldDiscardC;

      Lane.CalculatedBackupTime =
        Lane.CalculateButtonTime(null, _courseController.CurrentHeat.TimingResolution);

      _eventAggregator.GetEvent<LaneBackupButtonEvent>().Publish(new LaneBackupButtonEventInfo(
        (int) _courseController.CourseId, Lane.LaneNumber, true,
        Lane.CalculatedBackupTime, ExpectedFinishEnd));
    }

    public void SetDisqualify(bool dq)
    {
      Lane.IsDisqualified = dq;
      PublishDqNoShowExhibChanged();
    }

    public void SetExhibition(bool isExhib)
    {
      Lane.IsExhibition = isExhib;
      PublishDqNoShowExhibChanged();
    }

    /// <summary>
    /// Public finish entry. End None marks a manual finish, the finish end records a pad finish,
    /// and SetFinishTimeInternal ignores any other end.
    /// </summary>
    public void SetFinishTime(TimeSpan? time, TimingEventEnd end, bool latePad)
    {
      SetFinishTimeInternal(time, end, false, latePad:latePad);
    }

    public void SetNoShow(bool noShow)
    {
      Lane.IsNoShow = noShow;
      PublishDqNoShowExhibChanged();
    }


    public void SetOnOff(bool on)
    {
      Lane.IsTurnedOff = !on;

      RaisePropertyChanged(nameof(IsTurnedOff));
    }


    public void SetStartFinishEnd(TimingEventEnd startEnd, TimingEventEnd finishEnd)
    {
      StartEnd = startEnd;
      FinishEnd = finishEnd;
    }

    /// <summary>
    /// Manually arms for a split on all eight machines. It does nothing during the start delay or
    /// after a finish at either end, and while either end is armed or waiting for the finish it
    /// re-runs FinishArm instead.
    /// </summary>
    public void SplitArm()
    {
      if (PadTimingState.NearEndTimingStatus == TimingStatus.StartDelay ||
          PadTimingState.NearEndTimingStatus == TimingStatus.Finished ||
          PadTimingState.FarEndTimingStatus == TimingStatus.StartDelay ||
          PadTimingState.FarEndTimingStatus == TimingStatus.Finished)
        return;
      if (PadTimingState.NearEndTimingStatus == TimingStatus.FinishArmed ||
          PadTimingState.NearEndTimingStatus == TimingStatus.FinishDelay ||
          PadTimingState.FarEndTimingStatus == TimingStatus.FinishArmed ||
          PadTimingState.FarEndTimingStatus == TimingStatus.FinishDelay)
      {
        FinishArm();
        return;
      }

      _timingStates.ForEach(tsm => tsm.Value.NearEndFire(TimingStatusTrigger.ManualSplitArm));
      _timingStates.ForEach(tsm => tsm.Value.FarEndFire(TimingStatusTrigger.ManualSplitArm));
    }


    /// <summary>
    /// Starts timing only for the expected start end and ignores a signal from the other end. Pad
    /// machines not in Reset are reset first, because StartSignal is permitted only from Reset and
    /// takes them to StartDelay.
    /// </summary>
    public void Start(TimingEventEnd startEnd)
    {
      if (startEnd == ExpectedStartEnd)
      {
        if (PadTimingState.NearEndTimingStatus != TimingStatus.Reset)
          PadTimingState.NearEndFire(TimingStatusTrigger.TimerReset);
        if (PadTimingState.FarEndTimingStatus != TimingStatus.Reset)
          PadTimingState.FarEndFire(TimingStatusTrigger.TimerReset);

        _timingStates.ForEach(tsm => tsm.Value.NearEndFire(TimingStatusTrigger.StartSignal));
        _timingStates.ForEach(tsm => tsm.Value.FarEndFire(TimingStatusTrigger.StartSignal));

        PadTimingState.CurrentEnd = startEnd;
        PadTimingState.LengthsCompleted = 0;
      }
    }

    /// <summary>
    /// Detaches the Lane. Afterwards most members dereference a null Lane, which is why the delayed
    /// publish in ProcessButtonForFinish checks for null.
    /// </summary>
    public void UnlinkLane()
    {
      Lane.PropertyChanged -= LaneOnPropertyChanged;
      Lane = null;
    }

    /// <summary>
    /// Called with the current race time to expire the start and pad delays, for one end or for
    /// both when end is None, and then updates the missed-touch warning. StartDelay moves to the
    /// selector's state once expired, and the split, last-split and finish delays return to their
    /// armed states once that end's pad delay has passed since the state's last touch.
    /// </summary>
    public void UpdateTimingStatus(TimeSpan currentTime, TimingEventEnd end = TimingEventEnd.None)
    {
      // The loop steps through the enum from Pad to ButtonC, so it relies on those four values
      // being consecutive; any value in between is not in _timingStates, and the lookup would
      // throw.
      for (var stateType = TimingEventType.Pad;
        stateType <= TimingEventType.ButtonC;
        stateType++)
      {
        var state = _timingStates[stateType];

        try
        {

          if (end == TimingEventEnd.Near || end == TimingEventEnd.None)
          {
            switch (state.NearEndTimingStatus)
            {
              case TimingStatus.StartDelay:
              {
                // currentTime is measured from the start, so the start delay is an absolute
                // threshold. For example, with a PadDelayAtStart of 10 s the pads arm at race time
                // 0:10.
                if (currentTime >= CurrentSession.Settings.PadDelayAtStart)
                  state.NearEndFire(TimingStatusTrigger.StartDelayExpires);
                break;
              }
              case TimingStatus.SplitDelay:
              case TimingStatus.LastSplitDelay:
              case TimingStatus.FinishDelay:
              {
                // For example, with the last near touch at 0:30.00 and a near pad delay of 5 s,
                // the state re-arms on the first update at or after 0:35.00.
                if (currentTime - state.LastNearEndTime >= CurrentSession.Settings.NearEndPadDelay)
                  state.NearEndFire(TimingStatusTrigger.SplitDelayExpires);
                break;
              }
            }
          }

          if (end == TimingEventEnd.Far || end == TimingEventEnd.None)
          {
            switch (state.FarEndTimingStatus)
            {
              case TimingStatus.StartDelay:
              {
                if (currentTime >= CurrentSession.Settings.PadDelayAtStart)
                  state.FarEndFire(TimingStatusTrigger.StartDelayExpires);
                break;
              }
              case TimingStatus.SplitDelay:
              case TimingStatus.LastSplitDelay:
              case TimingStatus.FinishDelay:
              {
                if (currentTime - state.LastFarEndTime >= CurrentSession.Settings.FarEndPadDelay)
                  state.FarEndFire(TimingStatusTrigger.SplitDelayExpires);
                break;
              }
            }
          }

        }
        catch (Exception e)
        {
          // Diagnostic fields are attached to the exception before it is rethrown unchanged. A
          // failure while adding them, such as a duplicate key in Data, is swallowed so the
          // original exception still propagates.
          try
          {
            e.Data.Add("stateType", stateType);
            e.Data.Add("state_null", state == null);
            if (state != null)
            {
              e.Data.Add("state_NESM", state.NearEndStateMachine == null);
              e.Data.Add("state_FESM", state.FarEndStateMachine == null);
            }
            e.Data.Add("CurrentSession_null", CurrentSession == null);
            e.Data.Add("CurrentSessionSettings_null", CurrentSession?.Settings == null);
          }
          catch (Exception)
          {
          }

          throw;
        }
      }

      // Runs only when the warning is enabled and the lane is not finished. The reference is the
      // last split in the list, using its SubtractiveTime or else its PadTime. For example, with a
      // last split time of 30 s and the last touch at 1:00, at 1:46 the 46 s gap exceeds 45 s and
      // IsTimeWarning turns on.
      if (CurrentSession.Settings.MissedTouchWarning && !IsFinished)
      {
        if (Lane == null || Lane.SplitTimes.Count <= 0)
          return;

        var lastTime = Lane.SplitTimes[Lane.SplitTimes.Count - 1].SubtractiveTime ??
                       Lane.SplitTimes[Lane.SplitTimes.Count - 1].PadTime;
        if (lastTime != null)
        {
          IsTimeWarning = (currentTime - LastTime).Ticks >
                          lastTime.Value.Ticks * TimeWarningFactor;
          return;
        }

        IsTimeWarning = false;
      }
      else
      {
        IsTimeWarning = false;
      }
    }


    public bool WasFinishedInLastRace
    {
      get;
      private set;
    }

    /// <summary>
    /// Records a pad split at the given end. A touch at the end already reached adds two lengths,
    /// and a touch at the other end adds one. The length count and last touch time are updated
    /// before the trigger fires, so TouchForSplitDestinationSelector sees the new count, and before
    /// TestRelay pairs the touch with a takeoff.
    /// </summary>
    private void AddSplitTime(TimeSpan time, TimingEventEnd end)
    {
      var newLengthsCompleted = PadTimingState.LengthsCompleted;
      if (PadTimingState.CurrentEnd == end)
        newLengthsCompleted += 2;
      else
        newLengthsCompleted += 1;
      PadTimingState.CurrentEnd = end;

      var newSplit = new SplitTime
      {
        PadTime = time,
        OriginalPadTime = time,
        Length = newLengthsCompleted,
        End = end,
      };

      AppendSplit(Lane, TimingEventType.Pad,
        newSplit, false);

      if (end == TimingEventEnd.Near)
        PadTimingState.LastNearEndTime = time;
      else
        PadTimingState.LastFarEndTime = time;
      PadTimingState.LengthsCompleted = newLengthsCompleted;

      _courseController.UpdatePlaces();

      TestRelay(end);

      var args = new LaneDataChangedEventInfo((int)_courseController.CourseId,
        Lane.GetValueClone(), newSplit.Index.GetValueOrDefault(), end, LaneDataChangeFlag.Split);
      _eventAggregator.GetEvent<LaneDataChangedEvent>().Publish(args);

      // If this touch leaves the end waiting for a dummy split while the other end is still armed
      // for splits, the other end is sent ManualFinishArm, whose selector arms the finish if that
      // end is the finish end.
      if (end == TimingEventEnd.Near)
      {
        PadTimingState.NearEndFire(TimingStatusTrigger.TouchForSplit);
        if (PadTimingState.NearEndTimingStatus == TimingStatus.TouchForDummySplit &&
            PadTimingState.FarEndTimingStatus == TimingStatus.SplitArmed)
          PadTimingState.FarEndFire(TimingStatusTrigger.ManualFinishArm);
      }
      else
      {
        PadTimingState.FarEndFire(TimingStatusTrigger.TouchForSplit);
        if (PadTimingState.FarEndTimingStatus == TimingStatus.TouchForDummySplit &&
            PadTimingState.NearEndTimingStatus == TimingStatus.SplitArmed)
          PadTimingState.NearEndFire(TimingStatusTrigger.ManualFinishArm);
      }

      _courseController.TransmitLanePlaces();
    }

    /// <summary>
    /// Inserts newSplit into the lane's splits and returns the number of dummy splits created. A
    /// split that already has the same length absorbs the new component time through
    /// SetComponentTime and gets its SubtractiveTime recomputed, and nothing is appended. Otherwise
    /// gaps are stubbed with dummies and the new split is chained after them; all splits added in
    /// one call share createTime, which MinusTouch and RemoveFinish use to remove them together.
    /// </summary>
    private int AppendSplit(Lane lane, TimingEventType eventType, SplitTime newSplit,
      bool restoringOriginalPad)
    {
      var createTime = DateTime.Now;
      var backwards = RaceOptions.HasFlag(RaceOptions.FarEndSplits);
      var splitsCreatedCount = 0;

      var existingSplits = lane.SplitTimes.OrderBy(s => s.Length).ToList();

      var existing = existingSplits.FirstOrDefault(t => t.Length == newSplit.Length);
      if (existing != null)
      {
        existing.SetComponentTime(eventType, newSplit, !restoringOriginalPad);
        var previous = existing.PreviousSplit;
        if (previous != null) existing.SubtractiveTime = existing.PadTime - previous.PadTime;
      }
      else
      {
        // For example, without FarEndSplits, a last split at 2 and a new split at 8 give a leeway
        // of 2: lengths 4 and 6 are stubbed, and 8 is added with an Index one more than 6's. With
        // FarEndSplits the leeway is 1, and lengths 3 through 7 are stubbed.
        var currentLength = existingSplits.Any() ? existingSplits.Last().Length : 0;
        var leeway = backwards ? 1 : 2;
        var prev = existingSplits.LastOrDefault();
        if (prev != null)
          newSplit.SubtractiveTime = newSplit.PadTime - prev.PadTime;
        // stub any split times between the last and new
        while (currentLength < newSplit.Length - leeway)
        {
          // Without FarEndSplits the lane only reports at one end, so lengths advance in
          // steps of two; with it, every length is stubbed.
          if (!backwards) currentLength++;
          currentLength++;
          var dummySplit = new SplitTime
          {
            Id = SplitTime.NextTempId(),
            Length = currentLength,
            PreviousSplit = prev,
            PreviousSplitId = prev?.Id,
            IsDummy = true,
            SplitAddTime = createTime,
            Index = prev?.Index + 1 ?? null
          };
          lock (lane.SplitTimes)
          {
            lane.SplitTimes.Add(dummySplit);
          }

          splitsCreatedCount++;
          prev = dummySplit;
        }

        newSplit.Index = prev?.Index + 1 ?? null;
        newSplit.PreviousSplit = prev;
        newSplit.PreviousSplitId = prev?.Id;
        newSplit.SplitAddTime = createTime;
        // Splits built without an Id get a temporary one.
        if (newSplit.Id == 0) newSplit.Id = SplitTime.NextTempId();
        lock (lane.SplitTimes)
        {
          lane.SplitTimes.Add(newSplit);
        }
      }

      return splitsCreatedCount;
    }

    /// <summary>
    /// Builds the eight machines, each storing its status through its TimingState property so
    /// status changes raise PropertyChanged, and then gives every machine the same transition
    /// table. Dynamic destinations are closures over the machine's own type and end and are
    /// evaluated when the trigger fires, so they see the current length counts.
    /// </summary>
    private void ConfigureStateMachines()
    {
      PadTimingState.NearEndStateMachine = new TimingStateMachine(() => PadTimingState.NearEndTimingStatus,
        s => PadTimingState.NearEndTimingStatus = s);

      PadTimingState.FarEndStateMachine = new TimingStateMachine(() => PadTimingState.FarEndTimingStatus,
        s => PadTimingState.FarEndTimingStatus = s);

      BackupATimingState.NearEndStateMachine = new TimingStateMachine(() => BackupATimingState.NearEndTimingStatus,
        s => BackupATimingState.NearEndTimingStatus = s);

      BackupATimingState.FarEndStateMachine = new TimingStateMachine(() => BackupATimingState.FarEndTimingStatus,
        s => BackupATimingState.FarEndTimingStatus = s);

      BackupBTimingState.NearEndStateMachine = new TimingStateMachine(() => BackupBTimingState.NearEndTimingStatus,
        s => BackupBTimingState.NearEndTimingStatus = s);

      BackupBTimingState.FarEndStateMachine = new TimingStateMachine(() => BackupBTimingState.FarEndTimingStatus,
        s => BackupBTimingState.FarEndTimingStatus = s);

      BackupCTimingState.NearEndStateMachine = new TimingStateMachine(() => BackupCTimingState.NearEndTimingStatus,
        s => BackupCTimingState.NearEndTimingStatus = s);

      BackupCTimingState.FarEndStateMachine = new TimingStateMachine(() => BackupCTimingState.FarEndTimingStatus,
        s => BackupCTimingState.FarEndTimingStatus = s);

      var stateMachines = new Dictionary<Tuple<TimingEventEnd, TimingEventType>, TimingStateMachine>
      {
        {new Tuple<TimingEventEnd, TimingEventType>(TimingEventEnd.Near, TimingEventType.Pad), PadTimingState.NearEndStateMachine},
        {new Tuple<TimingEventEnd, TimingEventType>(TimingEventEnd.Far, TimingEventType.Pad), PadTimingState.FarEndStateMachine},
        {new Tuple<TimingEventEnd, TimingEventType>(TimingEventEnd.Near, TimingEventType.ButtonA), BackupATimingState.NearEndStateMachine},
        {new Tuple<TimingEventEnd, TimingEventType>(TimingEventEnd.Far, TimingEventType.ButtonA), BackupATimingState.FarEndStateMachine},
        {new Tuple<TimingEventEnd, TimingEventType>(TimingEventEnd.Near, TimingEventType.ButtonB), BackupBTimingState.NearEndStateMachine},
        {new Tuple<TimingEventEnd, TimingEventType>(TimingEventEnd.Far, TimingEventType.ButtonB), BackupBTimingState.FarEndStateMachine},
        {new Tuple<TimingEventEnd, TimingEventType>(TimingEventEnd.Near, TimingEventType.ButtonC), BackupCTimingState.NearEndStateMachine},
        {new Tuple<TimingEventEnd, TimingEventType>(TimingEventEnd.Far, TimingEventType.ButtonC), BackupCTimingState.FarEndStateMachine}
      };

      foreach (var stateMachine in stateMachines)
      {
        var end = stateMachine.Key.Item1;
        var type = stateMachine.Key.Item2;

        // Main path: the start signal moves Reset to StartDelay, and expiry of the start delay
        // leads to a chosen state. A touch moves SplitArmed to a chosen delay and LastSplitArmed
        // to TouchForDummySplit, each delay returns to its armed state on expiry, and the finish
        // touch moves FinishArmed to Finished.
        stateMachine.Value
          .Configure(TimingStatus.Reset)
          .Permit(TimingStatusTrigger.StartSignal, TimingStatus.StartDelay);

        stateMachine.Value
          .Configure(TimingStatus.FinishArmed)
          .Permit(TimingStatusTrigger.TouchForFinish, TimingStatus.Finished);

        stateMachine.Value
          .Configure(TimingStatus.StartDelay)
          .PermitDynamic(TimingStatusTrigger.StartDelayExpires,
            () => StartDelayDestinationStateSelector(type, end));

        stateMachine.Value
          .Configure(TimingStatus.SplitArmed)
          .PermitDynamic(TimingStatusTrigger.TouchForSplit,
            () => TouchForSplitDestinationSelector(type, end));

        stateMachine.Value
          .Configure(TimingStatus.LastSplitArmed)
          .Permit(TimingStatusTrigger.TouchForSplit, TimingStatus.TouchForDummySplit);

        stateMachine.Value
          .Configure(TimingStatus.SplitDelay)
          .Permit(TimingStatusTrigger.SplitDelayExpires, TimingStatus.SplitArmed);

        stateMachine.Value
          .Configure(TimingStatus.LastSplitDelay)
          .Permit(TimingStatusTrigger.SplitDelayExpires, TimingStatus.LastSplitArmed);

        stateMachine.Value
          .Configure(TimingStatus.FinishDelay)
          .Permit(TimingStatusTrigger.SplitDelayExpires, TimingStatus.FinishArmed);

        // Configuring a state again adds to the same Stateless configuration. From here on the
        // manual triggers (reset, split and finish arm, plus/minus touch, finish adjust) are
        // allowed from almost every state.
        stateMachine.Value
          .Configure(TimingStatus.StartDelay)
          .Permit(TimingStatusTrigger.TimerReset, TimingStatus.Reset)
          .Permit(TimingStatusTrigger.ManualSplitArm, TimingStatus.SplitArmed)
          .PermitDynamic(TimingStatusTrigger.ManualFinishArm, () => ManualFinishArmDestinationSelector(type, end))
          .PermitDynamic(TimingStatusTrigger.PlusOrMinusTouch, () => PlusMinusTouchDestinationSelector(type, end))
          .Permit(TimingStatusTrigger.ManualFinishAdjust, TimingStatus.Finished);

        // In the armed states SplitDelayExpires is explicitly ignored rather than treated as
        // unhandled.
        stateMachine.Value
          .Configure(TimingStatus.SplitArmed)
          .PermitReentry(TimingStatusTrigger.ManualSplitArm)
          .Permit(TimingStatusTrigger.TimerReset, TimingStatus.Reset)
          .PermitDynamic(TimingStatusTrigger.ManualFinishArm, () => ManualFinishArmDestinationSelector(type, end))
          .Permit(TimingStatusTrigger.ManualFinishAdjust, TimingStatus.Finished)
          .PermitDynamic(TimingStatusTrigger.PlusOrMinusTouch, () => PlusMinusTouchDestinationSelector(type, end))
          .Ignore(TimingStatusTrigger.SplitDelayExpires);

        stateMachine.Value
          .Configure(TimingStatus.SplitDelay)
          .Permit(TimingStatusTrigger.TimerReset, TimingStatus.Reset)
          .Permit(TimingStatusTrigger.ManualSplitArm, TimingStatus.SplitArmed)
          .PermitDynamic(TimingStatusTrigger.ManualFinishArm, () => ManualFinishArmDestinationSelector(type, end))
          .PermitDynamic(TimingStatusTrigger.PlusOrMinusTouch, () => PlusMinusTouchDestinationSelector(type, end))
          .Permit(TimingStatusTrigger.ManualFinishAdjust, TimingStatus.Finished);

        stateMachine.Value
          .Configure(TimingStatus.LastSplitArmed)
          .PermitReentry(TimingStatusTrigger.ManualSplitArm)
          .Permit(TimingStatusTrigger.TimerReset, TimingStatus.Reset)
          .PermitDynamic(TimingStatusTrigger.ManualFinishArm, () => ManualFinishArmDestinationSelector(type, end))
          .Permit(TimingStatusTrigger.ManualFinishAdjust, TimingStatus.Finished)
          .PermitDynamic(TimingStatusTrigger.PlusOrMinusTouch, () => PlusMinusTouchDestinationSelector(type, end))
          .Ignore(TimingStatusTrigger.SplitDelayExpires);

        stateMachine.Value
          .Configure(TimingStatus.LastSplitDelay)
          .Permit(TimingStatusTrigger.TimerReset, TimingStatus.Reset)
          .Permit(TimingStatusTrigger.ManualSplitArm, TimingStatus.SplitArmed)
          .PermitDynamic(TimingStatusTrigger.ManualFinishArm, () => ManualFinishArmDestinationSelector(type, end))
          .PermitDynamic(TimingStatusTrigger.PlusOrMinusTouch, () => PlusMinusTouchDestinationSelector(type, end))
          .Permit(TimingStatusTrigger.ManualFinishAdjust, TimingStatus.Finished);

        stateMachine.Value
          .Configure(TimingStatus.FinishArmed)
          .PermitReentry(TimingStatusTrigger.ManualFinishArm)
          .Permit(TimingStatusTrigger.TimerReset, TimingStatus.Reset)
          .Permit(TimingStatusTrigger.ManualSplitArm, TimingStatus.SplitArmed)
          .PermitDynamic(TimingStatusTrigger.PlusOrMinusTouch, () => PlusMinusTouchDestinationSelector(type, end))
          .Permit(TimingStatusTrigger.ManualFinishAdjust, TimingStatus.Finished);

        stateMachine.Value
          .Configure(TimingStatus.FinishDelay)
          .Permit(TimingStatusTrigger.TimerReset, TimingStatus.Reset)
          .Permit(TimingStatusTrigger.ManualSplitArm, TimingStatus.SplitArmed)
          .PermitDynamic(TimingStatusTrigger.ManualFinishArm, () => ManualFinishArmDestinationSelector(type, end))
          .PermitDynamic(TimingStatusTrigger.PlusOrMinusTouch, () => PlusMinusTouchDestinationSelector(type, end))
          .Permit(TimingStatusTrigger.ManualFinishAdjust, TimingStatus.Finished);

        // Finished accepts ManualFinishAdjust as a reentry, and it can leave through plus/minus
        // touch or either manual arm so timing resumes after an edit.
        stateMachine.Value
          .Configure(TimingStatus.Finished)
          .PermitReentry(TimingStatusTrigger.ManualFinishAdjust)
          .Permit(TimingStatusTrigger.TimerReset, TimingStatus.Reset)
          .Permit(TimingStatusTrigger.ManualSplitArm, TimingStatus.SplitArmed)
          .PermitDynamic(TimingStatusTrigger.PlusOrMinusTouch, () => PlusMinusTouchDestinationSelector(type, end))
          .PermitDynamic(TimingStatusTrigger.ManualFinishArm, () => ManualFinishArmDestinationSelector(type, end));

        // None is where the non-finish end rests under button finishes; a finish touch, a reset or
        // a manual arm can still move it.
        stateMachine.Value
          .Configure(TimingStatus.None)
          .Permit(TimingStatusTrigger.TimerReset, TimingStatus.Reset)
          .Permit(TimingStatusTrigger.ManualSplitArm, TimingStatus.SplitArmed)
          .PermitDynamic(TimingStatusTrigger.ManualFinishArm, () => ManualFinishArmDestinationSelector(type, end))
          .Permit(TimingStatusTrigger.TouchForFinish, TimingStatus.Finished);

        // TouchForDummySplit has no split trigger; a finish touch finishes it, and manual triggers
        // move it as in other states.
        stateMachine.Value
          .Configure(TimingStatus.TouchForDummySplit)
          .Permit(TimingStatusTrigger.TimerReset, TimingStatus.Reset)
          .Permit(TimingStatusTrigger.ManualSplitArm, TimingStatus.SplitArmed)
          .PermitDynamic(TimingStatusTrigger.ManualFinishArm, () => ManualFinishArmDestinationSelector(type, end))
          .PermitDynamic(TimingStatusTrigger.PlusOrMinusTouch, () => PlusMinusTouchDestinationSelector(type, end))
          .Permit(TimingStatusTrigger.TouchForFinish, TimingStatus.Finished);


        // UnhandledTriggerAction does nothing, so a trigger not permitted in the current state is
        // dropped rather than throwing InvalidOperationException as Stateless does by default.
        stateMachine.Value.OnUnhandledTrigger((status, trigger) =>
        {
          UnhandledTriggerAction(status, trigger, stateMachine.Key.Item2, stateMachine.Key.Item1);
        });

        // OnTransition publishes status changes only for the machines that represent the lane's
        // primary input.
        stateMachine.Value.OnTransitioned(transition => OnTransition(type, end, transition));
      }
    }

    private TimingEventType ConvertToNextInput(TimingEventType type, TimingEventEnd end)
    {
      if (ShouldPromoteInputs(end))
      {
        switch (type)
        {
          case TimingEventType.Pad:
            return TimingEventType.ButtonA;
          case TimingEventType.ButtonA:
            return TimingEventType.ButtonB;
          case TimingEventType.ButtonB:
            return TimingEventType.ButtonC;
        }
      }

      return type;
    }

    /// <summary>
    /// With button finishes, returns whether the given end is the finish end. With pads, returns
    /// whether at most two lengths remain, for example 6 of 8 completed.
    /// </summary>
    private bool IsOnFinishLap(TimingEventType eventType, TimingEventEnd end)
    {
      if (IsButtonFinish)
        return end == ExpectedFinishEnd;

      return _timingStates[eventType].LengthsCompleted >= Lane.LengthsRequired - 2;
    }

    /// <summary>
    /// Forwards disqualification, no-show and calculated-backup changes as a NearEndTimingStatus
    /// notice so its listeners re-evaluate.
    /// </summary>
    private void LaneOnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      switch (e.PropertyName)
      {
        case nameof(Lane.IsDisqualified):
        case nameof(Lane.IsNoShow):
        case nameof(Lane.CalculatedBackupTime):
          RaisePropertyChanged(nameof(NearEndTimingStatus));
          break;
      }
    }

    /// <summary>
    /// Makes the split's pad time both the official and the original finish, sets the pad to the
    /// required length and moves both ends to Finished. It leaves the manual and promoted flags
    /// alone and publishes nothing.
    /// </summary>
    public void ManualFinishAdjust(SplitTime time)
    {
      PadTimingState.LengthsCompleted = Lane.LengthsRequired;
      Lane.OfficialFinishTime = Lane.OriginalOfficialFinishTime = time.PadTime;

      PadTimingState.NearEndFire(TimingStatusTrigger.ManualFinishAdjust);
      PadTimingState.FarEndFire(TimingStatusTrigger.ManualFinishAdjust);
    }

    /// <summary>
    /// Sets where ManualFinishArm leads. The finish end arms the finish; the other end waits for a
    /// dummy split when the pad is one length short (for example 7 of 8) and otherwise arms its
    /// last split. The length test uses the pad's count for every machine.
    /// </summary>
    private TimingStatus ManualFinishArmDestinationSelector(TimingEventType type, TimingEventEnd end)
    {
      if (end == ExpectedFinishEnd)
        return TimingStatus.FinishArmed;

      if (LengthsCompleted == Lane.LengthsRequired - 1)
        return TimingStatus.TouchForDummySplit;

      return TimingStatus.LastSplitArmed;
    }

    /// <summary>
    /// Publishes each transition of the lane's primary machines: the pad when pads time the finish
    /// end, and button A otherwise. Only active lanes publish, and both end machines of that input
    /// do so, sending their end and the new status.
    /// </summary>
    private void OnTransition(TimingEventType button, TimingEventEnd end,
      global::Stateless.StateMachine<TimingStatus, TimingStatusTrigger>.Transition transition)
    {
      var to = transition.Destination;
      if ((UsingPadsAtThisEnd(ExpectedFinishEnd) && button == TimingEventType.Pad)
          ||
          (!UsingPadsAtThisEnd(ExpectedFinishEnd) && button == TimingEventType.ButtonA)
         )
      {
        if (IsActive)
        {
          _eventAggregator.GetEvent<LaneStatusChangedEvent>().Publish(
            new LaneStatusChangedEventInfo((int) _courseController.CourseId, Lane.LaneNumber, end, to)
          );
        }
      }
    }

    private void PadTimingStateOnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == nameof(TimingState.NearEndTimingStatus))
        RaisePropertyChanged(nameof(NearEndTimingStatus));
      else if (e.PropertyName == nameof(TimingState.FarEndTimingStatus))
        RaisePropertyChanged(nameof(FarEndTimingStatus));
    }

    /// <summary>
    /// After a plus or minus touch, chooses the state for the new length count. It stays armed if
    /// the end was FinishArmed, SplitArmed or LastSplitArmed, and goes to the matching delay
    /// otherwise. The near-end status comes from this input's state and the far-end status from the
    /// pad's FarEndTimingStatus. For example, with 8 required: at the finish end with 6 done it
    /// picks FinishArmed or FinishDelay; at the other end, 5 done picks a last-split state and 7 or
    /// more picks TouchForDummySplit.
    /// </summary>
    private TimingStatus PlusMinusTouchDestinationSelector(TimingEventType type, TimingEventEnd end)
    {
      var state = _timingStates[type];
      var stateFinishTouchEither = (end == TimingEventEnd.Near ? state.NearEndTimingStatus : FarEndTimingStatus);
      var isTouchForFinish =
        stateFinishTouchEither == TimingStatus.FinishArmed
        || stateFinishTouchEither == TimingStatus.SplitArmed
        || stateFinishTouchEither == TimingStatus.LastSplitArmed;
      if (end == ExpectedFinishEnd)
      {
        if (_timingStates[type].LengthsCompleted >= Lane.LengthsRequired - 2)
        {
          if (!isTouchForFinish)
            return TimingStatus.FinishDelay;
          return TimingStatus.FinishArmed;
        }
        if (!isTouchForFinish)
          return TimingStatus.SplitDelay;
        return TimingStatus.SplitArmed;
      }
      if (_timingStates[type].LengthsCompleted == Lane.LengthsRequired - 3)
      {
        if (!isTouchForFinish)
          return TimingStatus.LastSplitDelay;
        return TimingStatus.LastSplitArmed;
      }

      if (_timingStates[type].LengthsCompleted >= Lane.LengthsRequired - 1)
        return TimingStatus.TouchForDummySplit;
      if (!isTouchForFinish)
        return TimingStatus.SplitDelay;
      return TimingStatus.SplitArmed;
    }

    /// <summary>
    /// Dispatches a button contact after promotion. An opening of button A at a pad end is handled
    /// as a relay exchange, and far-end buttons are dropped without FarEndSplits. A closing counts
    /// only when the pad at that end is FinishArmed or Finished, so buttons never create splits
    /// here.
    /// </summary>
    private void
      ProcessButtonAfterPromotion(TimeSpan time, TimingEventEnd end, TimingEventType type, bool isClosed)
    {
      if (UsingPadsAtThisEnd(end) && !isClosed && type == TimingEventType.ButtonA)
      {
        ProcessRelayExchange(time, end, type, isClosed);
        return;
      }

      if (end == TimingEventEnd.Far && !_courseController.CurrentHeat.RaceOptions.HasFlag(RaceOptions.FarEndSplits)
      )
        return;

      if (isClosed)
      {
        var state = end == TimingEventEnd.Near ? PadTimingState.NearEndTimingStatus : PadTimingState.FarEndTimingStatus;

        if (state == TimingStatus.FinishArmed || state == TimingStatus.Finished) ProcessButtonForFinish(time, end, type, isClosed);
      }
    }

    /// <summary>
    /// Records a finish button press at the finish end and ignores presses at other ends. Each
    /// button is recorded only while its backup time is still unset. With pads as primary the press
    /// is only a backup; with buttons as primary it also sets the official finish.
    /// </summary>
    private void
      ProcessButtonForFinish(TimeSpan time, TimingEventEnd end, TimingEventType type, bool isClosed)
    {
      if (end == ExpectedFinishEnd)
      {
        if (UsingPadsAtThisEnd(end))
        {
          var currentBackup = Lane.GetBackup(type);
          if (currentBackup is null)
          {
            // Pad-primary path: the button gets its own finish split and Finished state, the raw
            // and recalculated backup times are published, and the pad state is left as it is.
            Lane.SetBackup(type, time, true);
            _timingStates[type].LengthsCompleted = Lane.LengthsRequired;
            var buttonSplit = new SplitTime {Length = _timingStates[type].LengthsCompleted};
            buttonSplit.SetComponentTime(type, time, true);
            AppendSplit(Lane, type, buttonSplit, false);

            _timingStates[type].NearEndFire(TimingStatusTrigger.TouchForFinish);
            _timingStates[type].FarEndFire(TimingStatusTrigger.TouchForFinish);

            _eventAggregator.GetEvent<LaneBackupButtonEvent>().Publish(new LaneBackupButtonEventInfo(
              (int) _courseController.CourseId, Lane.LaneNumber, false, time, end, type));

            Lane.CalculatedBackupTime =
              Lane.CalculateButtonTime(null, _courseController.CurrentHeat.TimingResolution);

            _eventAggregator.GetEvent<LaneBackupButtonEvent>().Publish(new LaneBackupButtonEventInfo(
              (int) _courseController.CourseId, Lane.LaneNumber, true,
              Lane.CalculatedBackupTime, end));
            // Half a second later, if the lane is still linked and has no official finish, the
            // finish change is published with a fresh lane clone.
            Task.Delay(500).ContinueWith(t =>
            {
              if (Lane is null)
                return;

              if (!Lane.OfficialFinishTime.HasValue)
                _eventAggregator.GetEvent<LaneDataChangedEvent>().Publish(new LaneDataChangedEventInfo(
                  (int) _courseController.CourseId, Lane.GetValueClone(), -1, end, LaneDataChangeFlag.Finish));
            });
          }
        }
        else if (UsingButtonsAtThisEnd(end))
        {
          var status =
            end == TimingEventEnd.Near ? PadTimingState.NearEndTimingStatus : PadTimingState.FarEndTimingStatus;
          var currentBackup = Lane.GetBackup(type);
          if (currentBackup is null)
          {
            // Button-primary path: the pad is also set to the required lengths and finished if it
            // is not already. OfficialFinishTime is recomputed from all recorded buttons, so each
            // further button updates it.
            Lane.SetBackup(type, time, true);
            _timingStates[type].LengthsCompleted = Lane.LengthsRequired;
            PadTimingState.LengthsCompleted = Lane.LengthsRequired;

            var split = new SplitTime {Length = _timingStates[type].LengthsCompleted};
            split.SetComponentTime(type, time, true);

            if (status != TimingStatus.Finished)
            {
              PadTimingState.NearEndFire(TimingStatusTrigger.TouchForFinish);
              PadTimingState.FarEndFire(TimingStatusTrigger.TouchForFinish);
            }

            _timingStates[type].NearEndFire(TimingStatusTrigger.TouchForFinish);
            _timingStates[type].FarEndFire(TimingStatusTrigger.TouchForFinish);

            _eventAggregator.GetEvent<LaneBackupButtonEvent>().Publish(new LaneBackupButtonEventInfo(
              (int) _courseController.CourseId, Lane.LaneNumber, false, time, end, type));

            Lane.OfficialFinishTime = Lane.OriginalOfficialFinishTime =
              Lane.CalculateButtonTime(null, _courseController.CurrentHeat.TimingResolution);

            // The record tag defaults to two spaces. It becomes the scoreboard record's code,
            // padded to two characters, when the lane places first in the heat at or under the
            // record time; places are updated first so PlaceInHeatNumber is current.
            var recordTime = _courseController.CurrentEvent.RecordTimes.FirstOrDefault(r => r.UsedForScoreboard);

            _courseController.UpdatePlaces();
            var recordTag = string.Empty.PadRight(2);
            if (recordTime is not null)
            {
              if (Lane.PlaceInHeatNumber.GetValueOrDefault() == 1)
                if (Lane.OriginalOfficialFinishTime <= recordTime.Time)
                {
                  recordTag = recordTime.Code.ExactPad(2);
                }
            }

            _eventAggregator.GetEvent<LaneDataChangedEvent>().Publish(new LaneDataChangedEventInfo(
              (int) _courseController.CourseId, Lane.GetValueClone(), -1, end, LaneDataChangeFlag.Finish, recordTag,
              true));
            _courseController.TransmitLanePlaces();
          }
        }
      }
    }

    /// <summary>
    /// Records a closed button contact as a split on that button's own state, using the same length
    /// rule as AddSplitTime: plus two at the same end and plus one at the other. It acts only in
    /// SplitArmed, LastSplitArmed or FinishArmed, and it publishes nothing.
    /// </summary>
    private void
      ProcessButtonForSplit(TimeSpan time, TimingEventEnd end, TimingEventType type, bool isClosed)
    {
      if (!isClosed) return;
      if (type != TimingEventType.ButtonA && type != TimingEventType.ButtonB &&
          type != TimingEventType.ButtonC) return;


      var state = _timingStates[type];
      var status = end == TimingEventEnd.Near ? state.NearEndTimingStatus : state.FarEndTimingStatus;
      if (status != TimingStatus.SplitArmed && status != TimingStatus.LastSplitArmed &&
          status != TimingStatus.FinishArmed) return;

      var newLengthsCompleted = state.LengthsCompleted;
      newLengthsCompleted += (state.CurrentEnd == end ? 2 : 1);
      state.CurrentEnd = end;

      var newSplit = new SplitTime {Length = newLengthsCompleted};
      newSplit.SetComponentTime(type, time, true);
      
      AppendSplit(Lane, type, newSplit, false);

      state.LengthsCompleted = newLengthsCompleted;
      if (end == TimingEventEnd.Near)
        state.LastNearEndTime = time;
      else
        state.LastFarEndTime = time;
      if (end == TimingEventEnd.Near)
      {
        state.NearEndFire(TimingStatusTrigger.TouchForSplit);
      }
      else
      {
        state.FarEndFire(TimingStatusTrigger.TouchForSplit);
      }
    }

    /// <summary>
    /// Publishes a lane clone after a disqualification, no-show or exhibition change.
    /// </summary>
    private void PublishDqNoShowExhibChanged()
    {
      var args = new DqNoShowExhibChangedInfo((int)_courseController.CourseId,
        Lane.GetValueClone());

      _eventAggregator.GetEvent<DqNoShowExhibChangedEvent>()
        .Publish(args);
    }

    /// <summary>
    /// Clears all backup button data even when there is no finish. Returns (false, 0, None) when no
    /// official finish existed; otherwise it clears the finish and returns true with the pad's
    /// lengths and end. With removeLastSplitToo it also removes the last split batch, as MinusTouch
    /// does, and rolls the pad back to that batch's predecessor.
    /// </summary>
    private (bool, int, TimingEventEnd) RemoveFinish(bool removeLastSplitToo)
    {
      Lane.BackupATime = null;
      Lane.BackupBTime = null;
      Lane.BackupCTime = null;
      Lane.OriginalBackupATime = null;
      Lane.OriginalBackupBTime = null;
      Lane.OriginalBackupCTime = null;
      Lane.CalculatedBackupTime = null;
      Lane.DiscardBackupATime = false;
      Lane.DiscardBackupBTime = false;
      Lane.DiscardBackupCTime = false;

      if (Lane.OfficialFinishTime == null)
        return (false, 0, TimingEventEnd.None);
      Lane.OfficialFinishTime = null;
      Lane.OriginalOfficialFinishTime = null;
      Lane.IsManaualFinishTime = false;


      if (!removeLastSplitToo)
        return (true, PadTimingState.LengthsCompleted, PadTimingState.CurrentEnd);

      if (!Lane.SplitTimes.Any())
        return (true, PadTimingState.LengthsCompleted, PadTimingState.CurrentEnd);

      // removes last split for lane
      var split = Lane.SplitTimes.OrderBy(s => s.Length).Last();
      Lane.SplitTimes.Remove(split);

      _logger.LogDebug($"FRemoved {split.Length}");

      if (Lane.SplitTimes.Any())
      {
        while (split.PreviousSplit?.SplitAddTime == split.SplitAddTime)
        {
          split = Lane.SplitTimes.OrderBy(s => s.Length).Last();
          Lane.SplitTimes.Remove(split);

          _logger.LogDebug($"FRemoved1 {split.Length}");
        }

        PadTimingState.LengthsCompleted = split.PreviousSplit?.Length ?? 0;
        PadTimingState.CurrentEnd = split.PreviousSplit?.End ?? StartEnd;
      }
      else
      {
        PadTimingState.CurrentEnd = StartEnd;
        PadTimingState.LengthsCompleted = 0;
      }


      return (true, PadTimingState.LengthsCompleted, PadTimingState.CurrentEnd);
    }


    /// <summary>
    /// Clears the relay time on the split at this list position; positions out of range are
    /// ignored. The index is a list position, not a length.
    /// </summary>
    public void RemoveRjpTime(int splitIndex)
    {
      if (splitIndex >= 0 && splitIndex < Lane.SplitTimes.Count)
      {
        Lane.SplitTimes[splitIndex].RelayTime = null;
      }
    }

    /// <summary>
    /// Shared by all finish paths. It acts only for the finish end or for None, which is a manual
    /// entry, and ignores any other end.
    /// </summary>
    private void SetFinishTimeInternal(TimeSpan? time, TimingEventEnd end, bool isRestoringOriginalPad,
      bool isPromotingBackup = false, bool latePad = false)
    {
      if (end == ExpectedFinishEnd || end == TimingEventEnd.None)
      {
        PadTimingState.LengthsCompleted = Lane.LengthsRequired;
        var lastResultSplit = Lane.SplitTimes.OrderBy(s => s.Length).LastOrDefault();
        // The finish split sits at the required length. AppendSplit therefore merges it into an
        // existing split of that length, such as a button's, or appends it after stubbing any
        // gaps.
        var finishSplit = new SplitTime
        {
          PadTime = time,
          OriginalPadTime = time,
          Length = PadTimingState.LengthsCompleted,
          Index = lastResultSplit?.Index + 1 ?? null,
          End = end,
          SubtractiveTime = Lane.LastSplit?.SubtractiveTime
        };
        AppendSplit(Lane, TimingEventType.Pad, finishSplit, isRestoringOriginalPad);

        // A late pad adds its split but leaves OfficialFinishTime at the manual or promoted value.
        if (!latePad)
          Lane.OfficialFinishTime = time;

        if (Lane.IsNoShow) SetOnOff(true);

        // The flags record where the finish came from: a restored pad, a promoted backup, a manual
        // entry (end None), or a pad touch. Only a pad touch, late pads included, also updates
        // OriginalOfficialFinishTime.
        if (isRestoringOriginalPad)
        {
          Lane.IsManaualFinishTime = false;
          Lane.IsPromotedBackupTime = false;
        }
        else if (isPromotingBackup)
        {
          Lane.IsPromotedBackupTime = true;
          Lane.IsManaualFinishTime = false;
        }
        else if (end == TimingEventEnd.None)
        {
          Lane.IsManaualFinishTime = true;
          Lane.IsPromotedBackupTime = false;
        }
        else
        {
          Lane.IsManaualFinishTime = false;
          Lane.IsPromotedBackupTime = false;
          Lane.OriginalOfficialFinishTime = time;
        }


        // A manual finish (end None) stores its time as the far-end touch time.
        if (time is not null)
        {
          if (end == TimingEventEnd.Near)
            PadTimingState.LastNearEndTime = time.Value;
          else
            PadTimingState.LastFarEndTime = time.Value;
        }

        PadTimingState.NearEndFire(TimingStatusTrigger.TouchForFinish);
        PadTimingState.FarEndFire(TimingStatusTrigger.TouchForFinish);

        _courseController.UpdatePlaces();

        var recordTag = _courseController.GetRecordTag(Lane);
        _eventAggregator.GetEvent<LaneDataChangedEvent>().Publish(new LaneDataChangedEventInfo(
          (int)_courseController.CourseId, Lane.GetValueClone(), -1, end, LaneDataChangeFlag.Finish, recordTag,
          false, latePad));

        _courseController.TransmitLanePlaces();
      }
    }

    /// <summary>
    /// Stores the start reaction only for the start end and publishes it. The same event args are
    /// published again one second later from a worker thread.
    /// </summary>
    private void SetStartReaction(TimeSpan time, TimingEventEnd end)
    {
      if (StartEnd == end)
      {
        Lane.StartReaction = time;
        Lane.OriginalStartReaction = time;

        var args = new LaneDataChangedEventInfo(
          (int) _courseController.CourseId, Lane.GetValueClone(), -1, end, LaneDataChangeFlag.StartReaction);
        _eventAggregator.GetEvent<LaneDataChangedEvent>().Publish(args);

        Task.Run(() =>
        {
          Thread.Sleep(1000);
          _eventAggregator.GetEvent<LaneDataChangedEvent>().Publish(args);
        });
      }
    }

    /// <summary>
    /// Promotion applies only where buttons are the primary finish, and there it follows the
    /// session setting for that end.
    /// </summary>
    private bool ShouldPromoteInputs(TimingEventEnd end)
    {
      return UsingButtonsAtThisEnd(end)
        ? (end == TimingEventEnd.Near
          ? CurrentSession.Settings.PromoteInputsNearEnd
          : CurrentSession.Settings.PromoteInputsFarEnd)
        : false;
    }

    /// <summary>
    /// Chooses the state after the start delay. Button finishes arm the finish end at once and put
    /// the other end in None. With pads, in a 1-length race started at the near end, the far finish
    /// end has 0 ≥ -1 and goes to FinishDelay, while the near end has 0 ≥ 0 and goes to
    /// TouchForDummySplit. In a 3-length race the non-finish end goes to LastSplitDelay, and most
    /// other cases go to SplitDelay.
    /// </summary>
    private TimingStatus StartDelayDestinationStateSelector(TimingEventType type, TimingEventEnd end)
    {
      if (IsButtonFinish)
      {
        if (end == ExpectedFinishEnd)
          return TimingStatus.FinishArmed;
        return TimingStatus.None;
      }

      if (end == ExpectedFinishEnd)
      {
        if (_timingStates[type].LengthsCompleted >= Lane.LengthsRequired - 2)
          return TimingStatus.FinishDelay;
      }
      else
      {
        if (_timingStates[type].LengthsCompleted == Lane.LengthsRequired - 3)
          return TimingStatus.LastSplitDelay;
        if (_timingStates[type].LengthsCompleted >= Lane.LengthsRequired - 1)
          return TimingStatus.TouchForDummySplit;
      }

      return TimingStatus.SplitDelay;
    }

    /// <summary>
    /// Judges a relay exchange at one end from the last takeoff and the last pad touch there. It
    /// returns the difference, or null when outside the session's judging interval. The difference
    /// is positive when the takeoff came after the touch: a touch at 1:05.30 and a takeoff at
    /// 1:05.50 give 0.21 s with the added 10 ms. Within the interval, the value is stored on the
    /// split at the current length and published.
    /// </summary>
    private TimeSpan? TestRelay(TimingEventEnd end)
    {
      // With no completed lengths there is no touch to pair the takeoff with.
      if (PadTimingState.LengthsCompleted == 0) return null;

      if (end == TimingEventEnd.None) throw new ArgumentOutOfRangeException(nameof(end), @"end cannot be None");
      // add in a bit to account for the infinitesimal chance that the signal goes 
      // over 9.99999 while the pad has not been relayed over
      var exchangeTime = end == TimingEventEnd.Near ? LastNearEndRelayTakeoff : LastFarEndRelayTakeoff;
      var touchTime = end == TimingEventEnd.Near ? PadTimingState.LastNearEndTime : PadTimingState.LastFarEndTime;
      var difference = exchangeTime - touchTime + TimeSpan.FromMilliseconds(10);

      if (difference.Duration() <= CurrentSession.Settings.RelayJudgingInterval)
      {
        var exchangedSplit = Lane.SplitTimes.FirstOrDefault(exch => exch.Length == PadTimingState.LengthsCompleted);
        exchangedSplit.RelayTime = difference;
        exchangedSplit.OriginalRelayTime = difference;

        _eventAggregator.GetEvent<LaneDataChangedEvent>().Publish(new LaneDataChangedEventInfo(
          (int) _courseController.CourseId, Lane.GetValueClone(),
          exchangedSplit.Index.GetValueOrDefault(), TimingEventEnd.None, LaneDataChangeFlag.RelayExchange));

        return difference;
      }

      return null;
    }

    /// <summary>
    /// Chooses the state after a split touch, reading the length count the caller has already
    /// updated. For example, with 8 required, a finish-end touch reaching 6 goes to FinishDelay. At
    /// the other end a touch at 5 goes to LastSplitDelay, 7 or more goes to TouchForDummySplit, and
    /// anything else goes to SplitDelay.
    /// </summary>
    private TimingStatus
      TouchForSplitDestinationSelector(TimingEventType type, TimingEventEnd end)
    {
      if (IsButtonFinish)
      {
        if (end == ExpectedFinishEnd)
          return TimingStatus.FinishArmed;
        return TimingStatus.None;
      }

      if (end == ExpectedFinishEnd)
      {
        if (_timingStates[type].LengthsCompleted >= Lane.LengthsRequired - 2)
          return TimingStatus.FinishDelay;
        return TimingStatus.SplitDelay;
      }

      if (_timingStates[type].LengthsCompleted == Lane.LengthsRequired - 3)
        return TimingStatus.LastSplitDelay;
      if (_timingStates[type].LengthsCompleted >= Lane.LengthsRequired - 1)
        return TimingStatus.TouchForDummySplit;
      return TimingStatus.SplitDelay;
    }

    private void UnhandledTriggerAction(TimingStatus timingStatus, TimingStatusTrigger timingStatusTrigger,
      TimingEventType type, TimingEventEnd end)
    {
    }


    /// <summary>
    /// This method and UsingPadsAtThisEnd both return false for TimingEventEnd.None, because
    /// neither setting is read for that end.
    /// </summary>
    private bool UsingButtonsAtThisEnd(TimingEventEnd end)
    {
      return end == TimingEventEnd.Near && CurrentSession.Settings.NearEndPrimaryFinish == FinishType.ButtonsWithoutSplits ||
             end == TimingEventEnd.Far && CurrentSession.Settings.FarEndPrimaryFinish == FinishType.ButtonsWithoutSplits;
    }

    private bool UsingPadsAtThisEnd(TimingEventEnd end)
    {
      return end == TimingEventEnd.Near && CurrentSession.Settings.NearEndPrimaryFinish == FinishType.Pads ||
             end == TimingEventEnd.Far && CurrentSession.Settings.FarEndPrimaryFinish == FinishType.Pads;
    }
  }
}
