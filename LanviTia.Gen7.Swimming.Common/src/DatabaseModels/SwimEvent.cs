/*
 * Represents one swim event in a session, holding its stroke, distance, gender, age range, round,
 * pool and linked segments, and building display text from those values. Setters go through
 * SetProperty from ModelBase. The constructor subscribes the object to its own PropertyChanged, so
 * that changes to input properties also raise notifications for the derived description strings.
 * StartEnd derives FinishEnd from the number of pool lengths. The static FarEndSplitOn picks race
 * options for an event from session settings.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Globalization;
using System.Runtime.CompilerServices;
using LanviTia.CommonData.Enums;
using LanviTia.CommonData.Helpers;
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.Properties;
using LanviTia.Gen7.Swimming.Common.Settings;

// ReSharper disable ExplicitCallerInfoArgument

namespace LanviTia.Gen7.Swimming.Common.DatabaseModels
{
    public class SwimEvent : ModelBase
    {
        #region Fields

        private string _customAgeGroupString;
        private string _customGender;
        private string _customRound;
        private string _customString;
        private string _customStroke;
        private int _distance;
        private int _eventNumber;
        private string _eventNumberString;
        private EventHeatStatus _eventStatus;
        private TimingEventEnd _finishEnd;
        private Gender _gender;
        /// <summary>
        /// Backing fields for the two collections stay null until the matching getter first creates
        /// an empty collection.
        /// </summary>
        private ObservableCollection<SwimHeat> _heats;
        private bool _isCustom;
        private bool _isRelay;
        private int? _lowerAge;
        private SwimEvent _nextSegment;
        private int _numberOfRelaySwimmers;
        private int _order;
        private int _poolLength;
        private PoolUnit _poolUnit;
        private SwimEvent _previousSegment;
        private RaceOptions _raceOptions;
        private ObservableCollection<RecordTime> _recordTimes;
        private EventRound _round;
        private Session _session;
        private TimingEventEnd _startEnd;
        private Stroke _stroke;
        private string _tag;
        private int? _upperAge;

        #endregion

        #region Constructor

        /// <summary>
        /// NumberOfRelaySwimmers is set before the handler is attached, so this default never
        /// reaches OnPropertyChanged.
        /// </summary>
        public SwimEvent()
        {
            NumberOfRelaySwimmers = 4;
            PropertyChanged += OnPropertyChanged;
        }

        #endregion

        #region Properties

        /// <summary>
        /// NotMapped keeps this computed value out of the database mapping; the same holds for
        /// every other NotMapped property here.
        /// </summary>
        [NotMapped]
        public string AgeGroupString
        {
            // A non-blank custom text wins. Otherwise the text comes from the ages: lower null and
            // upper 10 gives "10 {And} {Under}", lower 11 and upper 12 gives "11 - 12", and both
            // 10 gives "10's". With no ages it is empty.
            get
            {
                if (!string.IsNullOrWhiteSpace(CustomAgeGroupString))
                    return CustomAgeGroupString;

                if (!(LowerAge.HasValue || UpperAge.HasValue))
                    return string.Empty;

                if (!LowerAge.HasValue)
                    return $@"{UpperAge} {Resources.And} {Resources.Under}";

                if (!UpperAge.HasValue)
                    return $@"{LowerAge} {Resources.And} {Resources.Over}";

                return UpperAge == LowerAge
                    ? $@"{LowerAge}'s"
                    : $@"{LowerAge} - {UpperAge}";
            }
        }

        public string CustomAgeGroupString
        {
            get { return _customAgeGroupString; }
            set { SetProperty(ref _customAgeGroupString, value); }
        }

        public string CustomGender
        {
            get { return _customGender; }
            set { SetProperty(ref _customGender, value); }
        }

        public string CustomRound
        {
            get { return _customRound; }
            set { SetProperty(ref _customRound, value); }
        }

        public string CustomString
        {
            get { return _customString; }
            set { SetProperty(ref _customString, value); }
        }

        public string CustomStroke
        {
            get { return _customStroke; }
            set { SetProperty(ref _customStroke, value); }
        }

        [NotMapped]
        public string DescriptionString
        {
            // The gender and stroke strings fall back to the custom text only when the enum value
            // is Custom. The branches are checked in this order: custom event, diving, relay,
            // medley, then the general form. A relay medley therefore takes the relay branch with
            // the stroke string, not the individual medley text. Trim removes spaces left at the
            // ends when the trailing parts, such as Tag, are empty.
            get
            {
                var enumToString = new EnumToString();
                var genderString = Gender == Gender.Custom ? CustomGender : enumToString.GetString(Gender);
                var strokeString = Stroke == Stroke.Custom ? CustomStroke : enumToString.GetString(Stroke);

                if (IsCustom)
                    return CustomString;

                // Diving descriptions leave out distance and pool unit.
                if (Stroke.IsDiving())
                    return StringWithEnumFormatter
                        .FormatWithDisplayString(
                            CultureInfo.CurrentUICulture,
                            "{0} {1} {2} {3}",
                            genderString,
                            AgeGroupString,
                            strokeString,
                            Tag)
                        .Trim();

                if (IsRelay)
                    return StringWithEnumFormatter
                        .FormatWithDisplayString(
                            CultureInfo.CurrentUICulture,
                            "{0} {1} {2} {3} {4} {5} {6}",
                            genderString,
                            AgeGroupString,
                            Distance,
                            PoolUnit,
                            strokeString,
                            Resources.Relay,
                            Tag)
                        .Trim();

                if (Stroke == Stroke.Medley)
                    return StringWithEnumFormatter
                        .FormatWithDisplayString(
                            CultureInfo.CurrentUICulture,
                            "{0} {1} {2} {3} {4} {5}",
                            genderString,
                            AgeGroupString,
                            Distance,
                            PoolUnit,
                            Resources.IndivMedley,
                            Tag)
                        .Trim();

                return StringWithEnumFormatter
                    .FormatWithDisplayString(
                        CultureInfo.CurrentUICulture,
                        "{0} {1} {2} {3} {4} {5}",
                        genderString,
                        AgeGroupString,
                        Distance,
                        PoolUnit,
                        strokeString,
                        Tag)
                    .Trim();
            }
        }

        /// <summary>
        /// Values above 100000 are stored as 100000, so 150000 becomes 100000. Smaller and negative
        /// values are stored as given.
        /// </summary>
        public int Distance
        {
            get { return _distance; }
            set { SetProperty(ref _distance, value > 100000 ? 100000 : value); }
        }

        [NotMapped]
        public bool EvenLengthCount
        {
            // With no pool length, Lengths is 1, so this is false.
            get { return Lengths % 2 == 0; }
        }

        [NotMapped]
        public string EventDescriptionAndRound
        {
            get
            {
                // Prelims is treated as the default round and is left out of the text.
                if (Round == EventRound.Prelims)
                    return DescriptionString;

                var enumToString = new EnumToString();
                var roundString = Round == EventRound.Custom ? CustomRound : enumToString.GetString(Round);
                return StringWithEnumFormatter.FormatWithDisplayString(
                    CultureInfo.CurrentUICulture,
                    "{0} {1}",
                    DescriptionString,
                    roundString);
            }
        }

        /// <summary>
        /// EventNumberString is a separate stored value; setting one of the two does not change the
        /// other.
        /// </summary>
        public int EventNumber
        {
            get { return _eventNumber; }
            set { SetProperty(ref _eventNumber, value); }
        }

        public string EventNumberString
        {
            get { return _eventNumberString; }
            set { SetProperty(ref _eventNumberString, value); }
        }

        public EventHeatStatus EventStatus
        {
            get { return _eventStatus; }
            set { SetProperty(ref _eventStatus, value); }
        }

        public TimingEventEnd FinishEnd
        {
            get { return _finishEnd; }
            set { SetProperty(ref _finishEnd, value); }
        }

        public Gender Gender
        {
            get { return _gender; }
            set { SetProperty(ref _gender, value); }
        }

        /// <summary>
        /// Setting null is allowed; the next get replaces it with a new empty collection.
        /// RecordTimes behaves the same way.
        /// </summary>
        public ObservableCollection<SwimHeat> Heats
        {
            get { return _heats ?? (_heats = new ObservableCollection<SwimHeat>()); }
            set { SetProperty(ref _heats, value); }
        }

        public bool IsCustom
        {
            get { return _isCustom; }
            set { SetProperty(ref _isCustom, value); }
        }

        [NotMapped]
        public bool IsDiving
        {
            get { return Stroke.IsDiving(); }
        }

        public bool IsRelay
        {
            get { return _isRelay; }
            set { SetProperty(ref _isRelay, value); }
        }

        [NotMapped]
        public int Lengths
        {
            // Integer division: 100 in a 25 pool gives 4, 75 gives 3, and 100 in a 33 pool gives
            // 3. A zero pool length counts as one length instead of dividing by zero.
            get { return PoolLength == 0 ? 1 : Distance / PoolLength; }
        }

        public int? LowerAge
        {
            get { return _lowerAge; }
            // Zero or negative ages are stored as null, which AgeGroupString treats as no bound on
            // that side. UpperAge follows the same rule.
            set { SetProperty(ref _lowerAge, value <= 0 ? null : value); }
        }

        public SwimEvent NextSegment
        {
            get { return _nextSegment; }
            set { SetProperty(ref _nextSegment, value); }
        }

        /// <summary>
        /// This ID and PreviousNextSegmentEventId are plain auto-properties and raise no change
        /// notification, unlike the NextSegment and PreviousSegment references.
        /// </summary>
        public int? NextSegmentEventId { get; set; }

        [NotMapped]
        public string NumberDescriptionAndRound
        {
            // The event number comes first in the text. For event 5 in prelims this gives "5) "
            // followed by the description. Any other round appends the round name, or CustomRound
            // when Round is Custom.
            get
            {
                if (Round is EventRound.Prelims)
                    return StringWithEnumFormatter.FormatWithDisplayString(
                        CultureInfo.CurrentUICulture,
                        "{1}) {0}",
                        DescriptionString,
                        EventNumber);

                var enumToString = new EnumToString();
                var roundString = Round == EventRound.Custom ? CustomRound : enumToString.GetString(Round);
                return StringWithEnumFormatter.FormatWithDisplayString(CultureInfo.CurrentUICulture, "{2}) {0} {1}", DescriptionString, roundString, EventNumber);
            }
        }

        public int NumberOfRelaySwimmers
        {
            get { return _numberOfRelaySwimmers; }
            set { SetProperty(ref _numberOfRelaySwimmers, value); }
        }

        public int Order
        {
            get { return _order; }
            set { SetProperty(ref _order, value); }
        }

        public int PoolLength
        {
            get { return _poolLength; }
            set { SetProperty(ref _poolLength, value); }
        }

        public PoolUnit PoolUnit
        {
            get { return _poolUnit; }
            set { SetProperty(ref _poolUnit, value); }
        }

        public int? PreviousNextSegmentEventId { get; set; }

        public SwimEvent PreviousSegment
        {
            get { return _previousSegment; }
            set { SetProperty(ref _previousSegment, value); }
        }

        public RaceOptions RaceOptions
        {
            get { return _raceOptions; }
            set { SetProperty(ref _raceOptions, value); }
        }

        public ObservableCollection<RecordTime> RecordTimes
        {
            get { return _recordTimes ?? (_recordTimes = new ObservableCollection<RecordTime>()); }
            set { SetProperty(ref _recordTimes, value); }
        }

        public EventRound Round
        {
            get { return _round; }
            set { SetProperty(ref _round, value); }
        }

        public Session Session
        {
            get { return _session; }
            set { SetProperty(ref _session, value); }
        }

        /// <summary>
        /// SessionId is stored separately from the Session reference and raises no notification.
        /// </summary>
        public int SessionId { get; set; }

        public TimingEventEnd StartEnd
        {
            get { return _startEnd; }
            // SetProperty runs first so that SetFinishEnd reads the new start end. FinishEnd is
            // derived only here, from the Distance and PoolLength at that moment. Later changes to
            // either do not move FinishEnd until StartEnd is set again.
            set
            {
                SetProperty(ref _startEnd, value);
                SetFinishEnd();
            }
        }

        public Stroke Stroke
        {
            get { return _stroke; }
            set { SetProperty(ref _stroke, value); }
        }

        public string Tag
        {
            get { return _tag; }
            set { SetProperty(ref _tag, value); }
        }

        public int? UpperAge
        {
            get { return _upperAge; }
            set { SetProperty(ref _upperAge, value <= 0 ? null : value); }
        }

        #endregion

        /// <summary>
        /// Changes to inputs of the description raise DescriptionString. Changes to the number or
        /// round raise the two combined strings. The "DescriptionString" case chains the second
        /// group onto the first whenever that notification passes through PropertyChanged. Tag,
        /// IsCustom, CustomString and CustomAgeGroupString are not listed, so changing them raises
        /// no description notification.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            switch (args.PropertyName)
            {
                case "Gender":
                case "Stroke":
                case "CustomGender":
                case "CustomStroke":
                case "Distance":
                case "LowerAge":
                case "UpperAge":
                case "PoolUnit":
                case "IsRelay":
                    RaisePropertyChanged(nameof(DescriptionString));
                    break;
                case "EventNumber":
                case "CustomRound":
                case "Round":
                case "DescriptionString":
                    RaisePropertyChanged(nameof(NumberDescriptionAndRound));
                    RaisePropertyChanged(nameof(EventDescriptionAndRound));
                    break;
            }
        }

        /// <summary>
        /// An even length count ends at the starting end, and an odd count ends at the other end.
        /// For example, 100 in a 25 pool is 4 lengths, which finishes at StartEnd. Going through
        /// the FinishEnd setter raises its change notification.
        /// </summary>
        private void SetFinishEnd()
        {
            FinishEnd = EvenLengthCount ? StartEnd : StartEnd.OppositeEnd();
        }

        /// <summary>
        /// AlwaysOn and AlwaysOff decide the result without looking at the event. Custom turns
        /// splits on for relays when DefaultFarEndRelay is set. It also turns them on for races no
        /// longer than DefaultFarEndMaxRaceDistance: with a maximum of 200, a 100 event gets
        /// FarEndSplits. A maximum of 0 or less disables the distance test. Any other setting gives
        /// None.
        /// </summary>
        public static RaceOptions FarEndSplitOn(SwimEvent evt, SessionSpecificSettings settings)
        {
            if (settings.DefaultFarEndOptions == DefaultFarEndOptions.AlwaysOn)
                return RaceOptions.FarEndSplits;

            if (settings.DefaultFarEndOptions == DefaultFarEndOptions.AlwaysOff)
                return RaceOptions.None;

            if (settings.DefaultFarEndOptions == DefaultFarEndOptions.Custom)
            {
                if (settings.DefaultFarEndRelay && evt.IsRelay)
                    return RaceOptions.FarEndSplits;

                if (settings.DefaultFarEndMaxRaceDistance > 0 && evt.Distance <= settings.DefaultFarEndMaxRaceDistance)
                    return RaceOptions.FarEndSplits;
            }

            return RaceOptions.None;
        }

        /// <summary>
        /// Lists and logs show the numbered form, including the round when it is not prelims.
        /// </summary>
        public override string ToString()
        {
            return NumberDescriptionAndRound;
        }
    }
}
