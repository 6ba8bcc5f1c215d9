/*
 * Sends a pool's running clock as text together with its pool number; the constructor stamps
 * MessageType.RunningTime, and the time stays a string in whatever format the sender produced.
 */
namespace LanviTia.VirtualMeets.Common
{
    using ProtoBuf;

    [ProtoContract]
    public class RunningTimeMessage : MessageBase
    {
        private int _poolNumber;
        private string _runningTime;

        public RunningTimeMessage()
        {
            this.MessageType = MessageType.RunningTime;
        }

        [ProtoMember(2)]
        public int PoolNumber
        {
            get => this._poolNumber;

            set => this.SetProperty(ref this._poolNumber, value);
        }

        [ProtoMember(1)]
        public string RunningTime
        {
            get => this._runningTime;

            set => this.SetProperty(ref this._runningTime, value);
        }
    }
}
