/*
 * Builds three fixed high school meet event orders once and hands them out through one shared
 * list. A twelve-event boys template is the source. The static constructor clones each template
 * item into a coed sequence, which pairs a girls and a boys event for every template item, and
 * into a girls-only sequence, renumbering both. It then adds the boys template itself last, so the
 * list order is coed, girls, boys. GetDefaultEventSequences returns that same list each call, so
 * edits a caller makes are seen by every later caller.
 */
using System.Collections.Generic;
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Swimming.WpfCommon.Models;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.OtherModels;

namespace LanviTia.Gen7.Swimming.ClientShared.Helpers;

public static class DefaultEventSequenceGenerator
{
    /// <summary>
    /// Twelve items with Number and Order both running 1 to 12, several marked Exhibition. Items
    /// with no RaceOptions set keep that property's default. The dive event uses Distance 0 with
    /// Stroke.Diving1m. This object is published as the boys sequence and also serves as the source
    /// for the other two.
    /// </summary>
    private static readonly DefaultEventSequence BoysHighSchool = new()
    {
        HasJuniorVarsity = true,
        Name = "Boys High School (NFHS)",
        SequenceItems =
        [
            new()
            {
                Number = 1,
                Order = 1,
                EventRound = EventRound.None,
                EventDescription = new()
                {
                    Gender = Gender.Boys,
                    Distance = 200,
                    IsRelay = true,
                    Stroke = Stroke.Medley,
                    NumberOfRelaySwimmers = 4
                },
                RaceOptions = RaceOptions.Exhibition
            },
            new()
            {
                Number = 2,
                Order = 2,
                EventRound = EventRound.None,
                EventDescription = new()
                {
                    Gender = Gender.Boys,
                    Distance = 200,
                    IsRelay = false,
                    Stroke = Stroke.Freestyle,
                    NumberOfRelaySwimmers = 0
                }
            },
            new()
            {
                Number = 3,
                Order = 3,
                EventRound = EventRound.None,
                EventDescription = new()
                {
                    Gender = Gender.Boys,
                    Distance = 200,
                    IsRelay = false,
                    Stroke = Stroke.Medley,
                    NumberOfRelaySwimmers = 0,
                },
            },
            new()
            {
                Number = 4,
                Order = 4,
                EventRound = EventRound.None,
                EventDescription = new()
                {
                    Gender = Gender.Boys,
                    Distance = 50,
                    IsRelay = false,
                    Stroke = Stroke.Freestyle,
                    NumberOfRelaySwimmers = 0
                },
                RaceOptions = RaceOptions.Exhibition
            },
            new()
            {
                Number = 5,
                Order = 5,
                EventRound = EventRound.None,
                EventDescription = new()
                {
                    Gender = Gender.Boys,
                    Distance = 0,
                    IsRelay = false,
                    Stroke = Stroke.Diving1m,
                    NumberOfRelaySwimmers = 0
                }
            },
            new()
            {
                Number = 6,
                Order = 6,
                EventRound = EventRound.None,
                EventDescription = new()
                {
                    Gender = Gender.Boys,
                    Distance = 100,
                    IsRelay = false,
                    Stroke = Stroke.Butterfly,
                    NumberOfRelaySwimmers = 0
                },
                RaceOptions = RaceOptions.Exhibition
            },
            new ()
            {
                Number = 7,
                Order = 7,
                EventRound = EventRound.None,
                EventDescription = new()
                {
                    Gender = Gender.Boys,
                    Distance = 100,
                    IsRelay = false,
                    Stroke = Stroke.Freestyle,
                    NumberOfRelaySwimmers = 0
                },
                RaceOptions = RaceOptions.Exhibition
            },
            new()
            {
                Number = 8,
                Order = 8,
                EventRound = EventRound.None,
                EventDescription = new()
                {
                    Gender = Gender.Boys,
                    Distance = 500,
                    IsRelay = false,
                    Stroke = Stroke.Freestyle,
                    NumberOfRelaySwimmers = 0
                }
            },
            new()
            {
                Number = 9,
                Order = 9,
                EventRound = EventRound.None,
                EventDescription = new()
                {
                    Gender = Gender.Boys,
                    Distance = 200,
                    IsRelay = true,
                    Stroke = Stroke.Freestyle,
                    NumberOfRelaySwimmers = 4
                },
                RaceOptions = RaceOptions.Exhibition
            },
            new()
            {
                Number = 10,
                Order = 10,
                EventRound = EventRound.None,
                EventDescription = new()
                {
                    Gender = Gender.Boys,
                    Distance = 100,
                    IsRelay = false,
                    Stroke = Stroke.Backstroke,
                    NumberOfRelaySwimmers = 0
                },
                RaceOptions = RaceOptions.Exhibition
            },
            new()
            {
                Number = 11,
                Order = 11,
                EventRound = EventRound.None,
                EventDescription = new()
                {
                    Gender = Gender.Boys,
                    Distance = 100,
                    IsRelay = false,
                    Stroke = Stroke.Breaststroke,
                    NumberOfRelaySwimmers = 0
                },
                RaceOptions = RaceOptions.Exhibition
            },
            new()
            {
                Number = 12,
                Order = 12,
                EventRound = EventRound.None,
                EventDescription = new()
                {
                    Gender = Gender.Boys,
                    Distance = 400,
                    IsRelay = true,
                    Stroke = Stroke.Freestyle,
                    NumberOfRelaySwimmers = 4
                },
                RaceOptions = RaceOptions.Exhibition
            }
        ]
    };

