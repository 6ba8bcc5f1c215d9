/*
 * Packs an event's results as a protobuf message: a title, the heat number the results run
 * through, and a list of LaneDataMessage rows.
 */
namespace LanviTia.VirtualMeets.Common
{
    using System.Collections.Generic;

    using ProtoBuf;

    [ProtoContract]
    public class EventResultsMessage : MessageBase
    {
        private string _eventTitle;
        private List<LaneDataMessage> _resultsData;
        private int _thruHeat;

        [ProtoMember(1)]
        public string EventTitle
        {
            get => this._eventTitle;

            set => this.SetProperty(ref this._eventTitle, value);
        }

        [ProtoMember(3)]
        public List<LaneDataMessage> ResultsData
        {
            get => this._resultsData;

            // Compared by reference: assigning the same list instance raises no change event, and
            // editing items inside that list raises none either.
            set
            {
                if (value == this._resultsData)
                {
                    return;
                }

                this._resultsData = value;
                this.RaisePropertyChanged();
            }
        }

        [ProtoMember(2)]
        public int ThruHeat
        {
            get => this._thruHeat;

            set => this.SetProperty(ref this._thruHeat, value);
        }
    }
}
