namespace LanviTia.VirtualMeets.Common
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    using ProtoBuf;

    /// <summary>
    /// Base of every message sent between the virtual meet programs. MessageType tells the kind;
    /// the ProtoInclude tags carry the subtype on the wire, so a receiver can read any message as
    /// MessageBase. Tags are the wire contract and must keep their numbers.
    /// </summary>
    [ProtoContract]
    [ProtoInclude(100, typeof(StartMessage))]
    [ProtoInclude(101, typeof(RunningTimeMessage))]
    [ProtoInclude(102, typeof(WindowSizeMessage))]
    [ProtoInclude(103, typeof(LaneDataMessage))]
    [ProtoInclude(104, typeof(EventHeatMessage))]
    [ProtoInclude(105, typeof(MeetSettingsMessage))]
    [ProtoInclude(106, typeof(EventResultsMessage))]
    [ProtoInclude(107, typeof(NumericTeamScoresMessage))]
    [ProtoInclude(108, typeof(AlphaTeamScoresMessage))]
    [ProtoInclude(109, typeof(AlphaTeamScoreDatumMessage))]
    public class MessageBase : INotifyPropertyChanged
    {
        private MessageType _messageType;

        public event PropertyChangedEventHandler PropertyChanged;

        [ProtoMember(1)]
        public MessageType MessageType
        {
            get => this._messageType;

            set => this.SetProperty(ref this._messageType, value);
        }

        /// <summary>
        /// Stores the value and raises PropertyChanged only when it differs from the stored one.
        /// </summary>
        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
            {
                return false;
            }

            storage = value;
            this.RaisePropertyChanged(propertyName);
            return true;
        }

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
