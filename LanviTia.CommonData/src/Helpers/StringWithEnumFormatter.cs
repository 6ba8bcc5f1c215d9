/*
 * Composite formatting that swaps each enum argument for its full display label from a shared
 * EnumToString before calling string.Format.
 */
using System;
using System.Collections.Generic;

namespace LanviTia.CommonData.Helpers
{
    public static class StringWithEnumFormatter
    {
        private static readonly EnumToString EnumToString = new EnumToString();

        public static string FormatWithDisplayString(IFormatProvider provider, string format, params object[] args)
        {
            List<object> newArgs = new List<object>(args.Length);
            foreach (object arg in args)
            {
                if (arg is Enum)
                {
                    newArgs.Add(EnumToString.GetString(arg, false));
                }
                else
                {
                    newArgs.Add(arg);
                }
            }

            // Collapses the double space an excluded, empty-rendered enum leaves behind: "{0} {1}
            // {2}" with "100", Gender.None, "Free" gives "100 Free". Only one pass is made.
            return string.Format(provider, format, newArgs.ToArray()).Replace("  ", " ");
        }
    }
}
