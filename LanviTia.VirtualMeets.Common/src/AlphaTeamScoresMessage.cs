/*
 * Defines the protobuf payload for alphabetic team standings: AlphaTeamScoresMessage holds a
 * ScoreThru count and a list of AlphaTeamScoreDatumMessage rows, each with rank, name,
 * abbreviation and score. Scalar setters go through the base class SetProperty, while the list
 * setter raises its own change notification.
 */
namespace LanviTia.VirtualMeets.Common
{
    using System.Collections.Generic;

    using ProtoBuf;

    [ProtoContract]
    public class AlphaTeamScoreDatumMessage : MessageBase
    {
        /// <summary>
        /// The three text fields start as empty strings rather than null, so a newly built row
        /// reads as blank text until it is assigned.
        /// </summary>
        private string _abbreviation = string.Empty;
        private string _name = string.Empty;
        private string _rank = string.Empty;
        private double _score;

        /// <summary>
        /// Serialization uses the tag numbers, not declaration order: Rank is 1, Name 2,
        /// Abbreviation 3 and Score 4, and renumbering would break exchange with peers that use the
        /// current tags.
        /// </summary>
        [ProtoMember(3)]
        public string Abbreviation
        {
            get => this._abbreviation;

            set => this.SetProperty(ref this._abbreviation, value);
        }

        [ProtoMember(2)]
        public string Name
        {
            get => this._name;

            set => this.SetProperty(ref this._name, value);
        }

        [ProtoMember(1)]
        public string Rank
        {
            get => this._rank;

            set => this.SetProperty(ref this._rank, value);
        }

        [ProtoMember(4)]
        public double Score
        {
            get => this._score;

            set => this.SetProperty(ref this._score, value);
        }
    }

    [ProtoContract]
    public class AlphaTeamScoresMessage : MessageBase
    {
        private List<AlphaTeamScoreDatumMessage> _scoresData;
        private int _scoreThru;

        /// <summary>
        /// The setter compares by reference, so changing items in the same list raises no change
        /// event.
        /// </summary>
        [ProtoMember(2)]
        public List<AlphaTeamScoreDatumMessage> ScoresData
        {
            get => this._scoresData;

            set
            {
                if (value == this._scoresData)
                {
                    return;
                }

                this._scoresData = value;
                this.RaisePropertyChanged();
            }
        }

        [ProtoMember(1)]
        public int ScoreThru
        {
            get => this._scoreThru;

            set => this.SetProperty(ref this._scoreThru, value);
        }
    }
}
