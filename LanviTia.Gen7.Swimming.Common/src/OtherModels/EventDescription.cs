/*
 * Describes one swimming event by gender, age range, distance, pool unit, stroke and relay flag,
 * and builds display text from those fields. AgeGroupString turns the optional age bounds into
 * text. ToString(format, provider) combines that text with the other fields through
 * StringWithEnumFormatter, unless IsCustom swaps in CustomString. The constructor subscribes the
 * object to its own PropertyChanged, so setting Gender, Stroke, Distance, an age bound, PoolUnit
 * or IsRelay also raises DisplayName. Lengths and EvenLengthCount are derived from Distance and
 * PoolLength.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using LanviTia.CommonData.Enums;
using LanviTia.CommonData.Helpers;
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.Properties;
using IFormattable = System.IFormattable;

namespace LanviTia.Gen7.Swimming.Common.OtherModels;

/// <summary>
/// Defines a swimming event/credit with this criteria
/// </summary>
public class EventDescription : ModelBase, IFormattable
{
    #region Privates

    private string _customAgeGroupString;

    private string _customGender;
    private string _customRound;
    private string _customString;

    private string _customStroke;

    private int _distance;

    private Gender _gender;
    private bool _isCustom;

    private bool _isRelay;
    private int? _lowerAge;

    private int _numberOfRelaySwimmers;
    private int _poolLength;

    private PoolUnit _poolUnit;

    private Stroke _stroke;
    private int? _upperAge;

    #endregion

    public EventDescription()
    {
        NumberOfRelaySwimmers = 4;
        // Subscribing to its own event is what makes changes to the displayed fields also raise
        // DisplayName, through OnPropertyChanged.
        PropertyChanged += OnPropertyChanged;
    }

    #region Properties

    /// <summary>
    /// The first case that applies wins: a non-blank CustomAgeGroupString as is; empty when both
    /// bounds are null; the upper bound with the And and Under resources when only LowerAge is
    /// null; "lower - upper" when both are set; otherwise the lower bound with And and Over. For
    /// example, LowerAge 9 and UpperAge 10 give "9 - 10".
    /// </summary>
    public string AgeGroupString => !string.IsNullOrWhiteSpace(CustomAgeGroupString) ? CustomAgeGroupString : LowerAge == null && UpperAge == null ? string.Empty : LowerAge == null ? string.Format("{0} {1} {2}", UpperAge, Resources.And, Resources.Under) : UpperAge != null ? string.Format("{0} - {1}", LowerAge, UpperAge) : string.Format("{0} {1} {2}", LowerAge, Resources.And, Resources.Over);

    public string CustomAgeGroupString
    {
        get => _customAgeGroupString;
        set => SetProperty(ref _customAgeGroupString, value);
    }

    /// <summary>
    /// Allows a custom string for gender  For Example for a relay a custom string would be X for a mixed relay
    /// </summary>
    public string CustomGender
    {
        get => _customGender;
        set => SetProperty(ref _customGender, value);
    }

    /// <summary>
    /// Allows a custom string for specifying what round a swimmer is in.  For Example (A, B, C)
    /// </summary>
    public string CustomRound
    {
        get => _customRound;
        set => SetProperty(ref _customRound, value);
    }

    public string CustomString
    {
        get => _customString;
        set => SetProperty(ref _customString, value);
    }

    /// <summary>
    /// Allows a custom string for stroke that can include more information (Such as Diving A/B/C/D)
    /// </summary>
    public string CustomStroke
    {
        get => _customStroke;
        set => SetProperty(ref _customStroke, value);
    }

    /// <summary>
    /// Same text as ToString() with no format, so with IsCustom set this is CustomString.
    /// </summary>
    public string DisplayName => ToString(string.Empty, CultureInfo.CurrentUICulture);

    public int Distance
    {
        get => _distance;
        set => SetProperty(ref _distance, value);
    }

    /// <summary>
    /// Checks whether Lengths is even: 100 in a 25 pool gives 4 lengths and true, and 50 in a 50
    /// pool gives 1 and false.
    /// </summary>
    public bool EvenLengthCount => Lengths % 2 == 0;

    public Gender Gender
    {
        get => _gender;
        set => SetProperty(ref _gender, value);
    }

    public bool IsCustom
    {
        get => _isCustom;
        set => SetProperty(ref _isCustom, value);
    }

    public bool IsRelay
    {
        get => _isRelay;
        set => SetProperty(ref _isRelay, value);
    }

    /// <summary>
    /// Integer division truncates, so 75 in a 50 pool gives 1; a PoolLength of 0 gives 1 instead of
    /// dividing by zero.
    /// </summary>
    public int Lengths => PoolLength == 0 ? 1 : Distance / PoolLength;

    public int? LowerAge
    {
        get => _lowerAge;
        // Zero or negative values are stored as null, so setting 0 removes the lower bound and
        // AgeGroupString then treats the range as open below.
        set => SetProperty(ref _lowerAge, value is <= 0 ? null : value);
    }

    /// <summary>
    /// Determines the number of swimmers in a relay.  Default is 4
    /// </summary>
    public int NumberOfRelaySwimmers
    {
        get => _numberOfRelaySwimmers;
        set => SetProperty(ref _numberOfRelaySwimmers, value);
    }

    /// <summary>
    /// Determines the poolLength for conversion purposes
    /// </summary>
    public int PoolLength
    {
        get => _poolLength;
        set => SetProperty(ref _poolLength, value);
    }

    public PoolUnit PoolUnit
    {
        get => _poolUnit;
        set => SetProperty(ref _poolUnit, value);
    }

    public Stroke Stroke
    {
        get => _stroke;
        set => SetProperty(ref _stroke, value);
    }

    public int? UpperAge
    {
        get => _upperAge;
        // Same rule as LowerAge: a value of 0 or less clears the upper bound.
        set => SetProperty(ref _upperAge, value is <= 0 ? null : value);
    }

    #endregion

    #region ToString Methods

    /// <summary>
    /// USing the specified format and format provider
    /// </summary>
    /// <param name="format"></param>
    /// <param name="formatProvider"></param>
    /// <returns></returns>
    public string ToString(string format, IFormatProvider formatProvider)
    {
        // When IsCustom is set, CustomString is returned unchanged, even if it is null or empty.
        if (IsCustom)
        {
            return CustomString;
        }

        // The checks run in order. Diving comes first and shows gender, age group and stroke with
        // no distance. Relay comes next and puts the Relay resource after the stroke, so a medley
        // relay keeps its stroke text. Medley then uses IndivMedley in place of the stroke, and
        // any other event shows the plain stroke. Trim removes end spaces, but an empty age group
        // in the middle still leaves two spaces between gender and distance.
        return Stroke.IsDiving()
                       ? StringWithEnumFormatter.FormatWithDisplayString(formatProvider, "{0} {1} {2}", Gender, AgeGroupString, Stroke).Trim()
                       : IsRelay
                           ? StringWithEnumFormatter.FormatWithDisplayString(formatProvider, "{0} {1} {2} {3} {4} {5}", Gender, AgeGroupString, Distance, PoolUnit, Stroke, Resources.Relay).Trim()
                           : Stroke == Stroke.Medley
                               ? StringWithEnumFormatter.FormatWithDisplayString(formatProvider, "{0} {1} {2} {3} {4}", Gender, AgeGroupString, Distance, PoolUnit, Resources.IndivMedley).Trim()
                               : StringWithEnumFormatter.FormatWithDisplayString(formatProvider, "{0} {1} {2} {3} {4}", Gender, AgeGroupString, Distance, PoolUnit, Stroke).Trim();
    }

    #endregion

    #region Methods

    /// <summary>
    /// Copies the event fields into a new instance with its own PropertyChanged subscribers.
    /// </summary>
    public EventDescription Clone() => new()
    {
        _customAgeGroupString = _customAgeGroupString,
        _customGender = _customGender,
        _customRound = _customRound,
        _customString = _customString,
        _customStroke = _customStroke,
        _distance = _distance,
        _gender = _gender,
        _isCustom = _isCustom,
        _isRelay = _isRelay,
        _lowerAge = _lowerAge,
        _numberOfRelaySwimmers = _numberOfRelaySwimmers,
        _poolLength = _poolLength,
        _poolUnit = _poolUnit,
        _stroke = _stroke,
        _upperAge = _upperAge
    };

    /// <summary>
    /// Only these seven names re-raise DisplayName; changes to the custom strings, IsCustom,
    /// PoolLength or NumberOfRelaySwimmers raise just their own name.
    /// </summary>
    private void OnPropertyChanged(object sender, PropertyChangedEventArgs args)
    {
        switch (args.PropertyName)
        {
            case nameof(Gender):
            case nameof(Stroke):
            case nameof(Distance):
            case nameof(LowerAge):
            case nameof(UpperAge):
            case nameof(PoolUnit):
            case nameof(IsRelay):
                RaisePropertyChanged(nameof(DisplayName));
                break;
        }
    }

    /// <summary>
    /// Formats with the current UI culture, the same as DisplayName.
    /// </summary>
    public override string ToString() => ToString(string.Empty, CultureInfo.CurrentUICulture);

    #endregion
}
