using ProtoBuf;

namespace LanviTia.StreamingScoreboard.CommonNetStd
{
    /// <summary>
    /// The clocks of a water polo game. TimeoutState tells whose timeout TimeoutTime is: "Home",
    /// "Guest" or unset.
    /// </summary>
    [ProtoContract]
    public class WaterPoloTimesMessage : PoolMessage
    {
        /// <summary>
        /// The clocks travel as text exactly as sent and are not parsed here.
        /// </summary>
        [ProtoMember(1)]
        public string GameTime { get; set; }

        [ProtoMember(2)]
        public string ShotTime { get; set; }

        [ProtoMember(3)]
        public string TimeoutTime { get; set; }

        [ProtoMember(4)]
        public string TimeoutState { get; set; }

        /// <summary>
        /// There are three exclusion slots per team, A to C. The times pair by letter with the
        /// exclusion player fields of WaterPoloDataMessage.
        /// </summary>
        [ProtoMember(5)]
        public string HomeExclusionTimeA { get; set; }

        [ProtoMember(6)]
        public string HomeExclusionTimeB { get; set; }

        [ProtoMember(7)]
        public string HomeExclusionTimeC { get; set; }

        [ProtoMember(8)]
        public string GuestExclusionTimeA { get; set; }

        [ProtoMember(9)]
        public string GuestExclusionTimeB { get; set; }

        [ProtoMember(10)]
        public string GuestExclusionTimeC { get; set; }
    }

    /// <summary>
    /// Score, period, excluded players, timeouts left and team names of a water polo game.
    /// </summary>
    [ProtoContract]
    public class WaterPoloDataMessage : PoolMessage
    {
        [ProtoMember(1)]
        public string Period { get; set; }

        [ProtoMember(2)]
        public string HomeScore { get; set; }

        [ProtoMember(3)]
        public string GuestScore { get; set; }

        /// <summary>
        /// These are the players in the slots A to C, matching the exclusion times by letter.
        /// </summary>
        [ProtoMember(4)]
        public string HomeExclusionPlayerA { get; set; }

        [ProtoMember(5)]
        public string HomeExclusionPlayerB { get; set; }

        [ProtoMember(6)]
        public string HomeExclusionPlayerC { get; set; }

        [ProtoMember(7)]
        public string GuestExclusionPlayerA { get; set; }

        [ProtoMember(8)]
        public string GuestExclusionPlayerB { get; set; }

        [ProtoMember(9)]
        public string GuestExclusionPlayerC { get; set; }

        /// <summary>
        /// Full and partial timeouts left are kept per team, as text.
        /// </summary>
        [ProtoMember(10)]
        public string HomeFullTimeouts { get; set; }

        [ProtoMember(11)]
        public string GuestFullTimeouts { get; set; }

        [ProtoMember(12)]
        public string HomePartialTimeouts { get; set; }

        [ProtoMember(13)]
        public string GuestPartialTimeouts { get; set; }

        [ProtoMember(14)]
        public string HomeTeamName { get; set; }

        [ProtoMember(15)]
        public string GuestTeamName { get; set; }
    }
}
