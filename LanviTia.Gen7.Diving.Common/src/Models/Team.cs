/*
 * Describes a team in a DivingMeet: a name, an optional abbreviation and its athletes. The
 * athletes are exposed under two properties that share one lazily created backing collection.
 */
using System.Collections.ObjectModel;
using LanviTia.CommonData.BaseClasses;
using LanviTia.CommonData.Attributes;
using LanviTia.Gen7.Diving.Common.BaseClasses;

namespace LanviTia.Gen7.Diving.Common.Models
{
    public class Team : ModelBase
    {
        private string _abbreviation;
        private NotifyingObservableCollection<Athlete> _athletesNotifying;
        private DivingMeet _divingMeet;

        private string _name;

        public string Abbreviation
        {
            get => _abbreviation;
            set => SetProperty(ref _abbreviation, value);
        }

        /// <summary>
        /// Falls back to Name when Abbreviation is null, empty or whitespace.
        /// </summary>
        public string AbbrevOrName
        {
            get
            {
                if(string.IsNullOrWhiteSpace(Abbreviation))
                {
                    return Name;
                }
                return Abbreviation;
            }
        }


        /// <summary>
        /// Returns the same lazily created collection as AthletesDb.
        /// </summary>
        [EntityExclusionAttribute]
        public NotifyingObservableCollection<Athlete> Athletes => _athletesNotifying ?? (_athletesNotifying = new NotifyingObservableCollection<Athlete>());

        public ObservableCollection<Athlete> AthletesDb
        {
            get => _athletesNotifying ?? (_athletesNotifying = new NotifyingObservableCollection<Athlete>());
            // Wraps the assigned athletes in a new NotifyingObservableCollection. It raises change
            // notifications for both properties because they share the field.
            set
            {
                _athletesNotifying = new NotifyingObservableCollection<Athlete>(value);
                RaisePropertyChanged(nameof(AthletesDb));
                RaisePropertyChanged(nameof(Athletes));
            }
        }
        
        public DivingMeet DivingMeet
        {
            get => _divingMeet;
            set => SetProperty(ref _divingMeet, value);
        }

        public int DivingMeetId { get; set; }

        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }
    }
}
