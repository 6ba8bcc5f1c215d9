/*
 * Holds the times recorded for one split of a lane. These are a pad time, three backup button
 * times and a relay time, each with an original copy and a manual flag, plus the split's length
 * and links to its lane and previous split. GetComponentTime and the two SetComponentTime
 * overloads map a TimingEventType onto the matching time, so callers can read or write any timing
 * source without a switch of their own. The display strings read pool length, unit and race
 * options from Lane.SwimHeat when it is set. NextTempId hands out negative ids from a counter
 * shared by all instances, and ClearTempId resets such negative ids.
 */
using System;
using System.Diagnostics;
using System.Threading;
using LanviTia.CommonData.Helpers;
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.Gen7.Swimming.Common.Enums;

namespace LanviTia.Gen7.Swimming.Common.DatabaseModels
{
    /// <summary>
    /// The debugger shows Length and PadTime, e.g. "SplitTime = 2 - 00:00:31.2500000"; a null
    /// PadTime prints as empty, and nq drops the surrounding quotes.
    /// </summary>
    [DebuggerDisplay("SplitTime = {" + nameof(Length) + "} - {" + nameof(PadTime) + ".ToString(),nq}")]
    public class SplitTime : ModelBase, ICloneable
    {
        private TimeSpan? _backupATime;
        private TimeSpan? _backupBTime;
        private TimeSpan? _backupCTime;
        private bool _disregardThisSplit;
        private TimingEventEnd _end;
        private int? _index;
        private bool _isDummy;
        private bool _isManualBackupATime;
        private bool _isManualBackupBTime;
        private bool _isManualBackupCTime;
        private bool _isManualPadTime;
        private bool _isManualRelayTime;
        private Lane _lane;
        private int _length;
        /// <summary>
        /// The Original* fields are written by SetComponentTime only when updateOriginal is true,
        /// so a current time can be changed while its original value stays as it was.
        /// </summary>
        private TimeSpan? _originalBackupATime;
        private TimeSpan? _originalBackupBTime;
        private TimeSpan? _originalBackupCTime;
        private TimeSpan? _originalPadTime;
        private TimeSpan? _originalRelayTime;
        private TimeSpan? _padTime;
        private SplitTime _previousSplit;
        private TimeSpan? _relayTime;
        private TimeSpan? _subtractiveTime;
        /// <summary>
        /// Static, so one counter serves every SplitTime; it starts at 0, so the first NextTempId
        /// call returns -1, the next -2, and so on.
        /// </summary>
        private static int _tempIdCounter;

        public TimeSpan? BackupATime
        {
            get => _backupATime;
            set => SetProperty(ref _backupATime, value);
        }

        public TimeSpan? BackupBTime
        {
            get => _backupBTime;
            set => SetProperty(ref _backupBTime, value);
        }

        public TimeSpan? BackupCTime
        {
            get => _backupCTime;
            set => SetProperty(ref _backupCTime, value);
        }

        public bool DisregardThisSplit
        {
            get => _disregardThisSplit;
            set => SetProperty(ref _disregardThisSplit, value);
        }

        public TimingEventEnd End
        {
            get => _end;
            set => SetProperty(ref _end, value);
        }

        public int? Index
        {
            get => _index;
            set => SetProperty(ref _index, value);
        }

        public bool IsDummy
        {
            get => _isDummy;
            set => SetProperty(ref _isDummy, value);
        }

        public bool IsManualBackupATime
        {
            get => _isManualBackupATime;
            set => SetProperty(ref _isManualBackupATime, value);
        }

        public bool IsManualBackupBTime
        {
            get => _isManualBackupBTime;
            set => SetProperty(ref _isManualBackupBTime, value);
        }

        public bool IsManualBackupCTime
        {
            get => _isManualBackupCTime;
            set => SetProperty(ref _isManualBackupCTime, value);
        }

        public bool IsManualPadTime
        {
            get => _isManualPadTime;
            set => SetProperty(ref _isManualPadTime, value);
        }

        public bool IsManualRelayTime
        {
            get => _isManualRelayTime;
            set => SetProperty(ref _isManualRelayTime, value);
        }

        public Lane Lane
        {
            get => _lane;
            set => SetProperty(ref _lane, value);
        }

        public int? LaneId { get; set; }

        public int Length
        {
            get => _length;
            set => SetProperty(ref _length, value);
        }

        public string LengthCountString
        {
            get
            {
                // The == true comparison turns a missing lane, heat or flag into false. With the
                // FarEndSplits flag and Length 3 the result is "LEN 3"; otherwise it is "LAP 3".
                var isFarEnd = Lane?.SwimHeat?.RaceOptions.HasFlag(RaceOptions.FarEndSplits) == true;
                var type = isFarEnd ? "LEN" : "LAP";
                return $"{type} {Length}";
            }
        }

        public string LengthString
        {
            get
            {
                // Without a lane and heat there is no pool length or unit to work from, so an
                // empty string is returned rather than a partial value.
                if (Lane?.SwimHeat == null)
                    return string.Empty;
                // Length counts pool lengths, so Length 4 in a heat with PoolLength 25 gives 100
                // followed by UnitAbbreviator.Shorten of the heat's PoolUnit.
                return
                    $"{Length * Lane.SwimHeat.PoolLength}{UnitAbbreviator.Shorten(Lane.SwimHeat.PoolUnit)}";
            }
        }

