/*
 * Describes one lane's entry (swimmer name, team, age, time, split and place) as a protobuf
 * message and builds a formatted DisplayName from the name parts. The setters of FirstName,
 * LastName, NameCasing and NameFormat also raise a change for DisplayName, because that property
 * is computed on each read and has no field of its own. FinalTime, LocalOrRemote and
 * PlaceFromTimer carry no ProtoMember tag, so they stay local to the process and are not
 * serialized. Clone gives a shallow copy.
 */
namespace LanviTia.VirtualMeets.Common
{
    using System;

    using ProtoBuf;

    [ProtoContract]
    public class LaneDataMessage : MessageBase
    {
        private string _age;
        private string _firstName;
        private string _laneNumber;
        private string _lastName;
        private NameCasing _nameCasing;
        private NameFormat _nameFormat;
        private string _place;
        private int _poolNumber;
        private int _realLaneNumber;
        private bool _showRunningTime;
        private string _splitTime;
        private string _team;
        private string _time;
        private LaneDataChangedFlags _whatsChanged;

        public LaneDataMessage()
        {
            this.MessageType = MessageType.LaneData;
        }

        [ProtoMember(8)]
        public string Age
        {
            get => this._age;

            set => this.SetProperty(ref this._age, value);
        }

        /// <summary>
        /// Untagged, so a message built by deserialization has FinalTime null, whatever the sender
        /// held.
        /// </summary>
        public TimeSpan? FinalTime { get; set; }

        [ProtoMember(4)]
        public string FirstName
        {
            get => this._firstName;

            set
            {
                this.SetProperty(ref this._firstName, value);
                // This call runs whether or not the name actually changed, so DisplayName
                // listeners are notified on every assignment.
                this.RaisePropertyChanged(nameof(this.DisplayName));
            }
        }

        [ProtoMember(1)]
        public string LaneNumber
        {
            get => this._laneNumber;

            set => this.SetProperty(ref this._laneNumber, value);
        }

        [ProtoMember(3)]
        public string LastName
        {
            get => this._lastName;

            set
            {
                this.SetProperty(ref this._lastName, value);
                this.RaisePropertyChanged(nameof(this.DisplayName));
            }
        }

        /// <summary>
        /// Like PlaceFromTimer and FinalTime, this is not a ProtoMember, so it is not part of the
        /// wire message.
        /// </summary>
        public string LocalOrRemote { get; set; }

        [ProtoMember(14)]
        public NameCasing NameCasing
        {
            get => this._nameCasing;

            set
            {
                this.SetProperty(ref this._nameCasing, value);
                this.RaisePropertyChanged(nameof(this.DisplayName));
            }
        }

        [ProtoMember(13)]
        public NameFormat NameFormat
        {
            get => this._nameFormat;

            set
            {
                this.SetProperty(ref this._nameFormat, value);
                this.RaisePropertyChanged(nameof(this.DisplayName));
            }
        }

        [ProtoMember(2)]
        public string Place
        {
            get => this._place;

            set => this.SetProperty(ref this._place, value);
        }

        public string PlaceFromTimer { get; set; }

        [ProtoMember(11)]
        public int PoolNumber
        {
            get => this._poolNumber;

            set => this.SetProperty(ref this._poolNumber, value);
        }

        /// <summary>
        /// RealLaneNumber is an int (tag 9) kept beside the string LaneNumber (tag 1); the two are
        /// set independently, and nothing here keeps them in step.
        /// </summary>
        [ProtoMember(9)]
        public int RealLaneNumber 
        {
            get => this._realLaneNumber;

            set => this.SetProperty(ref this._realLaneNumber, value);
        }

        [ProtoMember(12)]
        public bool ShowRunningTime
        {
            get => this._showRunningTime;

            set => this.SetProperty(ref this._showRunningTime, value);
        }

        [ProtoMember(7)]
        public string SplitTime
        {
            get => this._splitTime;

            set => this.SetProperty(ref this._splitTime, value);
        }

