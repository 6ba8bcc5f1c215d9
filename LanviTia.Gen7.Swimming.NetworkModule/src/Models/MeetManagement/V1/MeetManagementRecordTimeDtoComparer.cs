using System;
using System.Collections.Generic;

namespace LanviTia.Gen7.Swimming.NetworkModule.Models.MeetManagement.V1
{
    /// <summary>
    /// Two record times stand for the same record tag when their tags match; the time is not
    /// compared, so each tag of a meet is kept once however many events carry it.
    /// </summary>
    public class MeetManagementRecordTimeDtoComparer : IEqualityComparer<MeetManagementRecordTimeDto>
    {
        public bool Equals(MeetManagementRecordTimeDto x, MeetManagementRecordTimeDto y)
        {
            if (ReferenceEquals(x, y))
            {
                return true;
            }

            if (x is null || y is null)
            {
                return false;
            }

            return string.Equals(x.Tag, y.Tag, StringComparison.Ordinal);
        }

        public int GetHashCode(MeetManagementRecordTimeDto obj)
        {
            return obj.Tag?.GetHashCode(StringComparison.Ordinal) ?? 0;
        }
    }
}
