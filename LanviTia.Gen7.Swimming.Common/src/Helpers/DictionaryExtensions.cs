using System.Collections.Generic;

namespace LanviTia.Gen7.Swimming.Common.Helpers
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// The value stored under key, or default when the key is null or not there.
        /// </summary>
        public static TValue GetValue<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
        {
            return key is not null && dictionary.TryGetValue(key, out var value) ? value : default;
        }
    }
}