        public TimeSpan? OriginalBackupATime
        {
            get => _originalBackupATime;
            set => SetProperty(ref _originalBackupATime, value);
        }

        public TimeSpan? OriginalBackupBTime
        {
            get => _originalBackupBTime;
            set => SetProperty(ref _originalBackupBTime, value);
        }

        public TimeSpan? OriginalBackupCTime
        {
            get => _originalBackupCTime;
            set => SetProperty(ref _originalBackupCTime, value);
        }

        public TimeSpan? OriginalPadTime
        {
            get => _originalPadTime;
            set => SetProperty(ref _originalPadTime, value);
        }

        public TimeSpan? OriginalRelayTime
        {
            get => _originalRelayTime;
            set => SetProperty(ref _originalRelayTime, value);
        }

        public TimeSpan? PadTime
        {
            get => _padTime;
            set => SetProperty(ref _padTime, value);
        }

        public SplitTime PreviousSplit
        {
            get => _previousSplit;
            set => SetProperty(ref _previousSplit, value);
        }

        public int? PreviousSplitId { get; set; }

        public TimeSpan? RelayTime
        {
            get => _relayTime;
            set => SetProperty(ref _relayTime, value);
        }

        public DateTime SplitAddTime { get; set; }

        public TimeSpan? SubtractiveTime 
        {
            get => _subtractiveTime; 
            set => SetProperty(ref _subtractiveTime, value); 
        }

        /// <summary>
        /// Returns the current value, not the original, of the component selected by type; an
        /// unknown type throws instead of returning null, so null here always means that component
        /// has no time.
        /// </summary>
        public TimeSpan? GetComponentTime(TimingEventType type)
        {
            switch (type)
            {
                case TimingEventType.ButtonA:
                    return BackupATime;
                case TimingEventType.ButtonB:
                    return BackupBTime;
                case TimingEventType.ButtonC:
                    return BackupCTime;
                case TimingEventType.Pad:
                    return PadTime;
                case TimingEventType.Rjp:
                    return RelayTime;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        /// <summary>
        /// Copies just the one component selected by type from split, which must not be null; the
        /// other components and all IsManual flags are left unchanged.
        /// </summary>
        public void SetComponentTime(TimingEventType type, SplitTime split, bool updateOriginal)
        {
            switch (type)
            {
                case TimingEventType.ButtonA:
                    BackupATime = split.BackupATime;
                    if (updateOriginal)
                        OriginalBackupATime = split.BackupATime;
                    break;
                case TimingEventType.ButtonB:
                    BackupBTime = split.BackupBTime;
                    if (updateOriginal)
                        OriginalBackupBTime = split.BackupBTime;
                    break;
                case TimingEventType.ButtonC:
                    BackupCTime = split.BackupCTime;
                    if (updateOriginal)
                        OriginalBackupCTime = split.BackupCTime;
                    break;
                case TimingEventType.Pad:
                    PadTime = split.PadTime;
                    if (updateOriginal)
                        OriginalPadTime = split.PadTime;
                    break;
                case TimingEventType.Rjp:
                    RelayTime = split.RelayTime;
                    if (updateOriginal)
                        OriginalRelayTime = split.RelayTime;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        /// <summary>
        /// Same mapping as the overload above but with a raw value; passing null clears the
        /// component, and clears its original too when updateOriginal is true.
        /// </summary>
        public void SetComponentTime(TimingEventType type, TimeSpan? time, bool updateOriginal)
        {
            switch (type)
            {
                case TimingEventType.ButtonA:
                    BackupATime = time;
                    if (updateOriginal)
                        OriginalBackupATime = time;
                    break;
                case TimingEventType.ButtonB:
                    BackupBTime = time;
                    if (updateOriginal)
                        OriginalBackupBTime = time;
                    break;
                case TimingEventType.ButtonC:
                    BackupCTime = time;
                    if (updateOriginal)
                        OriginalBackupCTime = time;
                    break;
                case TimingEventType.Pad:
                    PadTime = time;
                    if (updateOriginal)
                        OriginalPadTime = time;
                    break;
                case TimingEventType.Rjp:
                    RelayTime = time;
                    if (updateOriginal)
                        OriginalRelayTime = time;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        /// <summary>
        /// SubtractiveTime is not changed here; the notification only makes bound views read its
        /// current value again.
        /// </summary>
        public void UpdateTimes()
        {
            RaisePropertyChanged(nameof(SubtractiveTime));
        }

        /// <summary>
        /// MemberwiseClone is a shallow copy: the clone shares the same Lane and PreviousSplit
        /// objects, while the nullable times, flags and ids are copied as values.
        /// </summary>
        public object Clone()
        {
            return (SplitTime)MemberwiseClone();
        }

        public static int NextTempId()
        {
            // Interlocked.Decrement makes concurrent callers on different threads each get a
            // distinct value with no lock.
            return Interlocked.Decrement(ref _tempIdCounter);
        }

        /// <summary>
        /// An Id below zero becomes 0, and a PreviousSplitId below zero becomes null; positive ids
        /// and a null PreviousSplitId are left as they are.
        /// </summary>
        public void ClearTempId()
        {
            if (Id < 0)
                Id = 0;
            if (PreviousSplitId < 0)
                PreviousSplitId = null;
        }
    }
}
