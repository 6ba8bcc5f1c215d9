/*
 * Holds a tag belonging to one SwimMeet, with a code, a sort order and two flags, all written
 * through ModelBase.SetProperty except SwimMeetId. JsonIgnore keeps OriginalCode out of JSON
 * output, and Clone gives a shallow copy.
 */
using LanviTia.CommonData.Attributes;
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using Newtonsoft.Json;

namespace LanviTia.Gen7.Swimming.Common.DatabaseModels
{
    public class RecordTag : ModelBase
    {
        public string Code
        {
            get => _code;
            set => SetProperty(ref _code, value);
        }

        public bool IsTimeStandard
        {
            get => _isTimeStandard;
            set => SetProperty(ref _isTimeStandard, value);
        }

        public int Order
        {
            get => _order;
            set => SetProperty(ref _order, value);
        }

        [EntityExclusion]
        [JsonIgnore]
        public string OriginalCode
        {
            get => _originalCode;
            set => SetProperty(ref _originalCode, value);
        }

        public SwimMeet SwimMeet
        {
            get => _swimMeet;
            set => SetProperty(ref _swimMeet, value);
        }

        /// <summary>
        /// Plain auto-property outside SetProperty; it is not updated when SwimMeet is set, so the
        /// id and the reference can disagree until the caller aligns them.
        /// </summary>
        public int SwimMeetId { get; set; }

        public bool UsedForScoreboard
        {
            get => _usedForScoreboard;
            set => SetProperty(ref _usedForScoreboard, value);
        }

        /// <summary>
        /// MemberwiseClone copies fields one level deep: the copy shares the same SwimMeet object,
        /// so edits to that meet show through both tags.
        /// </summary>
        public RecordTag Clone() { return (RecordTag) MemberwiseClone(); }

        #region Instance Fields

        private string    _code;
        private bool      _isTimeStandard;
        private int       _order;
        private string    _originalCode;
        private SwimMeet  _swimMeet;
        private bool      _usedForScoreboard;

        #endregion
    }
}
