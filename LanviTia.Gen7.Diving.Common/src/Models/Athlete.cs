/*
 * Holds one athlete's identity and registration details for the diving model, with every stored
 * property except TeamId set through ModelBase.SetProperty. Name is computed from GivenName and
 * FamilyName, and setting it splits a single string back into the two. DisplayName and ToString
 * both use the GetNameForScreen helper, so they follow the screen settings rather than Name.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq;
using LanviTia.CommonData.Attributes;
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Diving.Common.BaseClasses;
using LanviTia.Gen7.Diving.Common.Helpers;

namespace LanviTia.Gen7.Diving.Common.Models
{
    public class Athlete : ModelBase
    {
        private AthleteStatus _athleteStatus;
        private int _birthYear;
        private string _familyName;
        private Gender _gender;
        private string _givenName;
        private string _schoolYear;
        private Team _team;
        private int _worldAquaticsId;

        public AthleteStatus AthleteStatus
        {
            get => _athleteStatus;
            set => SetProperty(ref _athleteStatus, value);
        }

        public int BirthYear
        {
            get => _birthYear;
            set => SetProperty(ref _birthYear, value);
        }

        [Required]
        public string FamilyName
        {
            get => _familyName;
            set => SetProperty(ref _familyName, value);
        }

        public Gender Gender
        {
            get => _gender;
            set => SetProperty(ref _gender, value);
        }

        [Required]
        public string GivenName
        {
            get => _givenName;
            set => SetProperty(ref _givenName, value);
        }

        public string SchoolYear
        {
            get => _schoolYear;
            set => SetProperty(ref _schoolYear, value);
        }

        public Team Team
        {
            get => _team;
            set => SetProperty(ref _team, value);
        }

        /// <summary>
        /// TeamId is a plain auto-property and does not go through SetProperty, unlike Team.
        /// </summary>
        public int TeamId { get; set; }

        public int WorldAquaticsId
        {
            get => _worldAquaticsId;
            set => SetProperty(ref _worldAquaticsId, value);
        }

        /// <summary>
        /// "Given Family". Setting it splits on the first space: the first word is the given name
        /// and the rest the family name (meet management sends "Ann LEE"); a single word is the
        /// family name.
        /// </summary>
        [EntityExclusion]
        public string Name
        {
            // A null, empty or whitespace given name gives the family name alone, with no leading
            // space.
            get => string.IsNullOrWhiteSpace(GivenName) ? FamilyName : $"{GivenName} {FamilyName}";
            set
            {
                // A null value becomes empty, so both names end up empty rather than null.
                var text = value?.Trim() ?? string.Empty;
                var space = text.IndexOf(' ');
                if (space < 0)
                {
                    GivenName = string.Empty;
                    FamilyName = text;
                }
                else
                {
                    GivenName = text.Substring(0, space);
                    // Only the first space splits the name, so "Mary Ann LEE" gives "Mary" and
                    // "Ann LEE". Trim drops any extra spaces after the split, so "Ann  LEE" gives
                    // family name "LEE".
                    FamilyName = text.Substring(space + 1).Trim();
                }
                // Name has no backing field of its own, so its change is raised explicitly after
                // both parts are set.
                RaisePropertyChanged();
            }
        }

        /// <summary>The name as the screen settings format it.</summary>
        public string DisplayName => this.GetNameForScreen();

        public override string ToString() => DisplayName;
    }
}
