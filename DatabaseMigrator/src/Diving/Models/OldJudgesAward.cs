/*
 * One judge's award on one dive, keeping the original award beside the current one with cast-out
 * and used flags. OldDivingContext requires its dive and deletes it with that dive.
 */
using LanviTia.Gen7.Diving.Common.Enums;

namespace DatabaseMigrator.Diving.Models
{
    public class OldJudgesAward
    {
        public int DivingEventId { get; set; }
        public int DiveId { get; set; }
        public decimal? Award { get; set; }
        public CastOutStatus CastOutStatus { get; set; }
        public bool IsUsed { get; set; }
        public int JudgeNumber { get; set; }
        public JudgeType JudgeType { get; set; }
        public decimal? OriginalAward { get; set; }
        public int Id { get; set; }

        public virtual OldDive Dive { get; set; }
    }
}
