using LanviTia.CommonData.Attributes;

namespace LanviTia.Gen7.Swimming.Common.Enums;

/// <summary>
/// The course determines which button is used to lock heat tickets.
/// the pool length and stroke/distance values define the finish distance and strings used on the scoreboard
///
/// 25yds = Short Course Yards
/// 25m   = Short Course Meters
/// 50m   = Long Course Meters
/// These values are applicable to both meets and pools
/// </summary>
public enum AvailableCourse
{
    /// <summary>
    /// ShortCourseYards is value 0, so an unset course reads as short course yards; the short
    /// string is the compact scoreboard label.
    /// </summary>
    [DisplayString(ResourceKey = "ShortCourseYards")]
    [ShortDisplayString("25y/SCY")]
    ShortCourseYards,

    [DisplayString(ResourceKey = "ShortCourseMeters")]
    [ShortDisplayString("25m/SCM")]
    ShortCourseMeters,

    [DisplayString(ResourceKey = "LongCourseMeters")]
    [ShortDisplayString("50m/LCM")]
    LongCourseMeters
}
