using LanviTia.CommonData.Attributes;
using LanviTia.Gen7.Diving.Common.BaseClasses;

namespace LanviTia.Gen7.Diving.Common.Models
{
    /// <summary>
    /// A judge of an event's panel "A" or "B", or the event's referee or assistant referee.
    /// </summary>
    public class Judge : ModelBase
    {
        private string _familyName;
        private string _givenName;
        private int _number;
        private string _panel;
        private string _team;

        public int? DivingEventId { get; set; }

        public string FamilyName
        {
            get => _familyName;
            set => SetProperty(ref _familyName, value);
        }

        public string GivenName
        {
            get => _givenName;
            set => SetProperty(ref _givenName, value);
        }

        public int Number
        {
            get => _number;
            set => SetProperty(ref _number, value);
        }

        public string Panel
        {
            get => _panel;
            set => SetProperty(ref _panel, value);
        }

        public string Team
        {
            get => _team;
            set => SetProperty(ref _team, value);
        }

        public bool IsPanelB => Panel == "B";

        /// <summary>
        /// "Given Family"; setting it splits on the first space like Athlete.Name.
        /// </summary>
        [EntityExclusion]
        public string Name
        {
            get => string.IsNullOrWhiteSpace(GivenName) ? FamilyName : string.IsNullOrWhiteSpace(FamilyName) ? GivenName : $"{GivenName} {FamilyName}";
            set
            {
                var text = value?.Trim() ?? string.Empty;
                var space = text.IndexOf(' ');
                GivenName = space < 0 ? text : text.Substring(0, space);
                FamilyName = space < 0 ? string.Empty : text.Substring(space + 1).Trim();
                RaisePropertyChanged();
            }
        }

        /// <summary>"Name (Team)", or the name alone when there is no team.</summary>
        public string FormattedName => string.IsNullOrWhiteSpace(Team) ? Name : $"{Name} ({Team})";
    }
}
