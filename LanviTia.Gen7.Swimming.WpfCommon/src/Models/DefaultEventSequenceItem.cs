/*
 * Wraps an event description, a round, a number, an order, race options and a tag as one
 * observable item, and can turn it into a SwimEvent or copy it. Changes to the item's own
 * properties, and to the wrapped description's DisplayName, are relayed as a change notification
 * for the derived DescriptionAndRound text. The relay works through two subscriptions: one the
 * constructor makes to the item's own PropertyChanged, and one the EventDescription setter makes
 * to the current description.
 */
using System.ComponentModel;
using System.Globalization;
using LanviTia.CommonData.Enums;
using LanviTia.CommonData.Helpers;
using LanviTia.Gen7.Swimming.ClientShared.Helpers;
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.OtherModels;

namespace LanviTia.Gen7.Swimming.WpfCommon.Models;

public sealed class DefaultEventSequenceItem : ModelBase
{
    /// <summary>
    /// The item starts with an empty EventDescription so that the formatting properties and
    /// AsSwimEvent have a description to read. It subscribes to its own change events so that
    /// derived-text notifications can be raised from a single handler.
    /// </summary>
    public DefaultEventSequenceItem()
    {
        EventDescription = new EventDescription();
        PropertyChanged += OnPropertyChanged;
    }

    private EventDescription _eventDescription;
    private EventRound _eventRound;
    private int _number;
    private int _order;
    private RaceOptions _raceOptions;
    private string _tag;

    /// <summary>
    /// For Prelims this is just the description's ToString(). For any other round it is
    /// "{DisplayName} {round}", formatted through FormatWithDisplayString with the invariant
    /// culture.
    /// </summary>
    public string DescriptionAndRound
    {
        get
        {
            if (EventRound == EventRound.Prelims)
                return EventDescription.ToString();
            return StringWithEnumFormatter.FormatWithDisplayString(CultureInfo.InvariantCulture, "{0} {1}", EventDescription.DisplayName, EventRound);
        }
    }

    public EventDescription EventDescription
    {
        get => _eventDescription;
        set
        {
            // The handler is detached from the outgoing description first, so a replaced
            // description no longer pushes notifications into this item. It is reattached only
            // when SetProperty reports a change and the new value is non-null.
            if (_eventDescription is not null)
                _eventDescription.PropertyChanged -= EventDescriptionOnPropertyChanged;

            if (!SetProperty(ref _eventDescription, value)) return;

            if (_eventDescription is not null)
                _eventDescription.PropertyChanged += EventDescriptionOnPropertyChanged;
        }
    }

    public EventRound EventRound { get => _eventRound; set => SetProperty(ref _eventRound, value); }

    public int Number { get => _number; set => SetProperty(ref _number, value); }

    /// <summary>
    /// A Number of 5 gives "5) {DisplayName}" for Prelims, and "5) {DisplayName} {round}" for any
    /// other round. The placeholder indices are ordered so that Number is the third argument.
    /// </summary>
    public string NumberDescriptionAndRound
    {
        get
        {
            if (EventRound != EventRound.Prelims)
                return StringWithEnumFormatter.FormatWithDisplayString(CultureInfo.InvariantCulture, "{2}) {0} {1}", EventDescription.DisplayName, EventRound, Number);
            return StringWithEnumFormatter.FormatWithDisplayString(CultureInfo.InvariantCulture, "{1}) {0}", EventDescription.DisplayName, Number);
        }
    }

    public int Order { get => _order; set => SetProperty(ref _order, value); }

    public RaceOptions RaceOptions { get => _raceOptions; set => SetProperty(ref _raceOptions, value); }

    public string Tag { get => _tag; set => SetProperty(ref _tag, value); }


    /// <summary>
    /// Only a DisplayName change matters here, because that is the only description property the
    /// DescriptionAndRound text reads.
    /// </summary>
    private void EventDescriptionOnPropertyChanged(object sender, PropertyChangedEventArgs args)
    {
        if (args.PropertyName == nameof(EventDescription.DisplayName))
            RaisePropertyChanged(nameof(DescriptionAndRound));
    }

    private void OnPropertyChanged(object sender, PropertyChangedEventArgs args)
    {
        // Raising DescriptionAndRound re-enters this handler, but that name is not in the list, so
        // there is no recursion.
        if (args.PropertyName is nameof(Number) or nameof(EventRound) or nameof(RaceOptions) or nameof(EventDescription))
            RaisePropertyChanged(nameof(DescriptionAndRound));
    }

    public override string ToString()
    {
        return $"{Number}, {EventRound}, {RaceOptions}";
    }

    /// <summary>
    /// Flattens the item and its description into a SwimEvent, Tag included. NumberOfRelaySwimmers
    /// is not copied: it is set to 4 for relays and 0 otherwise.
    /// </summary>
    public SwimEvent AsSwimEvent()
    {
        return new SwimEvent
        {
            Round = EventRound,
            Order = Order,
            EventNumber = Number = Number,
            RaceOptions = RaceOptions,
            Distance = EventDescription.Distance,
            CustomString = EventDescription.CustomString,
            Gender = EventDescription.Gender,
            IsCustom = EventDescription.IsCustom,
            Stroke = EventDescription.Stroke,
            IsRelay = EventDescription.IsRelay,
            CustomGender = EventDescription.CustomGender,
            CustomStroke = EventDescription.CustomStroke,
            CustomRound = EventDescription.CustomRound,
            NumberOfRelaySwimmers = EventDescription.IsRelay ? 4 : 0,
            PoolLength = EventDescription.PoolLength,
            PoolUnit = EventDescription.PoolUnit,
            LowerAge = EventDescription.LowerAge,
            UpperAge = EventDescription.UpperAge,
            CustomAgeGroupString = EventDescription.CustomAgeGroupString,
            Tag = Tag
        };
    }

    /// <summary>
    /// Tag is not copied into the clone.
    /// </summary>
    public DefaultEventSequenceItem Clone()
    {
        // The scalar properties are copied by value. Tag is left at its default.
        var retVal = new DefaultEventSequenceItem
        {
            EventRound = EventRound,
            Order = Order,
            Number = Number,
            RaceOptions = RaceOptions
        };

        // A new EventDescription is built field by field so the clone does not share, or listen
        // to, the original's description. NumberOfRelaySwimmers is again derived from IsRelay.
        var eventDescription = new EventDescription
        {
            Distance = EventDescription.Distance,
            CustomString = EventDescription.CustomString,
            Gender = EventDescription.Gender,
            IsCustom = EventDescription.IsCustom,
            Stroke = EventDescription.Stroke,
            IsRelay = EventDescription.IsRelay,
            CustomGender = EventDescription.CustomGender,
            CustomStroke = EventDescription.CustomStroke,
            CustomRound = EventDescription.CustomRound,
            NumberOfRelaySwimmers = EventDescription.IsRelay ? 4 : 0,
            PoolLength = EventDescription.PoolLength,
            PoolUnit = EventDescription.PoolUnit,
            LowerAge = EventDescription.LowerAge,
            UpperAge = EventDescription.UpperAge,
            CustomAgeGroupString = EventDescription.CustomAgeGroupString
        };
        // This replaces the empty description the constructor created, which moves the DisplayName
        // subscription onto the copied description.
        retVal.EventDescription = eventDescription;
        return retVal;
    }
}
