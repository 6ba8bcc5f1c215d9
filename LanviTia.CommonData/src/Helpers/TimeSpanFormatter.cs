/*
 * Converts race times between TimeSpan and text at a chosen TimingResolution. TimeSpanToString
 * prints m:ss when the minutes component is non-zero and bare seconds otherwise, then adds the
 * fraction. StringToTimeSpan normalises loose input by fixing the fraction length, zero-padding
 * the left and inserting any missing '.' and ':'. It then parses the result against format lists
 * chosen by sign. A null or unlisted resolution prints no fraction but parses as hundredths.
 */
using System;
using System.Globalization;
using LanviTia.CommonData.Enums;

namespace LanviTia.CommonData.Helpers
{
    public static class TimeSpanFormatter
    {
        /// <summary>
        /// Unsigned patterns, tried in order. The forms starting with ':' accept normalised text
        /// with no minute digits, such as ":01.50".
        /// </summary>
        private static readonly string[] _positiveTmeSpanFormats =
            {
                @"%m\:ss\.ffff",
                @"%m\:ss\.fff",
                @"%m\:ss\.ff",
                @"%m\:ss\.f",
                @"%m\:ss",
                @"\:ss\.ffff",
                @"\:ss\.fff",
                @"\:ss\.ff",
                @"\:ss\.f"
            };

        /// <summary>
        /// Negative counterparts, each beginning with a literal '-'.
        /// </summary>
        private static readonly string[] _negativeTmeSpanFormats =
            {
                @"\-%m\:ss\.ffff",
                @"\-%m\:ss\.fff",
                @"\-%m\:ss\.ff",
                @"\-%m\:ss\.f",
                @"\-\:ss\.ffff",
                @"\-\:ss\.fff",
                @"\-\:ss\.ff",
                @"\-\:ss\.f"
            };

        public static string TimeSpanToString(TimeSpan time, TimingResolution? resolution)
        {
            string resolutionFormat = string.Empty;
            if (resolution != null)
            {
                if (resolution == TimingResolution.Seconds)
                {
                    resolutionFormat = string.Empty;
                }
                else if (resolution == TimingResolution.Tenths)
                {
                    // Tenths through Ticks add one to four fraction digits, so Ticks prints
                    // ten-thousandths.
                    resolutionFormat = @"\.f";
                }
                else if (resolution == TimingResolution.Hundredths)
                {
                    resolutionFormat = @"\.ff";
                }
                else if (resolution == TimingResolution.Thousandths)
                {
                    resolutionFormat = @"\.fff";
                }
                else if (resolution == TimingResolution.Ticks)
                {
                    resolutionFormat = @"\.ffff";
                }
            }

            string negativeFormat = string.Empty;
            // Custom TimeSpan formats print magnitudes without a sign, so a literal '-' is
            // prefixed; -1.5 s at Tenths prints "-1.5".
            if (time.TotalMilliseconds < 0d)
            {
                negativeFormat = @"\-";
            }

            // Minutes is the 0–59 component, so hours and days never appear. For example, 65.43 s
            // at Hundredths prints "1:05.43", and 9.5 s at Tenths prints "9.5" with no leading
            // zero.
            if (time.Minutes != 0)
            {
                return time.ToString(negativeFormat + @"m\:ss" + resolutionFormat);
            }
            else
            {
                // The % lets a lone s stand as a custom format when nothing is appended, as for a
                // positive time at Seconds resolution.
                return time.ToString(negativeFormat + @"%s" + resolutionFormat);
            }
        }

        public static bool StringToTimeSpan(string valueStr, TimingResolution? resolution, out TimeSpan time)
        {
            // Null, None and unlisted values keep these hundredths defaults. requiredLength is
            // always the fraction digit count plus three.
            var requiredLength = 5;

            //number of numbers after decimal
            var resolutionCountAfterDecimal = 2;
            if (resolution != null)
            {
                if (resolution == TimingResolution.Seconds)
                {
                    resolutionCountAfterDecimal = 0;
                    requiredLength = 3;
                }
                else if (resolution == TimingResolution.Tenths)
                {
                    resolutionCountAfterDecimal = 1;
                    requiredLength = 4;
                }
                else if (resolution == TimingResolution.Hundredths)
                {
                    resolutionCountAfterDecimal = 2;
                    requiredLength = 5;
                }
                else if (resolution == TimingResolution.Thousandths)
                {
                    resolutionCountAfterDecimal = 3;
                    requiredLength = 6;
                }
                else if (resolution == TimingResolution.Ticks)
                {
                    resolutionCountAfterDecimal = 4;
                    requiredLength = 7;
                }
            }

            // A null valueStr throws here. Input without a '.' skips this block.
            var tmDivided = valueStr.Split('.');
            if (tmDivided.Length > 1)
            {
                // Short fractions are padded on the right: "1.5" at hundredths becomes "1.50",
                // which is half a second, not five hundredths.
                if (tmDivided[1].Length < resolutionCountAfterDecimal)
                {
                    valueStr = tmDivided[0] + "." + tmDivided[1].PadRight(resolutionCountAfterDecimal, '0');
                }
                else if (tmDivided[1].Length > resolutionCountAfterDecimal || resolutionCountAfterDecimal == 0)
                {
                    valueStr = resolutionCountAfterDecimal > 0
                        ? tmDivided[0] + "." + tmDivided[1].Substring(0, resolutionCountAfterDecimal)
                        : tmDivided[0];
                }
            }

            // Zeros are inserted after any leading '-' until the unsigned text reaches
            // requiredLength; "123" at hundredths becomes "00123".
            while (valueStr.TrimStart('-').Length < requiredLength)
            {
                valueStr = valueStr.Insert(valueStr.StartsWith("-", StringComparison.Ordinal) ? 1 : 0, "0");
            }

            // Input without a '.' treats its last digits as the fraction, so "00123" becomes
            // "001.23".
            if (!valueStr.Contains(".") && resolutionCountAfterDecimal > 0)
            {
                valueStr = valueStr.InsertFromEnd(resolutionCountAfterDecimal, ".");
            }

            if (!valueStr.Contains(":"))
            {
                // The ':' goes before the two seconds digits, counting back past the fraction and
                // '.'. So "001.23" becomes "0:01.23" (1.23 s), "12345" becomes "1:23.45", and
                // "01.50" becomes ":01.50".
                valueStr = valueStr.InsertFromEnd(resolutionCountAfterDecimal > 0 ? resolutionCountAfterDecimal + 3 : 2, ":");
            }

            if (valueStr.StartsWith("-", StringComparison.Ordinal))
            {
                // The formats match '-' only as a literal, so AssumeNegative is what makes the
                // result negative; "-150" at hundredths normalises to "-0:01.50" and parses as
                // -1.5 s.
                if (TimeSpan.TryParseExact(valueStr, _negativeTmeSpanFormats, CultureInfo.InvariantCulture, TimeSpanStyles.AssumeNegative, out time))
                    return true;
            }
            else
            {
                if (TimeSpan.TryParseExact(valueStr, _positiveTmeSpanFormats, CultureInfo.InvariantCulture, TimeSpanStyles.None, out time))
                    return true;
            }
            // On failure, TryParseExact has already set time to TimeSpan.Zero.
            return false;
        }
    }
}
