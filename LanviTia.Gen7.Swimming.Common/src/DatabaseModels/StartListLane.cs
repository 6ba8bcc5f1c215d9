/*
 * Holds one lane entry of a start list: lane number, first and last name, team, and an age kept as
 * text rather than a number. ToString builds the one-line text that the debugger also shows.
 */
using System.Diagnostics;
using LanviTia.Gen7.Swimming.Common.BaseClasses;

namespace LanviTia.Gen7.Swimming.Common.DatabaseModels
{
    /// <summary>
    /// GetDebuggerDisplay just returns ToString, and nq keeps the debugger from wrapping that text
    /// in quotes.
    /// </summary>
    [DebuggerDisplay("{" + nameof(GetDebuggerDisplay) + "(),nq}")]
    public class StartListLane : ModelBase
    {
        private string _age;
        private string _firstName;
        private int _laneNumber;
        private string _lastName;
        private string _team;

        public string Age
        {
            get => _age;
            set => SetProperty(ref _age, value);
        }

        public string FirstName
        {
            get => _firstName;
            set => SetProperty(ref _firstName, value);
        }

        public int LaneNumber
        {
            get => _laneNumber;
            set => SetProperty(ref _laneNumber, value);
        }

        public string LastName
        {
            get => _lastName;
            set => SetProperty(ref _lastName, value);
        }

        public string Team
        {
            get => _team;
            set => SetProperty(ref _team, value);
        }

        private string GetDebuggerDisplay()
        {
            return ToString();
        }

        public override string ToString()
        {
            // For LaneNumber 4 this gives "Start List Lane 4: " followed by last name, comma,
            // first name, " - " and team; a null name or team shows as empty text.
            return $"Start List Lane {LaneNumber}: {LastName}, {FirstName} - {Team}";
        }
    }
}
