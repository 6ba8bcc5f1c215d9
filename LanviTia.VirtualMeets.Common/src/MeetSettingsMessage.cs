/*
 * Carries meet-wide settings, namely whether the host supplies every name and how many lanes there
 * are, as a protobuf message stamped MessageType.MeetSettings by its constructor.
 */
namespace LanviTia.VirtualMeets.Common
{
    using ProtoBuf;

    [ProtoContract]
    public class MeetSettingsMessage : MessageBase
    {
        private bool _hostProvidesAllNames;
        private int _laneCount;

        public MeetSettingsMessage()
        {
            this.MessageType = MessageType.MeetSettings;
        }

        [ProtoMember(1)]
        public bool HostProvidesAllNames
        {
            get => this._hostProvidesAllNames;

            set => this.SetProperty(ref this._hostProvidesAllNames, value);
        }

        [ProtoMember(2)]
        public int LaneCount
        {
            get => this._laneCount;

            // LaneCount is taken as given; no range check happens here, so zero or negative values
            // pass through.
            set => this.SetProperty(ref this._laneCount, value);
        }
    }
}
