using JetBrains.Annotations;
using System.Collections.Generic;

namespace LanviTia.Gen7.Swimming.Common
{
    /// <summary>
    /// Indicates that ADC states changes have been received for the indicated course and should be displayed.
    /// </summary>
    public record AdcStreamValuesEventInfo(int CourseId, [CanBeNull] IList<AdcChangedEventInfo> Events);
}
