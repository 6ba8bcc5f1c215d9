using ProtoBuf;

namespace LanviTia.StreamingScoreboard.CommonNetStd
{
    /// <summary>
    /// Base of every message on the scoreboard pipe. Messages are read and written as MessageBase
    /// with a base-128 length prefix; the ProtoInclude tags carry the subtype. A plain MessageBase
    /// carries only Data: a command such as "quit" or text to show. Tags are the wire contract.
    /// </summary>
    [ProtoContract]
    [ProtoInclude(10, typeof(PoolMessage))]
    public class MessageBase
    {
        [ProtoMember(1)]
        public string Data { get; set; }
    }

    /// <summary>
    /// A message about one pool of one timer (1 to 4).
    /// </summary>
    [ProtoContract]
    [ProtoInclude(10, typeof(ActivatePoolMessage))]
    [ProtoInclude(11, typeof(RunningTimeMessage))]
    [ProtoInclude(12, typeof(WaterPoloTimesMessage))]
    [ProtoInclude(13, typeof(SwimmingDataMessage))]
    [ProtoInclude(14, typeof(LaneDataMessage))]
    [ProtoInclude(15, typeof(DivingDataMessage))]
    [ProtoInclude(16, typeof(WaterPoloDataMessage))]
    public abstract class PoolMessage : MessageBase
    {
        [ProtoMember(1)]
        public PoolIdentifier PoolId { get; set; }

        [ProtoMember(2)]
        public int TimerNumber { get; set; }
    }

    /// <summary>
    /// Sent by the scoreboard app: start or stop sending data for a pool of a timer.
    /// </summary>
    [ProtoContract]
    public class ActivatePoolMessage : PoolMessage
    {
        [ProtoMember(1)]
        public bool IsActive { get; set; }
    }

    /// <summary>
    /// The running clock of a swimming race.
    /// </summary>
    [ProtoContract]
    public class RunningTimeMessage : PoolMessage
    {
        [ProtoMember(1)]
        public string RunningTime { get; set; }
    }

    /// <summary>
    /// Heat header of a swimming race; the lanes follow as LaneDataMessage.
    /// </summary>
    [ProtoContract]
    public class SwimmingDataMessage : PoolMessage
    {
        [ProtoMember(1)]
        public string MeetTitle { get; set; }

        [ProtoMember(2)]
        public string EventTitle { get; set; }

        [ProtoMember(3)]
        public string EventNumber { get; set; }

        [ProtoMember(4)]
        public string HeatNumber { get; set; }
    }

    /// <summary>
    /// One lane of a swimming race. RealLaneNumber is the lane's place in the pool (1 to 12);
    /// DisplayLaneNumber is the number the scoreboard shows.
    /// </summary>
    [ProtoContract]
    public class LaneDataMessage : PoolMessage
    {
        [ProtoMember(1)]
        public int RealLaneNumber { get; set; }

        [ProtoMember(2)]
        public string DisplayLaneNumber { get; set; }

        [ProtoMember(3)]
        public string Place { get; set; }

        [ProtoMember(4)]
        public string Time { get; set; }

        [ProtoMember(5)]
        public string SplitTime { get; set; }

        [ProtoMember(6)]
        public string LastName { get; set; }

        [ProtoMember(7)]
        public string FirstName { get; set; }

        [ProtoMember(8)]
        public string Team { get; set; }

        [ProtoMember(9)]
        public bool IsFinishArmed { get; set; }

        [ProtoMember(10)]
        public bool IsShowingSplit { get; set; }

        [ProtoMember(11)]
        public string LengthsCompleted { get; set; }
    }
}
