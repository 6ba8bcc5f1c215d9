/*
 * Copies any sequence into a new ObservableCollection. A null sequence yields null instead of
 * throwing.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace LanviTia.Gen7.Swimming.ClientShared.Helpers;

public static class EnumerableExtensions
{
    public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> collection)
    {
        return collection == null ? null : new ObservableCollection<T>(collection);
    }
}
