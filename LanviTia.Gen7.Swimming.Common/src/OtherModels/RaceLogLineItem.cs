/*
 * Parses one text line of an input log into a bindable record holding lane, pool end, timing event
 * type, contact state and a timestamp. Parse returns null for START lines and for any line the
 * pattern does not match.
 */
namespace LanviTia.Gen7.Swimming.Common.OtherModels
{
    using System;
    using System.Globalization;
    using System.Text.RegularExpressions;
    using BaseClasses;
    using CommonData.Enums;
    using Enums;
    using Helpers;
    using JetBrains.Annotations;

    public class RaceLogLineItem : ModelBase
    {
        /// <summary>
        /// Matches lines such as "Input 0000000000000FA0: 3,Near,Pad,C", ignoring case and without
        /// anchoring to the line's start. The group names equal the property names because Parse
        /// looks them up with nameof, so renaming a property breaks the lookup.
        /// </summary>
        private static readonly Regex regex =
            new Regex(
                @"Input (?<TimeStamp>[0-9A-F]{16})\: (?<LaneNumber>\d\d?),(?<End>Near|Far),(?<EventType>Pad|ButtonA|ButtonB|ButtonC|Rjp),(?<IsClosed>C|O)",
                RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private TimingEventEnd _end;

        private TimingEventType _eventType;

        private bool _isClosed;

        private int _laneNumber;

        private TimeSpan _timeStamp;

        public TimingEventEnd End
        {
            get { return _end; }
            set { SetProperty(ref _end, value); }
        }

        public TimingEventType EventType
        {
            get { return _eventType; }
            set { SetProperty(ref _eventType, value); }
        }

        public bool IsClosed
        {
            get { return _isClosed; }
            set { SetProperty(ref _isClosed, value); }
        }

        public int LaneNumber
        {
            get { return _laneNumber; }
            set { SetProperty(ref _laneNumber, value); }
        }

        public TimeSpan TimeStamp
        {
            get { return _timeStamp; }
            set { SetProperty(ref _timeStamp, value); }
        }

        [CanBeNull]
        public static RaceLogLineItem Parse(string s)
        {
            if (s.StartsWith("START", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            var match = regex.Match(s);

            if (!match.Success)
            {
                return null;
            }

            var rli = new RaceLogLineItem();
            // Writes straight into the field, bypassing SetProperty. One or two digits allow lanes
            // 0 to 99.
            int.TryParse(match.Groups[nameof(LaneNumber)].Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out rli._laneNumber);
            long.TryParse(match.Groups[nameof(TimeStamp)].Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var rawTicks);
            // Each raw hex unit is 2500 ticks, or 250 µs. For example, 0xFA0 is 4000 units, which
            // gives 10,000,000 ticks (one second) before TimeHelpers.Truncate is applied at Tenths
            // resolution.
            rli.TimeStamp = TimeSpan.FromTicks(TimeHelpers.Truncate(rawTicks * 2500L, TimingResolution.Tenths));
            // Parses case-insensitively. A name with no matching enum member leaves the default
            // value.
            Enum.TryParse(match.Groups[nameof(End)].Value, true, out rli._end);
            Enum.TryParse(match.Groups[nameof(EventType)].Value, true, out rli._eventType);
            // The comparison is ordinal, so a lower-case "c" accepted by the case-insensitive
            // match reads as open.
            rli.IsClosed = match.Groups["IsClosed"].Value == "C";
            return rli;
        }
    }
}
