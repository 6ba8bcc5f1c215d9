namespace LanviTia.VirtualMeets.Common
{
    using System;

    using ProtoBuf;

    /// <summary>
    /// Race start for one pool. None of its properties has a ProtoMember, so protobuf-net carries
    /// none of them.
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
            this.MessageType = MessageType.Start;
        }

        public DateTime LocalStartTime
        {
            get => this._localStartTime;

            set => this.SetProperty(ref this._localStartTime, value);
        }

        public int PoolNumber
        {
            get => this._poolNumber;

            set => this.SetProperty(ref this._poolNumber, value);
        }

        public RaceRunningState RaceRunningState
        {
            get => this._raceRunningState;

            set => this.SetProperty(ref this._raceRunningState, value);
        }

        public DateTime ServerReceiveTime
        {
            get => this._serverReceiveTime;

            set => this.SetProperty(ref this._serverReceiveTime, value);
        }
    }
}
