/*
 * Holds a named list of sequence items with a HasJuniorVarsity flag, each property stored through
 * ModelBase.SetProperty, and can expand the list into a doubled, tagged copy.
 */
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.Gen7.Swimming.Common.Properties;
using System.Collections.Generic;

namespace LanviTia.Gen7.Swimming.ClientShared.Models
{
    public class DefaultEventSequence : ModelBase
    {
        private bool _hasJuniorVarsity;
        private string _name;
        private List<DefaultEventSequenceItem> _sequenceItems;


        public bool HasJuniorVarsity { get => _hasJuniorVarsity; set => SetProperty(ref _hasJuniorVarsity, value); }

        public string Name { get => _name; set => SetProperty(ref _name, value); }

        public List<DefaultEventSequenceItem> SequenceItems { get => _sequenceItems; set => SetProperty(ref _sequenceItems, value); }


        /// <summary>
        /// Builds a list twice as long as SequenceItems from clones of each item, the clone tagged
        /// Resources.JV first and then the one tagged Resources.Varsity, so items A, B give A-JV,
        /// A-Varsity, B-JV, B-Varsity.
        /// </summary>
        public List<DefaultEventSequenceItem> GetSequenceWithJvEvents()
        {
            List<DefaultEventSequenceItem> returnValue = new List<DefaultEventSequenceItem>(SequenceItems.Count * 2);

            foreach (DefaultEventSequenceItem sequenceItem in SequenceItems)
            {
                DefaultEventSequenceItem theItemJv = sequenceItem.Clone();
                theItemJv.Tag = Resources.JV;
                returnValue.Add(theItemJv);

                theItemJv = sequenceItem.Clone();
                theItemJv.Tag = Resources.Varsity;
                returnValue.Add(theItemJv);
            }

            return returnValue; 
        }
    }
}