        [ProtoMember(5)]
        public string Team
        {
            get => this._team;

            set => this.SetProperty(ref this._team, value);
        }

        [ProtoMember(6)]
        public string Time
        {
            get => this._time;

            set => this.SetProperty(ref this._time, value);
        }

        [ProtoMember(10)]
        public LaneDataChangedFlags WhatsChanged
        {
            get => this._whatsChanged;

            set => this.SetProperty(ref this._whatsChanged, value);
        }

        /// <summary>
        /// MemberwiseClone copies each field value into a new instance without running any setter,
        /// so building the copy raises no change events; the strings are shared but immutable.
        /// </summary>
        public LaneDataMessage Clone()
        {
            return (LaneDataMessage)this.MemberwiseClone();
        }

        /// <summary>
        /// Computed on every read from the name fields; it is neither stored nor serialized.
        /// </summary>
        public string DisplayName
        {
            get
            {
                var result = string.Empty;

                var lastName = string.Empty;
                if (this.LastName != null)
                {
                    // The last name is upper-cased for both FullNameUppercase and
                    // LastNameUppercase, but the first name only for FullNameUppercase. Invariant
                    // culture keeps the result independent of the machine locale.
                    lastName = this.NameCasing == NameCasing.FullNameUppercase ||
                               this.NameCasing == NameCasing.LastNameUppercase
                                   ? this.LastName.ToUpperInvariant()
                                   : this.LastName;
                }

                var firstName = string.Empty;
                if (this.FirstName != null)
                {
                    firstName = this.NameCasing == NameCasing.FullNameUppercase
                                    ? this.FirstName.ToUpperInvariant()
                                    : this.FirstName;
                }

                // The comma is used only by the formats that put the last name first; it is
                // dropped when there is no first name, so a lone surname does not end in a comma.
                var comma = ",";
                if (string.IsNullOrEmpty(firstName))
                {
                    comma = "";
                }

                // Worked example: with LastName Smith, FirstName Ann and NameCasing
                // LastNameUppercase, LastNameFirstName gives SMITH, Ann, FirstInitLastName gives A
                // SMITH and FirstNameLastInit gives Ann S. Any NameFormat not listed leaves the
                // result empty.
                switch (this.NameFormat)
                {
                    case NameFormat.LastNameOnly:
                        result = lastName.Trim();
                        break;
                    case NameFormat.FirstNameOnly:
                        result = firstName.Trim();
                        break;
                    case NameFormat.LastNameFirstName:
                        // Trim removes the space left over when one part is empty; for example, no
                        // first name gives SMITH with no trailing space.
                        result = $"{lastName}{comma} {firstName}".Trim();
                        break;
                    case NameFormat.FirstNameLastName:
                        result = $"{firstName} {lastName}".Trim();
                        break;
                    case NameFormat.FirstInitLastName:
                        result = $"{SafeSubString(firstName, 0, 1)} {lastName}".Trim();
                        break;
                    case NameFormat.FirstNameLastInit:
                        result = $"{firstName} {SafeSubString(lastName, 0, 1)}".Trim();
                        break;
                    case NameFormat.LastNameFirstInitial:
                        result = $"{lastName}{comma} {SafeSubString(firstName, 0, 1)}".Trim();
                        break;
                }

                return result;
            }
        }

        /// <summary>
        /// A substring that never throws: null or empty gives empty, a string shorter than length
        /// or a start past its end comes back whole, and otherwise length shrinks until the range
        /// fits.
        /// </summary>
        private static string SafeSubString(string str, int startIndex, int length)
        {
            if (string.IsNullOrEmpty(str))
            {
                return string.Empty;
            }

            if (str.Length < length || startIndex > str.Length)
            {
                return str;
            }

            // With the callers' startIndex 0 and length 1, the loop never runs, and Ann yields A.
            while (str.Length < startIndex + length)
            {
                length--;
            }

            return str.Substring(startIndex, length);
        }
    }
}
