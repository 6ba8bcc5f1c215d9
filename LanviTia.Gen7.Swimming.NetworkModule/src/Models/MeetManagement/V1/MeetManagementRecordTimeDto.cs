/*
 * Pairs a tag with an optional time, and flags whether the entry is a time standard.
 */
using System;

namespace LanviTia.Gen7.Swimming.NetworkModule.Models.MeetManagement.V1
{
    public class MeetManagementRecordTimeDto
    {
        public bool IsTimeStandard { get; set; }
        public string Tag { get; set; }
        public TimeSpan? Time { get; set; }
    }
}
