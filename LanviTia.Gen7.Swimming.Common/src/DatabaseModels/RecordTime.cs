/*
 * Holds a time for one SwimEvent and keeps Code and DisplayCode in step. The constructor attaches
 * OnPropertyChanged to the instance's own PropertyChanged event. When Code or Hidden changes, the
 * handler rebuilds DisplayCode, adding a localized hidden suffix while Hidden is true. When
 * DisplayCode changes, the handler strips that suffix back into Code. Clone rewires the handler so
 * that each copy syncs only itself.
 */
using System;
using System.ComponentModel;
using LanviTia.CommonData.Attributes;
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.Gen7.Swimming.Common.Properties;
using Newtonsoft.Json;

namespace LanviTia.Gen7.Swimming.Common.DatabaseModels
{
    public class RecordTime : ModelBase
    {
        public RecordTime()
        {
            // Without this subscription, DisplayCode is never derived from Code and Hidden, and
            // edits to DisplayCode never reach Code.
            PropertyChanged += OnPropertyChanged;
        }

        public string Code
        {
            get => _code;
            set => SetProperty(ref _code, value);
        }

        [EntityExclusion]
        [JsonIgnore]
        public string DisplayCode
        {
            get => _displayCode;
            set => SetProperty(ref _displayCode, value);
        }

        [EntityExclusion]
        [JsonIgnore]
        public bool Hidden
        {
            get => _hidden;
            set => SetProperty(ref _hidden, value);
        }

        public string HolderName
        {
            get => _holderName;
            set => SetProperty(ref _holderName, value);
        }

        public string HolderTeam
        {
            get => _holderTeam;
            set => SetProperty(ref _holderTeam, value);
        }

        public bool IsTimeStandard
        {
            get => _isTimeStandard;
            set => SetProperty(ref _isTimeStandard, value);
        }

        public int Order
        {
            get => _order;
            set => SetProperty(ref _order, value);
        }

        [EntityExclusion]
        [JsonIgnore]
        public string OriginalCode
        {
            get => _originalCode;
            set => SetProperty(ref _originalCode, value);
        }

        public SwimEvent SwimEvent
        {
            get => _swimEvent;
            set => SetProperty(ref _swimEvent, value);
        }

        /// <summary>
        /// Plain auto-property that the SwimEvent setter does not touch; the id and the reference
        /// are assigned separately.
        /// </summary>
        public int SwimEventId { get; set; }

        public TimeSpan? Time
        {
            get => _time;
            set => SetProperty(ref _time, value);
        }

        [EntityExclusion]
        [JsonIgnore]
        public string Tooltip => Hidden ? Resources.ToolTip_HiddenRecord : null;

        public bool UsedForScoreboard
        {
            get => _usedForScoreboard;
            set => SetProperty(ref _usedForScoreboard, value);
        }

        /// <summary>
        /// Clone is shallow. The copy carries the same SwimEvent reference and whatever other handlers
        /// were attached to the original; its own sync handler acts on the copy.
        /// </summary>
        public RecordTime Clone()
        {
            var clone = (RecordTime) MemberwiseClone();
            // The copied invocation list still holds the original's handler, which would let edits
            // on the clone rewrite the original's DisplayCode and Code, so that handler is
            // detached first.
            clone.PropertyChanged -= OnPropertyChanged;
            clone.PropertyChanged += clone.OnPropertyChanged;
            return clone;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Example: Code "NR" with Hidden true gives DisplayCode "NR - " followed by the
            // localized Hidden text; with Hidden false, DisplayCode is just "NR".
            if (e.PropertyName == nameof(Code) || e.PropertyName == nameof(Hidden))
            {
                DisplayCode = Hidden ? $"{Code} - {Resources.Hidden}" : Code;
            } else if (e.PropertyName == nameof(DisplayCode))
            {
                // Notifications are switched off so the Code write below does not send a Code
                // change back into the first branch to rebuild DisplayCode; finally restores them
                // even if the write throws. Replace removes every occurrence of the suffix, not
                // only a trailing one.
                PropertyChangeNotificationEnabled = false;
                try
                {
                    // A null DisplayCode gives a null Code.
                    Code = DisplayCode?.Replace($" - {Resources.Hidden}", string.Empty);
                }
                finally
                {
                    PropertyChangeNotificationEnabled = true;
                }
            }
        }

        #region Instance Fields

        private string  _code;
        private string  _displayCode;
        private bool    _hidden;
        private string  _holderName;
        private string  _holderTeam;
        private bool    _isTimeStandard;
        private int     _order;
        private string  _originalCode;
        private SwimEvent _swimEvent;
        private TimeSpan? _time;
        private bool    _usedForScoreboard;

        #endregion
    }
}
