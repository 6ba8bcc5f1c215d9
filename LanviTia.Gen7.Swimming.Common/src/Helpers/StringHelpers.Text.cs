using System;

namespace LanviTia.Gen7.Swimming.Common.Helpers
{
    public static partial class StringHelpers
    {
        /// <summary>
        /// Like Substring, but the part that lies past the end is left out instead of throwing:
        /// ("ABCDE", 3, 4) gives "DE", and a start at or past the end (or a null string) gives "".
        /// </summary>
        public static string SafeSubString(string str, int startIndex, int length)
        {
            if (string.IsNullOrEmpty(str) || startIndex < 0 || startIndex >= str.Length || length <= 0)
            {
                return string.Empty;
            }

            return str.Substring(startIndex, Math.Min(length, str.Length - startIndex));
        }

        /// <summary>
        /// The characters in reverse order: "abc" gives "cba". Null stays null.
        /// </summary>
        public static string ReverseString(this string str)
        {
            if (str == null)
            {
                return null;
            }

            var characters = str.ToCharArray();
            Array.Reverse(characters);
            return new string(characters);
        }
    }
}
