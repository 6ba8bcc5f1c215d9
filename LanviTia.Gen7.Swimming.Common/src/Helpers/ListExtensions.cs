using System.Collections.Generic;

namespace LanviTia.Gen7.Swimming.Common.Helpers
{
    public static class ListExtensions
    {
        /// <summary>
        /// A new list holding the same items (a shallow copy), so adding to or removing from one
        /// list leaves the other as it is.
        /// </summary>
        public static List<T> Clone<T>(this List<T> list)
        {
            return new List<T>(list);
        }
    }
}
