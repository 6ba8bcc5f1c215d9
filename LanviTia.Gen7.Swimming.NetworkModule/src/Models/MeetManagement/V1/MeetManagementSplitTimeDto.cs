/*
 * Holds one split: the length number, the pool end where it was taken, and optional pad and relay
 * times.
 */
using System;
using LanviTia.Gen7.Swimming.Common.Enums;

namespace LanviTia.Gen7.Swimming.NetworkModule.Models.MeetManagement.V1
{
    public class MeetManagementSplitTimeDto
    {
        public TimingEventEnd End { get; set; }
        public int Length { get; set; }
        public TimeSpan? PadTime { get; set; }
        public TimeSpan? RelayTime { get; set; }
    }
}
