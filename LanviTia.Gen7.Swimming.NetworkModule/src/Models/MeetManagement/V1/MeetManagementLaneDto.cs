/*
 * Carries one lane's timing for a heat: the pad finish, up to three backup times each with its own
 * discard flag, a calculated backup, the official finish, the start reaction, the place and the
 * splits. Times are nullable TimeSpans, so a lane with no reading can leave them null.
 */
using System;
using System.Collections.Generic;

namespace LanviTia.Gen7.Swimming.NetworkModule.Models.MeetManagement.V1
{
    public class MeetManagementLaneDto
    {
        public TimeSpan? BackupATime { get; init; }
        public TimeSpan? BackupBTime { get; init; }
        public TimeSpan? BackupCTime { get; init; }
        public TimeSpan? CalculatedBackupTime { get; init; }
        public bool DiscardBackupATime { get; init; }
        public bool DiscardBackupBTime { get; init; }
        public bool DiscardBackupCTime { get; init; }
        public bool IsManualFinishTime { get; init; }
        public bool IsPromotedBackupTime { get; init; }
        public bool IsTurnedOff { get; init; }
        public int LaneNumber { get; init; }
        public int LengthsRequired { get; init; }
        public TimeSpan? OfficialFinishTime { get; init; }
        public TimeSpan? PadTime { get; init; }
        /// <summary>
        /// The place is held as text, not as a number.
        /// </summary>
        public string PlaceInHeat { get; init; }
        public IEnumerable<MeetManagementSplitTimeDto> SplitTimes { get; init; }
        public TimeSpan? StartReaction { get; init; }
    }
}
