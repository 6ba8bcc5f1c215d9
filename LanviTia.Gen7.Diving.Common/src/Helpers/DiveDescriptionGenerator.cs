using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using LanviTia.Gen7.Diving.Common.Properties;

namespace LanviTia.Gen7.Diving.Common.Helpers
{
    /// <summary>
    /// Describes a dive from its number by the usual numbering: the first digit is the group
    /// (1 forward, 2 back, 3 reverse, 4 inward, 5 twisting, 6 armstand); in groups 1 to 4 a second
    /// digit 1 marks a flying dive and the last digits count half somersaults; twisting dives give
    /// the direction group, half somersaults and half twists; armstand dives the direction, half
    /// somersaults and, with four digits, half twists. The letter is the position (A straight,
    /// B pike, C tuck, D free). "105B" gives "Forward 2½ Somersault Pike".
    /// </summary>
    public static class DiveDescriptionGenerator
    {
        public static int GetGroup(string diveNumber)
        {
            var digits = Digits(diveNumber);
            return digits.Length > 0 ? digits[0] - '0' : 0;
        }

        public static string GetPositionString(string diveNumber)
        {
            var position = diveNumber?.Trim().ToUpperInvariant().LastOrDefault() ?? ' ';
            return position switch
            {
                'A' => Resources.Straight,
                'B' => Resources.Pike,
                'C' => Resources.Tuck,
                'D' => Resources.Free,
                _ => string.Empty
            };
        }

        public static string LongDescription(string diveNumber, bool withoutPosition = false)
        {
            var digits = Digits(diveNumber);
            if (digits.Length < 3)
            {
                return string.Empty;
            }

            var parts = new List<string>();
            var group = digits[0] - '0';
            switch (group)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                    parts.Add(Direction(group));
                    if (digits[1] == '1')
                    {
                        parts.Add(Resources.Flying);
                    }
                    parts.Add(Somersaults(int.Parse(digits.Substring(2), CultureInfo.InvariantCulture)));
                    break;
                case 5:
                    parts.Add(Direction(digits[1] - '0'));
                    parts.Add(Somersaults(digits[2] - '0'));
                    if (digits.Length > 3)
                    {
                        parts.Add(Twists(digits[3] - '0'));
                    }
                    break;
                case 6:
                    parts.Add(Resources.Armstand);
                    parts.Add(Direction(digits[1] - '0'));
                    parts.Add(Somersaults(digits[2] - '0'));
                    if (digits.Length > 3)
                    {
                        parts.Add(Twists(digits[3] - '0'));
                    }
                    break;
                default:
                    return string.Empty;
            }

            if (!withoutPosition)
            {
                parts.Add(GetPositionString(diveNumber));
            }

            return string.Join(" ", parts.Where(p => !string.IsNullOrEmpty(p)));
        }

        private static string Digits(string diveNumber) =>
            new string((diveNumber ?? string.Empty).Trim().TakeWhile(char.IsDigit).ToArray());

        private static string Direction(int group) => group switch
        {
            1 => Resources.Forward,
            2 => Resources.Back,
            3 => Resources.Reverse,
            4 => Resources.Inward,
            _ => string.Empty
        };

        private static string Halves(int halves) => (halves / 2, halves % 2) switch
        {
            (0, 1) => "½",
            (var whole, 1) => $"{whole}½",
            (var whole, _) => whole.ToString(CultureInfo.InvariantCulture)
        };

        private static string Somersaults(int halves) => halves switch
        {
            0 => string.Empty,
            1 => Resources.Dive,
            2 => Resources.Somersault,
            _ => $"{Halves(halves)} {Resources.Somersault}"
        };

        private static string Twists(int halves) => halves == 0 ? string.Empty : $"{Halves(halves)} {Resources.Twist}";
    }
}
