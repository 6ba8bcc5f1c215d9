/*
 * Formats a string after replacing each enum argument with its display text, taken from one shared
 * EnumToString instance, and then narrows double spaces in the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanviTia.CommonData.Helpers;

namespace LanviTia.Gen7.Swimming.ClientShared.Helpers;

public static class MyExtensionMethods
{
    private static readonly EnumToString _enumToString = new();

    public static string FormatWithDisplayString(IFormatProvider provider, string format, params object[] args)
    {
        var convertedArgs = new List<object>(args.Length);

        foreach (var obj in args)
            if (obj is Enum value)
                convertedArgs.Add(value.GetDisplayString());
            else
                convertedArgs.Add(obj);

        // The Replace is a single pass, so "a  b" becomes "a b", but three spaces become two.
        return string.Format(provider, format, convertedArgs.ToArray())
            .Replace("  ", " ", StringComparison.Ordinal);
    }

    private static string GetDisplayString(this Enum e)
    {
        return MyExtensionMethods._enumToString.GetString(e, false);
    }
}
