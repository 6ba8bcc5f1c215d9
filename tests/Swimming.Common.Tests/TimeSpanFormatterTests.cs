/*
 * Tests TimeSpanFormatter in both directions: parsing loosely typed times at a given resolution,
 * and formatting TimeSpans back into race-time strings.
 */
using LanviTia.CommonData.Enums;
using LanviTia.CommonData.Helpers;
using Xunit;

namespace Swimming.Common.Tests;

public class TimeSpanFormatterTests
{
    /// <summary>
    /// Digits are read from the right by resolution. For "3456" at tenths, 6 is tenths, 45 seconds
    /// and 3 minutes: 180 + 45.6 = 225.6 s, or 225600 ms.
    /// </summary>
    [Theory]
    [InlineData("12345", TimingResolution.Hundredths, 83450)]   // bare digits: last two are the fraction
    [InlineData("5.2", TimingResolution.Hundredths, 5200)]      // short fraction is padded
    [InlineData("1:05.239", TimingResolution.Hundredths, 65230)] // extra digits are cut, not rounded
    [InlineData("-05.20", TimingResolution.Hundredths, -5200)]
    [InlineData("3456", TimingResolution.Tenths, 225600)]
    [InlineData("5", TimingResolution.Seconds, 5000)]
    [InlineData("-5.2", TimingResolution.Hundredths, -5200)]
    public void StringToTimeSpan_ParsesLooseEntry(string text, TimingResolution resolution, int expectedMs)
    {
        // On success the parser returns true and sets time through the out parameter.
        Assert.True(TimeSpanFormatter.StringToTimeSpan(text, resolution, out var time));
        Assert.Equal(TimeSpan.FromMilliseconds(expectedMs), time);
    }

    [Fact]
    public void StringToTimeSpan_RejectsText()
    {
        // Letters make the parse return false instead of throwing.
        Assert.False(TimeSpanFormatter.StringToTimeSpan("abc", TimingResolution.Hundredths, out _));
    }

    /// <summary>
    /// Minutes appear only when nonzero, seconds are padded to two digits after a minute, and the
    /// fraction shows as many digits as the resolution, so 5230 ms at tenths gives "5.2".
    /// </summary>
    [Theory]
    [InlineData(83450, TimingResolution.Hundredths, "1:23.45")]
    [InlineData(5230, TimingResolution.Tenths, "5.2")]
    [InlineData(-5230, TimingResolution.Hundredths, "-5.23")]
    [InlineData(65000, TimingResolution.Seconds, "1:05")]
    public void TimeSpanToString_FormatsRaceTime(int ms, TimingResolution resolution, string expected)
    {
        Assert.Equal(expected, TimeSpanFormatter.TimeSpanToString(TimeSpan.FromMilliseconds(ms), resolution));
    }
}
