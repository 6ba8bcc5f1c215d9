/*
 * Ties one judge number of a JudgePattern to its role. JudgePattern.SetJudgeTypes creates these
 * entries and afterwards only updates JudgeType, and GetJudgeType finds them by Number.
 */
using LanviTia.Gen7.Diving.Common.BaseClasses;
using LanviTia.Gen7.Diving.Common.Enums;

namespace LanviTia.Gen7.Diving.Common.Models
{
    /// <summary>
    /// One position of a judge pattern: judge number and role.
    /// </summary>
    public class JudgeNumberAndType : ModelBase
    {
        private JudgeType _judgeType;
        private int _number;

        /// <summary>
        /// SetJudgeTypes sets this to the pattern that creates the entry, but leaves JudgePatternId
        /// unset.
        /// </summary>
        public JudgePattern JudgePattern { get; set; }

        public int JudgePatternId { get; set; }

        public JudgeType JudgeType
        {
            get => _judgeType;
            set => SetProperty(ref _judgeType, value);
        }

        public int Number
        {
            get => _number;
            set => SetProperty(ref _number, value);
        }
    }
}
