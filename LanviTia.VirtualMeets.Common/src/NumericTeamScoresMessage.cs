/*
 * Holds one home score slot and three guest score slots as strings in a protobuf message, so each
 * value is sent as the text given rather than parsed as a number. The tags run home 1, then guests
 * 2 to 4.
 */
namespace LanviTia.VirtualMeets.Common
{
    using ProtoBuf;

    [ProtoContract]
    public class NumericTeamScoresMessage : MessageBase
    {
        private string _guestScore1;
        private string _guestScore2;
        private string _guestScore3;
        private string _homeScore;

        [ProtoMember(2)]
        public string GuestScore1
        {
            get => this._guestScore1;

            set => this.SetProperty(ref this._guestScore1, value);
        }

        [ProtoMember(3)]
        public string GuestScore2
        {
            get => this._guestScore2;

            set => this.SetProperty(ref this._guestScore2, value);
        }

        [ProtoMember(4)]
        public string GuestScore3
        {
            get => this._guestScore3;

            set => this.SetProperty(ref this._guestScore3, value);
        }

        [ProtoMember(1)]
        public string HomeScore
        {
            get => this._homeScore;

            set => this.SetProperty(ref this._homeScore, value);
        }
    }
}
