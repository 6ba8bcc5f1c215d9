/*
 * One seat in a judge pattern, giving the JudgeType for a judge number, linked to its pattern by
 * convention through JudgePatternId.
 */
using LanviTia.Gen7.Diving.Common.Enums;

namespace DatabaseMigrator.Diving.Models
{
    public class OldJudgeNumberAndType
    {
        public int JudgePatternId { get; set; }
        public int Number { get; set; }
        public JudgeType JudgeType { get; set; }
        public int Id { get; set; }

        public virtual OldJudgePattern JudgePattern { get; set; }
    }
}
