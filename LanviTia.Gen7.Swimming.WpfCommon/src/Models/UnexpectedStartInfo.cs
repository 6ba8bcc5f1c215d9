/*
 * Records an unexpected start: its timestamps, the end it came from, the timing resolution, and
 * its type, plus a bracketed label for display.
 */
using System;
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Properties;

namespace LanviTia.Gen7.Swimming.WpfCommon.Models;

public class UnexpectedStartInfo
{
    public uint AbsoluteTimeStamp { get; set; }

    public TimingEventEnd EventEnd { get; set; }

    public DateTime StartTime { get; set; }

    public TimingResolution TimingResolution { get; set; }

    public UnexpectedStartType UnexpectedStartType { get; set; }

    /// <summary>
    /// Each named type maps to its localized resource text in square brackets. Any value outside
    /// the named members yields an empty string.
    /// </summary>
    public string UnexpectedStartTypeSting => UnexpectedStartType switch
    {
        UnexpectedStartType.WithoutReset => $"[{Resources.StartWithoutReset}]",
        UnexpectedStartType.WrongEnd => $"[{Resources.StartFromWrongEnd}]",
        _ => string.Empty
    };
}
