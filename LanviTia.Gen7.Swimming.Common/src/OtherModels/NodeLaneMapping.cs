/*
 * Bindable record that ties a node address to a lane number and product type, with two optional
 * speaker relay states; every setter goes through the base class's SetProperty.
 */
namespace LanviTia.Gen7.Swimming.Common.OtherModels
{
    using System.Diagnostics;
    using BaseClasses;
    using FirmwareUpdateTypes;

    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public class NodeLaneMapping : ModelBase
    {
        private byte _address;
        /// <summary>
        /// Nullable, so both relay states start as null rather than false until they are assigned.
        /// </summary>
        private bool? _downstreamSpeakerRelayClosed;
        private byte _laneNumber;
        private ProductTypeGen7 _nodeType;
        private bool? _upstreamSpeakerRelayClosed;

        public byte Address
        {
            get { return _address; }
            set { SetProperty(ref _address, value); }
        }

        /// <summary>
        /// Shown in the debugger through the class attribute. Address prints as two upper-case hex
        /// digits (10 becomes 0A) and LaneNumber prints in decimal.
        /// </summary>
        private string DebuggerDisplay => $"Addr: {Address:X2}, Lane: {LaneNumber:D}, Type: {NodeType}";

        public bool? DownstreamSpeakerRelayClosed
        {
            get { return _downstreamSpeakerRelayClosed; }
            set { SetProperty(ref _downstreamSpeakerRelayClosed, value); }
        }

        public byte LaneNumber
        {
            get { return _laneNumber; }
            set { SetProperty(ref _laneNumber, value); }
        }

        public ProductTypeGen7 NodeType
        {
            get { return _nodeType; }
            set { SetProperty(ref _nodeType, value); }
        }

        public bool? UpstreamSpeakerRelayClosed
        {
            get { return _upstreamSpeakerRelayClosed; }
            set { SetProperty(ref _upstreamSpeakerRelayClosed, value); }
        }
    }
}