    /// <summary>
    /// Filled only by the static constructor, in the order coed, girls, boys.
    /// </summary>
    private static readonly List<DefaultEventSequence> DefaultEventSequences = [];

    /// <summary>
    /// Runs once before the class is first used. The field initializers above run first, so
    /// BoysHighSchool is already built when the loops read it.
    /// </summary>
    static DefaultEventSequenceGenerator()
    {
        var coedHighSchool = new DefaultEventSequence()
        {
            Name = "Coed High School (NFHS)",
            HasJuniorVarsity = true
        };
        coedHighSchool.SequenceItems = [];
        // Despite its name this is a running counter. It advances twice per template item, so
        // template item k becomes girls event 2k-1 and boys event 2k. For example, item 3 (200 IM)
        // becomes events 5 and 6, and twelve template items give 24 coed events.
        var girlsToggle = 1;
        foreach (var defaultEventSequenceItem in DefaultEventSequenceGenerator.BoysHighSchool.SequenceItems)
        {
            // Each copy is cloned rather than reused so that renumbering and setting Gender work
            // on the copy and not on the template, which is itself published as the boys sequence.
            var girlsSequenceItem = defaultEventSequenceItem.Clone();
            // Number and Order get the same value, keeping them equal as they are in the template.
            girlsSequenceItem.Number = girlsSequenceItem.Order = girlsToggle++;
            girlsSequenceItem.EventDescription.Gender = Gender.Girls;
            coedHighSchool.SequenceItems.Add(girlsSequenceItem);
            var boysSequenceItem = defaultEventSequenceItem.Clone();
            boysSequenceItem.Number = boysSequenceItem.Order = girlsToggle++;
            boysSequenceItem.EventDescription.Gender = Gender.Boys;
            coedHighSchool.SequenceItems.Add(boysSequenceItem);
        }
        DefaultEventSequences.Add(coedHighSchool);

        var girlsHighSchool = new DefaultEventSequence()
        {
            Name = "Girls High School (NFHS)",
            HasJuniorVarsity = true
        };
        girlsHighSchool.SequenceItems = [];
        // Numbering restarts at 1, so the girls events are 1 to 12 in the template's order.
        var number = 1;
        foreach (var defaultEventSequenceItem in DefaultEventSequenceGenerator.BoysHighSchool.SequenceItems)
        {
            // Cloned for the same reason as the coed loop, so the shared template keeps
            // Gender.Boys.
            var sequenceItem = defaultEventSequenceItem.Clone();
            sequenceItem.Number = sequenceItem.Order = number++;
            sequenceItem.EventDescription.Gender = Gender.Girls;
            girlsHighSchool.SequenceItems.Add(sequenceItem);
        }
        DefaultEventSequences.Add(girlsHighSchool);

        // The template instance itself is added, not a copy, so the field and the list share one
        // object.
        DefaultEventSequences.Add(DefaultEventSequenceGenerator.BoysHighSchool);
    }
    
    /// <summary>
    /// Returns the shared list, not a copy. Adding, removing or editing items changes what every
    /// later caller gets.
    /// </summary>
    public static List<DefaultEventSequence> GetDefaultEventSequences()
    {
        return DefaultEventSequences;
    }
}
