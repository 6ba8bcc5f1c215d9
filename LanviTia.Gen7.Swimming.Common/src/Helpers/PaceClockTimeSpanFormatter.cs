/*
 * Converts between minutes:seconds time text and TimeSpan values, at a precision chosen by a
 * TimingResolution. StringToTimeSpan accepts bare digit strings. It pads them on the left with
 * zeros and inserts any missing '.' and ':' before matching a fixed list of exact formats.
 * TimeSpanToString builds a custom format with zero to four fraction digits. The methods share no
 * state, but the fraction widths in one match those in the other, so changing a resolution's digit
 * count means changing both.
 */
using LanviTia.CommonData.Enums;
using LanviTia.CommonData.Helpers;
using System;
using System.Globalization;

namespace LanviTia.Gen7.Swimming.Common.Helpers
{
    public static class PaceClockTimeSpanFormatter
    {
        /// <summary>
        /// TryParseExact tries these in order, longest fraction first; the forms starting with
        /// '\\:' accept text with no minutes digit, such as ":07.5".
        /// </summary>
        private static readonly string[] _positiveTmeSpanFormats = new string[]
        {
            "%m\\:ss\\.ffff", "%m\\:ss\\.fff", "%m\\:ss\\.ff", "%m\\:ss\\.f", "%m\\:ss",
            "\\:ss\\.ffff", "\\:ss\\.fff", "\\:ss\\.ff", "\\:ss\\.f", "\\:ss"
        };

        /// <summary>
        /// These are the positive shapes with a literal leading '-'; the sign is matched as text,
        /// and TimeSpanStyles.AssumeNegative at the parse call makes the result negative.
        /// </summary>
        private static readonly string[] _negativeTmeSpanFormats = new string[]
        {
            "\\-%m\\:ss\\.ffff", "\\-%m\\:ss\\.fff", "\\-%m\\:ss\\.ff", "\\-%m\\:ss\\.f", "\\-%m\\:ss",
            "\\-\\:ss\\.ffff", "\\-\\:ss\\.fff", "\\-\\:ss\\.ff", "\\-\\:ss\\.f", "\\-\\:ss"
        };

        /// <summary>
        /// Attempts to create a TimeSpan from a string with the specified TimingResolution
        /// </summary>
        /// <param name="valueStr">The string to parse</param>
        /// <param name="resolution">The format to parse, if any.</param>
        /// <param name="time">The parsed value</param>
        /// <returns></returns>
        public static bool StringToTimeSpan(string valueStr, TimingResolution? resolution, out TimeSpan time)
        {
            // These defaults apply when resolution is null or none of the five handled values: pad
            // to five characters with two fraction digits, the same as Hundredths.
            int targetLength = 5;
            int decimalInsertIndex = 2;

            if (resolution != null)
            {
                switch (resolution)
                {
                    // Each case pads with leading zeros to one minutes digit, two seconds digits
                    // and its fraction digits, so Tenths turns "5" into "0005". Input already at
                    // or above that length is left as is.
                    case TimingResolution.Seconds:

                        // insert the required leading 0s
                        targetLength = 3;
                        while (valueStr.Length < targetLength)
                        {
                            valueStr = valueStr.Insert(0, "0");
                        }

                        // With zero fraction digits both separator insertions below are skipped,
                        // so Seconds text parses only if it already holds a ':'.
                        decimalInsertIndex = 0;

                        break;

                    case TimingResolution.Tenths:

                        // insert the required leading 0s
                        targetLength = 4;
                        while (valueStr.Length < targetLength)
                        {
                            valueStr = valueStr.Insert(0, "0");
                        }

                        decimalInsertIndex = 1;

                        break;
                    case TimingResolution.Hundredths:

                        // insert the required leading 0s
                        targetLength = 5;
                        while (valueStr.Length < targetLength)
                        {
                            valueStr = valueStr.Insert(0, "0");
                        }

                        decimalInsertIndex = 2;

                        break;
                    case TimingResolution.Thousandths:

                        // insert the required leading 0s
                        targetLength = 6;
                        while (valueStr.Length < targetLength)
                        {
                            valueStr = valueStr.Insert(0, "0");
                        }

                        decimalInsertIndex = 3;

                        break;
                    case TimingResolution.Ticks:

                        // insert the required leading 0s
                        targetLength = 7;
                        while (valueStr.Length < targetLength)
                        {
                            valueStr = valueStr.Insert(0, "0");
                        }

                        decimalInsertIndex = 4;

                        break;
                    default:

                        // insert the required leading 0s
                        while (valueStr.Length < targetLength)
                        {
                            valueStr = valueStr.Insert(0, "0");
                        }

                        break;
                }
            } // (resolushon != null)
            else
            {
                while (valueStr.Length < targetLength)
                {
                    valueStr = valueStr.Insert(0, "0");
                }
            }

            // The '.' goes in only when the text has none; the offset from the end equals the
            // number of fraction digits, and text that already holds a '.' keeps its own
            // placement.
            if (!valueStr.Contains(".", StringComparison.Ordinal) && (decimalInsertIndex > 0))
            {
                valueStr = valueStr.InsertFromEnd(decimalInsertIndex, ".");
            }

            if (!valueStr.Contains(":", StringComparison.Ordinal) && (decimalInsertIndex > 0))
            {
                // The +3 steps past the '.' and the two seconds digits, leaving what precedes as
                // minutes; it assumes the '.' sits at that spot even when it came from the input.
                valueStr = valueStr.InsertFromEnd(decimalInsertIndex + 3, ":");
            }

            // A leading '-' selects the negative format list; when no format matches,
            // TryParseExact leaves time as TimeSpan.Zero, which the caller receives along with
            // false.
            if (valueStr.StartsWith("-", StringComparison.Ordinal))
            {
                if (TimeSpan.TryParseExact(valueStr, _negativeTmeSpanFormats, CultureInfo.InvariantCulture, TimeSpanStyles.AssumeNegative, out time))
                {
                    return true;
                }
            }
            else
            {
                if (TimeSpan.TryParseExact(valueStr, _positiveTmeSpanFormats, CultureInfo.InvariantCulture, TimeSpanStyles.None, out time))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Formats a timespan into a string
        /// </summary>
        /// <param name="time">the to format</param>
        /// <param name="resolution">the resolution to use when formatting</param>
        /// <returns></returns>
        public static string TimeSpanToString(TimeSpan time, TimingResolution? resolution)
        {
            // Seconds, null and any unlisted resolution leave this empty, which prints whole
            // seconds only.
            string decimalPart = string.Empty;


            if (resolution != null)
            {
                switch (resolution)
                {
                    case TimingResolution.Tenths:

                        decimalPart = "\\.f";

                        break;

                    case TimingResolution.Hundredths:

                        decimalPart = "\\.ff";

                        break;

                    case TimingResolution.Thousandths:

                        decimalPart = "\\.fff";

                        break;

                    case TimingResolution.Ticks:

                        decimalPart = "\\.ffff";

                        break;
                }
            }

            string neg = string.Empty;

            // Custom TimeSpan formats print components without a sign, so negativity has to be
            // added as an escaped literal.
            if (time.TotalMilliseconds < 0)
            {
                neg = "\\-";
            }

            // 'm' is only the minutes component, so hours and days are not shown. For example,
            // 1:02:03.45 at Hundredths prints "2:03.45", and -65.25 s prints "-1:05.25".
            return time.ToString(neg + $"m\\:ss{decimalPart}");
        }
    }
}
