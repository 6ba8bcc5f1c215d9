using System.Collections.Generic;

namespace LanviTia.Gen7.Swimming.Common;

/// <summary>
/// AddRange for collections that have none, such as the model's observable collections: the
/// items are added one by one, so each Add raises its own change notice.
/// </summary>
public static class CollectionAddRangeExtensions
{
    public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
    {
        foreach (var item in items)
        {
            collection.Add(item);
        }
    }
}
