/*
 * Carries the current event, heat, meet title and pool number as a protobuf message, and the
 * constructor stamps MessageType.EventHeat on every instance. Event and heat numbers are strings,
 * not integers, so non-numeric labels pass through unchanged.
 */
namespace LanviTia.VirtualMeets.Common
{
    using ProtoBuf;

    [ProtoContract]
    public class EventHeatMessage : MessageBase
    {
        private string _eventNumber;
        private string _eventTitle;
        private string _heatNumber;
        private string _meetTitle;
        /// <summary>
        /// PoolNumber (tag 5) is the only numeric field; EventNumber is tag 1, HeatNumber 2,
        /// EventTitle 3 and MeetTitle 4.
        /// </summary>
        private int _poolNumber;

        public EventHeatMessage()
        {
            this.MessageType = MessageType.EventHeat;
        }

        [ProtoMember(1)]
        public string EventNumber
        {
            get => this._eventNumber;

            set => this.SetProperty(ref this._eventNumber, value);
        }

        [ProtoMember(3)]
        public string EventTitle
        {
            get => this._eventTitle;

            set => this.SetProperty(ref this._eventTitle, value);
        }

        [ProtoMember(2)]
        public string HeatNumber
        {
            get => this._heatNumber;

            set => this.SetProperty(ref this._heatNumber, value);
        }

        [ProtoMember(4)]
        public string MeetTitle
        {
            get => this._meetTitle;

            set => this.SetProperty(ref this._meetTitle, value);
        }

        [ProtoMember(5)]
        public int PoolNumber
        {
            get => this._poolNumber;

            set => this.SetProperty(ref this._poolNumber, value);
        }
    }
}
