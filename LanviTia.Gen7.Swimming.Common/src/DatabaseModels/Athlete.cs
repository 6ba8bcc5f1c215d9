/*
 * Database model for one swimmer: it holds status, gender, team and the two parts of the name.
 * Each value sits in a backing field and is assigned through SetProperty from ModelBase. The one
 * derived value, FormattedName, is rebuilt from the current name fields on every read.
 */
using System.ComponentModel.DataAnnotations;

using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Swimming.Common.BaseClasses;

namespace LanviTia.Gen7.Swimming.Common.DatabaseModels
{
    public class Athlete : ModelBase
    {
        #region Fields

        private AthleteStatus _athleteStatus;
        private string _familyName;
        private Gender _gender;
        private string _givenName;
        private Team _team;
        private bool _useEastAsianNameOrder;

        #endregion Fields

        #region Properties

        public AthleteStatus AthleteStatus { get => _athleteStatus; set => SetProperty(ref _athleteStatus, value); }

        public string FamilyName { get => _familyName; set => SetProperty(ref _familyName, value); }

        /// <summary>
        /// Built on each read as the upper-cased family name (invariant culture), a comma, then the
        /// given name. For example, "Smith" and "Anna" give "SMITH, Anna", and a null family name
        /// gives ", Anna". UseEastAsianNameOrder does not change it.
        /// </summary>
        public string FormattedName => $"{FamilyName?.ToUpperInvariant()}, {GivenName}";


        public Gender Gender { get => _gender; set => SetProperty(ref _gender, value); }

        public string GivenName { get => _givenName; set => SetProperty(ref _givenName, value); }

        public Team Team { get => _team; set => SetProperty(ref _team, value); }

        /// <summary>
        /// Plain auto-property, so assigning it bypasses SetProperty, and nothing in this class
        /// keeps it in step with Team.
        /// </summary>
        public int TeamId { get; set; }

        public bool UseEastAsianNameOrder { get => _useEastAsianNameOrder; set => SetProperty(ref _useEastAsianNameOrder, value); }

        #endregion Properties
    }
}
