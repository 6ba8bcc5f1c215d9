using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Interfaces;
using JetBrains.Annotations;
using System;
using System.ComponentModel.DataAnnotations;

namespace LanviTia.Gen7.Swimming.Common
{
    /// <summary>
    /// Timing event was updated
    /// </summary>
    /// <param name="CourseId">Course to which event belongs</param>
    /// <param name="EventEnd">Start or Stop timing</param>
    /// <param name="RealStartTime">Official</param>
    /// <param name="RelativeOff">Millisecond timer start/end where updated</param>
    /// <param name="AbsoluteTimeStamp">System clock millisecond</param>
    public record UpdateRaceStartTimeInfo([Range(1, 100)] int CourseId, TimingEventEnd EventEnd, DateTime RealStartTime, int RelativeOff, long AbsoluteTimeStamp) : ICourseControl;
}
