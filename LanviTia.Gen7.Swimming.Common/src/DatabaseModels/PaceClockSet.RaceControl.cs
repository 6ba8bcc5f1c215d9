namespace LanviTia.Gen7.Swimming.Common.DatabaseModels
{
    public partial class PaceClockSet
    {
        private int _setNumber;

        /// <summary>
        /// Position of the set in its group; sets are run in this order.
        /// </summary>
        public int SetNumber
        {
            get => _setNumber;
            set => SetProperty(ref _setNumber, value);
        }
    }
}
