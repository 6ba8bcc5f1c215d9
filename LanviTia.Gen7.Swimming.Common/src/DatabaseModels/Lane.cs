/*
 * Holds one lane's timing, placing and status state for a heat. Nearly every stored property is
 * written through ModelBase.SetProperty so that bound views are notified. The setters for
 * disqualification, no-show, exhibition, heat place and official finish time also raise change
 * events for the read-only properties derived from them, such as PlaceInHeat and IsFinished.
 * Backup button presses come in through SetBackup, and CalculateButtonTime combines them into one
 * time, skipping discarded presses. Split times form a chain through PreviousSplit, which
 * GetValueClone rebuilds for its copies and OnDeserialized restores from stored ids. Reset returns
 * the lane to an empty state by writing fields directly.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using LanviTia.CommonData.Attributes;
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.Properties;
using JetBrains.Annotations;
using Newtonsoft.Json;

namespace LanviTia.Gen7.Swimming.Common.DatabaseModels;

[Serializable]
public class Lane : ModelBase
{
    /// <summary>
    /// Leaves every field at its default. GetValueClone builds its copy through this constructor
    /// and then sets the values property by property.
    /// </summary>
    public Lane()
    {

    }

    /// <summary>
    /// Sets the number through the property, so a change event is raised even during construction.
    /// </summary>
    public Lane(int number)
    {
        this.LaneNumber = number;
    }

    private Athlete _athlete;
    public Athlete Athlete
    {
        get => this._athlete;
        set => base.SetProperty(ref this._athlete, value);
    }

    /// <summary>
    /// A plain foreign key with no change notification. Setting Athlete does not update it, and
    /// setting it does not update Athlete.
    /// </summary>
    public int? AthleteId { get; set; }

    private AthleteStatus _athleteStatus;
    public AthleteStatus AthleteStatus
    {
        get => this._athleteStatus;
        set => base.SetProperty(ref this._athleteStatus, value);
    }

    private TimeSpan? _backupATime;
    public TimeSpan? BackupATime
    {
        get => this._backupATime;
        set => base.SetProperty(ref this._backupATime, value);
    }

    private TimeSpan? _backupBTime;
    public TimeSpan? BackupBTime
    {
        get => this._backupBTime;
        set => base.SetProperty(ref this._backupBTime, value);
    }

    private TimeSpan? _backupCTime;
    public TimeSpan? BackupCTime
    {
        get => this._backupCTime;
        set => base.SetProperty(ref this._backupCTime, value);
    }

    private TimeSpan? _calculatedBackupTime;
    public TimeSpan? CalculatedBackupTime
    {
        get => this._calculatedBackupTime;
        set => base.SetProperty(ref this._calculatedBackupTime, value);
    }

    private TimeSpan? _calculatedWatchTime;
    public TimeSpan? CalculatedWatchTime
    {
        get => this._calculatedWatchTime;
        set => base.SetProperty(ref this._calculatedWatchTime, value);
    }

    private bool _discardBackupATime;
    public bool DiscardBackupATime
    {
        get => this._discardBackupATime;
        set => base.SetProperty(ref this._discardBackupATime, value);
    }

    private bool _discardBackupBTime;
    public bool DiscardBackupBTime
    {
        get => this._discardBackupBTime;
        set => base.SetProperty(ref this._discardBackupBTime, value);
    }

    private bool _discardBackupCTime;
    public bool DiscardBackupCTime
    {
        get => this._discardBackupCTime;
        set => base.SetProperty(ref this._discardBackupCTime, value);
    }

    private bool _discardWatchATime;
    public bool DiscardWatchATime
    {
        get => this._discardWatchATime;
        set => base.SetProperty(ref this._discardWatchATime, value);
    }

    private bool _discardWatchBTime;
    public bool DiscardWatchBTime
    {
        get => this._discardWatchBTime;
        set => base.SetProperty(ref this._discardWatchBTime, value);
    }

    private bool _discardWatchCTime;
    public bool DiscardWatchCTime
    {
        get => this._discardWatchCTime;
        set => base.SetProperty(ref this._discardWatchCTime, value);
    }

    private bool _isActive;
    public bool IsActive
    {
        get => this._isActive;
        set => base.SetProperty(ref this._isActive, value);
    }

    private bool _isDisqualified;
    public bool IsDisqualified
    {
        get => this._isDisqualified;
        set
        {
            // Only a real change (SetProperty returning true) raises events for the two place
            // strings, because both read this flag.
            if (!base.SetProperty(ref this._isDisqualified, value))
            {
                return;
            }

            RaisePropertyChanged(nameof(this.PlaceInHeat));
            RaisePropertyChanged(nameof(this.PlaceInHeatWhileOff));
        }
    }

    private bool _isExhibition;
    public bool IsExhibition
    {
        get => this._isExhibition;
        set
        {
            // Follows the same pattern as IsDisqualified, because PlaceInHeat reads this flag and
            // its text must be refreshed.
            if (!base.SetProperty(ref this._isExhibition, value))
            {
                return;
            }

            RaisePropertyChanged(nameof(this.PlaceInHeat));
            RaisePropertyChanged(nameof(this.PlaceInHeatWhileOff));
        }
    }

    /// <summary>
    /// Computed on each read from OfficialFinishTime and never stored or serialized. The
    /// OfficialFinishTime setter raises its change event.
    /// </summary>
    [EntityExclusion, JsonIgnore]
    public bool IsFinished => OfficialFinishTime.HasValue;

    private bool _isManaualFinishTime;
    public bool IsManaualFinishTime
    {
        get => this._isManaualFinishTime;
        set => base.SetProperty(ref this._isManaualFinishTime, value);
    }

    private bool _isManualBackupATime;
    public bool IsManualBackupATime
    {
        get => this._isManualBackupATime;
        set => base.SetProperty(ref this._isManualBackupATime, value);
    }

    private bool _isManualBackupBTime;
    public bool IsManualBackupBTime
    {
        get => this._isManualBackupBTime;
        set => base.SetProperty(ref this._isManualBackupBTime, value);
    }

    private bool _isManualBackupCTime;
    public bool IsManualBackupCTime
    {
        get => this._isManualBackupCTime;
        set => base.SetProperty(ref this._isManualBackupCTime, value);
    }

    private bool _isManualStartReaction;
    public bool IsManualStartReaction
    {
        get => this._isManualStartReaction;
        set => base.SetProperty(ref this._isManualStartReaction, value);
    }

    private bool _isNoShow;
    public bool IsNoShow
    {
        get => this._isNoShow;
        set
        {
            // Works the same way for no-show, which PlaceInHeat checks before exhibition.
            if (!base.SetProperty(ref this._isNoShow, value))
            {
                return;
            }

            RaisePropertyChanged(nameof(this.PlaceInHeat));
            RaisePropertyChanged(nameof(this.PlaceInHeatWhileOff));
        }
    }

    private bool _isPromotedBackupTime;
    public bool IsPromotedBackupTime
    {
        get => this._isPromotedBackupTime;
        set => base.SetProperty(ref this._isPromotedBackupTime, value);
    }

    private bool _isTurnedOff;
    public bool IsTurnedOff
    {
        get => this._isTurnedOff;
        set => base.SetProperty(ref this._isTurnedOff, value);
    }

    private int _laneNumber;
    public int LaneNumber
    {
        get => this._laneNumber;
        set => base.SetProperty(ref this._laneNumber, value);
    }

    private LaneOffReason _laneOffReason;
    public LaneOffReason LaneOffReason
    {
        get => this._laneOffReason;
        set => base.SetProperty(ref this._laneOffReason, value);
    }

    /// <summary>
    /// Returns null when there are no splits. Reading SplitTimes here creates the empty collection
    /// if none exists yet.
    /// </summary>
    [EntityExclusion, JsonIgnore]
    public SplitTime LastSplit => SplitTimes.LastOrDefault();

    private int _lengthsRequired;
    public int LengthsRequired
    {
        get => this._lengthsRequired;
        set => base.SetProperty(ref this._lengthsRequired, value);
    }

    private TimeSpan? _officialFinishTime;
    public TimeSpan? OfficialFinishTime
    {
        get => this._officialFinishTime;
        set
        {
            if (!base.SetProperty(ref this._officialFinishTime, value))
            {
                return;
            }

            // IsFinished depends only on this value, so its change event is raised after each real
            // change.
            RaisePropertyChanged(nameof(this.IsFinished));
        }
    }

    private TimeSpan? _originalBackupATime;
    public TimeSpan? OriginalBackupATime
    {
        get => this._originalBackupATime;
        set => base.SetProperty(ref this._originalBackupATime, value);
    }

    private TimeSpan? _originalBackupBTime;
    public TimeSpan? OriginalBackupBTime
    {
        get => this._originalBackupBTime;
        set => base.SetProperty(ref this._originalBackupBTime, value);
    }

    private TimeSpan? _originalBackupCTime;
    public TimeSpan? OriginalBackupCTime
    {
        get => this._originalBackupCTime;
        set => base.SetProperty(ref this._originalBackupCTime, value);
    }

    private TimeSpan? _originalOfficialFinishTime;
    public TimeSpan? OriginalOfficialFinishTime
    {
        get => this._originalOfficialFinishTime;
        set => base.SetProperty(ref this._originalOfficialFinishTime, value);
    }

    private TimeSpan? _originalStartReaction;
    public TimeSpan? OriginalStartReaction
    {
        get => this._originalStartReaction;
        set => base.SetProperty(ref this._originalStartReaction, value);
    }

    /// <summary>
    /// Built fresh on every read from the three status flags. For example, a lane that is both
    /// disqualified and exhibition yields Disqualified | Exhibition, and a lane with none set
    /// yields None.
    /// </summary>
    public PlaceAdjustmentFlags PlaceAdjustmentFlags
    {
        get
        {
            var result = PlaceAdjustmentFlags.None;

            if (IsDisqualified)
            {
                result |= PlaceAdjustmentFlags.Disqualified;
            }

            if (IsExhibition)
            {
                result |= PlaceAdjustmentFlags.Exhibition;
            }

            if (IsNoShow)
            {
                result |= PlaceAdjustmentFlags.NoShow;
            }

            return result;
        }
    }

    private int? _placeInEvent;
    public int? PlaceInEvent
    {
        get => this._placeInEvent;
        set => base.SetProperty(ref this._placeInEvent, value);
    }

    [JsonIgnore, EntityExclusion, UsedImplicitly]
    public string PlaceInHeat
    {
        // Status text takes priority over the number, checked in the fixed order disqualified,
        // no-show, exhibition, so a lane that is both disqualified and exhibition shows the DQ
        // text. Otherwise a place of 3 becomes "3" regardless of culture, and no place gives an
        // empty string.
        get
        {
            if (IsDisqualified)
            {
                return Resources.DQ;
            }

            if (IsNoShow)
            {
                return Resources.NoShowAbbrev;
            }

            if (IsExhibition)
            {
                return Resources.ExhibitionAbbrev;
            }

            return PlaceInHeatNumber.HasValue ? PlaceInHeatNumber.Value.ToString(CultureInfo.InvariantCulture) : string.Empty;
        }
    }

    private int? _placeInHeatNumber;
    public int? PlaceInHeatNumber
    {
        get => this._placeInHeatNumber;
        set
        {
            if (!base.SetProperty(ref this._placeInHeatNumber, value))
            {
                return;
            }

            RaisePropertyChanged(nameof(this.PlaceInHeat));
            RaisePropertyChanged(nameof(this.PlaceInHeatWhileOff));
        }
    }

    /// <summary>
    /// This is used for sorting of the SwimBoard data.
    /// </summary>
    [JsonIgnore, EntityExclusion]
    public int PlaceInHeatSortValue
    {
        // An ascending sort puts numbered places first, then exhibition (MaxValue - 3),
        // disqualified (MaxValue - 2), no-show (MaxValue - 1), and unplaced lanes last at
        // MaxValue. Disqualification is checked first, so a lane that is both disqualified and
        // exhibition sorts as disqualified.
        get
        {
            if (IsDisqualified)
            {
                return int.MaxValue - 2;
            }

            if (IsNoShow)
            {
                return int.MaxValue - 1;
            }

            if (IsExhibition)
            {
                return int.MaxValue - 3;
            }

            return PlaceInHeatNumber ?? int.MaxValue;
        }
    }

    /// <summary>
    /// Shows only the disqualification text. Any place number or other status gives an empty
    /// string.
    /// </summary>
    [JsonIgnore, EntityExclusion, UsedImplicitly]
    public string PlaceInHeatWhileOff => IsDisqualified ? Resources.DQ : string.Empty;

    private decimal? _pointsScored;
    public decimal? PointsScored
    {
        get => this._pointsScored;
        set => base.SetProperty(ref this._pointsScored, value);
    }

    private ObservableCollection<RelayAthlete> _relayAthletes;
    public ObservableCollection<RelayAthlete> RelayAthletes
    {
        // The getter never returns null, because a missing collection is created on first read.
        // This is how the field cleared by Reset comes back as an empty list.
        get => this._relayAthletes ?? (this._relayAthletes = new ObservableCollection<RelayAthlete>());
        set => base.SetProperty(ref this._relayAthletes, value);
    }

    private ObservableCollection<SplitTime> _splitTimes;
    public ObservableCollection<SplitTime> SplitTimes
    {
        get => this._splitTimes ?? (this._splitTimes = new ObservableCollection<SplitTime>());
        set => base.SetProperty(ref this._splitTimes, value);
    }

    /// <summary>
    /// Rebuilds each split's PreviousSplit reference from its PreviousSplitId, looking ids up only
    /// among this lane's splits. It reads the field rather than SplitTimes, so no empty collection
    /// is created when there are no splits.
    /// </summary>
    [OnDeserialized]
    private void OnDeserialized(StreamingContext context)
    {
        // After deserialization, we fix-up the previous split pointers
        if (this._splitTimes is null || this._splitTimes.Count == 0)
        {
            return;
        }

        // Splits with Id 0 are left out of the lookup, so no split can be linked to them. Two
        // splits sharing a nonzero Id make ToDictionary throw.
        var splitDictionary = this._splitTimes.Where(static s => s.Id != 0).ToDictionary(static s => s.Id);
        foreach (var split in this._splitTimes)
        {
            // A split with no PreviousSplitId, or one naming an id not found in this lane, keeps
            // whatever PreviousSplit it already had.
            if (split.PreviousSplitId is int previousSplitId && splitDictionary.TryGetValue(previousSplitId, out var previousSplit))
            {
                split.PreviousSplit = previousSplit;
            }
        }
    }

    private TimeSpan? _startReaction;
    public TimeSpan? StartReaction
    {
        get => this._startReaction;
        set => base.SetProperty(ref this._startReaction, value);
    }

    /// <summary>
    /// A plain flag with no change event, kept out of storage and JSON. Reset clears it and
    /// GetValueClone copies it.
    /// </summary>
    [EntityExclusion, JsonIgnore]
    public bool SentStartReaction { get; set; }

    private SwimHeat _swimHeat;
    public SwimHeat SwimHeat
    {
        get => this._swimHeat;
        set => base.SetProperty(ref this._swimHeat, value);
    }

    /// <summary>
    /// Not kept in step with SwimHeat: Reset nulls SwimHeat but leaves this id unchanged.
    /// </summary>
    public int SwimHeatId { get; set; }

    private TimeSpan? _watchTimeA;

    public TimeSpan? WatchATime
    {
        get => this._watchTimeA;
        set => base.SetProperty(ref this._watchTimeA, value);
    }

    private TimeSpan? _watchTimeB;

    public TimeSpan? WatchBTime
    {
        get => this._watchTimeB;
        set => base.SetProperty(ref this._watchTimeB, value);
    }

    private TimeSpan? _watchTimeC;

    public TimeSpan? WatchCTime
    {
        get => this._watchTimeC;
        set => base.SetProperty(ref this._watchTimeC, value);
    }

    /// <summary>
    /// Calculates the backup time from any possible backup times (1, 2, or 3 button presses), excluding
    /// any discarded times. One time is used as is, two are averaged, and of three the middle one is used.
    /// </summary>
    /// <param name="splitTime">The split time, if provided. If provided, <see langword="null"/> is returned.</param>
    /// <param name="resolution">The timing resolution to use for the truncation operation for averaging.</param>
    /// <returns>
    /// The calculated button time, or <see langword="null"/> if no button times exist, or <paramref name="splitTime"/>
    /// is supplied.
    /// </returns>
    public TimeSpan? CalculateButtonTime(TimeSpan? splitTime, TimingResolution resolution)
    {
        List<long> validTimes = new();

        // Any split time means no button time is computed, and the backups are not even read.
        if (splitTime != null)
        {
            return null;
        }

        // A press counts only if it is recorded and not discarded. Times are gathered as ticks so
        // they can be summed and sorted.
        if (BackupATime is not null && !DiscardBackupATime)
        {
            validTimes.Add(BackupATime.Value.Ticks);
        }

        if (BackupBTime is not null && !DiscardBackupBTime)
        {
            validTimes.Add(BackupBTime.Value.Ticks);
        }

        if (BackupCTime is not null && !DiscardBackupCTime)
        {
            validTimes.Add(BackupCTime.Value.Ticks);
        }

        switch (validTimes.Count)
        {
        case 1:
            return new TimeSpan(validTimes[0]);
        case 2:
            // Two presses are averaged in whole ticks and then passed to TimeHelpers.Truncate with
            // the resolution. For example, 60.00 s and 60.05 s (600,000,000 and 600,500,000 ticks)
            // average to 600,250,000 ticks, or 60.025 s, before truncation. Integer division drops
            // the half tick when the sum is odd.
            return new TimeSpan(TimeHelpers.Truncate((validTimes[0] + validTimes[1]) / 2, resolution));
        case 3:
            // Three presses give the median rather than the mean, so one stray press cannot pull
            // the result. For example, 59.98, 60.10 and 60.02 s sort to 59.98, 60.02, 60.10, and
            // 60.02 s is returned without truncation.
            var trimmed = validTimes.OrderBy(static a => a).Skip(1).First();
            return new TimeSpan(trimmed);
        // No valid presses, whether none were recorded or all were discarded, gives null.
        default:
            return null;
        }
    }

    /// <summary>
    /// Copies values into a new Lane, including Id, but not the Athlete, SwimHeat or RelayAthletes
    /// objects. Splits are cloned one by one and relinked among themselves.
    /// </summary>
    public Lane GetValueClone()
    {
        var result = new Lane
        {
            AthleteId = AthleteId,
            AthleteStatus = AthleteStatus,
            BackupATime = BackupATime,
            BackupBTime = BackupBTime,
            BackupCTime = BackupCTime,
            CalculatedBackupTime = CalculatedBackupTime,
            CalculatedWatchTime = CalculatedWatchTime,
            DiscardBackupATime = DiscardBackupATime,
            DiscardBackupBTime = DiscardBackupBTime,
            DiscardBackupCTime = DiscardBackupCTime,
            DiscardWatchATime = DiscardWatchATime,
            DiscardWatchBTime = DiscardWatchBTime,
            DiscardWatchCTime = DiscardWatchCTime,
            IsActive = IsActive,
            IsDisqualified = IsDisqualified,
            IsExhibition = IsExhibition,
            IsManaualFinishTime = IsManaualFinishTime,
            IsManualBackupATime = IsManualBackupATime,
            IsManualBackupBTime = IsManualBackupBTime,
            IsManualBackupCTime = IsManualBackupCTime,
            IsManualStartReaction = IsManualStartReaction,
            IsNoShow = IsNoShow,
            IsPromotedBackupTime = IsPromotedBackupTime,
            IsTurnedOff = IsTurnedOff,
            LaneNumber = LaneNumber,
            LaneOffReason = LaneOffReason,
            LengthsRequired = LengthsRequired,
            OfficialFinishTime = OfficialFinishTime,
            OriginalBackupATime = OriginalBackupATime,
            OriginalBackupBTime = OriginalBackupBTime,
            OriginalBackupCTime = OriginalBackupCTime,
            OriginalOfficialFinishTime = OriginalOfficialFinishTime,
            OriginalStartReaction = OriginalStartReaction,
            PlaceInEvent = PlaceInEvent,
            PlaceInHeatNumber = PlaceInHeatNumber,
            PointsScored = PointsScored,
            StartReaction = StartReaction,
            SentStartReaction = SentStartReaction,
            SwimHeatId = SwimHeatId,
            WatchATime = WatchATime,
            WatchBTime = WatchBTime,
            WatchCTime = WatchCTime,
            Id = Id
        };

        // Holds the previous clone so that each new split links to the copy before it rather than
        // to the original lane's split. The first clone gets null.
        var previousSplit = default(SplitTime);
        foreach (var split in SplitTimes)
        {
            // copy the current split
            var newSplit = (SplitTime)split.Clone();
            // PreviousSplit is set from list order, whatever the source split pointed at.
            newSplit.PreviousSplit = previousSplit;
            result.SplitTimes.Add(newSplit);

            // record the current split as the last split (nullable, so first starts as null)
            previousSplit = newSplit;
        }

        return result;
    }

    /// <summary>
    /// Raises a LaneNumber change event without changing the value, so bindings re-read it.
    /// </summary>
    public void RefreshLaneNumber()
    {
        RaisePropertyChanged(nameof(this.LaneNumber));
    }

    /// <summary>
    /// Writes fields directly, so no change events fire, and a caller with bound views must refresh
    /// them itself. LaneNumber, Id, Athlete, AthleteId and SwimHeatId survive the reset, while
    /// SwimHeat is nulled.
    /// </summary>
    public void Reset()
    {
        this._athleteStatus = AthleteStatus.Normal;
        this._backupATime = null;
        this._backupBTime = null;
        this._backupCTime = null;
        this._calculatedBackupTime = null;
        this._calculatedWatchTime = null;
        this._discardBackupATime = false;
        this._discardBackupBTime = false;
        this._discardBackupCTime = false;
        this._discardWatchATime = false;
        this._discardWatchBTime = false;
        this._discardWatchCTime = false;
        this._isActive = false;
        this._isDisqualified = false;
        this._isExhibition = false;
        this._isManaualFinishTime = false;
        this._isManualBackupATime = false;
        this._isManualBackupBTime = false;
        this._isManualBackupCTime = false;
        this._isManualStartReaction = false;
        this._isNoShow = false;
        this._isPromotedBackupTime = false;
        this._isTurnedOff = false;
        this._laneOffReason = LaneOffReason.None;
        this._lengthsRequired = 0;
        this._officialFinishTime = null;
        this._originalBackupATime = null;
        this._originalBackupBTime = null;
        this._originalBackupCTime = null;
        this._originalOfficialFinishTime = null;
        this._originalStartReaction = null;
        this._placeInEvent = null;
        this._placeInHeatNumber = null;
        this._pointsScored = null;
        // Nulling the collections means the next read of RelayAthletes or SplitTimes creates new
        // empty ones. Anyone holding the old collections keeps the old items.
        this._relayAthletes = null;
        this._splitTimes = null;
        SentStartReaction = false;
        this._startReaction = null;
        this._swimHeat = null;
        this._watchTimeA = null;
        this._watchTimeB = null;
        this._watchTimeC = null;
    }

    /// <summary>
    /// Writes through the properties, so change events fire, and a null time clears the press. With
    /// updateOriginal, the matching Original time gets the same value; otherwise it keeps its
    /// earlier value. Any type other than the three buttons throws ArgumentOutOfRangeException.
    /// </summary>
    public void SetBackup(TimingEventType type, TimeSpan? time, bool updateOriginal)
    {
        switch (type)
        {
        case TimingEventType.ButtonA:
            this.BackupATime = time;
            if (updateOriginal)
            {
                this.OriginalBackupATime = time;
            }
            break;
        case TimingEventType.ButtonB:
            this.BackupBTime = time;
            if (updateOriginal)
            {
                this.OriginalBackupBTime = time;
            }
            break;
        case TimingEventType.ButtonC:
            this.BackupCTime = time;
            if (updateOriginal)
            {
                this.OriginalBackupCTime = time;
            }
            break;
        default:
            throw new ArgumentOutOfRangeException(nameof(type), type, null);
        }
    }

    /// <summary>
    /// Returns the raw recorded time and ignores the discard flags that CalculateButtonTime
    /// applies. Non-button types throw.
    /// </summary>
    public TimeSpan? GetBackup(TimingEventType type)
    {
        switch (type)
        {
        case TimingEventType.ButtonA:
            return BackupATime;
        case TimingEventType.ButtonB:
            return BackupBTime;
        case TimingEventType.ButtonC:
            return BackupCTime;
        default:
            throw new ArgumentOutOfRangeException(nameof(type), type, null);
        }
    }
}
