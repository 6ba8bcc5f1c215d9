/*
 * Holds a named event order whose items can be expanded into junior varsity and varsity entries;
 * setters go through SetProperty.
 */
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.Gen7.Swimming.Common.Extensions;
using LanviTia.Gen7.Swimming.Common.Properties;

namespace LanviTia.Gen7.Swimming.WpfCommon.Models {
    public class DefaultEventSequence : ModelBase {

        #region Fields

        private bool _hasJuniorVarsity;
        private string _name;
        private List<DefaultEventSequenceItem> _sequenceItems;
        #endregion

        #region Properties

        public bool HasJuniorVarsity {
            get => _hasJuniorVarsity;
            set => SetProperty(ref _hasJuniorVarsity, value);
        }

        public string Name {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        public List<DefaultEventSequenceItem> SequenceItems {
            get => _sequenceItems;
            set => SetProperty(ref _sequenceItems, value);
        }
        #endregion

        #region Methods

        public List<DefaultEventSequenceItem> GetSequenceWithJvEvents () {
            // SequenceItems must be set before calling; capacity is double the item count because
            // each item yields two entries, so 3 items give 6.
            var returnValue = new List<DefaultEventSequenceItem>(SequenceItems.Count * 2);
            foreach (var sequence in SequenceItems) {
                // The JV copy is added before the Varsity copy, so items A and B come out as A-JV,
                // A-Varsity, B-JV, B-Varsity; HasJuniorVarsity is not consulted here.
                var clone = sequence.Clone();
                clone.Tag = Resources.JV;
                returnValue.Add(clone);
                clone = sequence.Clone();
                clone.Tag = Resources.Varsity;
                returnValue.Add(clone);
            }

            return returnValue;
        }
        #endregion

    }
}
