using System.Collections.Generic;

namespace LanviTia.Gen7.Diving.Common.Models
{
    /// <summary>
    /// AddRange for the model's observable collections (SubEvents, Dives, CutDescriptions), which,
    /// unlike List, have none: each item is added in turn, so every Add raises its own change.
    /// </summary>
    public static class ObservableCollectionExtensions
    {
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                collection.Add(item);
            }
        }
    }
}
