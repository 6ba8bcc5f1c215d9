/*
 * Holds one sub-event of a DivingEvent, with setters that raise change notifications and, for the
 * round count, run validation. As an IFormattableDivingEvent it lets DivingEventFormatter build
 * its age-group text and title. Cut descriptions are stored as one semicolon-separated string and
 * exposed as a collection parsed from it on each read.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using LanviTia.CommonData.BaseClasses;
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Diving.Common.BaseClasses;
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Properties;
using System.ComponentModel.DataAnnotations;
using LanviTia.Gen7.Diving.Common.Helpers;
using LanviTia.Gen7.Diving.Common.Interfaces;
using System.Globalization;
using LanviTia.CommonData.Attributes;

namespace LanviTia.Gen7.Diving.Common.Models
{
    public class SubEvent : ModelBase, IFormattableDivingEvent
    {
        private string _customAgeGroupString;
        private string _cutDescriptionString;
        private DivingBoard _divingBoard;
        private DivingEvent _divingEvent;
        private Gender _eventGender;
        private EventRound _eventRound;
        private EventType _eventType;
        private bool _isSynchro;
        private int? _lowerAge;
        private int _numberOfRounds;
        private int _order;
        private string _tag;
        private int? _upperAge;

        /// <summary>
        /// Each read parses CutDescriptionString anew, so items added to the returned collection
        /// are kept only if the collection is assigned back through the setter. A null, empty or
        /// whitespace string gives an empty collection.
        /// </summary>
        [EntityExclusionAttribute]
        public NotifyingObservableCollection<CutDescription> CutDescriptions
        {
            get
            {
                if (string.IsNullOrWhiteSpace(CutDescriptionString))
                {
                    return new NotifyingObservableCollection<CutDescription>();
                }
                return new NotifyingObservableCollection<CutDescription>(CutDescriptionString.Split(';').Select(CutDescription.FromString));
            }
            // Joins each description's ToString with ';', the format the getter splits and parses
            // with FromString.
            set
            {
                CutDescriptionString = string.Join(';',value.Select(c => c.ToString()));
            }
        }
        public string CutDescriptionString
        {
            get => _cutDescriptionString;
            set => SetProperty(ref _cutDescriptionString, value);
        }

        public DivingEvent DivingEvent
        {
            get => _divingEvent;
            set => SetProperty(ref _divingEvent, value);
        }

        public int DivingEventId { get; set; }

        public int Order
        {
            get => _order;
            set => SetProperty(ref _order, value);
        }

        public DivingBoard DivingBoard
        {
            get => _divingBoard;
            set => SetProperty(ref _divingBoard, value);
        }

        public string CustomAgeGroupString
        {
            get => _customAgeGroupString;
            set => SetProperty(ref _customAgeGroupString, value);
        }

        public Gender EventGender
        {
            get => _eventGender;
            set => SetProperty(ref _eventGender, value);
        }

        public int? LowerAge
        {
            get => _lowerAge;
            set => SetProperty(ref _lowerAge, value);
        }

        /// <summary>
        /// The setter runs this range check on every assignment.
        /// </summary>
        [Range(1, 20, ErrorMessageResourceName = "MustBeGreaterThanZero", ErrorMessageResourceType = typeof(Resources))]
        public int NumberOfRounds
        {
            get => _numberOfRounds;
            set => ValidateAndSetProperty(ref _numberOfRounds, value);
        }

        public int? UpperAge
        {
            get => _upperAge;
            set => SetProperty(ref _upperAge, value);
        }

        public bool IsSynchro
        {
            get => _isSynchro;
            set => SetProperty(ref _isSynchro, value);
        }

        #region IFormattableDivingEvent

        /// <summary>
        /// Computed on each read by DivingEventFormatter from the custom text and the age limits.
        /// </summary>
        public string AgeGroupString => DivingEventFormatter.FormatAgeGroup(CustomAgeGroupString, LowerAge, UpperAge);

        public string Tag
        {
            get => _tag;
            set => SetProperty(ref _tag, value);
        }

        public EventRound EventRound
        {
            get => _eventRound;
            set => SetProperty(ref _eventRound, value);
        }

        public EventType EventType
        {
            get => _eventType;
            set => SetProperty(ref _eventType, value);
        }

        /// <summary>
        /// A sub-event reports no sub-events of its own.
        /// </summary>
        public int SubEventCount => 0;

        #endregion

        /// <summary>
        /// Title text from DivingEventFormatter in the current UI culture.
        /// </summary>
        public override string ToString()
        {
            return DivingEventFormatter.GetTitle(this, true, CultureInfo.CurrentUICulture);
        }

        /// <summary>
        /// Re-runs the range check on the current NumberOfRounds without assigning it.
        /// </summary>
        public void Validate()
        {
            ValidateProperty(nameof(NumberOfRounds), NumberOfRounds);
        }
    }
}
