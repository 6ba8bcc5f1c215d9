/*
 * Links one athlete to a relay lane at an exchange position. Athlete, Lane and ExchangePosition go
 * through SetProperty; AthleteId and LaneId are nullable plain auto-properties that the navigation
 * setters do not update.
 */
using LanviTia.Gen7.Swimming.Common.BaseClasses;

namespace LanviTia.Gen7.Swimming.Common.DatabaseModels
{
    public class RelayAthlete : ModelBase
    {
        public Athlete Athlete
        {
            get => _athlete;
            set => SetProperty(ref _athlete, value);
        }

        public int? AthleteId { get; set; }

        public int ExchangePosition
        {
            get => _exchangePosition;
            set => SetProperty(ref _exchangePosition, value);
        }

        public Lane Lane
        {
            get => _lane;
            set => SetProperty(ref _lane, value);
        }

        public int? LaneId { get; set; }

        #region Instance Fields

        private Athlete _athlete;
        private int     _exchangePosition;
        private Lane    _lane;

        #endregion
    }
}
