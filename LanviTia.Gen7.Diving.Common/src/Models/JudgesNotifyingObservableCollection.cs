using System.Collections.Generic;
using LanviTia.CommonData.BaseClasses;

namespace LanviTia.Gen7.Diving.Common.Models
{
    /// <summary>
    /// A dive's awards, raising ItemChanged (with the index) whenever an award changes.
    /// </summary>
    public class JudgesNotifyingObservableCollection : NotifyingObservableCollection<JudgesAward>
    {
        public JudgesNotifyingObservableCollection()
        {
        }

        public JudgesNotifyingObservableCollection(IEnumerable<JudgesAward> awards) : base(awards)
        {
        }
    }
}
