/*
 * Adds comparison-aware substring tests to string and an insert-or-overwrite helper to
 * dictionaries.
 */
using System;
using System.Collections.Generic;

namespace LanviTia.TenDukeClients.Services.Helpers
{
    public static class StringExtensions
    {
        /// <summary>
        /// Validates comp before searching, so an out-of-range value such as (StringComparison)99
        /// fails with an ArgumentException; a null str throws NullReferenceException from IndexOf.
        /// </summary>
        public static bool Contains(this string str, string substring, StringComparison comp)
        {
            if (substring == null) throw new ArgumentNullException("substring", "substring cannot be null.");
            if (!Enum.IsDefined(typeof(StringComparison), comp)) throw new ArgumentException("comp is not a member of StringComparison", "comp");
            return str.IndexOf(substring, comp) >= 0;
        }

        /// <summary>
        /// The char becomes a one-character string so that the IndexOf(string, StringComparison)
        /// overload can be used.
        /// </summary>
        public static bool Contains(this string str, char value, StringComparison comp)
        {
            if (!Enum.IsDefined(typeof(StringComparison), comp)) throw new ArgumentException("comp is not a member of StringComparison", "comp");
            { return str.IndexOf($"{value}", comp) >= 0; }
        }

        /// <summary>
        /// An existing entry is overwritten and a missing one is added, so a repeated key never
        /// throws a duplicate-key error.
        /// </summary>
        public static void AddOrUpdate<TK, TV>(this IDictionary<TK, TV> dict, TK key, TV value)
        {
            if (dict.ContainsKey(key))
            {
                dict[key] = value;
            }
            else
            {
                dict.Add(key, value);
            }
        }
    }
}
