/*
 * Turns an event's properties into localized title text. GetTitle and GetCondensedTitle collect
 * parts from the private GenderString, BoardString and RoundString helpers. Each helper maps an
 * enum value to a resource key and looks up that key in the given culture. The two methods then
 * join the non-blank parts with single spaces. FormatAgeGroup builds age-group text separately,
 * from a custom string or an age range, and reads its resources in the current UI culture.
 */
using System.Collections.Generic;
using System.Globalization;
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Interfaces;
using LanviTia.Gen7.Diving.Common.Properties;

namespace LanviTia.Gen7.Diving.Common.Helpers
{
    /// <summary>
    /// Builds event titles such as "12 - 14 Girls 1M Synchro Finals" from an event or sub-event.
    /// </summary>
    public static class DivingEventFormatter
    {
        /// <summary>
        /// Age group, gender, board (or event type where the type is not a board), "Synchro",
        /// round and, when includeTag, the tag; empty parts are left out.
        /// </summary>
        public static string GetTitle(this IFormattableDivingEvent divingEvent, bool includeTag, CultureInfo culture)
        {
            // A null event gives an empty title instead of throwing.
            if (divingEvent == null)
            {
                return string.Empty;
            }

            // The order of the parts is the order of the title: age group, gender, board, then
            // optionally Synchro, then round, then optionally the tag.
            var parts = new List<string>
            {
                divingEvent.AgeGroupString,
                GenderString(divingEvent.EventGender, culture),
                BoardString(divingEvent, culture)
            };
            if (divingEvent.IsSynchro)
            {
                // The Synchro text goes between the board and the round, so a synchro final reads
                // as gender, board, Synchro, round.
                parts.Add(Resources.ResourceManager.GetString(nameof(Resources.Synchro), culture));
            }
            parts.Add(RoundString(divingEvent.EventRound, culture));
            if (includeTag)
            {
                parts.Add(divingEvent.Tag);
            }

            // Parts that are null, empty or only whitespace are dropped before joining. These
            // include a missing age group or tag, an unmapped gender or round, and a resource key
            // with no text. The join therefore never leaves doubled spaces.
            return string.Join(" ", parts.FindAll(p => !string.IsNullOrWhiteSpace(p)));
        }

        /// <summary>The title without age group, round and tag, for narrow displays: "Girls 1M Synchro".</summary>
        public static string GetCondensedTitle(this IFormattableDivingEvent divingEvent)
        {
            if (divingEvent == null)
            {
                return string.Empty;
            }

            // Unlike GetTitle, this method takes no culture and always uses the current UI
            // culture.
            var culture = CultureInfo.CurrentUICulture;
            var parts = new List<string> { GenderString(divingEvent.EventGender, culture), BoardString(divingEvent, culture) };
            if (divingEvent.IsSynchro)
            {
                parts.Add(Resources.ResourceManager.GetString(nameof(Resources.Synchro), culture));
            }
            return string.Join(" ", parts.FindAll(p => !string.IsNullOrWhiteSpace(p)));
        }

        /// <summary>The age group of an event or sub-event, as SubEvent.AgeGroupString describes it.</summary>
        public static string FormatAgeGroup(string customAgeGroupString, int? lowerAge, int? upperAge)
        {
            // A custom age-group string wins even when ages are also set.
            if(!string.IsNullOrWhiteSpace(customAgeGroupString))
            {
                return customAgeGroupString;
            }

            if (lowerAge == null && upperAge == null)
            {
                return string.Empty;
            }

            // Only an upper age, such as 12, gives the number followed by the And and Under texts.
            if (lowerAge == null)
            {
                return $"{upperAge} {Resources.And} {Resources.Under}";
            }
            // Only a lower age, such as 15, gives the number followed by the And and Over texts.
            if (upperAge == null)
            {
                return $"{lowerAge} {Resources.And} {Resources.Over}";
            }
            // With both ages set, the result is the plain range, such as 12 and 14 giving "12 -
            // 14".
            return $"{lowerAge} - {upperAge}";
        }

        private static string GenderString(Gender gender, CultureInfo culture) => gender switch
        {
            Gender.Womens => Resources.ResourceManager.GetString(nameof(Resources.Womens), culture),
            Gender.Mens => Resources.ResourceManager.GetString(nameof(Resources.Mens), culture),
            Gender.Boys => Resources.ResourceManager.GetString(nameof(Resources.Boys), culture),
            Gender.Girls => Resources.ResourceManager.GetString(nameof(Resources.Girls), culture),
            Gender.Mixed => Resources.ResourceManager.GetString(nameof(Resources.Mixed), culture),
            _ => string.Empty
        };

        private static string BoardString(IFormattableDivingEvent divingEvent, CultureInfo culture)
        {
            // EventType is checked first: the NFHS, Combined and Custom types use their own key
            // whatever DivingBoard holds. Every other type, synchro ones included, falls through
            // to the board. For example, ThreeMeterSynchro on DivingBoard.ThreeMeter gives
            // ThreeMeterAbbrev, and GetTitle adds Synchro on its own.
            var key = divingEvent.EventType switch
            {
                EventType.NfhsSixDive => nameof(Resources.Nfhs6Dive),
                EventType.NfhsElevenDive => nameof(Resources.Nfhs11Dive),
                EventType.Combined => nameof(Resources.Combined),
                EventType.Custom => nameof(Resources.Custom),
                _ => divingEvent.DivingBoard switch
                {
                    DivingBoard.OneMeter => nameof(Resources.OneMeterAbbrev),
                    DivingBoard.ThreeMeter => nameof(Resources.ThreeMeterAbbrev),
                    DivingBoard.Platform => nameof(Resources.Platform),
                    DivingBoard.ComboSpringboard => nameof(Resources.ComboSpringboard),
                    _ => null
                }
            };
            // DivingBoard.None or an unlisted board leaves the key null, which gives empty text
            // that the title join drops.
            return key == null ? string.Empty : Resources.ResourceManager.GetString(key, culture);
        }

        /// <summary>
        /// Round values not listed here give empty text, so the title simply has no round part.
        /// </summary>
        private static string RoundString(EventRound round, CultureInfo culture) => round switch
        {
            EventRound.Prelims => Resources.ResourceManager.GetString(nameof(Resources.Prelims), culture),
            EventRound.Semis => Resources.ResourceManager.GetString(nameof(Resources.Semis), culture),
            EventRound.Finals => Resources.ResourceManager.GetString(nameof(Resources.Finals), culture),
            EventRound.SwimOff => Resources.ResourceManager.GetString(nameof(Resources.SwimOff), culture),
            EventRound.TimeTrial => Resources.ResourceManager.GetString(nameof(Resources.TimeTrial), culture),
            EventRound.Consols => Resources.ResourceManager.GetString(nameof(Resources.Consols), culture),
            EventRound.Custom => Resources.ResourceManager.GetString(nameof(Resources.Custom), culture),
            _ => string.Empty
        };
    }
}
