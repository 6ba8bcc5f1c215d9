using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace LanviTia.Gen7.Diving.Common.Helpers
{
    /// <summary>
    /// Text helpers for fixed-width outputs and name matching.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>Exactly length characters: padded with spaces on the right or cut.</summary>
        public static string ExactPad(this string str, int length)
        {
            str ??= string.Empty;
            return str.Length > length ? str.Substring(0, length) : str.PadRight(length);
        }

        /// <summary>Exactly length characters: padded with spaces on the left or cut.</summary>
        public static string ExactPadLeft(this string str, int length)
        {
            str ??= string.Empty;
            return str.Length > length ? str.Substring(0, length) : str.PadLeft(length);
        }

        /// <summary>Drops accents and other combining marks: "Åsa Núñez" gives "Asa Nunez".</summary>
        public static string RemoveDiacritics(this string str)
        {
            if (str == null)
            {
                return null;
            }

            var decomposed = str.Normalize(NormalizationForm.FormD);
            var kept = decomposed.Where(c => CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark).ToArray();
            return new string(kept).Normalize(NormalizationForm.FormC);
        }

        /// <summary>Compares ignoring case and accents; two nulls are equal.</summary>
        public static bool EqualsIgnoringAccents(this string str, string other)
        {
            if (str == null || other == null)
            {
                return str == other;
            }

            return string.Compare(str, other, CultureInfo.InvariantCulture, CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace) == 0;
        }

        /// <summary>Rounds up to a multiple: 17.RoundUp(8) gives 24, 16.RoundUp(8) gives 16.</summary>
        public static int RoundUp(this int value, int multiple)
        {
            if (multiple <= 0)
            {
                return value;
            }
            return (value + multiple - 1) / multiple * multiple;
        }
    }
}
