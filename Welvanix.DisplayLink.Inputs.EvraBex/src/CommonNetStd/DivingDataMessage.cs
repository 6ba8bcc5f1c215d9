using ProtoBuf;

namespace LanviTia.StreamingScoreboard.CommonNetStd
{
    /// <summary>
    /// The current dive and diver. JudgesAwards and JudgesCastOut are comma-separated lists, one
    /// entry per judge.
    /// </summary>
    [ProtoContract]
    public class DivingDataMessage : PoolMessage
    {
        /// <summary>
        /// Every score, count and rank travels as text, so the sender's formatting is kept and
        /// nothing is parsed here. Tags 1 to 23 are scoped to this subtype and do not clash with
        /// PoolMessage's tags.
        /// </summary>
        [ProtoMember(1)]
        public string TotalDivers { get; set; }

        [ProtoMember(2)]
        public string CurrentRound { get; set; }

        [ProtoMember(3)]
        public string TotalRounds { get; set; }

        [ProtoMember(4)]
        public string EventTitle { get; set; }

        [ProtoMember(5)]
        public string EventTitleShort { get; set; }

        [ProtoMember(6)]
        public string DiveNumber { get; set; }

        [ProtoMember(7)]
        public string DegreeOfDifficulty { get; set; }

        [ProtoMember(8)]
        public string CurrentDiverTotal { get; set; }

        [ProtoMember(9)]
        public string DiveDescription { get; set; }

        [ProtoMember(10)]
        public string DiveDescriptionShort { get; set; }

        [ProtoMember(11)]
        public string AwardToOvertakeLeader { get; set; }

        [ProtoMember(12)]
        public string PointsToOvertakeLeader { get; set; }

        [ProtoMember(13)]
        public string CurrentDiverScore { get; set; }

        [ProtoMember(14)]
        public bool IsScoreData { get; set; }

        [ProtoMember(15)]
        public bool IsPresentationData { get; set; }

        [ProtoMember(16)]
        public string CurrentDiverNumber { get; set; }

        [ProtoMember(17)]
        public string CurrentDiverTeam { get; set; }

        [ProtoMember(18)]
        public string CurrentDiverName { get; set; }

        [ProtoMember(19)]
        public string CurrentRank { get; set; }

        [ProtoMember(20)]
        public string PreviousRoundRank { get; set; }

        [ProtoMember(21)]
        public string PreviousRound { get; set; }

        /// <summary>
        /// One entry per judge, in the same order as JudgesCastOut, e.g. "7.5,8.0,7.0".
        /// </summary>
        [ProtoMember(22)]
        public string JudgesAwards { get; set; }

        [ProtoMember(23)]
        public string JudgesCastOut { get; set; }
    }
}
