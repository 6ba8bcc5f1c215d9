/*
 * Adds an entry to a non-generic dictionary only when the key is absent, so the first value is
 * kept.
 */
using System.Collections;

namespace LanviTia.CommonData.Helpers
{
    internal static class DictionaryExtensions
    {
        public static void TryAdd(this IDictionary dict, object key, object value)
        {
            if (dict.Contains(key))
                return;

            dict.Add(key, value);
        }
    }
}
