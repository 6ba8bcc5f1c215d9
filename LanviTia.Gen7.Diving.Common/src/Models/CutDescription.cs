/*
 * Converts one cut rule to and from its "round,remaining,order,complete" text form, with
 * properties set through ModelBase.SetProperty. FromString requires the first two fields. A
 * missing or unreadable order becomes DiverOrder.None, and a missing or unreadable completion flag
 * becomes false.
 */
using System.Globalization;
using LanviTia.Gen7.Diving.Common.BaseClasses;
using LanviTia.Gen7.Diving.Common.Enums;

namespace LanviTia.Gen7.Diving.Common.Models
{
    /// <summary>
    /// An automatic cut: after round AfterRound only NumberOfDiversRemaining divers go on, put in
    /// SortOrder. Stored in the event's CutDescriptionString as "round,remaining,order,complete"
    /// entries joined by ';'.
    /// </summary>
    public class CutDescription : ModelBase
    {
        private int _afterRound;
        private bool _isComplete;
        private int _numberOfDiversRemaining;
        private DiverOrder _sortOrder;

        public CutDescription()
        {
        }

        /// <summary>
        /// Writes the fields directly, so no change notification is raised during construction.
        /// </summary>
        public CutDescription(int afterRound, int numberOfDiversRemaining, DiverOrder sortOrder)
        {
            _afterRound = afterRound;
            _numberOfDiversRemaining = numberOfDiversRemaining;
            _sortOrder = sortOrder;
        }

        public int AfterRound
        {
            get => _afterRound;
            set => SetProperty(ref _afterRound, value);
        }

        public int NumberOfDiversRemaining
        {
            get => _numberOfDiversRemaining;
            set => SetProperty(ref _numberOfDiversRemaining, value);
        }

        public DiverOrder SortOrder
        {
            get => _sortOrder;
            set => SetProperty(ref _sortOrder, value);
        }

        public bool IsComplete
        {
            get => _isComplete;
            set => SetProperty(ref _isComplete, value);
        }

        public static CutDescription FromString(string text)
        {
            // int.Parse throws if the round or remaining count is missing or not a number. For
            // example, "3,8" gives round 3, 8 remaining, DiverOrder.None and not complete.
            var parts = text.Split(',');
            return new CutDescription(
                int.Parse(parts[0], CultureInfo.InvariantCulture),
                int.Parse(parts[1], CultureInfo.InvariantCulture),
                parts.Length > 2 && int.TryParse(parts[2], out var order) ? (DiverOrder)order : DiverOrder.None)
            {
                IsComplete = parts.Length > 3 && bool.TryParse(parts[3], out var complete) && complete
            };
        }

        /// <summary>
        /// bool.ToString writes "True" or "False", which bool.TryParse in FromString reads back.
        /// For example, round 2, 12 remaining, order 1 and complete give "2,12,1,True".
        /// </summary>
        public override string ToString() =>
            string.Join(",", AfterRound.ToString(CultureInfo.InvariantCulture), NumberOfDiversRemaining.ToString(CultureInfo.InvariantCulture), ((int)SortOrder).ToString(CultureInfo.InvariantCulture), IsComplete.ToString());
    }
}
