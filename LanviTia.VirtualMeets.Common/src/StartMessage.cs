/*
 * Holds a race start for one pool as a protobuf message: the local start time, the pool number,
 * the race's running state and a server receive time. Every setter passes its field to SetProperty
 * from MessageBase, so all four properties share one update path.
 */
namespace LanviTia.VirtualMeets.Common
{
    using System;

    using ProtoBuf;

    /// <summary>
    /// Race start for one pool. Tags 1 to 4 are the wire contract and must keep their numbers.
    /// </summary>
    [ProtoContract]
    public class StartMessage : MessageBase
    {
        private DateTime _localStartTime;
        private int _poolNumber;
        private RaceRunningState _raceRunningState;
        private DateTime _serverReceiveTime;

        public StartMessage()
        {
            // Every instance is marked as a Start message when built; MessageType carries no proto
            // tag in this class.
            this.MessageType = MessageType.Start;
        }

        [ProtoMember(1)]
        public DateTime LocalStartTime
        {
            get => this._localStartTime;

            set => this.SetProperty(ref this._localStartTime, value);
        }

        [ProtoMember(2)]
        public int PoolNumber
        {
            get => this._poolNumber;

            set => this.SetProperty(ref this._poolNumber, value);
        }

        [ProtoMember(3)]
        public RaceRunningState RaceRunningState
        {
            get => this._raceRunningState;

            set => this.SetProperty(ref this._raceRunningState, value);
        }

        [ProtoMember(4)]
        public DateTime ServerReceiveTime
        {
            get => this._serverReceiveTime;

            set => this.SetProperty(ref this._serverReceiveTime, value);
        }
    }
}
