/*
 * One release note line, with a flag that marks it as a heading rather than an ordinary entry;
 * both values are assigned through SetProperty.
 */
using LanviTia.Gen7.Swimming.Common.BaseClasses;

namespace LanviTia.Gen7.Swimming.Common.FirmwareUpdateTypes
{
    public class ReleaseNote : ModelBase
    {
        #region Fields

        private bool _isHeader;

        private string _note;

        #endregion Fields

        #region Properties

        public bool IsHeader { get => _isHeader; set => SetProperty(ref _isHeader, value); }

        public string Note { get => _note; set => SetProperty(ref _note, value); }

        #endregion Properties
    }
}
